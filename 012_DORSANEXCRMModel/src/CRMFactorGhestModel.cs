/*
 * Holds one Ghest row of a CRMFactorServiceModel, referenced by GCRMFactorServiceID, with its
 * number, amounts, dates and a byte DaryaftTypeCode.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMFactorGhestModel
    {
        public Guid GCRMFactorGhestID { get; set; }
        /// <summary>
        /// PayDate and GhestDate are DateTime values, unlike the string dates of the other models,
        /// and read as DateTime.MinValue when unset.
        /// </summary>
        public DateTime PayDate { get; set; }
        public decimal PayPrice { get; set; }
        public decimal GhestPrice { get; set; }
        public Guid GDaryaftID { get; set; }
        public Guid GCRMFactorServiceID { get; set; }
        public int GhestNo { get; set; }
        public DateTime GhestDate { get; set; }
        public bool UserCreate { get; set; }
        public byte DaryaftTypeCode { get; set; }
        public Guid GCustomerId { get; set; }
    }
}
