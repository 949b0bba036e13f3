/*
 * Describes one QC check line under a ProductionQCModel, tied by ProductionQCID. It holds the QC
 * index and the test method, each as id, code and name, and free-text standard range, resources
 * and description. It also links to a sale request, two CenterProject entries and a Masraf unit.
 * All members are plain properties with no logic.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionQCDetailModel
    {
        public ProductionQCDetailModel()
        {
        }

        public Guid ProductionQCDetailID { get; set; }
        public Guid ProductionQCID { get; set; }
        public Guid QCIndexID { get; set; }
        public string QCIndexCode { get; set; }
        public string QCIndexName { get; set; }

        public Guid TestMethodID { get; set; }
        public string TestMethodCode { get; set; }
        public string TestMethodName { get; set; }

        /// <summary>
        /// StandardRange is free text, so no numeric bounds are checked here.
        /// </summary>
        public string StandardRange { get; set; }
        public string TestResources { get; set; }
        public string QualityControlDesc { get; set; }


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
