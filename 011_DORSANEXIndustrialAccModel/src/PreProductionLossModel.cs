/*
 * Serializable data holder for one loss line linked by GPreProductionId, naming the item and
 * inventory, a loss kind by int id and name, and an Amount with UnitPrice.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    [Serializable]
    public class PreProductionLossModel
    {
        public Guid GPreProductionLossId { set; get; }
        public Guid GInvID { set; get; }
        public Guid GKalaId { set; get; }
        public string KalaName { set; get; }
        public string KalaNo { set; get; }
        public Guid GPreProductionId { set; get; }
        public int ProductionLossKindId { set; get; }
        public string ProductionLossKindName { set; get; }
        public decimal Amount { set; get; }
        public decimal UnitPrice { set; get; }

        public PreProductionLossModel()
        {
        }
    }

}
