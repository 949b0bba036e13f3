namespace DORSANEX.IndustrialAccModel
{
    /// <summary>How a production order was made (dbo.CreateType.CreateTypeCode); SaleRequest is from a sale request (فروش).</summary>
    public enum CreateTypeKind : byte
    {
        SaleRequest = 2
    }
}
