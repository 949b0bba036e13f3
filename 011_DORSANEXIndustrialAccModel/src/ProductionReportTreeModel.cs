/*
 * Represents one node of a production report. It has product and Kala identifiers, PrType, amount
 * figures, the inventory kind, three price parts with their derived total, production quantities
 * and work time.
 */
using System;


namespace DORSANEX.IndustrialAccModel
{
    public class ProductionReportTreeModel
    {
        public ProductionReportTreeModel()
        {
          
        }

        public Guid GProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public int PrType { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountScale { get; set; }
        public decimal AmountPrice { get; set; }

        public string GroupName { get; set; }

        public Guid GKalaId { get; set; }

        public string KalaNo { get; set; }

        public string KalaName { get; set; }

        public string Vahed { get; set; }

        public string FaniNo { get; set; }

        public string barCode { get; set; }

        public int InvKalaTypeId { get; set; }
        public string InvKalaTypeName { get; set; }

        public decimal IngPrice { get; set; }
        public decimal PaymentPrice { get; set; }
        public decimal SarbarPrice { get; set; }

        private decimal _SumPrice;

        public decimal SumPrice
        {
            // Each read adds IngPrice, PaymentPrice and SarbarPrice; for example, 100 + 30 + 20
            // gives 150. Change the parts to change the sum.
            get { return IngPrice + PaymentPrice + SarbarPrice; }
            set { this._SumPrice = value; }
        }

        public decimal TolidAmount { get; set; }
        public decimal IngTolidAmount { get; set; }

        public decimal WorkTime { get; set; }
    }
}
