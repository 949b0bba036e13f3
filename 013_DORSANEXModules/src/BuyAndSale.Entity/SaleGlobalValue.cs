using System;

namespace BuyAndSale.Entity
{
    /// <summary>Sale settings of the company (dbo.tblGlobalValue) that the service invoice voucher reads.</summary>
    public class SaleGlobalValue
    {
        public bool FactServiceBranch { get; set; }
        public Guid GFactServiceAccID { get; set; }
        public Guid GFactServiceSubDetailID { get; set; }
        public Guid GFactServiceSubDetailId5 { get; set; }
        public Guid GFactServiceSubDetailId6 { get; set; }
        /// <summary>Account of amounts payable, credited by contractor production vouchers.</summary>
        public Guid GMPardakhtAccCodeID { get; set; }
        /// <summary>The user may change an invoice's date.</summary>
        public bool AccessFactDate { get; set; }
    }
}
