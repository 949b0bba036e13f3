/*
 * Ties a formula to a work station and a machine, and optionally a service. It records function
 * and setup-time text, a from/to time window, vahed1, a standard amount, and sale-request and
 * project-center fields. All properties only store assigned values.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class FormulaToWorkStationModel
    {
        private int _FormulaToWorkStationId;
        private string _wFunction;
        private string _SetupTime;
        public FormulaToWorkStationModel() { }
        /// <summary>
        /// Both a Guid and an int id exist, with no link kept between them.
        /// </summary>
        public System.Guid GFormulaToWorkStationId { get; set; }
        public int FormulaToWorkStationId { get => _FormulaToWorkStationId; set => _FormulaToWorkStationId = value; }
        public System.Guid GFormulaId { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public System.Guid GWorkStationId { get; set; }
        public string WorkStationCode { get; set; }
        public string WorkStationName { get; set; }
        public System.Guid GMachineId { get; set; }
        public string MachineCode { get; set; }
        public string MachineName { get; set; }
        public string wFunction { get => _wFunction; set => _wFunction = value; }
        /// <summary>
        /// SetupTime, FromTime and ToTime are strings; nothing here parses them or enforces any
        /// order between FromTime and ToTime.
        /// </summary>
        public string SetupTime { get => _SetupTime; set => _SetupTime = value; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public System.Guid GServiceID { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string vahed1 { get; set; }
        /// <summary>
        /// This is the only numeric quantity in the class, and it is not tied to vahed1 or to any
        /// conversion here.
        /// </summary>
        public decimal StandardAmount { get; set; }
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
    }
}
