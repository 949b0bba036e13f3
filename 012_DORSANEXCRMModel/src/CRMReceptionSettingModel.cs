/*
 * Holds one setting row: a Url string and its Guid key.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMReceptionSettingModel
    {
        public string Url { get; set; }
        public Guid GCRMReceptionSettingId { get; set; }
    }
}
