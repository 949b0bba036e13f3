/*
 * Holds one service with Guid and int keys, a code, a name, a decimal price and a DoTime string
 * that this type does not parse.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmServiceModel
    {
        public Guid GCrmServiceID { get; set; }
        public int CrmServiceID { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string DoTime { get; set; }
        public decimal Price { get; set; }
    }
}
