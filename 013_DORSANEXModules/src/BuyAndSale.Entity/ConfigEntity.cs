namespace BuyAndSale.Entity
{
    /// <summary>A user's settings of a sale screen (dbo.SaleConfig row of FormName and GuCode): decimals of quantities in
    /// the main (Vahed1) and secondary (Vahed2) unit.</summary>
    public class ConfigEntity
    {
        public int Vahed1Decimal { get; set; }
        public int Vahed2Decimal { get; set; }
    }
}
