namespace JalnovoAccWin
{
    /// <summary>What a screen of the Jalnovo accounting module is opened for.</summary>
    public enum FormMode
    {
        insert,
        update,
        delete,
        View
    }
}
