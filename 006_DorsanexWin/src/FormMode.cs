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
        Copy,
        // The further spellings that the CRM screens name, each the same mode as above.
        Add = Insert, Edit = Update, Show = View, New = Insert,
        InsertForm = Insert, UpdateForm = Update, DeleteForm = Delete, ViewForm = View, ViewInfo = View,
        insert = Insert, update = Update, delete = Delete, view = View
    }
}
