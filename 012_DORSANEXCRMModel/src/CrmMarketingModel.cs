/*
 * Header record for a CrmMarketing list. CrmMarketingDetailModel carries a GCrmMarketingID of the
 * same name, but this class holds no collection of those rows.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmMarketingModel
    {
        public int CrmMarketingID { get; set; }
        public Guid GCrmMarketingID { get; set; }
        public string CrmMarketingNo { get; set; }
        /// <summary>
        /// RegisterDate is a DateTime that reads as DateTime.MinValue when unset, while the audit
        /// dates are strings.
        /// </summary>
        public DateTime RegisterDate { get; set; }
        public string AtfNo { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string ListGoal { get; set; }
    }
}
