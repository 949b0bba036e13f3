using System;

namespace BuyAndSale.Entity
{
    /// <summary>A row of a sale invoice (dbo.SaleFactorDetail).</summary>
    public class SaleFactorDetailModel
    {
        public Guid GSaleFactorDetailID { get; set; }
        public Guid GSaleFactorMasterID { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaName { get; set; }
        /// <summary>The good's code, unit and group (dbo.tblKala).</summary>
        public string KalaNo { get; set; }
        public string vahed1 { get; set; }
        public Guid GGroupId { get; set; }
        public Guid GInvID { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Discount { get; set; }
        public string Descript { get; set; }
        /// <summary>The line's share of the invoice's deductions and additions.</summary>
        public decimal Discount_Koli { get; set; }
        public decimal OtherCost_Koli { get; set; }
    }
}
