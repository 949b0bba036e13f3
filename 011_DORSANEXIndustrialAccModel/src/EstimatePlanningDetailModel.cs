/*
 * Carries one detail row of an estimate plan: Guid ids for the plan, the item and the inventory,
 * display names, cost-center and sale-request fields, and quantity figures. Difference is the only
 * computed value and is derived from Amount and Mojodi; every other property just stores what is
 * assigned. The constructor starts the nested list empty, so callers can add rows without a null
 * check.
 */
using System.Collections.Generic;
namespace DORSANEX.IndustrialAccModel
{
    public class EstimatePlanningDetailModel
    {
        /// <summary>
        /// Both a Guid and an int identifier are kept, and nothing in this class keeps one in step
        /// with the other.
        /// </summary>
        private System.Guid _GEstimatePlanningDetailID;
        private int _EstimatePlanningDetailID;
        private System.Guid _GEstimatePlanningID;
        private System.Guid _GKalaID;
        private System.Guid _GInvID;
        private decimal _Amount;
        private decimal _Mojodi;
        private decimal _Difference;
        private decimal _AmountInWay;

        public EstimatePlanningDetailModel()
        {
            // Assigned here so a new instance never exposes a null list; the public setter can
            // still replace it, including with null.
            LstEstimatePlanningDetailInv = new List<EstimatePlanningDetailInvModel>();
        }

        public System.Guid GEstimatePlanningDetailID { get => _GEstimatePlanningDetailID; set => _GEstimatePlanningDetailID = value; }
        public int EstimatePlanningDetailID { get => _EstimatePlanningDetailID; set => _EstimatePlanningDetailID = value; }
        public System.Guid GEstimatePlanningID { get => _GEstimatePlanningID; set => _GEstimatePlanningID = value; }
        public System.Guid GKalaID { get => _GKalaID; set => _GKalaID = value; }
        public System.Guid GInvID { get => _GInvID; set => _GInvID = value; }
        public string InvName { get; set; }
        public int InvKalaTypeID { get; set; }
        public string InvKalaTypeName { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }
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
        public decimal Amount { get => _Amount; set => _Amount = value; }
        public decimal Mojodi { get => _Mojodi; set => _Mojodi = value; }
        public decimal TransferAmount { get; set; }
        /// <summary>
        /// Returns Amount minus Mojodi floored at zero: 10 and 4 give 6, while 4 and 10 give 0. A
        /// value passed to the setter is stored in _Difference, which this getter never reads, so
        /// every read recomputes the result.
        /// </summary>
        public decimal Difference { get => Amount - Mojodi < 0 ? 0 : Amount - Mojodi; set => _Difference = value; }
        public decimal AmountInWay { get => _AmountInWay; set => _AmountInWay = value; }

        public System.Guid GCbId { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public List<EstimatePlanningDetailInvModel> LstEstimatePlanningDetailInv { get; set; }
    }
}
