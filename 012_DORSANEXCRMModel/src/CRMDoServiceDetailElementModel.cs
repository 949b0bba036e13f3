/*
 * Holds one element applied to a service detail line, linked by GCRMDoServiceDetailID and
 * GCRMDoServiceID. It has a byte CalcKindCode and both ElementPercent and ElementPrice as
 * decimals; no calculation happens here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMDoServiceDetailElementModel
    {
        public int CRMDoServiceDetailElementID { get; set; }
        public Guid GCRMDoServiceDetailElementID { get; set; }
        public Guid GCRMDoServiceDetailID { get; set; }
        public Guid GCRMDoServiceID { get; set; }
        public Guid GElementID { get; set; }
        public byte CalcKindCode { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
        public string ElementName { get; set; }
        public Guid GCompanyID { get; set; }
    }
}
