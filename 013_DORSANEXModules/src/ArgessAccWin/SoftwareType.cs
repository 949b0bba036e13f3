namespace ArgessAccWin
{
    /// <summary>The program an accounting screen is opened from.</summary>
    public enum SoftwareType
    {
        Acc,
        fmrTraffic
    }
}
