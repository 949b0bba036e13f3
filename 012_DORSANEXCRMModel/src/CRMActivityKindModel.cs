/*
 * Holds one activity kind: an int key, an IsSystem flag and a display name, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityKindModel
    {
        public int CRMActivityKindID { get; set; }
        public bool IsSystem { get; set; }
        public string CRMActivityKindName { get; set; }
    }
}
