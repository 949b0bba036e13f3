namespace DORSANEX.IndustrialAccModel
{
    /// <summary>Status codes of a production order card (KartSefaresh.StatusCode; below Finished it is still open).</summary>
    public enum State : byte
    {
        Registered = 1,
        Accepted = 2,
        Finished = 3
    }
}
