/*
 * Holds one defect group with a string code, a title, an int key and a Guid key. DefectModel
 * carries a field of the same name, GDefectGroupID.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class DefectGroupModel
    {
        public string DefectGroupCode { get; set; }
        public string DefectGroupTitle { get; set; }
        public int DefectGroupID { get; set; }
        public Guid GDefectGroupID { get; set; }
    }
}
