/*
 * Describes a production formula together with its product, order, customer, inventory and
 * cost-center references, its estimated costs and six child collections. The constructor creates
 * every child list empty, so a fresh instance can be filled row by row without null checks.
 * FormulaStatusName is derived by comparing FormulaStatusCode with EnumFormulaStatus. All other
 * properties store whatever is assigned, with no validation.
 */
using System.Collections.Generic;
namespace DORSANEX.IndustrialAccModel
{
    public class FormulaModel
    {
        private int _FormulaId;
        private string _FormulaCode;
        private string _FormulaName;
        private decimal _Amount;
        private string _FormulaStatusName;
        /// <summary>
        /// Creates six lists here; each one stays non-null until a caller assigns null through its
        /// public setter.
        /// </summary>
        public FormulaModel()
        {
            LstIngredients = new List<IngredientsModel>();
            LstLossProduct = new List<LossProductModel>();
            LstCapsule = new List<CapsuleModel>();
            LstQualityControl = new List<QualityControlModel>();
            LstFormulaToCenterBase = new List<FormulaToCenterBaseModel>();
            LstFormulaToWorkStation = new List<FormulaToWorkStationModel>();
         }
        /// <summary>
        /// This is the Guid key. FormulaToCenterBaseModel and FormulaToWorkStationModel each carry
        /// their own GFormulaId, but nothing here fills it in when items are added to the lists.
        /// </summary>
        public System.Guid GFormulaId { get; set; }
        /// <summary>
        /// The setter body only stores the value and runs no side effects on assignment.
        /// </summary>
        public int FormulaId
        {
            get => _FormulaId;
            set { _FormulaId = value;
            }
        }
        public string FormulaCode
        {
            get =>  _FormulaCode;
            set { 
                 _FormulaCode=value;
            }
        }
        public string FormulaName { get => _FormulaName; set => _FormulaName = value; }
        public string FormulaDesc { get; set; }
        /// <summary>
        /// The date is kept as a string, so its format is whatever the caller supplies; nothing
        /// here parses it.
        /// </summary>
        public string FormulaDate { get; set; }
        public System.Guid GProductionOrderId { get; set; }
        public string OrderNo { get; set; }
        public System.Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public System.Guid GInvID { get; set; }
        public System.Guid GProductId { get; set; }
        public decimal Amount { get => _Amount; set => _Amount = value; }
        public System.Guid GLastProductId { get; set; }
        public string LastProductCode { get; set; }
        public string LastProductName { get; set; }
        public string LastProductVahed { get; set; }
        public string LastProductFaniNo { get; set; }
        public int ProductScale { get; set; }
        public decimal AmountScale { get; set; }
        public int InvKalaTypeId { get; set; }
        public string InvKalaTypeName { get; set; }
        /// <summary>
        /// Stored as a byte and read by FormulaStatusName to choose the status text.
        /// </summary>
        public byte FormulaStatusCode { get; set; }
        /// <summary>
        /// Returns "فعال" only when FormulaStatusCode equals the byte value of
        /// EnumFormulaStatus.فعال, and "غیرفعال" for any other code. An assigned value goes to
        /// _FormulaStatusName, which the getter ignores.
        /// </summary>
        public string FormulaStatusName { get => FormulaStatusCode == (byte)EnumFormulaStatus.فعال ? "فعال" : "غیرفعال"; set => _FormulaStatusName = value; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        public string ProductUnit { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public System.Guid GKalaSecUnitID { get; set; }
        /// <summary>
        /// The secondary-unit quantity is held separately from Amount, and no conversion between
        /// the two happens here.
        /// </summary>
        public decimal SecUnitQuantity { get; set; }
        public string SecUnitName { get; set; }
        public System.Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName { get; set; }
        public System.Guid CenterProjectId1 { get; set; }
        public string VcpCode1 { get; set; }
        public string VcpName1 { get; set; }
        public System.Guid CenterProjectId2 { get; set; }
        public string VcpCode2 { get; set; }
        public string VcpName2 { get; set; }
        public System.Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }
        public string FaniNo { get; set; }
        public string KalaDesc { get; set; }
        public string KalaDesc2 { get; set; }
        public string KalaDesc3 { get; set; }
        public string KalaDesc4 { get; set; }
        public string barCode { get; set; }
        public string code1 { get; set; }
        public string name1 { get; set; }
        public string code2 { get; set; }
        public string name2 { get; set; }
        public string code3 { get; set; }
        public string name3 { get; set; }
        public string code4 { get; set; }
        public string name4 { get; set; }
        public string code5 { get; set; }
        public string name5 { get; set; }
        public string code6 { get; set; }
        public string name6 { get; set; }



        public List<IngredientsModel> LstIngredients { get; set; }

        public List<LossProductModel> LstLossProduct { get; set; }

        public List<CapsuleModel> LstCapsule { get; set; }
        public List<QualityControlModel> LstQualityControl { get; set; }
        public List<FormulaToCenterBaseModel> LstFormulaToCenterBase { get; set; }
        public List<FormulaToWorkStationModel> LstFormulaToWorkStation { get; set; }
        public System.Guid GCbId { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public string WorkStationCode { get; set; }
        public string WorkStationName { get; set; }
        /// <summary>
        /// The estimated cost figures are stored as given; nothing in this class sums or derives
        /// them.
        /// </summary>
        public decimal EstMavadCost { get; set; }
        public decimal EstDastmozd { get; set; }
        public decimal EstSarbar { get; set; }

    }
}
