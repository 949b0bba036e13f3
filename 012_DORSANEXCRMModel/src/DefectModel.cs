/*
 * Holds one defect with its own keys, code and title, plus a GDefectGroupID that is not checked
 * against any group here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class DefectModel
    {
        public int DefectID { get; set; }
        public Guid GDefectID { get; set; }
        public Guid GDefectGroupID { get; set; }
        public string DefectCode { get; set; }
        public string DefectTitle { get; set; }
    }
}
