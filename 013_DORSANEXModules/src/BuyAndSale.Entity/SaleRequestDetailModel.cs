using System;

namespace BuyAndSale.Entity
{
    /// <summary>A line of a sale request (dbo.SaleRequestDetail): a good and, when given, an award good. GroupId and
    /// AwGroupId are 1 when the line has the good or the award good, else 0.</summary>
    public class SaleRequestDetailModel
    {
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        public decimal Quantity { get; set; }
        public string Descript { get; set; }
        public byte SaleRequestDetailStatusCode { get; set; }
        public int GroupId { get; set; }
        public Guid GAwardKalaID { get; set; }
        public string AwardKalaNo { get; set; }
        public string AwardKalaName { get; set; }
        public string AwardVahed1 { get; set; }
        public decimal AwardAmount { get; set; }
        public int AwGroupId { get; set; }
    }
}
