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
            foreach (string t in new[] { "OrderGroupTransfers (OrderGroupTransfersID int IDENTITY(1,1) NOT NULL, GOrderGroupTransfersID uniqueidentifier DEFAULT (newid()), GOrderGroupID uniqueidentifier, CarName nvarchar(50), CarPelak nvarchar(50), " +
                "GovahiNameNo nvarchar(50), DriverName nvarchar(50), CompanyCode nvarchar(50), CompanyName nvarchar(100), BarnameNo nvarchar(50), BarnameDate nvarchar(10), " +
                "Price decimal(18,2), BeforBargeNo nvarchar(50), AfterbargeNo nvarchar(50), FreeScale decimal(18,2), PoorScale decimal(18,2), UnitName nvarchar(50))",
                "SaleFactQR (QRCodeId uniqueidentifier, GSaleFactorMasterId uniqueidentifier, SaleFactorNo nvarchar(50), SaleFactorDate nvarchar(10), KalaNo nvarchar(50))",
                "tblKala (GKalaID uniqueidentifier, KalaNo nvarchar(50), KalaName nvarchar(100), vahed1 nvarchar(50))",
                "tblCustomer (GCustomerID uniqueidentifier, CustNo nvarchar(50), CustName nvarchar(100))",
                "SaleFactorMaster (GSaleFactorMasterID uniqueidentifier, SaleFactorNo nvarchar(50), LegalNo nvarchar(50), SaleFactorDate nvarchar(10), GBranchID uniqueidentifier, " +
                "GInvID uniqueidentifier, GCustomerID uniqueidentifier, SaleFactorStatusCode tinyint, TypeSaleCode tinyint, SaleFactorDesc nvarchar(500), AccYear int, " +
                "Discount decimal(18,2), GCreatedBy uniqueidentifier, NeedToEdit bit, MabnaKind tinyint, GMabnaOperID uniqueidentifier)" })
                try { Exec("CREATE TABLE " + t); } catch (System.Data.SqlClient.SqlException) { }
        }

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
        public void OrderGroupTransportSavedShowsWhenTheScreenOpens()
        {
            Guid group = Guid.NewGuid();
            new DORSANEX.CRMBLL.OrderGroupTransfersBLL().Insert(new OrderGroupTransfersModel { GOrderGroupID = group, CarName = "Nissan", CarPelak = "", GovahiNameNo = "",
                DriverName = "", CompanyCode = "", CompanyName = "", BarnameNo = "77", BarnameDate = "", FreeScale = 12.5m, BeforBargeNo = "", AfterbargeNo = "", UnitName = "" });

            var again = new FormOrderGroupTransfers(group);
            Assert.Equal("Nissan", Field<TextBox>(again, "txtCarName").Text);
            Assert.Equal("77", Field<TextBox>(again, "txtBarnameNo").Text);
            Assert.Equal(12.5m, decimal.Parse(Field<TextBox>(again, "txtFreeScale").Text));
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
