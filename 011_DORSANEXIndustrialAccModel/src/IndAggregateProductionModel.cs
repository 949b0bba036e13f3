/*
 * Describes one production run within an aggregate production master, linked by
 * GIndAggregateProductionMasterId. It records the formula, the work shift, start and end times,
 * the amount, secondary-unit data and reference numbers. All properties are plain storage with no
 * checks.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IndAggregateProductionModel
    {
        private int _IndAggregateProductionId;
        private string _StartTime;
        private string _EndTime;
        private decimal _Amount;

        public IndAggregateProductionModel() { }
        public System.Guid GIndAggregateProductionId { get; set; }
        public System.Guid GIndAggregateProductionMasterId { get; set; }
        public int IndAggregateProductionId { get => _IndAggregateProductionId; set => _IndAggregateProductionId = value; }
        /// <summary>
        /// Start and end times are strings; nothing here parses them or checks that EndTime comes
        /// after StartTime.
        /// </summary>
        public string StartTime { get => _StartTime; set => _StartTime = value; }
        public string EndTime { get => _EndTime; set => _EndTime = value; }
        public System.Guid GFormulaId { get; set; }
        public decimal Amount { get => _Amount; set => _Amount = value; }
        public string InvName { get; set; }
        public string ProductUnit { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public System.Guid GWorkShiftId { get; set; }
        public string WorkShiftTitle { get; set; }
        /// <summary>
        /// SefareshNo, RadyabiNo and AtfNo are free strings with no format checks.
        /// </summary>
        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }
        public System.Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public string AtfNo { get; set; }

    }
}
