/*
 * Holds one response type as an int key, a Guid key and a name, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class ResponseTypeModel
    {
        public int ResponseTypeID { get; set; }
        public Guid GResponseTypeID { get; set; }
        public string ResponseTypeName { get; set; }
    }
}
