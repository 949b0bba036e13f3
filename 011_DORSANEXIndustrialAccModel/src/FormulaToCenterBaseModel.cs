/*
 * Links a formula, by GFormulaId, to a base identified by GCbId. It carries personnel and machine
 * function text, Avgprice and Standardprice, SarbarAvgPrice and SarbarStandardPrice, and
 * sale-request and project-center fields. Every property is plain storage, with no derived or
 * checked value.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class FormulaToCenterBaseModel
    {
        private int _FormulaToCenterBaseId;
        private string _PersonelFunction;
        private string _MachineFunction;

        public FormulaToCenterBaseModel()
        {

        }
        public System.Guid GFormulaToCenterBaseId { get; set; }
        public int FormulaToCenterBaseId { get => _FormulaToCenterBaseId; set => _FormulaToCenterBaseId = value; }
        public System.Guid GFormulaId { get; set; }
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
        public System.Guid GCbId { get; set; }
        /// <summary>
        /// Both function values are strings, so any numeric meaning is left to whoever parses them.
        /// </summary>
        public string PersonelFunction { get => _PersonelFunction; set => _PersonelFunction = value; }
        public string MachineFunction { get => _MachineFunction; set => _MachineFunction = value; }
        public string CbName { get; set; }
        public string CbCode { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        /// <summary>
        /// Each price is stored on its own; nothing here computes one price from another or from
        /// the function strings.
        /// </summary>
        public decimal Avgprice { get; set; }
        public decimal Standardprice { get; set; }

        public decimal SarbarAvgPrice { get; set; }

        public decimal SarbarStandardPrice { get; set; }
    }
}
