/*
 * Header record for an aggregate production, carrying its keys, number, DateTime date and
 * FinancialYear, with the date offered a second time as text.
 */
using System;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccModel
{
    public class IndAggregateProductionMasterModel
    {
        private string _ShamsiProductionDate;
        public IndAggregateProductionMasterModel()
        {
            
        }
        public Guid GIndAggregateProductionMasterId { get; set; }
        public int IndAggregateProductionMasterId { get; set; }
        public string IndAggregateProductionNo{ get; set; }
        public DateTime IndAggregateProductionDate { get; set; }
        /// <summary>
        /// Each read converts IndAggregateProductionDate with AHelper.ToShamsi, so the result
        /// follows that date (DateTime.MinValue when never set) rather than any value assigned to
        /// this property.
        /// </summary>
        public string ShamsiProductionDate {
            get { return AHelper.ToShamsi(IndAggregateProductionDate); }
            set { _ShamsiProductionDate = value; }
        }

        public int FinancialYear { get; set; }
    }
}
