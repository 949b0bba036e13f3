/*
 * One detail line that points back to a request through GCrmRequestID. It carries Kala and
 * request-type display fields beside their Guid references.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmRequestDetailModel
    {
        public int CrmRequestDetailID { get; set; }
        public Guid GCrmRequestDetailID { get; set; }
        public Guid GCrmRequestID { get; set; }
        public string CrmRequestDetailNo { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        public Guid GCrmRequestTypeID { get; set; }
        public string CrmRequestTypeTitle { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// RespondDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null. Forcible defaults to false.
        /// </summary>
        public DateTime RespondDate { get; set; }
        public bool Forcible { get; set; }
    }
}
