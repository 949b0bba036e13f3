/*
 * Plain data holder of a reason tied to a form by GFormID, with code, title, creator and updater
 * Guids, and dates as text.
 */
using System;

namespace Dorsanex.Core
{
    public class EbtalReasonModel
    {
        public Guid GEbtalReasonID { get; set; }
        public Guid GFormID { get; set; }
        public string EbtalReasonCode { get; set; }
        public string EbtalReasonTitle { get; set; }
        public Guid GCreatedBy { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
