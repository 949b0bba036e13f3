/*
 * Header of a production order priority, holding its number, text date, description, sale request,
 * two project centres and a Masraf unit, plus its detail lines in
 * LstProductionOrderPriorityDetail. EstimatePlanningModel refers back to a header through
 * GProductionOrderPriorityID and ProductionOrderPriorityNo.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionOrderPriorityModel
    {
        private Guid _GProductionOrderPriorityID;
        private int _ProductionOrderPriorityID;
        private string _ProductionOrderPriorityNo;
        private string _ProductionOrderPriorityDate;
        private string _PriorityDesc;

        /// <summary>
        /// The detail list starts empty rather than null, so callers can add lines to a new header
        /// without creating the list first; assigning null through the setter removes that
        /// guarantee.
        /// </summary>
        public ProductionOrderPriorityModel()
        {
            LstProductionOrderPriorityDetail = new List<ProductionOrderPriorityDetailModel>();
        }

        public Guid GProductionOrderPriorityID
        {
            get { return _GProductionOrderPriorityID; }
            set { _GProductionOrderPriorityID = value; }
        }
        public int ProductionOrderPriorityID
        {
            get { return _ProductionOrderPriorityID; }
            set { _ProductionOrderPriorityID = value; }
        }
        public string ProductionOrderPriorityNo
        {
            get { return _ProductionOrderPriorityNo; }
            set { _ProductionOrderPriorityNo = value; }
        }
        public string ProductionOrderPriorityDate
        {
            get { return _ProductionOrderPriorityDate; }
            set { _ProductionOrderPriorityDate = value; }
        }
        public string PriorityDesc
        {
            get { return _PriorityDesc; }
            set { _PriorityDesc = value; }
        }
        /// <summary>
        /// The same sale request, project centre and Masraf unit fields appear on each detail line;
        /// no code here copies them between header and lines, so the two can differ.
        /// </summary>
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

        public List<ProductionOrderPriorityDetailModel> LstProductionOrderPriorityDetail{ get; set; }
    }
}
