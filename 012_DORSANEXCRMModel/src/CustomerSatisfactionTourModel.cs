/*
 * Header of a customer satisfaction tour that carries its customer rows in
 * LstCustomerSatisfactionTourDetail. It also holds status fields and the created, updated, OkBy
 * and TakmilBy audit fields, each as a Guid with a separate name and a string date.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerSatisfactionTourModel
    {
        public Guid GCustomerSatisfactionTourID { get; set; }
        public string CSTourNumber { get; set; }
        public string CSTourDesc { get; set; }
        public int CSTourYear { get; set; }
        /// <summary>
        /// CSTourFromDate and CSTourToDate are strings, so this type does not check that the range
        /// is in order.
        /// </summary>
        public string CSTourFromDate { get; set; }
        public string CSTourToDate { get; set; }
        public int CRMActivityKindCode { get; set; }
        public string CRMActivityKindName { get; set; }
        public Guid GuCode { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// SaveToCRM defaults to false, and CSTourStatusCode is a byte limited to 0 to 255.
        /// </summary>
        public bool SaveToCRM { get; set; }
        public byte CSTourStatusCode { get; set; }
        public string CSTourStatusTitle { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GOkBy { get; set; }
        public string OkByName { get; set; }
        public string OkDate { get; set; }
        public Guid GTakmilBy { get; set; }
        public string TakmilByName { get; set; }
        public string LastTakmilDate { get; set; }
        public string CSTourWebLink { get; set; }
        public string CSTourWebCode { get; set; }
        /// <summary>
        /// The list is null until assigned, and nothing here matches each detail's
        /// GCustomerSatisfactionTourID against this header's key.
        /// </summary>
        public List<CustomerSatisfactionTourDetailModel> LstCustomerSatisfactionTourDetail { get; set; }
    }
}
