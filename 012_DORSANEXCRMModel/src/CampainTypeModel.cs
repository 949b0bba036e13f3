/*
 * Holds one campain type as an int key, a Guid key and its name, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CampainTypeModel
    {
        public int CampainTypeID { get; set; }
        public Guid GCampainTypeID { get; set; }
        public string CampainTypeName { get; set; }
    }
}
