/*
 * Data holder for a loss product line of a formula. It ties GFormulaId to an item via GKalaId and
 * carries an Amount, a Cost and an inventory GInvID, followed by display codes and names and
 * second-unit data. Every member is a plain get/set property with no computed values or
 * validation.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class LossProductModel
    {
        #region Private Fields
        private Int32 _LossProductId;
        private decimal _Amount;
        private decimal _Cost;
        #endregion

        #region Constructors
        public LossProductModel()
        {

        }
        #endregion

        #region Public Properties

        public Guid GLossProductId { get; set; }
        public Int32 LossProductId
        {
            get => _LossProductId;
            set => _LossProductId = value;
        }

        public Guid GFormulaId { get; set; }

        public Guid GKalaId { get; set; }
        /// <summary>
        /// Amount and Cost are separate decimals that both default to 0. No total or unit cost is
        /// derived from them here.
        /// </summary>
        public decimal Amount
        {
            get => _Amount;
            set => _Amount = value;
        }

        public Guid GInvID { get; set; }
        public decimal Cost
        {
            get => _Cost;
            set => _Cost = value;
        }
        #endregion

        public String InvName { get; set; }
        public string KalaNo { get; set; }
        public String KalaName { get; set; }
        public String KalaUnitName { get; set; }

        /// <summary>
        /// Effective is false on a new instance, and Scale is 0 until it is assigned.
        /// </summary>
        public bool Effective { get; set; }

        public decimal Scale { get; set; }

        public string FormulaCode { get; set; }
        public String FormulaName { get; set; }

        public Guid GKalaSecUnitID { get; set; }
        /// <summary>
        /// The second-unit quantity is carried as given and is not converted from Amount in this
        /// class.
        /// </summary>
        public decimal SecUnitQuantity { get; set; }
        public string SecUnitName { get; set; }

        #region Non maped fields

        public Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName { get; set; }

        public Guid CenterProjectId1 { get; set; }
        public string VcpCode1 { get; set; }
        public string VcpName1 { get; set; }

        public Guid CenterProjectId2 { get; set; }
        public string VcpCode2 { get; set; }
        public string VcpName2 { get; set; }

        public Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }
        #endregion
    }
}
