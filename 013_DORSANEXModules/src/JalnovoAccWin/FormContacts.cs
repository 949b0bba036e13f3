/*
 * Edits one contact person of a customer through the shared record-edit form and saves it through
 * ContactsDAL according to the mode; View matches no branch in Save, so it writes nothing.
 */
using System;
using BuyAndSale.Data;
using BuyAndSale.Entity;

namespace JalnovoAccWin
{
    /// <summary>Entry of a contact person of a customer (dbo.Contacts); Contacts is the stored contact.</summary>
    public class FormContacts : DORSANEX.CommonLibrary.FormRecordEdit
    {
        readonly FormMode mode;

        public ContactsModel Contacts { get; private set; }

        public FormContacts(FormMode Mode, ContactsModel Contact, Guid GCustomerID)
            : base("رابط", Contact, Mode == FormMode.delete || Mode == FormMode.View, Mode == FormMode.delete ? "حذف" : "تایید",
                "ContactCode", "کد", "ContactName", "نام", "Semat", "سمت", "Phone", "تلفن", "Mobile", "موبایل", "FaxNo", "فکس",
                "Email", "پست الکترونیک", "PostCode", "کد پستی", "Address", "آدرس", "Status", "فعال")
        {
            mode = Mode;
            Contacts = Contact;
            // Stamped in every mode, so even an update or delete carries the customer passed in
            // rather than the one the contact was loaded with.
            Contact.GCustomerID = GCustomerID;
        }

        protected override void Save()
        {
            if (mode == FormMode.insert) ContactsDAL.Insert(Contacts);
            else if (mode == FormMode.update) ContactsDAL.Update(Contacts);
            else if (mode == FormMode.delete) ContactsDAL.Delete(Contacts.GContactsID);
        }
    }
}
