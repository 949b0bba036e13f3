/*
 * One result that refers to a parameter (GCSParamID) within a tour detail (GCSTourDetailID), with
 * its score, a note and audit fields.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerSatisfactionResultModel
    {
        public Guid GCSResultID { get; set; }
        public Guid GCSParamID { get; set; }
        public string CSTitle { get; set; }
        public Guid GCSTourDetailID { get; set; }
        public string RegDate { get; set; }
        /// <summary>
        /// Result is a plain int, and nothing here limits its range.
        /// </summary>
        public int Result { get; set; }
        public string ResultDesc { get; set; }
        /// <summary>
        /// The audit users are Guids, and their names sit in separate strings that this type does
        /// not keep in step.
        /// </summary>
        public Guid CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
