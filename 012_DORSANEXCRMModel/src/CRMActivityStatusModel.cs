/*
 * Holds one activity status: a byte code and its name string.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityStatusModel
    {
        public byte CRMActivityStatusCode { get; set; }
        public string CRMActivityStatusName { get; set; }
    }
}
