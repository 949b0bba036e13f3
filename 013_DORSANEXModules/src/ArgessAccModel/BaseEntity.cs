using System;

namespace ArgessAccModel
{
    /// <summary>Who made, last changed and approved (Ok) a document, and when (Shamsi dates).</summary>
    public class BaseEntity
    {
        public Guid CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid OkBy { get; set; }
        public string OkDate { get; set; }
    }
}
