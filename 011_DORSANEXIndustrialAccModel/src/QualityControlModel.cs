/*
 * Describes one quality-control check attached to a formula by GFormulaID. It refers to a
 * QCIndexModel by QCIndexID and to a TestMethodModel by TestMethodID, with their codes and names
 * copied alongside. StandardRange and TestResources are free text that nothing here parses. The
 * sale-request, two center-project and MasrafUnit fields repeat the group used on the production
 * models.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class QualityControlModel
    {
        public QualityControlModel()
        {

        }

        public Guid QualityControlID { get; set; }

        public Guid GFormulaID { get; set; }

        public Guid QCIndexID { get; set; }

        public string QCIndexCode { get; set; }

        public string QCIndexName { get; set; }

        public Guid TestMethodID { get; set; }

        public string TestMethodCode { get; set; }

        public string TestMethodName { get; set; }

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
