namespace DORSANEX.CRM.Win
{
    /// <summary>What a CRM screen is opened for; the screens name it in several spellings.</summary>
    public enum FormMode
    {
        Insert, Update, Delete, View, Print, Add, Edit, Show, New,
        InsertForm, UpdateForm, DeleteForm, ViewForm, ViewInfo,
        insert, update, delete, view
    }
}
