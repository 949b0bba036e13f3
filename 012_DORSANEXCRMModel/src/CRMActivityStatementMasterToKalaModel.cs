/*
 * Holds one Kala row attached to a statement header: GCRMActivityStatementMasterID refers to the
 * header in CRMActivityStatementMasterModel, GKalaID to the Kala record, and the rest are display
 * strings.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityStatementMasterToKalaModel
    {
        public int CRMActivityStatementMasterToKalaID { get; set; }
        public Guid GCRMActivityStatementMasterToKalaID { get; set; }
        public Guid GCRMActivityStatementMasterID { get; set; }
        public Guid GKalaID { get; set; }
        public string FaniNo { get; set; }
        public string KalaGroupName { get; set; }
        public string KalaGroupNo { get; set; }
        public string KalaName { get; set; }
        public string KalaNo { get; set; }
        public string Vahed1 { get; set; }
    }
}
