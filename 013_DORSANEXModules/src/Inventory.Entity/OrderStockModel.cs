/*
 * Holds the header of a stock issue, whose lines are OrderStockItemsModel rows that share its
 * GOrderStockID. Dates and the time are kept as text, not DateTime. OrderKindCode holds a
 * dbo.StockOrderKind code as a plain byte, such as 8 for OrderKindCode.OrderedCRMFactor.
 * FinancialYear and GInvID place the issue in a year and a store.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>A stock issue (dbo.tblOrderStock).</summary>
    public class OrderStockModel
    {
        public Guid GOrderStockID { get; set; }
        public string OrderStockNo { get; set; }
        public string OrderStockDate { get; set; }
        public string OrderStockTime { get; set; }
        public string OrderStockDesc { get; set; }
        public string OrderStockDesc1 { get; set; }
        public string OrderStockDesc2 { get; set; }
        public string OrderStockDesc3 { get; set; }
        public string OrderStockDesc4 { get; set; }
        public string OrderStockDesc5 { get; set; }
        public string AtfNo { get; set; }
        public byte FinalStatusCode { get; set; }
        public byte OrderKindCode { get; set; }
        public int FinancialYear { get; set; }
        public Guid GInvID { get; set; }
        public Guid GTafzilID { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string RegDate { get; set; }
        public string OkDate { get; set; }
        public string uName { get; set; }
        public string TahvilGirande { get; set; }
        public string TahvilDahande { get; set; }
        public bool CreateBySaleFactor { get; set; }
    }
}
