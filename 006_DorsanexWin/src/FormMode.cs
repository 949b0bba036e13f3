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
        // The further spellings that the CRM screens name.
        Add, Edit, Show, New,
        InsertForm, UpdateForm, DeleteForm, ViewForm, ViewInfo,
        insert, update, delete, view
    }
}
