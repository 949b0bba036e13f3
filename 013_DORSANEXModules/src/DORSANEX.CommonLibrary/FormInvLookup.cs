using System;
using Inventory.Data;
using Inventory.Entity;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Choice of a store: those the user may use, or those of one contractor (its sub-detail).</summary>
    public class FormInvLookup : FormLookup
    {
        public InvModel CurrentInv { get { return (InvModel)Selected; } }

        public FormInvLookup() : this(Guid.Empty) { }

        /// <param name="GTafzilID">the contractor whose stores are listed; empty lists the user's stores</param>
        public FormInvLookup(Guid GTafzilID) : base("انتخاب انبار")
        {
            Load += (s, e) => Show(GTafzilID == Guid.Empty ? InvDAL.SelectAll(AHelper.GuCode) : InvDAL.SelectByGTafzilID(GTafzilID),
                "InvCode", "کد انبار", "InvName", "نام انبار");
        }
    }
}
