/*
 * Records one work-station entry of a production: the employee, work station, machine and service
 * involved, with their codes and names. It also holds time strings for the span and the setup, and
 * a standard and an actual amount. GProductionId links the row to its production. The
 * sale-request, two center-project and MasrafUnit groups repeat the ones on ProductionOrderModel.
 * No property is derived from another; each only stores what is assigned.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionToWorkStationModel
    {
        private int _ProductionToWorkStationId;
        private string _wFunction;
        private string _SetupTime;
        public ProductionToWorkStationModel()
        {

        }
        public Guid GProductionToWorkStationId { get; set; }
        public int ProductionToWorkStationId
        {
            get { return _ProductionToWorkStationId; }
            set { _ProductionToWorkStationId = value; }
        }
        public Guid GProductionId { get; set; }
        public Guid GEmpId { get; set; }
        public string EmpCode { get; set; }
        public string EmpFullName { get; set; }
        public Guid GWorkStationId { get; set; }
        public Guid GMachineId { get; set; }
        /// <summary>
        /// wFunction and SetupTime are strings, like FromTime and ToTime, so no duration is
        /// computed in this class.
        /// </summary>
        public string wFunction
        {
            get { return _wFunction; }
            set { _wFunction = value; }
        }

        public string SetupTime
        {
            get { return _SetupTime; }
            set { _SetupTime = value; }
        }

        public string WorkStationCode { get; set; }
        public string WorkStationName { get; set; }
        public string MachineCode { get; set; }
        public string MachineName { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public Guid GServiceID { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string vahed1 { get; set; }
        /// <summary>
        /// StandardAmount and Amount are independent decimals, and nothing here links or checks one
        /// against the other.
        /// </summary>
        public decimal StandardAmount { get; set; }
        public decimal Amount { get; set; }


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

    }
}
