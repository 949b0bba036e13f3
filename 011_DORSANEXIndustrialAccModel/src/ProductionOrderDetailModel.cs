/*
 * Describes one line of a production order: the item ordered, the ordered and produced quantities,
 * the delivery date and the status. It also holds copies of the linked production, sale-request,
 * center-project and MasrafUnit identifiers with their codes and names. GProductionOrderId ties
 * the line to its ProductionOrderModel header. The constructor creates a TakmilDetailModel, so
 * TakmilDetail is non-null on a new instance. RemainAmount is derived from the two quantities
 * rather than stored.
 */
using BuyAndSale.Entity;
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionOrderDetailModel
    {
        private int _ProductionOrderDetailId;
        private Guid _GProductionOrderDetailID;
        private Guid _GProductionOrderId;
        private Guid _GKalaID;
        private decimal _OrderAmount;
        private decimal _ProductedAmount;
        private decimal _RemainAmount;
        private string _OrderDetailDesc;
        private string _OrderTahvilDate;
        private byte _ProductionOrderStatusCode;

        public ProductionOrderDetailModel()
        {
            // Created up front so callers can set TakmilDetail members without a null check. The
            // setter can still assign null later.
            TakmilDetail = new TakmilDetailModel();
        }
        public int ProductionOrderDetailId
        {
            get { return _ProductionOrderDetailId; }
            set { _ProductionOrderDetailId = value; }
        }

        public Guid GProductionOrderDetailID
        {
            get { return _GProductionOrderDetailID; }
            set { _GProductionOrderDetailID = value; }
        }

        public Guid GProductionOrderId
        {
            get { return _GProductionOrderId; }
            set { _GProductionOrderId = value; }
        }

        public Guid GKalaID
        {
            get { return _GKalaID; }
            set { _GKalaID = value; }
        }
        /// <summary>
        /// KalaNo, KalaName and Vahed1 are display copies stored next to GKalaID, and nothing here
        /// keeps them in step with it.
        /// </summary>
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }


        public decimal OrderAmount
        {
            get { return _OrderAmount; }
            set { _OrderAmount = value; }
        }

        public decimal ProductedAmount
        {
            get
            {

                return _ProductedAmount;
            }
            set { _ProductedAmount = value; }
        }

        public decimal RemainAmount
        {
            // Computed on every read as OrderAmount minus ProductedAmount. For example, 100
            // ordered and 40 produced gives 60, and 100 ordered and 120 produced gives -20,
            // because nothing clamps the result.
            get { return _OrderAmount - _ProductedAmount; }
            set { _RemainAmount = value; }
        }




        public Guid GProductionID { get; set; }
        public string ProductionNo { get; set; }
        public string ProductionDate { get; set; }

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




        public string OrderDetailDesc
        {
            get { return _OrderDetailDesc; }
            set { _OrderDetailDesc = value; }
        }

        public string OrderTahvilDate
        {
            get { return _OrderTahvilDate; }
            set { _OrderTahvilDate = value; }
        }

        public byte ProductionOrderStatusCode
        {
            get { return _ProductionOrderStatusCode; }
            set { _ProductionOrderStatusCode = value; }
        }
        /// <summary>
        /// StatusName is a separate string and is not derived from ProductionOrderStatusCode in
        /// this class.
        /// </summary>
        public string StatusName { get; set; }

        public TakmilDetailModel TakmilDetail { get; set; }

    }
}
