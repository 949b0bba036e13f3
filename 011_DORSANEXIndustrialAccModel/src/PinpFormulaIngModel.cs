/*
 * Holds one ingredient row under a formula line, linked upward by both GPinpFormulaID and
 * GPinpFormulaDetailID. It carries its Kala, amount, unit price and secondary-unit data, and
 * TotalPrice is derived on each read.
 */
using System;


namespace DORSANEX.IndustrialAccModel
{
    public class PinpFormulaIngModel
    {

        public PinpFormulaIngModel()
        {
            
        }

        public Guid GPinpFormulaIngID { get; set; }
        public Guid GPinpFormulaID { get; set; }
        public Guid GPinpFormulaDetailID { get; set; }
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
        /// <summary>
        /// Every read computes UnitPrice times IngAmount. For example, 2.5 and 4 give 10.0. To
        /// change the total, change those two inputs.
        /// </summary>
        public decimal TotalPrice
        {
            get
            {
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
