/*
 * Holds one invoice-wide element: its key, its invoice, the sale element applied, a percent, an
 * amount and a reason title.
 */
using System;

namespace BuyAndSale.Entity
{
    /// <summary>An addition or deduction on the whole invoice (dbo.SaleFactorElement).</summary>
    public class SaleFactorElementModel
    {
        public Guid GSaleFactorElementID { get; set; }
        public Guid GSaleFactorMasterID { get; set; }
        /// <summary>
        /// Matches a SaleElementModel's GSaleElementsID.
        /// </summary>
        public Guid GSaleElementID { get; set; }
        public decimal ElementPercent { get; set; }
        public decimal ElementPrice { get; set; }
        public string ReasonTitle { get; set; }
    }
}
