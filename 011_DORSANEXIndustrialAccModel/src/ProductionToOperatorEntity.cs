/*
 * Links an employee, by GEmployID with its code and name, to a production identified by
 * GProductionID. It records a ProductQuantity alongside sale-request and project-center fields.
 * Every member is an auto-property, so values are stored as given, and unset ones keep their type
 * defaults.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class ProductionToOperatorEntity
    {
        public ProductionToOperatorEntity() { }
        /// <summary>
        /// Holds both an int and a Guid id; nothing here keeps them in step.
        /// </summary>
        public int ProductionToOperatorID { get; set; }
        public System.Guid GProductionToOperatorID { get; set; }
        public System.Guid GProductionID { get; set; }
        public System.Guid GEmployID { get; set; }
        public string EmpCode { get; set; }
        public string EmpName { get; set; }

        public decimal ProductQuantity { get; set; }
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
