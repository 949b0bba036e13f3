using System;

namespace BuyAndSale.Entity
{
    /// <summary>An addition or deduction of sale documents (dbo.SaleElement) and the account it is posted to.</summary>
    public class SaleElementModel
    {
        public Guid GSaleElementsID { get; set; }
        public int ShowInHesabDocument { get; set; }
        public int ElementKindCode { get; set; }
        public Guid GAccID { get; set; }
        public Guid GSubDetailID4 { get; set; }
        public Guid GSubDetailID5 { get; set; }
        public Guid GSubDetailID6 { get; set; }
        public string ElementName { get; set; }
        public int CalcKindCode { get; set; }
        public int CalcPreority { get; set; }
        public int OperativeCode { get; set; }
    }
}
