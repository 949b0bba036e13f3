/*
 * Holds one payment mode as an int key, a Guid key, a code and a name, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class PaymentModeModel
    {
        public int PaymentModeID { get; set; }
        public Guid GPaymentModeID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
