namespace BuyAndSale
{
    /// <summary>The operation whose extra fields a dbo.TakmilDetail row holds (its OperKind, as the extra fields form is opened with).</summary>
    public enum TakmilDetailOperKindCode
    {
        ProductionOrder = 150
    }
}
