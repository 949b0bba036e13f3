/*
 * Plain data holder of a master record, whose GTazaminDarParMasterID the detail lines of
 * TazaminDarParDetailModel point to.
 */
using System;

namespace Dorsanex.Core
{
    public class TazaminDarParMasterModel
    {
        public Guid GTazaminDarParMasterID { get; set; }
        public int TazminDarParKindCode { get; set; }
        public string MasterTazminNo { get; set; }
        public string AtfNo { get; set; }
        /// <summary>
        /// AccYear is a plain int, and the text dates are not parsed here.
        /// </summary>
        public int AccYear { get; set; }
        public string TazminDarParDate { get; set; }
        public string TazaminDarParDesc { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
