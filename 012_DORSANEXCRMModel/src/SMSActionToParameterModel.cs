/*
 * Plain data holder that links a parameter id to an action field id under its own Guid, with the
 * parameter's name beside them.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSActionToParameterModel
    {
        public Guid SMSActionToParameterID { get; set; }
        public Guid GParameterID { get; set; }
        public Guid ActionFieldID { get; set; }
        public string ParameterName { get; set; }
    }
}
