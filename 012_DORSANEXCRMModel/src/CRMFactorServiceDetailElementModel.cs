/*
 * Holds one element applied to a factor service detail line, linked by GCRMFactorServiceDetailID
 * and GCRMFactorServiceID. It has the same properties as CRMDoServiceDetailElementModel, with only
 * the key names changed.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMFactorServiceDetailElementModel
    {
        public int CRMFactorServiceDetailElementID { get; set; }
        public Guid GCRMFactorServiceDetailElementID { get; set; }
        public Guid GCRMFactorServiceDetailID { get; set; }
        public Guid GCRMFactorServiceID { get; set; }
        public Guid GElementID { get; set; }
        public byte CalcKindCode { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
        public string ElementName { get; set; }
        public Guid GCompanyID { get; set; }
    }
}
