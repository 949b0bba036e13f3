/*
 * Edits one bank account of a sub-detail through the shared record-edit form. Prepare copies the
 * sub-detail onto the account before the base constructor receives it, and Save sends the account
 * to AccountsDAL's insert, update or delete according to the mode. Delete and View open the fields
 * read-only, and only delete labels the button as a deletion.
 */
using JalnovoAccData;
using JalnovoAccModel;

namespace JalnovoAccWin
{
    /// <summary>Entry of a bank account of a sub-detail (dbo.Accounts); CurrentAccounts is the stored account.</summary>
    public class FormAccounts : DORSANEX.CommonLibrary.FormRecordEdit
    {
        readonly FormMode mode;

        public AccountsModel CurrentAccounts { get; private set; }

        /// <param name="SubDetail">the sub-detail of a new account; null for a stored one</param>
        public FormAccounts(FormMode Mode, AccountsModel Account, SubDetailGroupModel SubDetail)
            : base("حساب بانکی", Prepare(Account, SubDetail), Mode == FormMode.delete || Mode == FormMode.View, Mode == FormMode.delete ? "حذف" : "تایید",
                "AccountName", "نام بانک", "AccountNo", "شماره حساب", "CardNo", "شماره کارت", "ShebaNo", "شماره شبا", "OwnerName", "صاحب حساب",
                "Active", "فعال", "ADefualt", "پیش فرض")
        {
            mode = Mode;
            CurrentAccounts = Account;
            Text += " " + Account.SubDetailCode + " " + Account.SubDetailName;
        }

        /// <summary>
        /// Static so it can run inside the base constructor call. With a sub-detail it fills in the
        /// link and marks the new account active; without one it passes the stored account on
        /// unchanged.
        /// </summary>
        static AccountsModel Prepare(AccountsModel Account, SubDetailGroupModel SubDetail)
        {
            if (SubDetail != null)
            {
                Account.GSubDetailId = SubDetail.GSubDetailID;
                Account.SubDetailCode = SubDetail.SubDetailCode;
                Account.SubDetailName = SubDetail.SubDetailName;
                Account.Active = true;
            }
            return Account;
        }

        protected override void Save()
        {
            // View matches no branch, so saving from View writes nothing.
            if (mode == FormMode.insert) AccountsDAL.Insert(CurrentAccounts);
            else if (mode == FormMode.update) AccountsDAL.Update(CurrentAccounts);
            else if (mode == FormMode.delete) AccountsDAL.Delete(CurrentAccounts.AccountsId);
        }
    }
}
