/*
 * Carries one service record with its header values, status and approval fields, descriptive
 * texts, display names and two child lists, without any logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMDoServiceModel
    {
        /// <summary>
        /// The number and every date here are strings; nothing checks their format.
        /// </summary>
        public string CRMDoServiceNo { get; set; }
        public string CRMDoServiceDate { get; set; }
        /// <summary>
        /// GCRMReceptionDetailID ties the record to one CRMReceptionDetailModel row through a Guid
        /// of the same name.
        /// </summary>
        public Guid GCRMReceptionDetailID { get; set; }
        public Guid GBranchID { get; set; }
        public Guid GCustomerID { get; set; }
        /// <summary>
        /// Byte status code with CRMDoServiceStatusName beside it; the two are set separately.
        /// </summary>
        public byte CRMDoServiceStatusCode { get; set; }
        public string CRMDoServiceDesc { get; set; }
        public Guid GOperatorID { get; set; }
        /// <summary>
        /// GCRMFactorServiceID refers to a CRMFactorServiceModel by its Guid key of the same name
        /// and is Guid.Empty when unset.
        /// </summary>
        public Guid GCRMFactorServiceID { get; set; }
        public int AccYear { get; set; }
        public Guid GCompanyID { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GOkBy { get; set; }
        public string OkDate { get; set; }
        public string CRMDoServiceDescript1 { get; set; }
        public string CRMDoServiceDescript2 { get; set; }
        public string CRMDoServiceDescript3 { get; set; }
        public string CRMDoServiceDescript4 { get; set; }
        public string CRMDoServiceDescript5 { get; set; }
        /// <summary>
        /// Both a Guid key and an int key are carried; the element and detail models refer back
        /// through GCRMDoServiceID, which matches the Guid.
        /// </summary>
        public Guid GCRMDoServiceID { get; set; }
        public int CRMDoServiceID { get; set; }
        public Guid GKalaID { get; set; }
        public string CRMReceptionNo { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed { get; set; }
        public string SerialNo { get; set; }
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public string CustName { get; set; }
        public string CustNo { get; set; }
        public string OperatorName { get; set; }
        public string CreatedByName { get; set; }
        public string LastUpdatedByName { get; set; }
        public string OkByName { get; set; }
        public string CRMDoServiceStatusName { get; set; }
        /// <summary>
        /// Neither list is created here, so both are null on a new instance; each
        /// CRMDoServiceDetailModel line keeps its own element lists, which start empty.
        /// </summary>
        public List<CRMDoServiceElementModel> LstCRMDoServiceElement { get; set; }
        public List<CRMDoServiceDetailModel> LstCRMDoServiceDetail { get; set; }
    }
}
