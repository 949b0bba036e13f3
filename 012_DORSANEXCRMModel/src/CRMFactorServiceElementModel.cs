/*
 * Holds one element of a whole service invoice, keyed by GCRMFactorServiceID, with int calculation
 * codes and a priority. It matches CRMDoServiceElementModel except that it has no OperativeCode or
 * TotPrice.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMFactorServiceElementModel
    {
        public int CRMFactorServiceElementID { get; set; }
        public Guid GCRMFactorServiceElementID { get; set; }
        public Guid GCRMFactorServiceID { get; set; }
        public Guid GSaleElementID { get; set; }
        public string ElementName { get; set; }
        public int CalcKindCode { get; set; }
        public int CalcPreority { get; set; }
        public int ElementKindCode { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
        public Guid GCompanyID { get; set; }
    }
}
