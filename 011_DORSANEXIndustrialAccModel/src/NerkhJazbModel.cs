/*
 * Carries a NerkhJazb record for one FinancialYear: a price, a CalcKind byte, an UpdateCB flag and
 * its detail rows, each linked back by NerkhJazbId.
 */
using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccModel
{
    public class NerkhJazbModel
    {
        public NerkhJazbModel()
        {
            // The detail list starts empty, so callers can add rows at once without a null check.
            LstNerkhJazbDetail = new List<NerkhJazbDetailModel>();
        }

        public Guid NerkhJazbId { get; set; }
        public int FinancialYear { get; set; }
        public Guid GcbId { get; set; }

        public byte CalcKind { get; set; }

       public decimal NerkhJazbPrice { get; set; }
       public bool UpdateCB { get; set; }

       public List<NerkhJazbDetailModel> LstNerkhJazbDetail { get; set; }
    }
}
