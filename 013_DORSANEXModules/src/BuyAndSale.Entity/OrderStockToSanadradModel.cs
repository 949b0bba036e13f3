namespace BuyAndSale.Entity
{
    /// <summary>The voucher link of a stock issue (dbo.OrderStockToSanadrad).</summary>
    public class OrderStockToSanadradModel
    {
    }
}
