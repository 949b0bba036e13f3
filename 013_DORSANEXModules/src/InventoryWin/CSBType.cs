namespace InventoryWin
{
    /// <summary>Where a serial list is opened from: an invoice (Facto) or a stock document (Sanad).</summary>
    public enum CSBType
    {
        Facto,
        Sanad
    }
}
