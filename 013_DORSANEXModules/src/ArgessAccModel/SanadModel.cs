using System;
using System.Collections.Generic;

namespace ArgessAccModel
{
    /// <summary>An accounting voucher (dbo.tblSanad) with its rows.</summary>
    public class SanadModel
    {
        public Guid GSanadID { get; set; }
        public string SanadNo { get; set; }
        public string SanadDate { get; set; }
        public string SanadDesc { get; set; }
        public int FinancialYear { get; set; }
        public byte OperKind { get; set; }
        public Guid GOperID { get; set; }
        public string Status { get; set; }
        public Guid CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string OkDate { get; set; }
        public Guid GCompanyID { get; set; }
        public List<SanadradModel> lstSanadrad { get; set; }
    }
}
