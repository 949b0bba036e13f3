/*
 * Carries one reception without logic: its header, customer and status fields, single detail
 * fields and a list of detail rows.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMReceptionModel
    {
        public int CRMReceptionID { get; set; }
        public Guid GCRMReceptionID { get; set; }
        public string CRMReceptionNo { get; set; }
        public string CRMReceptionDate { get; set; }
        public string CRMReceptionAtf { get; set; }
        /// <summary>
        /// FinancialYear is an int, while every date here is a string.
        /// </summary>
        public int FinancialYear { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public string CustomerName { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerMobile { get; set; }
        public string CustomerAddress { get; set; }
        public bool InstallationRequest { get; set; }
        public Guid GCRMReceptionStatusID { get; set; }
        /// <summary>
        /// CRMReceptionStatusCode is a string here, unlike the byte status codes of the other
        /// models; CRMReceptionStatusEnd is a separate flag set beside it.
        /// </summary>
        public string CRMReceptionStatusCode { get; set; }
        public string CRMReceptionStatusName { get; set; }
        public bool CRMReceptionStatusEnd { get; set; }
        public string CRMReceptionDesc { get; set; }
        public string ExitDate { get; set; }
        /// <summary>
        /// CreatedBy and LastUpdatedBy lack the G prefix but are Guids like the prefixed keys.
        /// </summary>
        public Guid CreatedBy { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string CreatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
        public string LastUpdateName { get; set; }
        /// <summary>
        /// These single serial and Kala fields sit beside LstCRMReceptionDetail, whose rows carry
        /// the same fields; nothing here keeps them in step.
        /// </summary>
        public Guid GCRMReceptionDetailID { get; set; }
        public Guid GSerialID { get; set; }
        public string SerialNo { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        /// <summary>
        /// The detail list starts empty rather than null.
        /// </summary>
        public List<CRMReceptionDetailModel> LstCRMReceptionDetail { get; set; } = new List<CRMReceptionDetailModel>();
    }
}
