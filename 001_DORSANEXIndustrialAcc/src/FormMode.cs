namespace DORSANEX.IndustrialAcc
{
    /// <summary>What a screen is opened for (new record, edit, delete, view, print, ...); AddNew is the new-record mode under its other name.</summary>
    public enum FormMode
    {
        Insert,
        Update,
        Delete,
        View,
        Print,
        AutoEdit,
        Copy,
        Add,
        AddNew = Insert
    }
}
