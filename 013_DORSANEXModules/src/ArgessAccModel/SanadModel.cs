/*
 * Carries one voucher's header fields together with its rows in lstSanadrad. The creator,
 * last-change and approval fields are inherited from BaseEntity.
 */
using System;
using System.Collections.Generic;

namespace ArgessAccModel
{
    /// <summary>An accounting voucher (dbo.tblSanad) with its rows.</summary>
    public class SanadModel : BaseEntity
    {
        public Guid GSanadID { get; set; }
        public string SanadNo { get; set; }
        /// <summary>
        /// Kept as text, as BaseEntity keeps its dates, so nothing here checks its format.
        /// </summary>
        public string SanadDate { get; set; }
        public string SanadDesc { get; set; }
        public int FinancialYear { get; set; }
        public byte OperKind { get; set; }
        public Guid GOperID { get; set; }
        public string Status { get; set; }
        public Guid GCompanyID { get; set; }
        public string OperNo { get; set; }
        public string SanadTime { get; set; }
        public string SanadNote1 { get; set; }
        public string SanadNote2 { get; set; }
        public string SanadNote3 { get; set; }
        public List<SanadradModel> lstSanadrad { get; set; }
    }
}
