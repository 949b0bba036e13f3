namespace DORSANEX.CommonLibrary
{
    /// <summary>The edition (system type) the back office runs as; AHelper.SystemType holds the current one.</summary>
    public enum Aplus
    {
        Argess = 0,
        Cartex,
        TemoCntr,
        Hotel
    }
}
