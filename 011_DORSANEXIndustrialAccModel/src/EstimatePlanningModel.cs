/*
 * Describes an estimate planning header that links to a production order priority by
 * GProductionOrderPriorityID and ProductionOrderPriorityNo and owns a list of
 * EstimatePlanningDetailModel rows. Most members are pass-through properties over private fields
 * or auto-properties; the one computed member turns the numeric EpStatusCode into display text.
 * The sale request, two project centre and Masraf unit fields repeat the same-named set on
 * ProductionOrderPriorityModel and ProductionOrderPriorityDetailModel.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class EstimatePlanningModel
    {
        private Guid _GEstimatePlanningID;
        private int _EstimatePlanningID;
        private string _EstimatePlanningNo;
        private string _EstimatePlanningDate;
        private Guid _GProductionOrderPriorityID;
        private string _ProductionOrderPriorityNo;
        private string _EstimatePlanningDesc;

        /// <summary>
        /// The list is created here so that a new instance can take detail rows straight away; it
        /// stays non-null unless a caller assigns null through the setter.
        /// </summary>
        public EstimatePlanningModel()
        {
            LstEstimatePlanningDetail = new List<EstimatePlanningDetailModel>();
        }

        public Guid GEstimatePlanningID
        {
            get { return _GEstimatePlanningID; }
            set { _GEstimatePlanningID = value; }
        }
        public int EstimatePlanningID
        {
            get { return _EstimatePlanningID; }
            set { _EstimatePlanningID = value; }
        }
        public string EstimatePlanningNo
        {
            get { return _EstimatePlanningNo; }
            set { _EstimatePlanningNo = value; }
        }
        /// <summary>
        /// The date is kept as a string, so nothing here parses or validates it.
        /// </summary>
        public string EstimatePlanningDate
        {
            get { return _EstimatePlanningDate; }
            set { _EstimatePlanningDate = value; }
        }
        public Guid GProductionOrderPriorityID
        {
            get { return _GProductionOrderPriorityID; }
            set { _GProductionOrderPriorityID = value; }
        }
        public string ProductionOrderPriorityNo
        {
            get { return _ProductionOrderPriorityNo; }
            set { _ProductionOrderPriorityNo = value; }
        }
        public string EstimatePlanningDesc
        {
            get { return _EstimatePlanningDesc; }
            set { _EstimatePlanningDesc = value; }
        }




        public int EpStatusCode { get; set; }
        private string _EpStatusName { get; set; }
        /// <summary>
        /// The getter recomputes the label on each read from EpStatusCode alone: code 2 gives
        /// "تائید شده", and any other value, including the default 0, gives "ثبت شده". The text
        /// read back therefore depends only on EpStatusCode.
        /// </summary>
        public string EpStatusName
        {
            get 
            {
                var statusName = "ثبت شده";
                switch (EpStatusCode ) 
                { 
                    case 2 : statusName = "تائید شده";break;
                    default :statusName= "ثبت شده";break; }
                   
                return statusName; 
            }
            set { _EpStatusName = value; }
        }



        public List<EstimatePlanningDetailModel> LstEstimatePlanningDetail { get; set; }
        public Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName {get;set;}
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
