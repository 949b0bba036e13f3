namespace BuyAndSale
{
    /// <summary>Status codes of a sale request line (SaleRequestDetailStatusCode); TaeedDarkhast is approved, before it is ordered.</summary>
    public enum RequestStatus
    {
        TaeedDarkhast = 2
    }
}
