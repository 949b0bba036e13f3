/*
 * Holds one capsule record as a plain data carrier. It has Guid keys for the capsule, formula,
 * kala, inventory, sale request, two center projects and masraf unit, each paired with code and
 * name text for display. It also has a decimal Amount and a secondary-unit quantity. No logic or
 * validation runs, and every property just stores what it is given. Keeping each Id in step with
 * its matching code and name is therefore up to whoever fills the object.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    /// <summary>
    /// The center-project fields come in two parallel slots, suffixed 1 and 2, each with its own
    /// Guid, VcpCode and VcpName. Nothing ties the two slots together or orders them.
    /// </summary>
    public class CapsuleModel
    {
        //************************************
        public CapsuleModel()
        { }
        //************************************
        public System.Guid GCapsuleId { get; set; }
        //************************************
        private int _CapsuleId;
        /// <summary>
        /// This integer key is separate from the Guid key GCapsuleId. Neither is derived from the
        /// other, so setting one leaves the other at its default.
        /// </summary>
        public int CapsuleId
        {
            get { return _CapsuleId; }
            set { _CapsuleId = value; }
        }
        //************************************
        public System.Guid GFormulaId { get; set; }
        //************************************
        public System.Guid GKalaId { get; set; }
        //************************************
        public System.Guid GInvID { get; set; }
        //************************************
        private decimal _Amount;
        /// <summary>
        /// Amount is kept apart from SecUnitQuantity. The class never converts between them, so a
        /// caller that needs both must set both.
        /// </summary>
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        //************************************
        public string InvName { get; set; }
        //************************************
        public string KalaNo { get; set; }
        //************************************
        public string KalaName { get; set; }
        //************************************
        public string KalaUnitName { get; set; }
        //************************************
        public string FormulaCode { get; set; }
        //************************************
        public string FormulaName { get; set; }
        //*******************************************
        public System.Guid GKalaSecUnitID { get; set; }
        //************************************
        public decimal SecUnitQuantity { get; set; }
        //************************************
        public string SecUnitName { get; set; }

        //*******************************************
        public string CapsuleDesc { get; set; }
        //*******************************************
        public System.Guid GSaleRequestID { get; set; }
        //************************************
        public string SaleRequestNo { get; set; }
        //************************************
        public string SaleReqCustName { get; set; }
        //*******************************************
        public System.Guid CenterProjectId1 { get; set; }
        //************************************
        public string VcpCode1 { get; set; }
        //************************************
        public string VcpName1 { get; set; }
        //*******************************************
        public System.Guid CenterProjectId2 { get; set; }
        //************************************
        public string VcpCode2 { get; set; }
        //************************************
        public string VcpName2 { get; set; }
        //*******************************************
        public System.Guid MasrafUnitId { get; set; }
        //************************************
        public string MasrafUnitCode { get; set; }
        //************************************
        public string MasrafUnitName { get; set; }


    }
}
