using System;

namespace ArgessAccModel
{
    /// <summary>A customer, supplier or contractor (dbo.tblCustomer) and its accounting sub-detail.</summary>
    public class TblCustomerModel
    {
        public Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public Guid GSubDetailID { get; set; }
    }
}
