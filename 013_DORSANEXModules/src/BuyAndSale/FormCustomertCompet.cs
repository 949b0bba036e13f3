/*
 * Opens the shared record editor on one competitor row and then writes that row through
 * CustomertCompetitorDAL according to the mode. The base editor gets a flag that is set for delete
 * or view, plus a caption of delete or confirm for its button.
 */
using System;
using BuyAndSale.Data;
using BuyAndSale.Entity;

namespace BuyAndSale
{
    /// <summary>Entry of a competitor at a customer (dbo.CustomertCompetitor); CustomertCompetitor is the stored row.</summary>
    public class FormCustomertCompet : DORSANEX.CommonLibrary.FormRecordEdit
    {
        readonly FormMode mode;

        public CustomertCompetitorModel CustomertCompetitor { get; private set; }

        public FormCustomertCompet(FormMode Mode, CustomertCompetitorModel Competitor, Guid GCustomerID)
            : base("رقیب", Competitor, Mode == FormMode.delete || Mode == FormMode.View, Mode == FormMode.delete ? "حذف" : "تایید",
                "CompanyName", "نام شرکت", "CompTel", "تلفن", "CompStaf", "مسئول", "CompPartsType", "نوع قطعات", "CompBuyPrice", "مبلغ خرید", "CompDesc", "توضیحات")
        {
            mode = Mode;
            CustomertCompetitor = Competitor;
            // Sets the customer key on the caller's own object, so the caller sees it changed even
            // if nothing is saved.
            Competitor.GCustomerID = GCustomerID;
        }

        protected override void Save()
        {
            // Only the lower-case modes insert, update and delete write anything. View, Insert and
            // the other capitalised modes save nothing.
            if (mode == FormMode.insert) CustomertCompetitorDAL.Insert(CustomertCompetitor);
            else if (mode == FormMode.update) CustomertCompetitorDAL.Update(CustomertCompetitor);
            else if (mode == FormMode.delete) CustomertCompetitorDAL.Delete(CustomertCompetitor.GCCID);
        }
    }
}
