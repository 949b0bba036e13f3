/*
 * One line of a production order priority: it points back to its header through
 * GProductionOrderPriorityID, places a production order (GProductionOrderId, OrderNo, OrderDate,
 * AtfNo) at position PriorityNo, and carries customer, sale request, project centre and Masraf
 * unit references. ProductionOrderPriorityModel keeps these lines in
 * LstProductionOrderPriorityDetail. The class is a plain data holder: the empty constructor leaves
 * Guids at Guid.Empty, ints at 0 and strings null until a caller fills them.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionOrderPriorityDetailModel
    {
        private Guid _GProductionOrderPriorityDetailID;
        private int _ProductionOrderPriorityDetailID;
        private Guid _GProductionOrderPriorityID;
        private int _PriorityNo;
        private Guid _GProductionOrderId;
        private string _OrderNo;
        private string _OrderDate;
        private string _AtfNo;
        private string _PriorityDetailDesc;

        public ProductionOrderPriorityDetailModel()
        {
            
        }

        public Guid GProductionOrderPriorityDetailID
        {
            get { return _GProductionOrderPriorityDetailID; }
            set { _GProductionOrderPriorityDetailID = value; }
        }
        public int ProductionOrderPriorityDetailID
        {
            get { return _ProductionOrderPriorityDetailID; }
            set { _ProductionOrderPriorityDetailID = value; }
        }
        /// <summary>
        /// Links this line to a ProductionOrderPriorityModel with the same
        /// GProductionOrderPriorityID; no code here checks that it matches the header whose list
        /// holds the line.
        /// </summary>
        public Guid GProductionOrderPriorityID
        {
            get { return _GProductionOrderPriorityID; }
            set { _GProductionOrderPriorityID = value; }
        }
        /// <summary>
        /// No range or uniqueness check is made, so duplicate or zero positions are accepted as
        /// given.
        /// </summary>
        public int PriorityNo
        {
            get { return _PriorityNo; }
            set { _PriorityNo = value; }
        }
        public Guid GProductionOrderId
        {
            get { return _GProductionOrderId; }
            set { _GProductionOrderId = value; }
        }
        public string OrderNo
        {
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        /// <summary>
        /// Stored as text and never parsed here.
        /// </summary>
        public string OrderDate
        {
            get { return _OrderDate; }
            set { _OrderDate = value; }
        }
        public string AtfNo
        {
            get { return _AtfNo; }
            set { _AtfNo = value; }
        }
        public string CustNo { get; set; }
        public string CustName { get; set; }

        public string PriorityDetailDesc
        {
            get { return _PriorityDetailDesc; }
            set { _PriorityDetailDesc = value; }
        }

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
