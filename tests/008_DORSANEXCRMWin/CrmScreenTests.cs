using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CRM.Win;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The CRM screens opened from FormMain: what is entered on a screen is saved and shows in its list again
    /// (through the SQL Server stand-in).</summary>
    public class CrmScreenTests
    {
        // Tables of the base database that the screens read by plain SQL before anything is saved, and that no FixTables
        // installs; the usp_*Insert calls add the other columns.
        static CrmScreenTests()
        {
            DORSANEX.CommonLibrary.CGolobalValue.year = 1403;
            foreach (string t in new[] { "CRMReception (GCRMReceptionID uniqueidentifier, CRMReceptionNo nvarchar(20), FinancialYear int)",
                "CRMFactorService (GCRMFactorServiceID uniqueidentifier, CRMFactorServiceNo nvarchar(20), AccYear int)",
                "tblKala (GKalaID uniqueidentifier, KalaNo nvarchar(50), KalaName nvarchar(100), vahed1 nvarchar(50))",
                "tblCustomer (GCustomerID uniqueidentifier, CustNo nvarchar(50), CustName nvarchar(100))",
                "SaleFactorMaster (GSaleFactorMasterID uniqueidentifier, SaleFactorNo nvarchar(50), LegalNo nvarchar(50), SaleFactorDate nvarchar(10), GBranchID uniqueidentifier, " +
                "GInvID uniqueidentifier, GCustomerID uniqueidentifier, SaleFactorStatusCode tinyint, TypeSaleCode tinyint, SaleFactorDesc nvarchar(500), AccYear int, " +
                "Discount decimal(18,2), GCreatedBy uniqueidentifier, NeedToEdit bit, MabnaKind tinyint, GMabnaOperID uniqueidentifier)" })
                try { Exec("CREATE TABLE " + t); } catch (System.Data.SqlClient.SqlException) { }
            // The reception list of the base database: receptions of the year with their customer and status.
            try
            {
                Exec("CREATE TABLE CRMReceptionStatus (GReceptionStatusID uniqueidentifier, ReceptionStatusCode nvarchar(10), ReceptionStatusDes nvarchar(50), EndWorking bit)");
                Exec(@"CREATE PROCEDURE [dbo].[usp_CRMReceptionSelectAll] (@FinancialYear int, @EndWorking bit) AS
SELECT R.*, C.CustNo, C.CustName, S.ReceptionStatusCode, S.ReceptionStatusDes, S.EndWorking, U1.uName AS CreateByName, U2.uName AS LastUpdateName
FROM CRMReception R INNER JOIN tblCustomer C ON C.GCustomerID = R.GCustomerID INNER JOIN CRMReceptionStatus S ON S.GReceptionStatusID = R.GCRMReceptionStatusID
 LEFT OUTER JOIN TUA_User U1 ON U1.GuCode = R.CreatedBy LEFT OUTER JOIN TUA_User U2 ON U2.GuCode = R.LastUpdatedBy
WHERE R.FinancialYear = @FinancialYear AND S.EndWorking = @EndWorking");
                Exec("INSERT INTO CRMReceptionStatus VALUES ('" + OpenStatus + "', '1', N'جدید', 0)");
            }
            catch (System.Data.SqlClient.SqlException) { }
        }

        static readonly Guid OpenStatus = Guid.NewGuid(), Admin = new Guid("5d0a1f3c-0000-4000-8000-000000000001");

        static void Exec(string sql)
        {
            using (var con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand(sql, con)) cmd.ExecuteNonQuery();
        }

        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        [Fact]
        public void OrderGroupTransportEnteredOnTheScreenShowsWhenItOpensAgain()
        {
            Guid group = Guid.NewGuid();
            var form = new FormOrderGroupTransfers(group);
            Field<TextBox>(form, "txtCarName").Text = "Nissan";
            Field<TextBox>(form, "txtBarnameNo").Text = "77";
            Field<TextBox>(form, "txtFreeScale").Text = "12.5";
            Click(form, "btnOk_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);

            var again = new FormOrderGroupTransfers(group);
            Assert.Equal("Nissan", Field<TextBox>(again, "txtCarName").Text);
            Assert.Equal("77", Field<TextBox>(again, "txtBarnameNo").Text);
            Assert.Equal(12.5m, decimal.Parse(Field<TextBox>(again, "txtFreeScale").Text));
        }

        [Fact]
        public void ReceptionListShowsTheYearsOpenReceptionsWithTheirItems()
        {
            Guid customer = Guid.NewGuid();
            Exec("INSERT INTO tblCustomer (GCustomerID, CustNo, CustName) VALUES ('" + customer + "', 'C1', N'مشتری')");
            var reception = new CRMReceptionModel { GCustomerID = customer, GCRMReceptionStatusID = OpenStatus, CreatedBy = Admin, LastUpdatedBy = Admin, CRMReceptionNo = CRMReceptionDAL.GetNewCode(1403), CRMReceptionDate = "1403/03/01", FinancialYear = 1403,
                CustomerName = "R", CustName = "R", CustomerPhone = "", CustomerMobile = "", CustomerAddress = "", CRMReceptionDesc = "", CRMReceptionAtf = "", CreatedDate = "1403/03/01" };
            reception.LstCRMReceptionDetail.Add(new CRMReceptionDetailModel { GCRMReceptionDetailID = Guid.NewGuid(), SerialNo = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 5), KalaName = "K", DefectDesc = "" });
            Guid id = new DORSANEX.Bussiness.CRMReceptionBLL().Insert(reception);

            var form = new FormCRMReceptionMain();
            var list = Field<BindingSource>(form, "CRMReceptionBS");
            int at = list.Cast<CRMReceptionModel>().ToList().FindIndex(r => r.GCRMReceptionID == id);
            Assert.True(at >= 0);
            list.Position = at;
            Assert.Equal(1, Field<BindingSource>(form, "CRMReceptionDetailBS").Count);
        }

        [Fact]
        public void ServiceInvoiceEnteredIsListedOnTheInvoiceScreen()
        {
            var entry = new FormCRMFactorServiceQuick(FormMode.Add, new CRMFactorServiceModel());
            entry.Save();
            Assert.Equal(DialogResult.OK, entry.DialogResult);
            Guid id = entry.CRMFactorService.GCRMFactorServiceID;
            Assert.NotEqual(Guid.Empty, id);

            var form = new FormCRMFactorServiceMain();
            form.GetType().GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Assert.Contains(Field<BindingSource>(form, "CRMFactorServiceBS").Cast<CRMFactorServiceModel>(), f => f.GCRMFactorServiceID == id);
        }
        [Fact]
        public void QrScreenListsInvoicesByCodeStatus()
        {
            Guid issued = Guid.NewGuid(), open = Guid.NewGuid();
            BuyAndSale.Data.SaleFactorMasterDAL.InsertWithGSaleFactorMasterID(new BuyAndSale.Entity.SaleFactorMasterModel { GSaleFactorMasterID = issued,
                SaleFactorNo = "Q1", LegalNo = "", SaleFactorDate = "1403/05/10", SaleFactorStatusCode = 4, SaleFactorDesc = "", AccYear = 1403 });
            BuyAndSale.Data.SaleFactorMasterDAL.InsertWithGSaleFactorMasterID(new BuyAndSale.Entity.SaleFactorMasterModel { GSaleFactorMasterID = open,
                SaleFactorNo = "Q2", LegalNo = "", SaleFactorDate = "1403/05/11", SaleFactorStatusCode = 1, SaleFactorDesc = "", AccYear = 1403 });
            var form = new FormQRCode();
            Field<TextBox>(form, "txtFromDate").Text = "1403/05/01";
            Field<TextBox>(form, "txtToDate").Text = "1403/05/31";
            Field<RadioButton>(form, "rdQR").Checked = true;
            Click(form, "btnRefresh_Click");
            var listed = Field<BindingSource>(form, "SaleFactorBS").Cast<BuyAndSale.Entity.SaleFactorMasterModel>().Select(f => f.GSaleFactorMasterID).ToList();
            Assert.Contains(issued, listed);
            Assert.DoesNotContain(open, listed);
        }
    }
}
