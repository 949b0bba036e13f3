namespace Dorsanex.Win
{
    /// <summary>
    /// Values are implicit and start at zero with Insert.
    /// </summary>
    public enum FormMode
    {
        Insert,
        Update,
        Delete,
        View,
        Print,
        AutoEdit,
        ChangeEdit,
        Copy
    }
}
