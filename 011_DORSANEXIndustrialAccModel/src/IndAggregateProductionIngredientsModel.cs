/*
 * Holds one ingredient row of an aggregate production, tied to its master by
 * GIndAggregateProductionMasterId. It carries item and inventory references, the amount,
 * ArzeshTaghribi and secondary-unit fields. Nothing is derived; each property returns what was
 * last assigned.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class IndAggregateProductionIngredientsModel
    {
        private int _IndAggregateProductionIngredientsId;
        private decimal _Amount;
        public IndAggregateProductionIngredientsModel() { }
        public System.Guid GIndAggregateProductionIngredientsId { get; set; }
        public int IndAggregateProductionIngredientsId { get => _IndAggregateProductionIngredientsId; set => _IndAggregateProductionIngredientsId = value; }
        public System.Guid GIndAggregateProductionMasterId { get; set; }
        public System.Guid GKalaId { get; set; }
        public decimal Amount { get => _Amount; set => _Amount = value; }
        public System.Guid GInvID { get; set; }
        public string InvName { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }
        /// <summary>
        /// Stored as given and not computed from Amount here.
        /// </summary>
        public decimal ArzeshTaghribi { get; set; }
        public System.Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        /// <summary>
        /// Sits beside Amount with no conversion between the two.
        /// </summary>
        public decimal SecUnitQuantity { get; set; }
    }
}
