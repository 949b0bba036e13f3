namespace DORSANEX.IndustrialAccModel
{
    /// <summary>Status code of a production order and its lines; Shode is registered (ثبت شده).</summary>
    public enum Orderstatus : byte
    {
        Shode = 1
    }
}
