/*
 * Holds one ingredient row under a product line, linked upward by both GPinpProductID and
 * GPinpProductDetailID. It carries its Kala, amount, unit price and secondary-unit data, and
 * TotalPrice is derived on each read.
 */
using System;


namespace DORSANEX.IndustrialAccModel
{
    public class PinpProductIngModel
    {

        public PinpProductIngModel()
        {
            
        }

        public Guid GPinpProductIngID { get; set; }
        public Guid GPinpProductID { get; set; }
        public Guid GPinpProductDetailID { get; set; }
        public Guid GInvID { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public string FaniNo { get; set; }

        public decimal IngAmount { get; set; }

        public decimal UnitPrice { get; set; }
        public decimal TotalPrice
        {
            get
            {
                // Computed as UnitPrice times IngAmount on every read; for example, 1.5 and 8 give
                // 12.0. Change those inputs to change the total.
                return this.UnitPrice * this.IngAmount;
            }
            set
            {
                this._TotalPrice = value;
            }
        }
        public Guid GSecUnitId { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }

        private decimal _TotalPrice;
    }
}
