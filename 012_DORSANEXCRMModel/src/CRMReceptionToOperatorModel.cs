/*
 * Links a reception to an operator by Guids and adds a byte PersonToOperatorType; the row's own
 * key CRMReceptionToOperatorID is also a Guid.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMReceptionToOperatorModel
    {
        public Guid CRMReceptionToOperatorID { get; set; }
        public Guid GCRMReceptionID { get; set; }
        public Guid GOperatorID { get; set; }
        public Guid GSubDetailID { get; set; }
        public byte PersonToOperatorType { get; set; }
    }
}
