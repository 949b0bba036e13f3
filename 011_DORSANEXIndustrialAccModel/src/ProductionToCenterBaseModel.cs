/*
 * Links a production, by GProductionId, to a center, by GCbId, and holds personnel and machine
 * function values as strings. CbName and CbCode are display copies of the center. The
 * sale-request, two center-project and MasrafUnit groups repeat the same fields found on the
 * production order models. Every property only stores its value.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionToCenterBaseModel
    {
        private int _ProductionToCenterBaseId;
        private string _PersonelFunction;
        private string _MachineFunction;
        public ProductionToCenterBaseModel()
        {

        }
        public Guid GProductionToCenterBaseId { get; set; }
        public int ProductionToCenterBaseId
        {
            get { return _ProductionToCenterBaseId; }
            set { _ProductionToCenterBaseId = value; }
        }
        public Guid GProductionId { get; set; }
        public Guid GCbId { get; set; }
        /// <summary>
        /// PersonelFunction and MachineFunction are strings, so any numeric use has to parse them
        /// outside this class.
        /// </summary>
        public string PersonelFunction
        {
            get { return _PersonelFunction; }
            set { _PersonelFunction = value; }
        }

        public string MachineFunction
        {
            get { return _MachineFunction; }
            set { _MachineFunction = value; }
        }

        public string CbName { get; set; }
        public string CbCode { get; set; }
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
