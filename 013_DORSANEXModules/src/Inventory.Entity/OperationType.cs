namespace Inventory.Entity
{
    /// <summary>OperKind codes of stock and voucher rows (dbo.OperKind): 134 stock issue (tblOrderStock rows of
    /// dbo.Serial and dbo.SanadKala), 145 service invoice.</summary>
    public enum OperationType : byte
    {
        CRMFactorService = 134,
        CRMFactor = 145
    }
}
