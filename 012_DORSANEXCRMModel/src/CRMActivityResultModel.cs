/*
 * Holds one activity result as a Guid key and a title string.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityResultModel
    {
        public Guid GCRMActivityResultID { get; set; }
        public string CRMActivityResultTitle { get; set; }
    }
}
