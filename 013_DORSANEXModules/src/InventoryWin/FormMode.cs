namespace InventoryWin
{
    /// <summary>What a screen of the inventory module is opened for.</summary>
    public enum FormMode
    {
        Insert,
        View,
        Lov,
        All,
        FormMoshakhasatKala,
        RunTime,
        ViewMode
    }
}
