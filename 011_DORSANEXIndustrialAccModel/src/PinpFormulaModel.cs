/*
 * Represents a PinpFormula header: code and name, the Kala given by GPinpKalaID with main and
 * secondary-unit quantities, a status byte, and production-order, customer and company references.
 * Its lines sit in LstPinpFormulaDetail, and each line holds its own ingredient rows, so the data
 * forms a three-level tree of header, lines and ingredients.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class PinpFormulaModel
    {
        public PinpFormulaModel()
        {
            // The line list starts empty, so a new formula has zero lines instead of null.
            LstPinpFormulaDetail = new List<PinpFormulaDetailModel>();
        }

        public int PinpFormulaID { get; set; }
        public Guid GPinpFormulaID { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }

        public Guid GPinpKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public decimal Amount { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }



        public byte FormulaStatusCode { get; set; }
        private string _FormulaStatusName;
        public string FormulaStatusName
        {
            // FormulaStatusCode 1 gives the first fixed Persian label, and any other value, such
            // as 0 or 2, gives the second. The label is derived on every read, so set
            // FormulaStatusCode to change it.
            get { return this.FormulaStatusCode == 1 ? "فعال" : "غیرفعال"; }
            set { this._FormulaStatusName = value; }
        }

        public Guid GProductionOrderId { get; set; }
        public string OrderNo { get; set; }

        public Guid GCustomerID { get; set; }

        public string CustNo { get; set; }
        public string CustName { get; set; }

        public Guid GCompanyID { get; set; }

        public List<PinpFormulaDetailModel> LstPinpFormulaDetail { get; set; }
    }
}
