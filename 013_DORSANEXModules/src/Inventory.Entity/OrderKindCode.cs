namespace Inventory.Entity
{
    /// <summary>Kinds of stock issue (dbo.StockOrderKind).</summary>
    public enum OrderKindCode : byte
    {
        OrderedCRMFactor = 8
    }
}
