/*
 * Holds one loss-product row of an aggregate production, tied to its master by
 * GIndAggregateProductionMasterId. It carries item and inventory references, Amount, Cost and
 * secondary-unit fields. It has the same shape as the ingredients row, with Cost added and
 * ArzeshTaghribi left out.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class IndAggregateProductionLossProductModel
    {
        private int _IndAggregateProductionLossProductId;
        private decimal _Amount;
        private decimal _Cost;
        public IndAggregateProductionLossProductModel() { }
        public System.Guid GIndAggregateProductionLossProductId { get; set; }
        public int IndAggregateProductionLossProductId { get => _IndAggregateProductionLossProductId; set => _IndAggregateProductionLossProductId = value; }
        public System.Guid GIndAggregateProductionMasterId { get; set; }
        public System.Guid GKalaId { get; set; }
        public decimal Amount { get => _Amount; set => _Amount = value; }
        public System.Guid GInvID { get; set; }
        /// <summary>
        /// Cost is stored as assigned, not derived from Amount.
        /// </summary>
        public decimal Cost { get => _Cost; set => _Cost = value; }
        public string InvName { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }
        public System.Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }




    }
}
