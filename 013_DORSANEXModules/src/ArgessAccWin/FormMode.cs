namespace ArgessAccWin
{
    /// <summary>What a screen of the accounting module is opened for.</summary>
    public enum FormMode
    {
        Show
    }
}
