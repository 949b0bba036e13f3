/*
 * Holds one flat report row about an activity: text fields, ids and counts, with every date kept
 * as a string.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMDatReportA5
    {
        public string DateDesc { get; set; }
        public string BuyDate { get; set; }
        public string TempNo { get; set; }
        public string TempDate { get; set; }
        public string CustomerName { get; set; }
        public string EshterakNo { get; set; }
        public string ProductName { get; set; }
        public string CRMActivityDesc { get; set; }
        public Guid GCustomerProductID { get; set; }
        public Guid GCRMActivityID { get; set; }
        /// <summary>
        /// NobatCount and CRMActivityKindID are int and default to 0; CustomerProductActivityID
        /// further down is a string, not a Guid.
        /// </summary>
        public int NobatCount { get; set; }
        public int CRMActivityKindID { get; set; }
        public string CRMActivityKindName { get; set; }
        public string CustomerProductActivityID { get; set; }
        public string EndDate { get; set; }
    }
}
