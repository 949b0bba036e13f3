namespace Inventory.Entity
{
    /// <summary>OperKind of the stock and serial rows of the screens' operations; Tolid is production (as Operation.Production).</summary>
    public enum enumOperKind : byte
    {
        Tolid = 150
    }
}
