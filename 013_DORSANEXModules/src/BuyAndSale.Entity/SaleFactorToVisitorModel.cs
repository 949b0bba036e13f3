using System;

namespace BuyAndSale.Entity
{
    /// <summary>A visitor's share of a sale invoice, or of a sale return where SaleReturn is set (dbo.SaleFactorToVisitor).</summary>
    public class SaleFactorToVisitorModel
    {
        public Guid GSaleFactorToVisitorId { get; set; }
        public Guid GSaleFactorId { get; set; }
        public bool SaleReturn { get; set; }
        public Guid GVisitorID { get; set; }
        public decimal Porsant { get; set; }
        public decimal PorsantPrice { get; set; }
    }
}
