using System;

namespace BuyAndSale.Entity
{
    /// <summary>A visitor's share of an invoice (dbo.SaleFactorToVisitor); FactorKind 1 is a sale invoice.</summary>
    public class SaleFactorToVisitorModel
    {
        public Guid GSaleFactorToVisitorID { get; set; }
        public Guid GSaleFactorId { get; set; }
        public byte FactorKind { get; set; }
        public Guid GVisitorID { get; set; }
        public decimal Porsant { get; set; }
        public decimal PorsantPrice { get; set; }
    }
}
