/*
 * Carries a PinpProduct header. It holds a number, date and times kept as strings, the formula it
 * uses through GPinpFormulaId, the Kala with main and secondary-unit amounts, and
 * production-order, customer and company references. Detail lines live in LstPinpProductDetail,
 * and header-level serials live in LstKalaSerials, which KalaSerialCount reads. The constructor
 * creates both lists, so a new instance is ready for items.
 */
using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccModel
{
    public class PinpProductModel
    {
        public PinpProductModel()
        {
            // Created here so a new header has empty, non-null lists. KalaSerialCount needs
            // LstKalaSerials to be non-null.
            LstPinpProductDetail = new List<PinpProductDetailModel>();
            LstKalaSerials = new List<KalaSerialModel>();
        }

        public int PinpProductID { get; set; }
        public Guid GPinpProductID { get; set; }
        public string PinpProductNo { get; set; }
        public Guid GPinpFormulaId { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string AtfNo { get; set; }
        /// <summary>
        /// The date and both times are plain strings, so this class does no parsing or range check
        /// on them.
        /// </summary>
        public string PinpProductDate { get; set; }
        public int FinancialYear { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string pDesc { get; set; }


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
        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }

        public Guid GProductionOrderId { get; set; }
        public string OrderNo { get; set; }
        public string OrderDate { get; set; }
        public string OrderCustNo { get; set; }
        public string OrderCustName { get; set; }
        public bool HavePeymankar { get; set; }


        public Guid GCustomerID { get; set; }

        public string CustNo { get; set; }
        public string CustName { get; set; }

        public Guid GCompanyID { get; set; }

        public List<PinpProductDetailModel> LstPinpProductDetail { get; set; }

        public List<KalaSerialModel> LstKalaSerials { get; set; }

        private int _KalaSerialCount;
        public int KalaSerialCount
        {
            // Returns LstKalaSerials.Count when read, so an empty list gives 0. The count follows
            // the list, so add or remove serials to change it.
            get { return this.LstKalaSerials.Count; }
            set { this._KalaSerialCount = value; }
        }
        public bool KalaSerialForce { get; set; }
    }
}
