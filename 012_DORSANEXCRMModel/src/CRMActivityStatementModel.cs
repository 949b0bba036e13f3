/*
 * Holds one statement line that names an activity kind by CRMActivityKindID, with IsForce and
 * IsPeriod flags and a decimal PriodStep; GCRMActivityStatementMasterID links it to its header.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityStatementModel
    {
        public Guid GCRMActivityStatementMasterID { get; set; }
        public int CRMActivityKindID { get; set; }
        public bool IsForce { get; set; }
        public bool IsPeriod { get; set; }
        public decimal PriodStep { get; set; }
        public string CDescription { get; set; }
        public int CRMActivityStatementID { get; set; }
        public Guid GCRMActivityStatementID { get; set; }
        public string CRMActivityKindName { get; set; }
    }
}
