/*
 * Keeps the contact persons of customers in dbo.Contacts. It reads a customer's contacts sorted by
 * ContactCode, and inserts a contact under a new key. An update is a delete followed by a
 * re-insert under the same key. Contacts can be deleted one at a time or all of a customer's at
 * once. Every write goes through ModuleRows.Insert with the fixed column list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Contact persons of customers (dbo.Contacts).</summary>
    public static class ContactsDAL
    {
        /// <summary>
        /// The columns Insert and Update write; a ContactsModel field left out here is not stored.
        /// </summary>
        static readonly string[] Columns = { "GContactsID", "GCustomerID", "ContactCode", "ContactName", "Semat", "Phone", "Mobile", "FaxNo", "Email",
            "PostCode", "Address", "GProvinceID", "GCityID", "GKalaGroupID", "Status" };

        public static List<ContactsModel> SelectAllByCustomer(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.Contacts WHERE GCustomerID = @GCustomerID ORDER BY ContactCode";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            return ModuleRows.Read<ContactsModel>(cmd, null);
        }

        public static void Insert(ContactsModel Contact)
        {
            // A new key is made on every insert, replacing any key the caller set; the caller sees
            // the new key on the model it passed.
            Contact.GContactsID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.Contacts", Contact, Columns);
            ModuleConnection.Close(cmd, null);
        }

        /// <summary>Stores the contact in place of its earlier row.</summary>
        public static void Update(ContactsModel Contact)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.Contacts WHERE GContactsID = @ID";
            cmd.Parameters.AddWithValue("@ID", Contact.GContactsID);
            // The delete runs on the command itself, and the same command then carries the insert,
            // with Close called once after both.
            cmd.ExecuteNonQuery();
            // The delete's @ID is removed so the insert can add its own parameters to the same
            // command.
            cmd.Parameters.Clear();
            ModuleRows.Insert(cmd, "dbo.Contacts", Contact, Columns);
            ModuleConnection.Close(cmd, null);
        }

        public static void Delete(Guid GContactsID) { Run("GContactsID", GContactsID); }

        /// <summary>
        /// Removes every contact of the customer.
        /// </summary>
        public static void DeleteByGCustomerID(Guid GCustomerID) { Run("GCustomerID", GCustomerID); }

        /// <summary>
        /// Column is spliced into the text and comes only from the two callers above; the key goes
        /// in as a parameter.
        /// </summary>
        static void Run(string column, Guid id)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.Contacts WHERE " + column + " = @ID";
            cmd.Parameters.AddWithValue("@ID", id);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
