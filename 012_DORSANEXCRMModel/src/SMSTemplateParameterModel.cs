/*
 * Plain data holder for a named parameter of template GTemplateID, with an integer OrderNo.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSTemplateParameterModel
    {
        public Guid GParameterID { get; set; }
        public Guid GTemplateID { get; set; }
        public string ParameterName { get; set; }
        public int OrderNo { get; set; }
    }
}
