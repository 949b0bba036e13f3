/*
 * Plain data holder that ties a contract to a sale element, with that element's name, calculation
 * kind and percent.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractZaribModel
    {
        public Guid GPeymanContractID { get; set; }
        public Guid GSaleElementID { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GPeymanContractZaribID { get; set; }
        public string ElementName { get; set; }
        public int CalcKindCode { get; set; }
        public string CalcKindName { get; set; }
        /// <summary>
        /// A decimal percent that nothing here limits to any range.
        /// </summary>
        public decimal SaleElementPercent { get; set; }
    }
}
