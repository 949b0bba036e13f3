/*
 * Holds one send record of a reception, linked by GCRMReceptionID, with date, description and
 * receiver strings and a SendSMSCheck flag.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMReceptionSendModel
    {
        public Guid GCRMReceptionSendID { get; set; }
        public string PSDate { get; set; }
        public string PSDescription { get; set; }
        public string PSReciever { get; set; }
        public Guid GCRMReceptionID { get; set; }
        public bool SendSMSCheck { get; set; }
    }
}
