/*
 * Checks the CRM customer card against data the accounting module stores. One test inserts a
 * customer with an address and a credit row, then reads them back from the card's private
 * controls. The other inserts an activity row with plain SQL and looks for it in the activities
 * tab's grid. The static constructor runs FixTables once before any test, and the instance
 * constructor runs the program start before each test.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CRM.Win;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The CRM customer screen shows a customer of the accounting module as the module stores it (through the SQL
    /// Server stand-in with its seed: the persons' detail group and the customer tables).</summary>
    public class CustomerCrmTests
    {
        public CustomerCrmTests() { ProgramStart.Crm(); }
        // The program's start: FixTables' update of the year catalog (the CRM activities view the card reads).
        static CustomerCrmTests()
        {
            new FixTables(DORSANEX.CRMDAL.DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString)).SetNewDataChange();
        }

        /// <summary>
        /// Reads a private instance field by reflection; a wrong name makes GetField return null,
        /// so the call throws NullReferenceException.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void StoredCustomerShowsWithItsAddressAndCredit()
        {
            var group = JalnovoAccData.DetailGroupData.SelectAllByGroupType(Guid.Empty, 1)[0];
            // The customer number comes from MaxCustomerNo for the first group of type 1, and the
            // mobile is built from it: a code of "12" pads to "0000012", giving "09120000012".
            string code = JalnovoAccData.TblCustomerDAL.MaxCustomerNo(group);
            var customer = new JalnovoAccBusiness.TblCustomerBLL().Insert(new JalnovoAccModel.TblCustomerModel
            {
                CustNo = code, CustName = "Gamma", CustomerName = "Gamma Co", Mobile = "0912" + code.PadLeft(7, '0'), Status = "1", Credit = 700
            }, group.GDetailID, Guid.Empty, "");
            BuyAndSale.Data.TblCustomerDAL.UpdateCustomerAddress(new BuyAndSale.Entity.CustomerAddressModel { GCustomerID = customer.GCustomerID, Address1 = "Store 2", Address2 = "", Address3 = "", Address4 = "" });
            JalnovoAccData.CustomerCreditDAL.Insert(new JalnovoAccModel.CustomertCreditModel { GCustomerID = customer.GCustomerID, CashCredit = 700, CreditDate = DateTime.Now, CreatedDate = DateTime.Now });

            var form = new FormCustomerCrm(new JalnovoAccModel.TblCustomerModel { GCustomerID = customer.GCustomerID });
            Assert.Equal(code, Field<TextBox>(form, "txtCustNo").Text);
            Assert.Equal("Gamma", Field<TextBox>(form, "txtCustName").Text);
            Assert.Equal(customer.Mobile, Field<TextBox>(form, "txtMobile").Text);
            Assert.Equal("Store 2", Field<TextBox>(form, "txtAddress1").Text);
            // The single credit inserted above must be the only row in the credit binding source.
            Assert.Single(Field<BindingSource>(form, "CustomerCreditBS"));
        }

        [Fact]
        public void StoredActivityShowsOnTheActivitiesTab()
        {
            // The fixed customer id has to exist in the seed; the activity id is new on each run,
            // so the Contains check can only match this insert.
            Guid customer = new Guid("5d0a1f3c-0000-4000-8000-000000000a22"), activity = Guid.NewGuid();
            using (var con = DORSANEX.CRMDAL.DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand("INSERT INTO CRMActivity (GCRMActivityID, GCustomerID, CRMActivityKindID, CRMActivityStatusCode, DueDate) VALUES (@a, @c, 3, 1, '1403/06/01')", con))
            {
                cmd.Parameters.AddWithValue("@a", activity);
                cmd.Parameters.AddWithValue("@c", customer);
                cmd.ExecuteNonQuery();
            }
            var form = new FormCustomerCrm(new JalnovoAccModel.TblCustomerModel { GCustomerID = customer });
            // The grid is taken as the tab page's first control, so the test depends on that
            // layout.
            var grid = (Janus.Windows.GridEX.GridEX)Field<TabPage>(form, "TbCrmActivity").Controls[0];
            Assert.Contains(((System.Collections.IEnumerable)grid.DataSource).Cast<DORSANEX.CRMModel.CRMActivityModel>(), x => x.GCRMActivityID == activity);
        }
    }
}
