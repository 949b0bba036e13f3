/*
 * Represents a production order header: its number and date, the linked sale request, customer,
 * inventory and GFPCMaster records, and the Girande name, phone and address. It also holds the
 * user, date and name groups for Created, LastUpdated, Ok, Ebtal and ReturnOk. Its lines live in
 * LstProductionOrderDetail as ProductionOrderDetailModel objects, each pointing back through
 * GProductionOrderId. The constructor fills the list and MasterTakmilDetail, so both are non-null
 * on a new instance. Apart from OrderTypeName, which is computed from OrderTypeCode, every
 * property only stores what callers assign.
 */
using BuyAndSale.Entity;
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionOrderModel
    {
        private int _ProductionOrderId;
        private Guid _GProductionOrderId;
        private string _OrderNo;
        private string _OrderDate;
        private string _AtfNo;
        private Guid _GSaleRequestID;
        private Guid _GCustomerID;
        private string _OrderDescription;
        private Guid _GInvID;
        private byte _OrderCreateTypeCode;
        private Guid _GFPCMasterID;
        private string _OrderTypeName;
        public ProductionOrderModel()
        {
            // Starts empty rather than null, so code can add or iterate detail lines at once. The
            // setter can still replace the list, including with null.
            this.LstProductionOrderDetail = new List<ProductionOrderDetailModel>();
            this.MasterTakmilDetail = new TakmilDetailModel();
        }

        public int ProductionOrderId
        {
            get { return _ProductionOrderId; }
            set { _ProductionOrderId = value; }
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
        /// OrderDate is a plain string, so its format is whatever the caller stores; nothing here
        /// parses or checks it.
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

        public Guid GSaleRequestID
        {
            get { return _GSaleRequestID; }
            set { _GSaleRequestID = value; }
        }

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

        public Guid GCustomerID
        {
            get { return _GCustomerID; }
            set { _GCustomerID = value; }
        }
        public string CustNo { get; set; }
        public string CustName { get; set; }

        public string OrderDescription
        {
            get { return _OrderDescription; }
            set { _OrderDescription = value; }
        }

        public Guid GInvID
        {
            get { return _GInvID; }
            set { _GInvID = value; }
        }
        public string InvName { get; set; }

        public byte OrderCreateTypeCode
        {
            get { return _OrderCreateTypeCode; }
            set { _OrderCreateTypeCode = value; }
        }
        public string OrderCreateTypeName { get; set; }

        public Guid GFPCMasterID
        {
            get { return _GFPCMasterID; }
            set { _GFPCMasterID = value; }
        }
        public string FPCMasterNo { get; set; }
        public string FPCMasterName { get; set; }

        public byte OrderTypeCode { get; set; }
        /// <summary>
        /// The returned text depends only on OrderTypeCode. A code of 0 gives the first fixed
        /// string, and every other value from 1 to 255 gives the second.
        /// </summary>
        public string OrderTypeName
        {
            get
            {
                var a = "";
                if (OrderTypeCode == 0)
                    a = "فقط تولید";
                else
                    a = "تولید و ارسال";
                return a;

            }
            set
            {
                this._OrderTypeName = value;
            }
        }

        /// <summary>
        /// OrderStatusName is held separately and, unlike OrderTypeName, is not derived from its
        /// code here.
        /// </summary>
        public byte OrderStatusCode { get; set; }
        public string OrderStatusName { get; set; }

        public string GirandeName { get; set; }
        public string GirandePhone { get; set; }
        public string GirandeAddress { get; set; }

        /// <summary>
        /// Each of the five groups below stores a user Guid, a date string and a display name as
        /// independent properties, so setting the Guid does not fill the name.
        /// </summary>
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string CreatedByName { get; set; }

        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdateDate { get; set; }
        public string LastUpdatedByName { get; set; }

        public Guid GOkBy { get; set; }
        public string OkDate { get; set; }
        public string OkByName { get; set; }

        public Guid GEbtalBy { get; set; }
        public string EbtalDate { get; set; }
        public string EbtalByName { get; set; }

        public Guid GReturnOkBy { get; set; }
        public string ReturnOkDate { get; set; }
        public string ReturnOkByName { get; set; }
        public List<ProductionOrderDetailModel> LstProductionOrderDetail { get; set; }

        public TakmilDetailModel MasterTakmilDetail { get; set; }

    }
}
