namespace BuyAndSale
{
    /// <summary>Whether extra fields (dbo.TakmilDetail) belong to a document (Master) or to one of its lines (Detail).</summary>
    public enum TakmilDetailMasterDetailKind
    {
        Master = 1,
        Detail = 2
    }
}
