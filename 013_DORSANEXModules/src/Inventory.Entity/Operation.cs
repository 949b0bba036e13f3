namespace Inventory.Entity
{
    /// <summary>OperKind of the stock, serial and voucher rows a production run writes.</summary>
    public enum Operation : byte
    {
        Production = 150
    }
}
