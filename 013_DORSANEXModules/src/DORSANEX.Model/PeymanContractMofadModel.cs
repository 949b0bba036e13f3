/*
 * Plain data holder of one line tied to a contract and an operation by Guid keys, with decimal
 * amounts.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractMofadModel
    {
        public Guid GPeymanContractMofadID { get; set; }
        public Guid GPeymanContractID { get; set; }
        public Guid GPeymanContractOperID { get; set; }
        public string MofadOperDesc { get; set; }
        public decimal MofadAmount { get; set; }
        public decimal MofadUnitPrice { get; set; }
        /// <summary>
        /// MofadTotalPrice is stored, not derived: nothing here makes it equal MofadAmount times
        /// MofadUnitPrice (for example 3 × 1000 = 3000).
        /// </summary>
        public decimal MofadTotalPrice { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
