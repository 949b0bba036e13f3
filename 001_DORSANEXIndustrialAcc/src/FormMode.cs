namespace DORSANEX.IndustrialAcc
{
    /// <summary>What a screen is opened for (new record, edit, delete, view, print, ...).</summary>
    public enum FormMode
    {
        Insert,
        Update,
        Delete,
        View,
        Print,
        AutoEdit,
        Copy,
        AddNew,
        Add
    }
}
