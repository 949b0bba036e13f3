/*
 * Plain data holder of one detail line, tied to its master by GTazaminDarParMasterID (the key of
 * TazaminDarParMasterModel) and to a record by GTazminID.
 */
using System;

namespace Dorsanex.Core
{
    public class TazaminDarParDetailModel
    {
        public Guid GTazaminDarParDetailID { get; set; }
        public Guid GTazaminDarParMasterID { get; set; }
        public int TazminDarParKindCode { get; set; }
        public Guid GTazminID { get; set; }
        public string TazminDetailDesc { get; set; }
        public int TazminDetailStatusCode { get; set; }
        public string AtfNo { get; set; }
        public string TazminNo { get; set; }
        public string TazminDarParDate { get; set; }
        public string TazminSarDate { get; set; }
        public decimal TazminPrice { get; set; }
        public Guid GCreatedBy { get; set; }
        /// <summary>
        /// Each user Guid has a name as text beside it, and this class never keeps the two in step.
        /// </summary>
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
