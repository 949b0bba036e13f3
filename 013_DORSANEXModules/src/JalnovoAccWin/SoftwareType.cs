namespace JalnovoAccWin
{
    /// <summary>The program a Jalnovo accounting screen is opened from.</summary>
    public enum SoftwareType
    {
        Industrial
    }
}
