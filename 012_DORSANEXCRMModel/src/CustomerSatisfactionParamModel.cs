/*
 * Holds one satisfaction parameter as a Guid key and its CSTitle.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerSatisfactionParamModel
    {
        public Guid GCSParamID { get; set; }
        public string CSTitle { get; set; }
    }
}
