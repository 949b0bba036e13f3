/*
 * Holds one industry entry as an int key, a Guid key and a title, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmIndustryModel
    {
        public int CrmIndustryID { get; set; }
        public Guid GCrmIndustryID { get; set; }
        public string CrmIndustryTitle { get; set; }
    }
}
