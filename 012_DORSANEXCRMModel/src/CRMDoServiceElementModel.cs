/*
 * Holds one element at the level of a whole service record, keyed to it by GCRMDoServiceID, with
 * int calculation codes and a priority.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMDoServiceElementModel
    {
        public int CRMDoServiceElementID { get; set; }
        public Guid GCRMDoServiceElementID { get; set; }
        public Guid GCRMDoServiceID { get; set; }
        public Guid GSaleElementID { get; set; }
        /// <summary>
        /// CalcKindCode is int here but byte in CRMDoServiceDetailElementModel, so copying between
        /// the two needs a cast.
        /// </summary>
        public int CalcKindCode { get; set; }
        public int CalcPreority { get; set; }
        public int ElementKindCode { get; set; }
        public string ElementName { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
        public int OperativeCode { get; set; }
        /// <summary>
        /// TotPrice is stored, not computed, so it changes only when assigned; nothing here relates
        /// it to ElementPercent or ElementPrice.
        /// </summary>
        public decimal TotPrice { get; set; }
        public Guid GCompanyID { get; set; }
    }
}
