/*
 * Holds up to three note strings for one activity, referenced by GCRMActivityId, with int and Guid
 * keys and the created and last updated user and date; the dates are strings.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityNoteModel
    {
        public int CRMActivityNoteId { get; set; }
        public Guid GCRMActivityNoteId { get; set; }
        public Guid GCRMActivityId { get; set; }
        public string CRMActivityNote1 { get; set; }
        public string CRMActivityNote2 { get; set; }
        public string CRMActivityNote3 { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
