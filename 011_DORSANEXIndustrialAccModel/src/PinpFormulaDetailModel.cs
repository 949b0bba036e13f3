/*
 * Describes one line of a PinpFormula. It holds the Kala it covers, the GInvID and InvName pair,
 * amounts in the main and secondary unit, percent, standard and loss figures, and three separate
 * price parts. Each line owns its own PinpFormulaIngModel rows, which point back to it through
 * GPinpFormulaDetailID.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class PinpFormulaDetailModel
    {
        public PinpFormulaDetailModel()
        {
            // Created empty here, so a line with no ingredient rows has Count 0 rather than null.
            LstPinpFormulaIng = new List<PinpFormulaIngModel>();
        }

        public int PinpFormulaDetailID { get; set; }
        public Guid GPinpFormulaDetailID { get; set; }
        public Guid GPinpFormulaID { get; set; }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public decimal Amount { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }

        public decimal KalaPercent { get; set; }
        public decimal KalaStandard { get; set; }
        public decimal KalaLoss { get; set; }

        /// <summary>
        /// The three price parts are stored apart, and nothing in this class adds them up.
        /// </summary>
        public decimal IngredientsPrice { get; set; }
        public decimal PaymentPrice { get; set; }
        public decimal OverheadPrice { get; set; }


        public List<PinpFormulaIngModel> LstPinpFormulaIng { get; set; }
    }
}
