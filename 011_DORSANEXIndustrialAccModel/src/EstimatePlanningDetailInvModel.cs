/*
 * Holds one inventory row of an estimate planning detail as plain properties with no logic: Guid
 * keys tie it to the detail, the planning header, a Cb, a Kala and an Inv, each beside its code
 * and name text.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class EstimatePlanningDetailInvModel
    {
        public EstimatePlanningDetailInvModel()
        {
           
        }
        public bool IsDest { get; set; }
        public Guid GEstimatePlanningDetailInvId{ get; set; }
        public Guid GEstimatePlanningDetailId{ get; set; }
        public Guid GEstimatePlanningId{ get; set; }
        public Guid GCbId{ get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public Guid GKalaId{ get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public string FaniNo { get; set; }
        public Guid GInvId{ get; set; } 
        public string InvCode { get; set; }
        public string InvName { get; set; }
        /// <summary>
        /// Amount and TransferAmount both start at 0, and nothing here checks one against the
        /// other.
        /// </summary>
        public decimal Amount { get; set;}
        public decimal TransferAmount { get; set; }
    }
}
