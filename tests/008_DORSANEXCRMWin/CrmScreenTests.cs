using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CRM.Win;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Dorsanex.Win;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The CRM screens opened from FormMain: what is entered on a screen is saved and shows in its list again
    /// (through the SQL Server stand-in).</summary>
    public class CrmScreenTests
    {
        // The program's start: the session's year and user (set for each test), and FixTables' update of the year catalog (the
        // CRM views and lookups the screens read), after the base schema (013's CompanyYear.sql) and the seed.
        public CrmScreenTests()
        {
            ProgramStart.Crm();
            DORSANEX.CommonLibrary.CGolobalValue.year = InventoryWin.CGolobalValue.year = 1403;
            BuyAndSale.CGolobalValue.GuCode = new Guid("5d0a1f3c-0000-4000-8000-000000000001");
        }

        static CrmScreenTests()
        {
            new FixTables(DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString)).SetNewDataChange();
        }

        static void Exec(string sql, params object[] values)
        {
            using (var con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        /// <summary>A list screen opened as the user opens it: its load's refresh reads the rows on its worker thread and binds them
        /// on the screen's thread; returns the list once the loading image is hidden.</summary>
        internal static BindingSource Opened(Form list, string rows)
        {
            var bound = new System.Collections.Generic.List<System.Threading.Thread>();
            Field<BindingSource>(list, rows).DataSourceChanged += (s, e) => bound.Add(System.Threading.Thread.CurrentThread);
            list.Show();
            while (Field<PictureBox>(list, "pictureBox1").Visible) Application.DoEvents();
            Assert.Equal(new[] { System.Threading.Thread.CurrentThread }, bound);
            return Field<BindingSource>(list, rows);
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

        static readonly Guid OpenStatus = new Guid("5d0a1f3c-0000-4000-8000-000000000801"), EndedStatus = new Guid("5d0a1f3c-0000-4000-8000-000000000802"),
            Good = new Guid("5d0a1f3c-0000-4000-8000-000000000821");

        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        [Fact]
        public void ReceptionListShowsASavedReceptionUnderItsOpenStatusWithItsLine()
        {
            var r = new CRMReceptionModel { CRMReceptionNo = Unique(), CRMReceptionDate = "1403/06/10", FinancialYear = 1403, CustomerName = "Ali", GCRMReceptionStatusID = OpenStatus,
                LstCRMReceptionDetail = new System.Collections.Generic.List<CRMReceptionDetailModel> { new CRMReceptionDetailModel { GKalaID = Good, DefectDesc = "noise", EstimatedDate = "" } } };
            Guid id = new DORSANEX.Bussiness.CRMReceptionBLL().Insert(r);
            Guid ended = new DORSANEX.Bussiness.CRMReceptionBLL().Insert(new CRMReceptionModel { CRMReceptionNo = Unique(), CRMReceptionDate = "1403/06/11", FinancialYear = 1403,
                CustomerName = "Reza", GCRMReceptionStatusID = EndedStatus, LstCRMReceptionDetail = new System.Collections.Generic.List<CRMReceptionDetailModel>() });

            // The list screen lists it with the other open receptions; with its second row selected, the finished ones are shown.
            var form = new FormCRMReceptionMain();
            form.Show();
            var list = Field<BindingSource>(form, "CRMReceptionBS");
            Assert.Contains(list.Cast<CRMReceptionModel>(), x => x.GCRMReceptionID == id && x.CRMReceptionNo == r.CRMReceptionNo && !x.CRMReceptionStatusEnd);
            Field<Janus.Windows.GridEX.GridEX>(form, "grdCRMReception").Row = 1;
            Field<RadioButton>(form, "rdEnded").Checked = true;
            Assert.Equal(ended, ((CRMReceptionModel)list.Current).GCRMReceptionID);
            Assert.DoesNotContain(list.Cast<CRMReceptionModel>(), x => x.GCRMReceptionID == id);
            // A year with no reception empties the list; back in 1403 the refresh lists the open ones again.
            DORSANEX.CommonLibrary.CGolobalValue.year = InventoryWin.CGolobalValue.year = 1399;
            Field<RadioButton>(form, "rdNotEnd").Checked = true;
            DORSANEX.CommonLibrary.CGolobalValue.year = InventoryWin.CGolobalValue.year = 1403;
            Click(form, "btnUpdate_Click");
            Assert.Contains(list.Cast<CRMReceptionModel>(), x => x.GCRMReceptionID == id);
            form.Close();
            Assert.Equal("101", CRMReceptionDetailDAL.SelectByGCRMReceptionID(id).Single().KalaNo);
        }

        [Fact]
        public void NewReceptionNumberFollowsOnlyTheReceptionsOfItsYear()
        {
            // The reception screen takes the next number for the session's year; a higher number in another year does not count.
            DORSANEX.CommonLibrary.CGolobalValue.year = InventoryWin.CGolobalValue.year = 1391;
            new DORSANEX.Bussiness.CRMReceptionBLL().Insert(new CRMReceptionModel { CRMReceptionNo = "41", CRMReceptionDate = "1391/02/01", FinancialYear = 1391,
                CustomerName = "Ali", GCRMReceptionStatusID = OpenStatus, LstCRMReceptionDetail = new System.Collections.Generic.List<CRMReceptionDetailModel>() });
            new DORSANEX.Bussiness.CRMReceptionBLL().Insert(new CRMReceptionModel { CRMReceptionNo = "9000", CRMReceptionDate = "1392/02/01", FinancialYear = 1392,
                CustomerName = "Reza", GCRMReceptionStatusID = OpenStatus, LstCRMReceptionDetail = new System.Collections.Generic.List<CRMReceptionDetailModel>() });
            Assert.Equal("42", CRMReceptionDAL.GetNewCode(DORSANEX.CommonLibrary.CGolobalValue.year, null, null));
        }

        [Fact]
        public void ServiceInvoiceListShowsASavedInvoiceWithItsServiceLine()
        {
            // Entered from a reception of the seed (the reception list's "فاکتور سرویس"), at the user's service centre. Saved with
            // no line it fails and leaves nothing stored, so the next save stores it whole.
            var form = new FormCRMFactorServiceQuick(FormMode.New, new CRMFactorServiceModel(), CRMReceptionDAL.Select(new Guid("5d0a1f3c-0000-4000-8000-000000000b11")));
            Field<TextBox>(form, "txtDate").Text = "1403/06/10";
            UserInput.Answer<Form>(form.Save);
            Assert.Equal(Guid.Empty, form.CRMFactorService.GCRMFactorServiceID);
            var lines = Field<System.ComponentModel.BindingList<CRMFactorServiceDetailModel>>(form, "lines");
            lines.Add(new CRMFactorServiceDetailModel { ServiceCode = "951", GServiceID = new Guid("5d0a1f3c-0000-4000-8000-000000000b51"), Quantity = 2, UnitPrice = 500000 });
            lines.Add(new CRMFactorServiceDetailModel { ServiceCode = "201", GServiceID = new Guid("5d0a1f3c-0000-4000-8000-000000000911"), Quantity = 3, UnitPrice = 150000, GroupId = 1, GKalaID = new Guid("5d0a1f3c-0000-4000-8000-000000000821") });
            // The serviceman of the lines, picked with its button.
            form.Show();
            var serviceman = form.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "سرویسکار");
            UserInput.Answer<FormPersonToOperator>(serviceman.PerformClick);
            form.Save();
            form.Close();
            var f = form.CRMFactorService;
            // The part (a good: GroupId 1, as the screen's goods lookup gives it) leaves stock on the invoice's stock issue.
            using (var con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT GKalaID FROM tblOrderStockItems WHERE GOrderStockID = @p0", con))
            {
                cmd.Parameters.AddWithValue("@p0", f.GOrderStockID);
                Assert.Equal(new Guid("5d0a1f3c-0000-4000-8000-000000000911"), (Guid)cmd.ExecuteScalar());
                // Its stock ledger row names the good too, not the customer's device (GKalaID, 821) that the line services.
                cmd.CommandText = "SELECT GKalaID FROM SanadKala WHERE GOperID = @p0";
                Assert.Equal(new Guid("5d0a1f3c-0000-4000-8000-000000000911"), (Guid)cmd.ExecuteScalar());
            }

            // The list screen, opened, lists it; with it current, each line shows its deduction (10%), addition (9% of the rest) and total.
            var list = new FormCRMFactorServiceMain();
            var invoices = Opened(list, "CRMFactorServiceBS");
            invoices.Position = invoices.IndexOf(invoices.Cast<CRMFactorServiceModel>().Single(x => x.GCRMFactorServiceID == f.GCRMFactorServiceID && x.CRMFactorServiceNo == f.CRMFactorServiceNo));
            Click(list, "CRMFactorServiceBS_PositionChanged");
            var shown = Field<BindingSource>(list, "CRMFactorServiceDetailBS").Cast<CRMFactorServiceDetailModel>().OrderBy(l => l.ServiceCode).ToList();
            Assert.Equal(new[] { "201", "951" }, shown.Select(l => l.ServiceCode));
            Assert.Equal(new[] { 45000m, 100000m }, shown.Select(l => l.Discount));
            Assert.Equal(new[] { 36450m, 81000m }, shown.Select(l => l.OtherCost));
            Assert.Equal(new[] { 441450m, 981000m }, shown.Select(l => l.TotalPrice));

            // Reopened from the list for edit (its stock issue read back as stored), a line's quantity changed, saved again.
            var edit = new FormCRMFactorServiceQuick(FormMode.Edit, (CRMFactorServiceModel)invoices.Current);
            Field<System.ComponentModel.BindingList<CRMFactorServiceDetailModel>>(edit, "lines").Single(l => l.ServiceCode == "201").Quantity = 4;
            UserInput.Answer<Form>(edit.Save);
            Assert.Equal(DialogResult.OK, edit.DialogResult);
            Assert.Equal(4m, CRMFactorServiceDetailDAL.SelectByGCRMFactorServiceID(f.GCRMFactorServiceID).Single(l => l.ServiceCode == "201").Quantity);
        }

        [Fact]
        public void ServiceListsRefreshedAgainWhileLoadingKeepTheLoadThatRuns()
        {
            // Refresh clicked twice before the first load has bound its rows: the second click starts no second load, which the
            // first load's end would stop halfway.
            foreach (var list in new Form[] { new FormCRMFactorServiceMain(), new FormCRMDoServiceMain() })
            {
                Opened(list, list is FormCRMDoServiceMain ? "CRMDoServiceBS" : "CRMFactorServiceBS");
                Click(list, "btnVakeshi_Click");
                var load = Field<System.Threading.Thread>(list, "progressThread");
                Click(list, "btnVakeshi_Click");
                Assert.Same(load, Field<System.Threading.Thread>(list, "progressThread"));
                while (Field<PictureBox>(list, "pictureBox1").Visible) Application.DoEvents();
                list.Close();
            }
        }

        [Fact]
        public void ServiceInvoiceUnderWarrantyWritesNoVoucher()
        {
            // A reception, branch, serviceman and service of the seed (the list joins them).
            var f = new CRMFactorServiceModel { CRMFactorServiceNo = Unique(), CRMFactorServiceDate = "1403/06/10", AccYear = 1403, CreatedDate = "", LastUpdatedDate = "", OkDate = "",
                GCRMReceptionID = new Guid("5d0a1f3c-0000-4000-8000-000000000b11"), GBranchID = new Guid("5d0a1f3c-0000-4000-8000-000000000b01"),
                LstCRMFactorServiceElement = new System.Collections.Generic.List<CRMFactorServiceElementModel>(), LstCRMFactorServiceDetail = new System.Collections.Generic.List<CRMFactorServiceDetailModel> {
                    new CRMFactorServiceDetailModel { GServiceID = new Guid("5d0a1f3c-0000-4000-8000-000000000b51"), GOperatorID = new Guid("5d0a1f3c-0000-4000-8000-000000000b21"), Quantity = 2, UnitPrice = 5000, QFPrice = 10000, HasWarranty = true,
                        ListCRMFactorServiceElementModel3 = new System.Collections.Generic.List<CRMFactorServiceDetailElementModel>(),
                        ListCRMFactorServiceElementModel4 = new System.Collections.Generic.List<CRMFactorServiceDetailElementModel>() } } };
            f = new DORSANEX.CRMBLL.CRMFactorServiceBLL().Insert_Update(f, new BuyAndSale.Entity.SaleGlobalValue(), Guid.Empty);
            Assert.Contains(CRMFactorServiceDAL.SelectAll(1403), x => x.GCRMFactorServiceID == f.GCRMFactorServiceID && x.CRMFactorServiceNo == f.CRMFactorServiceNo);
            Assert.Equal(Guid.Empty, f.GSanadID); // under warranty: no voucher
            var line = CRMFactorServiceDetailDAL.SelectByGCRMFactorServiceID(f.GCRMFactorServiceID).Single();
            Assert.Equal("951", line.ServiceCode);
            Assert.Equal(2m, line.Quantity);
        }

        [Fact]
        public void SavedCampaignIsListedWithItsPriceListForTheResponseReport()
        {
            var list = new CRMPriceListModel { Code = Unique(), Name = "p" + Unique(), Description = "" };
            Guid gList = new DORSANEX.CRMBLL.CRMPriceListBLL().Insert(list);
            var c = new CampainModel { Name = "k" + Unique(), GCampainTypeID = Guid.NewGuid(), GCRMPriceListID = gList, Suggest = "", AlmostStartTime = "", AlmostFinishTime = "",
                RealStartTime = "", RealFinishTime = "", Description = "", CostPishBini = 10, Budje = 20 };
            Guid id = new DORSANEX.CRMBLL.CampainBLL().Insert(c);
            Assert.Contains(new DORSANEX.CRMBLL.CampainBLL().SelectAll(), x => x.GCampainID == id && x.CRMPriceListName == list.Name);
        }

        [Fact]
        public void CustomerIsReadBackWithItsCampaignsName()
        {
            var campaign = new CampainModel { Name = "k" + Unique(), GCampainTypeID = Guid.NewGuid(), Suggest = "", AlmostStartTime = "", AlmostFinishTime = "", RealStartTime = "", RealFinishTime = "", Description = "" };
            var cust = new TblCustomerModel { CustName = "c" + Unique(), CustNo = Unique(), Status = "1", GCampainID = new DORSANEX.CRMBLL.CampainBLL().Insert(campaign),
                lstKalaService = new System.Collections.Generic.List<Customer2CrmKalaServiceModel>() };
            var read = new DORSANEX.CRMBLL.TblCustomerBLL().Select(new TblCustomerModel { GCustomerID = new DORSANEX.CRMBLL.TblCustomerBLL().Insert(cust) });
            Assert.Equal(cust.CustName, read.CustName);
            Assert.Equal(campaign.Name, read.CampainName);
        }

        [Fact]
        public void DashboardCountsOpenPreInvoicesOfThePeriod()
        {
            var before = FunnelDAL.GetFunnelData("1403/11/11", "1403/11/11", "1403/11/11", "1403/11/11", null, null, "");
            Guid m = Guid.NewGuid();
            Exec("INSERT INTO PreFactorMaster (GPreFactorMasterID, PreFactorDate, PreFactorStatusCode) VALUES (@p0, '1403/11/11', 1)", m);
            Exec("INSERT INTO PreFactorDetail (GPreFactorMasterID, Quantity, UnitPrice) VALUES (@p0, 3, 100)", m);
            var funnel = FunnelDAL.GetFunnelData("1403/11/11", "1403/11/11", "1403/11/11", "1403/11/11", null, null, "");
            Assert.Equal(before.ActiveOpportunities + 1, funnel.ActiveOpportunities);
            Assert.Equal(before.TotalOpportunityValue + 300m, funnel.TotalOpportunityValue);
        }

        [Fact]
        public void RfmDashboardListsTheCustomersOfASegment()
        {
            // A customer (kind 2) with one sale invoice of today: usp_RFMCustomerScore scores it recent, once, small (a newcomer).
            Guid cust = Guid.NewGuid(), invoice = Guid.NewGuid();
            string today = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Today);
            Exec("INSERT INTO tblCustomer (GCustomerID, CustNo, CustName, CustTypeCode) VALUES (@p0, @p1, 'r', 2)", cust, Unique());
            Exec("INSERT INTO SaleFactorMaster (GSaleFactorMasterID, SaleFactorDate, GCustomerID, SaleFactorStatusCode) VALUES (@p0, @p1, @p2, 1)", invoice, today, cust);
            Exec("INSERT INTO SaleFactorDetail (GSaleFactorDetailID, GSaleFactorMasterID, Quantity, UnitPrice, Discount, Discount_Koli, OtherCost_Koli) VALUES (@p0, @p1, 2, 1000, 100, 50, 30)",
                Guid.NewGuid(), invoice);
            RFMReportDAL.SelectVazn("1403/01/01", today);
            var form = new FormRFMDashboard();
            Click(form, "picTazeVared_Click");
            Assert.Equal(1880m, Field<BindingSource>(form, "CustomerBS").Cast<RFMReportModel>().Single(x => x.GCustID == cust).MPrice);
        }

        [Fact]
        public void RfmDashboardListsNoCustomerWithoutInvoicesAsANewcomer()
        {
            // A customer (kind 2) with no sale invoice in the period has no recency: it is in no segment, not a newcomer.
            Guid cust = Guid.NewGuid();
            string today = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Today);
            Exec("INSERT INTO tblCustomer (GCustomerID, CustNo, CustName, CustTypeCode) VALUES (@p0, @p1, 'n', 2)", cust, Unique());
            RFMReportDAL.SelectVazn("1403/01/01", today);
            var form = new FormRFMDashboard();
            Click(form, "picTazeVared_Click");
            Assert.DoesNotContain(Field<BindingSource>(form, "CustomerBS").Cast<RFMReportModel>(), x => x.GCustID == cust);
        }

        [Fact]
        public void CampaignResponseReportListsTheStoredActivityOfTheCampaign()
        {
            Guid campaign = Guid.NewGuid(), response = new Guid("5d0a1f3c-0000-4000-8000-000000000812"), activity = Guid.NewGuid();
            Exec("INSERT INTO CRMActivity (GCRMActivityID, CRMActivityKindID, CRMActivityStatusCode, DueDate, GCampainID, GResponseTypeID, IsCampainResponseType) VALUES (@p0, 3, 1, '1403/06/01', @p1, @p2, 1)",
                activity, campaign, response);
            var form = new FormReportCampainResponse();
            // The campaign and response type as their pickers leave them.
            Field<TextBox>(form, "txtCampain").Tag = campaign;
            Field<TextBox>(form, "txtResponseType").Tag = response;
            Click(form, "btnReport_Click");
            Assert.Equal(activity, Field<BindingSource>(form, "CRMActivityBS").Cast<CRMActivityModel>().Single().GCRMActivityID);
            // Only the campaign picked; the response type left blank (any response).
            form = new FormReportCampainResponse();
            Field<TextBox>(form, "txtCampain").Tag = campaign;
            Click(form, "btnReport_Click");
            Assert.Equal(activity, Field<BindingSource>(form, "CRMActivityBS").Cast<CRMActivityModel>().Single().GCRMActivityID);
        }

        [Fact]
        public void StartFillsAnActivitysReceiverAndSenderFromTheirUsers()
        {
            // An activity stored with its users' codes only (sales receives, admin sends); the next start fills in their keys.
            Guid activity = Guid.NewGuid();
            Exec("INSERT INTO CRMActivity (GCRMActivityID, CRMActivityKindID, CRMActivityStatusCode, DueDate, uId, uIdSender) VALUES (@p0, 3, 1, '1403/06/01', 'sales', 'admin')", activity);
            new FixTables(DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString)).SetNewDataChange();
            var stored = CRMActivityDAL.Select(activity);
            Assert.Equal(new Guid("5d0a1f3c-0000-4000-8000-000000000055"), stored.GirandeId);
            Assert.Equal(new Guid("5d0a1f3c-0000-4000-8000-000000000001"), stored.SenderId);
        }

        [Fact]
        public void UserScreenShowsTheUsersSavedUnderAManager()
        {
            var form = new FormUser();
            form.GetType().GetMethod("FormUser_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
            var manager = (UserAccessModel.TUA_UserModel)Field<BindingSource>(form, "TUAUserBS").Current;
            new UserAccessBLL.TUA_UserBLL().InsertCrmChildUser(new DORSANEX.CRM.Model.CRMChildUserModel { ParentGuCode = manager.GuCode, GuCode = manager.GuCode, CanView = true }, "");
            Click(form, "btnRefresh_Click");
            Assert.Contains(Field<BindingSource>(form, "CrmChildUserBS").Cast<DORSANEX.CRM.Model.CRMChildUserModel>(), x => x.GuCode == manager.GuCode && x.CanView);
        }

        [Fact]
        public void FaxOfAReportPreviewIsQueuedInSendFaxUnderItsSender()
        {
            // The program started as the user starts it (admin / 1234) hands the user on to the reports.
            ProgramStart.Run<FormMain>();
            // The preview writes its PDF into C:/EmailPDF of the working folder (README); the fax dialog's OK stores the row in
            // SendFax, which the start makes through 004's step.
            System.IO.Directory.CreateDirectory("C:/EmailPDF");
            string number = Unique(), report = System.IO.Path.GetTempPath().TrimEnd('/') + "\\Fax" + number + ".frx";
            new FastReport.Report().Save(report.Replace('\\', '/'));
            DORSANEX.CommonLibrary.AHelper.LocalPrintFile = true;
            using (var preview = new DORSANEX.FastReports.FormFastReport(new System.Data.DataSet(), report, null, "", number))
            {
                preview.Show();
                UserInput.Answer<DORSANEX.SendAndReceive.FormFaxInfo>(() => Click(preview, "btnSendFax_Click"));
            }
            using (var con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT U.uID FROM SendFax F JOIN TUA_User U ON U.GuCode = F.GuCode WHERE F.FaxNumber = @n", con))
            {
                cmd.Parameters.AddWithValue("@n", number);
                Assert.Equal("admin", cmd.ExecuteScalar());
            }
        }
    }
}
