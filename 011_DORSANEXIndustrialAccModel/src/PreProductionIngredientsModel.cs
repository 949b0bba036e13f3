/*
 * Serializable data holder for one ingredient line, linked by GPreProductionId and GProductionId,
 * with item, inventory, Amount, UnitPrice, three charge values and two reference numbers. Nothing
 * here computes a line total from Amount and UnitPrice.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    [Serializable]
    public class PreProductionIngredientsModel
    {
        public Guid GPreProductionIngredientsId { set; get; }
        public Guid GInvID { set; get; }
        public Guid GKalaId { set; get; }
        public string KalaName { set; get; }
        public string KalaNo { set; get; }
        public Guid GPreProductionId { set; get; }
        public decimal Amount { set; get; }
        public decimal UnitPrice { set; get; }
        public decimal Charge1 { set; get; }
        public decimal Charge2 { set; get; }
        public decimal Charge3 { set; get; }
        public Guid GProductionId { set; get; }
        public string RadyabiNo { set; get; }
        public string SefareshNo { set; get; }

        public PreProductionIngredientsModel()
        {
        }


    }
}
