using System;

namespace BuyAndSale.Entity
{
    /// <summary>An addition or deduction on one invoice row (dbo.SaleFactorDetailElement).</summary>
    public class SaleFactorDetailElementModel
    {
        public Guid GSaleFactorDetailElementID { get; set; }
        public Guid GSaleFactorDetailID { get; set; }
        public Guid GElementID { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
    }
}
