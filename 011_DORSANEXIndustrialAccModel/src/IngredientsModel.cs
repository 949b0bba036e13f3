/*
 * Data holder for one ingredient line of a formula. It links GFormulaId to an item through GKalaId
 * and carries amounts, percentages, loss, and source and inventory lookups. AvgTotalPrice and
 * StdTotalPrice are computed on each read by multiplying their unit price by Amount, so they
 * always follow the current Amount. Every other member is a plain property with no validation.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IngredientsModel
    {
        #region Private Fields
        private Int32 _IngredientsId;

        private decimal _Amount;
        /// <summary>
        /// These two fields receive whatever is assigned to AvgTotalPrice and StdTotalPrice. No
        /// getter in this class reads them back.
        /// </summary>
        private decimal _AvgTotalPrice;
        private decimal _StdTotalPrice;
        #endregion

        #region Constructors
        public IngredientsModel()
        {

        }
        #endregion

        #region Public Properties

        public Guid GIngredientsId { get; set; }
        public Int32 IngredientsId
        {
            get => _IngredientsId;
            set => _IngredientsId = value;
        }

        public Guid GFormulaId { get; set; }

        public Guid GKalaId { get; set; }

        /// <summary>
        /// KalaPercent, KalaStandard and KalaLoss are separate values. Nothing here derives one
        /// from another or from Amount.
        /// </summary>
        public decimal KalaPercent { get; set; }

        public decimal KalaStandard { get; set; }

        public decimal KalaLoss { get; set; }

        public decimal Amount
        {
            get => _Amount;
            set => _Amount = value;
        }

        /// <summary>
        /// AmountScale and Scale are independent properties, and neither is applied to Amount by
        /// this class.
        /// </summary>
        public decimal AmountScale { get; set; }
        public Int32 InvKalaTypeId { get; set; }
        #endregion
        public String InvKalaTypeName { get; set; }

        /// <summary>
        ///  مربوط به منابع تامین متفرقه
        /// </summary>
        public Guid GCbId { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }


        public Guid GTaminInvID { get; set; }
        public String TaminInvCode { get; set; }
        public String TaminInvName { get; set; }


        public Guid GInvID { get; set; }
        public String InvCode { get; set; }
        public String InvName { get; set; }

        public String SefareshNo { get; set; }
        public String RadyabiNo { get; set; }
        public string KalaNo { get; set; }
        public String KalaName { get; set; }
        public String KalaUnitName { get; set; }

        /// <summary>
        /// A new instance has Effective set to false until it is assigned.
        /// </summary>
        public bool Effective { get; set; }

        public decimal Scale { get; set; }

        public string FaniNo { get; set; }

        //~~~~~~~~~~~~~~~~~~~~~~~~~~ تعیین واحد دوم کالا به کمک ضرایب تبدیل واحدهای کالا
        public Guid GKalaSecUnitID { get; set; }
        /// <summary>
        /// SecUnitQuantity is stored as given. It is not converted from Amount here.
        /// </summary>
        public decimal SecUnitQuantity { get; set; }
        public string SecUnitName { get; set; }
        //~~~~~~~~~~~~~~~~~~~~~~~~~~ فیلدهای اضافی جهت محاسبه تابلوی مالی بودجه/ بهای میانگین درهر واحد اولیه
        public decimal IndexSAD { get; set; }
        public decimal KalaAmount { get; set; }

        public String IngDesc { get; set; }
        public decimal AvgUnitPrice { get; set; }
        public decimal AvgTotalPrice
        {
            // Computed on every read: AvgUnitPrice 2.5 with Amount 4 gives 10.0. A value assigned
            // through the setter goes into _AvgTotalPrice, but this getter still returns the
            // product.
            get => AvgUnitPrice * Amount;
            set => _AvgTotalPrice = value;
        }

        public decimal StdUnitPrice { get; set; }
        public decimal StdTotalPrice
        {
            // Works the same way as AvgTotalPrice: StdUnitPrice 12 with Amount 0.5 returns 6,
            // whatever value was last assigned.
            get => StdUnitPrice * Amount;
            set => _StdTotalPrice = value;
        }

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

        public string UsingUnit { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        #endregion
    }
}
