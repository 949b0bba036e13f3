namespace BuyAndSale.Entity
{
    /// <summary>A user's settings of a sale screen (dbo.SaleConfig row of FormName and GuCode): decimals of quantities in
    /// the main (Vahed1) and secondary (Vahed2) unit, and whether document numbers may be changed.</summary>
    public class ConfigEntity
    {
        public int Vahed1Decimal { get; set; }
        public int Vahed2Decimal { get; set; }
        /// <summary>How many units the goods are counted in (1 or 2).</summary>
        public int VahedCount { get; set; }
        /// <summary>The user may change the number a new document gets.</summary>
        public bool CanChangeFactNo { get; set; }
    }
}
