/*
 * Carries one service invoice without logic. It holds its header, its reception, branch and
 * customer references, a status, accounting links, approval fields, descriptive texts and two
 * child lists.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMFactorServiceModel
    {
        public int CRMFactorServiceID { get; set; }
        public Guid GCRMFactorServiceID { get; set; }
        public string CRMFactorServiceNo { get; set; }
        public string CRMFactorServiceDate { get; set; }
        /// <summary>
        /// GCRMReceptionID refers to a CRMReceptionModel by its Guid key, and CRMReceptionNo beside
        /// it is a separate display string.
        /// </summary>
        public Guid GCRMReceptionID { get; set; }
        public string CRMReceptionNo { get; set; }
        public Guid GBranchID { get; set; }
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustName { get; set; }
        public string CustNo { get; set; }
        /// <summary>
        /// Byte status code, set independently of CRMFactorServiceStatusName.
        /// </summary>
        public byte CRMFactorServiceStatusCode { get; set; }
        public string CRMFactorServiceStatusName { get; set; }
        /// <summary>Good and serial of the reception the invoice is for.</summary>
        public string KalaName { get; set; }
        public string SerialNo { get; set; }
        public string CRMFactorServiceDesc { get; set; }
        public int AccYear { get; set; }
        /// <summary>
        /// The MDaryaftAcc Guid, code and name are three separate properties, and nothing here
        /// keeps them consistent.
        /// </summary>
        public Guid GMDaryaftAccID { get; set; }
        public string MDaryaftAccCode { get; set; }
        public string MDaryaftAccName { get; set; }
        /// <summary>
        /// GSanadID, GOrderStockID and GSubDetailID are Guid.Empty until set, so a check against
        /// Guid.Empty, not null, tells whether a link is present.
        /// </summary>
        public Guid GSanadID { get; set; }
        public Guid GOrderStockID { get; set; }
        public Guid GSubDetailID { get; set; }
        public Guid GCompanyID { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GOkBy { get; set; }
        public string OkByName { get; set; }
        public string OkDate { get; set; }
        public string CRMFactorServiceDescript1 { get; set; }
        public string CRMFactorServiceDescript2 { get; set; }
        public string CRMFactorServiceDescript3 { get; set; }
        public string CRMFactorServiceDescript4 { get; set; }
        public string CRMFactorServiceDescript5 { get; set; }
        /// <summary>
        /// Neither list is created here, so both are null on a new instance; each detail line
        /// computes its own TotalPrice, but this class keeps no invoice total.
        /// </summary>
        public List<CRMFactorServiceElementModel> LstCRMFactorServiceElement { get; set; }
        public List<CRMFactorServiceDetailModel> LstCRMFactorServiceDetail { get; set; }
    }
}
