/*
 * Integration tests that save documents through the industrial-accounting business and data
 * classes and through some of its Windows Forms screens, then read the results back from SQL
 * Server. Every test reaches the database through the lazily built connection string Db, whose
 * first use runs the schema update once for the whole class. The Row, Store and Goods helpers add
 * the store and goods rows that the saved documents point to. Screens are built directly, and
 * their private fields and click handlers are reached by reflection. UserInput.Answer wraps the
 * clicks that raise dialogs. Because the tests share one xUnit collection they never run in
 * parallel, and rows left by earlier runs stay in the database, so several tests first confirm or
 * filter them out.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Xunit;

namespace Tests.IndustrialAcc
{
    /// <summary>
    /// What the production screens opened from FormMain save, read back the way the screens read it, through the SQL Server
    /// stand-in after the program's own database update (FixTables.SetNewDataChange, run by FormMain at start).
    /// </summary>
    [Collection("IndustrialAcc database")]
    public class ScreenJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so ProgramStart.IndustrialAcc runs before
        /// every test, not once per class.
        /// </summary>
        public ScreenJobTests() { ProgramStart.IndustrialAcc(); }

        /// <summary>
        /// The Lazy wrapper runs the schema update at most once per process, and only when a test
        /// first reads Db.Value. Other test classes in the assembly can read it because it is
        /// internal. If the factory throws, Lazy caches the exception, so every later read of
        /// Db.Value rethrows it instead of retrying.
        /// </summary>
        internal static readonly Lazy<string> Db = new Lazy<string>(() =>
        {
            // The SQLCON connection string from the config file is passed through
            // DorsanexConnectionManager.Decript before use.
            string cs = DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString);
            // The update runs before the string is returned, so any caller holding Db.Value is
            // working against the updated tables.
            new DORSANEX.IndustrialAcc.FixTables(cs).SetNewDataChange();
            return cs;
        });

        /// <summary>A store and goods, as the screens pick them from their lists.</summary>
        internal static Guid Row(string table, string key, string code, string name)
        {
            // A fresh key on every call means repeated calls with the same code add separate rows
            // rather than colliding.
            Guid id = Guid.NewGuid();
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // Only tblInv gets the InvCode/InvName columns; any other table name gets
                // KalaNo/KalaName, so the helper fits just these two tables. For example,
                // Goods("PP") builds INSERT INTO [dbo].[tblKala] ([GKalaID], [KalaNo], [KalaName])
                // VALUES (@id, @code, @name).
                var cmd = new SqlCommand("INSERT INTO [dbo].[" + table + "] ([" + key + "], [" + (table == "tblInv" ? "InvCode], [InvName" : "KalaNo], [KalaName") + "]) VALUES (@id, @code, @name)", con);
                // The three values go in as parameters; only the table and column names are pasted
                // into the text.
                cmd.Parameters.AddWithValue("@id", id); cmd.Parameters.AddWithValue("@code", code); cmd.Parameters.AddWithValue("@name", name);
                cmd.ExecuteNonQuery();
            }
            return id;
        }
        /// <summary>
        /// Each call adds another store, and every one of them has code "1", so callers must use
        /// the returned key rather than look a store up by its code.
        /// </summary>
        internal static Guid Store() { return Row("tblInv", "GInvID", "1", "Store"); }
        /// <summary>
        /// The one name serves as both the goods number and its name, so tests find goods later by
        /// that text, as the cost report does with "RP".
        /// </summary>
        internal static Guid Goods(string name) { return Row("tblKala", "GKalaID", name, name); }

        /// <summary>
        /// Runs the real start-up path and compares the main window title it returns, then checks
        /// two of the report header values.
        /// </summary>
        [Fact]
        public void StartShowsTheChosenCompanyInTheMainWindowTitleAndReportHeaders()
        {
            // Program.Main as the user starts it: login admin / 1234, the company and year, then the main window.
            Assert.Equal("حسابداری صنعتی - شرکت نمونه - 1403", ProgramStart.Run<DORSANEX.IndustrialAcc.FormMain>());
            // A list's print hands its report the chosen company's header values, its manager among them.
            using (var list = new DORSANEX.IndustrialAcc.FormWorkStationMain())
            {
                // SetReportParameters is a non-public instance method declared on frmBase, so it
                // is found on that base type and invoked on the list form.
                var header = (List<DORSANEX.CommonLibrary.DORSANEXParameter>)typeof(DORSANEX.IndustrialAcc.frmBase)
                    .GetMethod("SetReportParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, null);
                // Single throws if the parameter is missing or appears twice, so these lines also
                // check that each header name is unique.
                Assert.Equal("مدیر عامل", header.Single(p => p.ParameterName == "نام مدیر").ParameterValue);
                Assert.Equal("021-5678", header.Single(p => p.ParameterName == "فکس شرکت").ParameterValue);
            }
        }

        [Fact]
        public void FormulaIsSavedAndEditedWithItsIngredients()
        {
            // Taking ticks modulo 100,000,000 gives at most eight digits, so long.Parse(code) + 1
            // below cannot overflow. For example, ticks ending in 12345678 give code "12345678",
            // and the expected next code is "12345679".
            string code = (DateTime.Now.Ticks % 100000000).ToString();
            // The store and product are new rows from the helpers, so the formula refers to goods
            // that exist in this run only.
            var formula = new FormulaModel { FormulaCode = code, FormulaName = "F" + code, FormulaDesc = "", FormulaDate = "1403/05/01", GInvID = Store(),
                GProductId = Goods("P" + code), Amount = 10, FormulaStatusCode = 1 };
            // Both ingredient lines use the formula's own store; their amounts are 2 and 8.
            formula.LstIngredients.Add(new IngredientsModel { GKalaId = Goods("M" + code), GInvID = formula.GInvID, Amount = 2 });
            formula.LstIngredients.Add(new IngredientsModel { GKalaId = Goods("N" + code), GInvID = formula.GInvID, Amount = 8 });
            // Insert returns the new formula key, which the reads below and the later update both
            // use.
            Guid id = new FormulaBLL().Insert(formula, "");
            Assert.Equal(code, FormulaDAL.Select(id).FormulaCode);
            // FormFormula offers the product's next formula code, not the one its formula already has.
            Assert.Equal((long.Parse(code) + 1).ToString(), FormulaDAL.SelectNewCode(formula.GProductId, "P" + code));
            // The edit (FormFormula in Update mode): a new title and date and the second line's amount.
            formula.GFormulaId = id; formula.FormulaName = "F" + code + " B2"; formula.FormulaDate = "1403/05/02"; formula.LstIngredients[1].Amount = 6;
            // Update finds the row through GFormulaId, which is set on the model just before this
            // call; without it the edit has no key to work on.
            new FormulaBLL().Update(formula, "");
            var saved = FormulaDAL.Select(id);
            Assert.Equal(formula.FormulaName, saved.FormulaName);
            Assert.Equal("1403/05/02", saved.FormulaDate);
            // Amount was not edited, so it must still be 10 after the update.
            Assert.Equal(10m, saved.Amount);
            // The amounts are sorted so line order does not matter. Exactly {2, 6} shows that the
            // update replaced the second line's 8 rather than adding new lines beside the old
            // ones.
            Assert.Equal(new[] { 2m, 6m }, IngredientsDAL.SelectAllByFormulaId(id).Select(i => i.Amount).OrderBy(a => a));
        }

        [Fact]
        public void ProductionOrderOfTwoGoodsIsSavedAndListedWithBothLines()
        {
            // Forces the schema update before any form is constructed, since nothing else in this
            // test reads Db first.
            Assert.NotNull(Db.Value);
            // Typed on its screen as the user does: each line's good, amount and delivery date (the last column, in the screen's
            // date box); Down there opens the second line.
            const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            // The list form is shown before the order exists, so the order can only appear in it
            // through its refresh.
            var main = new DORSANEX.IndustrialAcc.FormProductionOrderMain();
            main.Show();
            // An Insert-mode form over an empty model, as the list opens it for a new order.
            var form = new DORSANEX.IndustrialAcc.FormProductionOrder(DORSANEX.IndustrialAcc.FormMode.Insert, new ProductionOrderModel());
            form.Show();
            // Reads any instance field of the form by name, public or not; a wrong name makes
            // GetField return null and the call fail with a NullReferenceException.
            Func<string, object> field = name => form.GetType().GetField(name, Any).GetValue(form);
            var grid = (Janus.Windows.GridEX.GridEX)field("GrdDetail");
            // The grid object keeps a DataGridView in its own field named Grid; the test edits
            // cells through that field.
            var cells = (System.Windows.Forms.DataGridView)grid.GetType().GetField("Grid", Any).GetValue(grid);
            cells.Focus();
            // Each entry holds a goods number, an amount and a delivery date, in the order they
            // are typed on a line.
            foreach (var line in new[] { new[] { "201", "5", "1403/08/01" }, new[] { "301", "3", "1403/08/15" } })
            {
                Tests.CrmWin.ServiceOrderTests.Type(grid, "KalaNo", (System.Windows.Forms.TextBox)field("txtKalaNo"), line[0]);
                // The amount cell is set on the last row, which is the line currently being typed.
                cells.CurrentCell = cells.Rows[cells.RowCount - 1].Cells["OrderAmount"];
                cells.BeginEdit(true);
                cells.EditingControl.Text = line[1];
                // EndEdit commits the typed amount to the cell before the date is typed.
                cells.EndEdit();
                // The key that finishes the date differs: Down after the first good opens a new
                // line, and Enter after the second good ends input without adding a third.
                Tests.CrmWin.ServiceOrderTests.Type(grid, "OrderTahvilDate", (System.Windows.Forms.TextBox)field("txtTahvilDate"), line[2],
                    line[0] == "201" ? System.Windows.Forms.Keys.Down : System.Windows.Forms.Keys.Enter);
            }
            // The save click is wrapped so that any form it opens, such as a message box, is
            // answered and the click can return.
            Tests.CrmWin.UserInput.Answer<System.Windows.Forms.Form>(() => ((System.Windows.Forms.Button)field("btnSave")).PerformClick());
            // The form's model carries the key after saving; the list and detail checks below use
            // it.
            Guid id = form.ProductionOrder.GProductionOrderId;
            // The order list (FormProductionOrderMain, open since before, empty on a new catalog: Mono moves to position -1 while
            // the rows bind) shows it on its refresh, and its lines under it.
            main.GetType().GetMethod("btnVakeshi_Click", Any).Invoke(main, new object[] { null, EventArgs.Empty });
            // The order must appear in the list's binding source with the same key and number that
            // the form shows.
            Assert.Contains(((System.Windows.Forms.BindingSource)main.GetType().GetField("ProductionOrderBS", Any).GetValue(main)).Cast<ProductionOrderModel>(),
                o => o.GProductionOrderId == id && o.OrderNo == form.ProductionOrder.OrderNo);
            // The list is disposed before the detail lines are read straight from the data layer.
            main.Dispose();
            // Each line is formatted as goods number, amount with no decimals and date. The
            // comparison keeps sequence order, so the lines must come back in the order they were
            // typed.
            Assert.Equal(new[] { "201 5 1403/08/01", "301 3 1403/08/15" }, ProductionOrderDetailDAL.SelectByGProductionOrderId(id)
                .Select(l => l.KalaNo + " " + l.OrderAmount.ToString("0") + " " + l.OrderTahvilDate));
        }

        [Fact]
        public void ProductionIsSavedUnderTheNextNumberWithItsIngredients()
        {
            // GKartSefareshId is a random key that is never stored elsewhere; the reopened form
            // must show exactly this value in its Tag.
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 7, 23), GInvID = Store(), GProductId = Goods("PP"), Amount = 5, RealAmount = 5,
                StartTime = "08:00", EndTime = "16:00", Atf = "", pDesc = "", GKartSefareshId = Guid.NewGuid() };
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = Goods("PM"), GInvID = p.GInvID, Amount = 2 });
            // A loss line of goods with a technical number and a unit: the loss grid shows the technical number.
            Guid loss = Goods("PL");
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // The technical number and unit are written straight to the goods row, since the
                // Goods helper only fills number and name.
                var cmd = new SqlCommand("UPDATE dbo.tblKala SET FaniNo = 'F-7', vahed1 = 'kg' WHERE GKalaID = @id", con);
                cmd.Parameters.AddWithValue("@id", loss);
                cmd.ExecuteNonQuery();
            }
            p.LstProductionLossProduct.Add(new ProductionLossProductModel { GKalaId = loss, GInvID = p.GInvID, Amount = 1 });
            // The next number is read before the insert so the test can check that the insert used
            // exactly that number.
            string next = ProductionDAL.SelectNewCode(1403);
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            // Insert writes the number it assigned back into the model; it must equal the number
            // offered just before.
            Assert.Equal(next, p.ProductionNo);
            // Once the number is used, the next offer is one higher; for example, an offer of 41
            // before the insert becomes 42 after it.
            Assert.Equal(long.Parse(next) + 1, long.Parse(ProductionDAL.SelectNewCode(1403)));
            // FormProduction binds the saved lines again when it opens the production.
            Assert.Equal(2m, new ProductionIngredientsBLL().SelectAllByProductionId(id).Single().Amount);
            // The loss line's FaniNo comes from the goods row updated above, not from the loss
            // model itself.
            Assert.Equal("F-7", ProductionLossProductDAL.SelectAllByProductionId(id).Single().FaniNo);
            // Opened again for its edit, its order-card box holds its card, not its production order.
            using (var form = new DORSANEX.IndustrialAcc.FormProduction(DORSANEX.IndustrialAcc.FormMode.Update, new ProductionModel { GProductionId = id },
                DORSANEX.IndustrialAcc.SoftwareType.Namadpa, false, false, false))
                Assert.Equal(p.GKartSefareshId, ((System.Windows.Forms.TextBox)form.GetType().GetField("txtKartSefareshNo",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form)).Tag);
        }
    

        [Fact]
        public void WorkStationIsSavedAndListed()
        {
            Assert.NotNull(Db.Value);
            // Ticks modulo 100,000 give the station a code that is unlikely to repeat between
            // runs.
            var ws = new WorkStationModel { WorkStationTypeCode = 1, WorkStationCode = "W" + DateTime.Now.Ticks % 100000, WorkStationName = "Cutting", PersonCount = 2 };
            Guid id = new WorkStationBLL().Insert(ws);
            // SelectAll is given an empty string; the new station must be listed with its code and
            // a person count of 2.
            Assert.Contains(new WorkStationBLL().SelectAll(""), w => w.GWorkStationId == id && w.WorkStationCode == ws.WorkStationCode && w.PersonCount == 2);
            // A staff member of the station is removed on its screen once the question is confirmed.
            new WorkStationToPersonsBLL().Insert(new WorkStationToPersonsModel { GWorkStationId = id, GPersonId = Guid.NewGuid() }, "");
            // The form is constructed but never shown; its constructor is expected to fill
            // WorkStationBS.
            var form = new DORSANEX.IndustrialAcc.FormWorkStationMain();
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var stations = (System.Windows.Forms.BindingSource)form.GetType().GetField("WorkStationBS", Own).GetValue(form);
            // Moving the binding source to the new station makes it the current row, which the
            // delete handler acts on.
            stations.Position = stations.IndexOf(stations.Cast<WorkStationModel>().Single(w => w.GWorkStationId == id));
            // The delete handler raises a confirmation, which Answer handles before the check
            // below runs.
            Tests.CrmWin.UserInput.Answer<System.Windows.Forms.Form>(() => form.GetType().GetMethod("btnDeletePersonel_Click", Own).Invoke(form, new object[] { null, EventArgs.Empty }));
            // After the delete, the station has no staff rows left.
            Assert.Empty(new WorkStationToPersonsBLL().SelectAll(id, ""));
            form.Dispose();
        }

        [Fact]
        public void WeeklySchedulePauseIsSavedAndListedUnderItsDay()
        {
            Assert.NotNull(Db.Value);
            // FormMain opens the first schedule; its screen lists the schedule's days and each day's pauses.
            Guid day = WeeklyScheduleDetailDAL.SelectByWeeklyScheduleMasterId(WeeklyScheduleMasterDAL.SelectAll().First().GWeeklyScheduleMasterId).First().GWeeklyScheduleDetailId;
            // The pause runs from 12:00 to 13:00 with a count of 01:00 and uses the first pause
            // type found.
            Guid id = new WeeklyScheduleSubDetailBLL().Insert(new WeeklyScheduleSubDetailModel { GWeeklyScheduleDetailId = day, GPauseId = PauseDAL.SelectAll().First().GPauseId, FromHour = "12:00", ToHour = "13:00", TimeCount = "01:00" });
            // Filtering by the new key means any pauses the day already has do not affect the
            // check.
            var pause = WeeklyScheduleSubDetailDAL.SelectByWeeklyScheduleDetailId(day).Single(p => p.GWeeklyScheduleSubDetailId == id);
            Assert.Equal("12:00", pause.FromHour);
        }

        [Fact]
        public void ClosedPreProductionIsListedWithItsWorkTimes()
        {
            Assert.NotNull(Db.Value);
            // The list opens empty (earlier runs' closed ones confirmed, as its production step does); one is closed, and the
            // list's refresh (به روز رسانی) shows it: Mono moves to position -1 while the rows bind.
            foreach (var old in PreProductionDAL.SelectAllIsOk()) PreProductionDAL.Confirm(old.GPreProductionId);
            // The list form is shown before the new row exists, so only its refresh can bring the
            // row in.
            var form = new DORSANEX.IndustrialAcc.FormPreProductionMain(DORSANEX.IndustrialAcc.SoftwareType.Namadpa);
            form.Show();
            // Of the arguments, "04:00" is what the list later shows as PersonelFunction; the
            // goods, shift and store keys come from this run.
            Guid id = PreProductionDAL.Insert("08:00", "12:00", Guid.Empty, Goods("PR"), Guid.Empty, WorkShiftDAL.SelectAll().First().GWorkShiftId, Store(), Guid.Empty, 3, 3, "", "04:00", "02:00", Guid.Empty);
            // Only closed pre-productions are listed, so the new row must be closed before the
            // refresh.
            PreProductionDAL.Close(id);
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The refresh handler is called directly through reflection with a null sender.
            form.GetType().GetMethod("btnVakeshi_Click", Own).Invoke(form, new object[] { null, EventArgs.Empty });
            var list = (System.Windows.Forms.BindingSource)form.GetType().GetField("ProductionBS", Own).GetValue(form);
            // Single also checks that the row is listed just once.
            Assert.Equal("04:00", list.Cast<PreProductionModel>().Single(p => p.GPreProductionId == id).PersonelFunction);
            // Its view shortcut (F10) on a listed row leaves the list as it is.
            form.GetType().GetMethod("btnShow_Click", Own).Invoke(form, new object[] { null, EventArgs.Empty });
            // The form is disposed only after the view handler has run on the listed row.
            form.Dispose();
        }

        [Fact]
        public void RegisterProductionTurnsOnlyTheTickedPreProductionsIntoProductions()
        {
            Assert.NotNull(Db.Value);
            // Leftover closed rows are confirmed first so that only the two rows below are on the
            // list.
            foreach (var old in PreProductionDAL.SelectAllIsOk()) PreProductionDAL.Confirm(old.GPreProductionId);
            Guid shift = WorkShiftDAL.SelectAll().First().GWorkShiftId, store = Store(), product = Goods("PT");
            // The ticked row uses the product that is counted in Production at the end.
            Guid ticked = PreProductionDAL.Insert("08:00", "12:00", Guid.Empty, product, Guid.Empty, shift, store, Guid.Empty, 3, 3, "", "04:00", "02:00", Guid.Empty);
            // The unticked row uses other goods, so it cannot add to that count.
            Guid unticked = PreProductionDAL.Insert("13:00", "15:00", Guid.Empty, Goods("PU"), Guid.Empty, shift, store, Guid.Empty, 2, 2, "", "02:00", "01:00", Guid.Empty);
            PreProductionDAL.Close(ticked);
            PreProductionDAL.Close(unticked);
            // The list's rows as the admin sees them; one is ticked, then "register production" (ثبت تولید) runs.
            DORSANEX.CommonLibrary.CGolobalValue.User_Code = "admin";
            var form = new DORSANEX.IndustrialAcc.FormPreProductionMain(DORSANEX.IndustrialAcc.SoftwareType.Namadpa);
            form.Show();
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var grid = (Janus.Windows.GridEX.GridEX)form.GetType().GetField("grdProduction", Own).GetValue(form);
            // Exactly one grid row is ticked: the one bound to the ticked pre-production.
            grid.GetRows().Single(r => ((PreProductionModel)r.DataRow).GPreProductionId == ticked).CheckState = Janus.Windows.GridEX.RowCheckState.Checked;
            // The register handler raises a dialog, which Answer handles.
            Tests.CrmWin.UserInput.Answer<System.Windows.Forms.Form>(() => form.GetType().GetMethod("btnOK_Click", Own).Invoke(form, new object[] { null, EventArgs.Empty }));
            form.Dispose();
            // The ticked one became a production and left the list; the other waits there.
            Assert.Equal(new[] { unticked }, PreProductionDAL.SelectAllIsOk().Select(p => p.GPreProductionId));
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // The product is new in this run, so a count of 1 means the ticked row produced
                // exactly one production.
                var cmd = new SqlCommand("SELECT COUNT(*) FROM dbo.Production WHERE GProductId = @product", con);
                cmd.Parameters.AddWithValue("@product", product);
                Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
            }
        }

        [Fact]
        public void ProductCompletionFormulaIsSavedAndListed()
        {
            Guid store = Store();
            // The formula has one detail line and uses a store made in this run.
            var f = new PinpFormulaModel { FormulaCode = "C" + DateTime.Now.Ticks % 100000, FormulaName = "Paint", GInvID = store, GPinpKalaID = Goods("PK"), Amount = 1, FormulaStatusCode = 1 };
            f.LstPinpFormulaDetail.Add(new PinpFormulaDetailModel { GInvID = store, GKalaID = Goods("PD"), Amount = 1 });
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // Links the new store to User in InvUser. The list below is opened with
                // CGolobalValue.GUCode set to that same user.
                var cmd = new SqlCommand("INSERT INTO dbo.InvUser (GInvID, GuCode) VALUES (@inv, @user)", con);
                cmd.Parameters.AddWithValue("@inv", store); cmd.Parameters.AddWithValue("@user", User);
                cmd.ExecuteNonQuery();
            }
            // The list (FormPinpFormulaMain), open since before and empty on a new catalog, shows it on its refresh (Mono moves to
            // position -1 while the rows bind).
            DORSANEX.CommonLibrary.CGolobalValue.GUCode = User;
            // The list is shown before the insert, so the formula can only appear in it through
            // the refresh.
            var main = new DORSANEX.IndustrialAcc.FormPinpFormulaMain();
            main.Show();
            Guid id = new PinpFormulaBLL().Insert(f);
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            main.GetType().GetMethod("btnVakeshi_Click", Own).Invoke(main, new object[] { null, EventArgs.Empty });
            Assert.Contains(((System.Windows.Forms.BindingSource)main.GetType().GetField("PinpFormulaBS", Own).GetValue(main)).Cast<PinpFormulaModel>(),
                p => p.GPinpFormulaID == id && p.FormulaCode == f.FormulaCode);
            // The list is disposed before its detail lines are read through the data layer.
            main.Dispose();
            // The formula was saved with exactly one detail line.
            Assert.Single(PinpFormulaDetailDAL.SelectAll(id));
        }

        [Fact]
        public void ProductCompletionIsSavedWithItsCompletedProductAndListed()
        {
            Guid store = Store();
            // FormPinpProduct.btnOk_Click: the semi-finished good out, each completed product in (kardex kind 151).
            var p = new PinpProductModel { PinpProductNo = PinpProductDAL.SelectNewCode(1403), PinpProductDate = "1403/05/03", FinancialYear = 1403, GInvID = store, GPinpKalaID = Goods("SF"),
                Amount = 10, StartTime = "08:00", EndTime = "16:00", AtfNo = "-", SefareshNo = "", RadyabiNo = "", pDesc = "", FormulaCode = "", FormulaName = "", SecUnitName = "", OrderNo = "", OrderDate = "", OrderCustName = "", OrderCustNo = "", CustName = "", CustNo = "" };
            // One completed product of 10 with an empty ingredient list.
            p.LstPinpProductDetail = new List<PinpProductDetailModel> { new PinpProductDetailModel { GInvID = store, GKalaID = Goods("CP"), Amount = 10, PinpProductAmount = 10, LstPinpProductIng = new List<PinpProductIngModel>() } };
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // The store is tied to User, the same user passed to SelectAll below.
                var cmd = new SqlCommand("INSERT INTO dbo.InvUser (GInvID, GuCode) VALUES (@inv, @user)", con);
                cmd.Parameters.AddWithValue("@inv", store); cmd.Parameters.AddWithValue("@user", User);
                cmd.ExecuteNonQuery();
            }
            // Insert returns the key that the list and detail checks look for.
            Guid id = new PinpProductBLL().Insert(p);
            // The listing is asked for year 1403 as seen by User and must include the product
            // completion with its number.
            Assert.Contains(new PinpProductBLL().SelectAll(false, 1403, User), x => x.GPinpProductID == id && x.PinpProductNo == p.PinpProductNo);
            // The single detail line keeps its amount of 10.
            Assert.Equal(10m, PinpProductDetailDAL.SelectByGPinpProductID(id).Single().Amount);
        }

        [Fact]
        public void GoodsFromContractorAreSavedAndCountAsReceivedAgainstTheSending()
        {
            // The contractor key is new, but the customer row below uses the fixed number 7001 on
            // every run.
            Guid store = Store(), product = Goods("KP"), contractor = Guid.NewGuid();
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                var cmd = new SqlCommand("INSERT INTO dbo.tblCustomer (GCustomerID, CustNo, CustName) VALUES (@id, '7001', 'Contractor')", con);
                cmd.Parameters.AddWithValue("@id", contractor);
                cmd.ExecuteNonQuery();
            }
            // The sending that FormGetKalaFromPymankar picks (FormSendKalaToPymankarMain), then its receipt as btnSave_Click builds it.
            var send = new SendKalaToPymankarModel { SendKalaToPymankarNo = "S" + DateTime.Now.Ticks % 100000, SendKalaToPymankarDate = "1403/05/04", AtfNo = "S-7", RegTime = "1403/05/04", GPersonID = contractor,
                PersonToPymankarType = 1, GInvId = store, GKalaId = product, Quantity = 5, CreatedBy = User, CreatedDate = "1403/05/04", LastUpdatedDate = "" };
            // The sending of 5 goods is saved for year 1403; its key links the receipt to it.
            Guid gSend = new SendKalaToPymankarBLL().Insert(send, 1403);
            var get = new GetKalaFromPymankarModel { GetKalaFromPymankarNo = GetKalaFromPymankarDAL.SelectNextNo(), GetKalaFromPymankarDate = "1403/05/05", GSendKalaToPymankarID = gSend, AtfNo = "G-3", SendAtfNo = "",
                RegDate = "1403/05/04", GPersonID = contractor, PersonName = "Contractor", GInvId = store, GInvPeymankarId = store, GKalaId = product, Quantity = 4, OrderNo = "", CreatedBy = User, CreatedDate = "1403/05/05", LastUpdatedDate = "" };
            // The receipt's ingredient line uses new goods with a quantity of 8.
            get.LstGetKalaFromPymankarIng.Add(new GetKalaFromPymankarIngModel { GInvID = store, GKalaID = Goods("KM"), Quantity = 8, Descript = "", RadyabiNo = "", SefareshNo = "" });
            // The service line's total is 4 × 1000 = 4000, set by hand here rather than computed.
            get.LstGetKalaFromPymankarService.Add(new GetKalaFromPymankarServiceModel { GServiceId = Guid.NewGuid(), Quantity = 4, UnitPrice = 1000, TotalPrice = 4000 });
            // Insert returns the saved model, and its key is used to read the receipt back.
            Guid id = new GetKalaFromPymankarBLL().Insert(get, 1403, Guid.NewGuid()).GGetKalaFromPymankarID;
            // The receipt reopens with its own number (G-3) and the sending's (S-7) beside it.
            var saved = GetKalaFromPymankarDAL.Select(id);
            // The received quantity of 4 is less than the 5 that were sent.
            Assert.Equal(4m, saved.Quantity);
            // The receipt keeps its own AtfNo.
            Assert.Equal("G-3", saved.AtfNo);
            // SendAtfNo was saved empty, so its value must come from the linked sending's AtfNo
            // when the receipt is read back.
            Assert.Equal("S-7", saved.SendAtfNo);
            // What the screen shows as received before when the sending is chosen again.
            Assert.Equal(4m, GetKalaFromPymankarDAL.SumDaryaftGhabl(gSend, "1403/05/06", Guid.Empty));
        }

        [Fact]
        public void AggregateProductionIsSavedWithItsFormulaLine()
        {
            Guid store = Store();
            // The formula has no ingredient lines; it only ties the batch line to a product and
            // code.
            var formula = new FormulaModel { FormulaCode = "A" + DateTime.Now.Ticks % 100000, FormulaName = "Agg", FormulaDesc = "", FormulaDate = "1403/05/01", GInvID = store, GProductId = Goods("AP"), Amount = 1, FormulaStatusCode = 1 };
            Guid gFormula = new FormulaBLL().Insert(formula, "");
            var bll = new IndAggregateProductionBLL();
            // A master with number "1" for year 1403; its key groups the line below.
            Guid master = bll.InsertMaster(new IndAggregateProductionMasterModel { FinancialYear = 1403, IndAggregateProductionDate = new DateTime(2024, 7, 23), IndAggregateProductionNo = "1" });
            bll.Insert(new IndAggregateProductionModel { GIndAggregateProductionMasterId = master, GFormulaId = gFormula, Amount = 6, StartTime = "08:00", EndTime = "12:00",
                GWorkShiftId = WorkShiftDAL.SelectAll().First().GWorkShiftId, AtfNo = "", SefareshNo = "", RadyabiNo = "" });
            // The master has exactly one line, and that line shows the formula's code.
            var line = bll.SelectAll(master).Single();
            Assert.Equal(formula.FormulaCode, line.FormulaCode);
            Assert.Equal(6m, line.Amount);
            // The screen's save checks the stock first (CheckMojodiKala); that check writes no stock rows.
            DORSANEX.CommonLibrary.CGolobalValue.year = 1403;
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (var form = new DORSANEX.IndustrialAcc.FormIndAggregateProduction(DORSANEX.IndustrialAcc.FormMode.Insert, new IndAggregateProductionMasterModel()))
            {
                ((System.Windows.Forms.BindingSource)form.GetType().GetField("IndAggregateProductionBS", Own).GetValue(form)).Add(new IndAggregateProductionModel { GFormulaId = gFormula, Amount = 6 });
                // CheckMojodiKala is called with 1 on a single unsaved line of the formula and
                // must return true.
                Assert.True((bool)form.GetType().GetMethod("CheckMojodiKala", Own).Invoke(form, new object[] { 1 }));
            }
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // Counts stock rows for the product with an empty GOperID; none may exist after
                // the check.
                var cmd = new SqlCommand("SELECT COUNT(*) FROM dbo.SanadKala WHERE GKalaID = @kala AND GOperID = @none", con);
                cmd.Parameters.AddWithValue("@kala", formula.GProductId); cmd.Parameters.AddWithValue("@none", Guid.Empty);
                Assert.Equal(0, Convert.ToInt32(cmd.ExecuteScalar()));
            }
            // Saved again, a batch first removes the productions it made before, with their work-station rows.
            var batch = new IndAggregateProductionMasterModel { FinancialYear = 1403, IndAggregateProductionDate = new DateTime(2024, 7, 23), IndAggregateProductionNo = "2" };
            // A second batch, whose key is stored in the model so the form below can find its
            // productions.
            batch.GIndAggregateProductionMasterId = bll.InsertMaster(batch);
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 7, 23), GInvID = store, GProductId = formula.GProductId, Amount = 6, RealAmount = 6,
                StartTime = "08:00", EndTime = "12:00", Atf = "", pDesc = "", SefareshNo = "", RadyabiNo = "", GFormulaId = gFormula };
            // The production has one work-station row; this is the row that must be gone after the
            // delete.
            p.LstProductionToWorkStation.Add(new ProductionToWorkStationModel { GWorkStationId = Guid.NewGuid(), wFunction = "000004:00:00", SetupTime = "000000:00:00", FromTime = "08:00", ToTime = "12:00" });
            // A real production of the formula's product, made in the same store.
            Guid made = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            // The batch's link to it, as InsertAggregateToProduction stores it; the key that the table's default gives is written
            // here, as the stand-in keeps no default added by ALTER TABLE.
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // NEWID() supplies the link's key, since the column is filled by hand here.
                var cmd = new SqlCommand("INSERT INTO dbo.IndAggregareToProduction (GIndAggregareToProductionId, GIndAggregateProductionMasterId, GProductionId) VALUES (NEWID(), @batch, @made)", con);
                cmd.Parameters.AddWithValue("@batch", batch.GIndAggregateProductionMasterId); cmd.Parameters.AddWithValue("@made", made);
                cmd.ExecuteNonQuery();
            }
            // An Update-mode form over the second batch removes the productions linked to it.
            using (var form = new DORSANEX.IndustrialAcc.FormIndAggregateProduction(DORSANEX.IndustrialAcc.FormMode.Update, batch))
                form.GetType().GetMethod("DeleteProductions", Own).Invoke(form, null);
            // No work-station rows remain for the removed production.
            Assert.Empty(ProductionToWorkStationDAL.SelectAllByProductionId(made));
        }

        [Fact]
        public void SerialRingIsReadWithinTheCallersTransaction()
        {
            string cs = Db.Value;
            // A ring starting at 5000 with an amount of 20.
            Guid ring = new IndSerialRingsBLL().Insert(new IndSerialRingsModel { StartNumber = 5000, Amount = 20, KalaSerialRingStatusCode = 1 });
            using (var con = new SqlConnection(cs))
            {
                con.Open();
                // SqlClient rejects a command on a connection with an open local transaction
                // unless that transaction is passed to it, so both reads take tran.
                var tran = con.BeginTransaction();
                Assert.Equal(20, IndSerialRingsDAL.Select(ring, con, tran).Amount);
                // The transaction's next command runs on the same connection.
                Assert.Equal(5000L, IndSerialRingsDAL.SelectAll(con, tran).Single(r => r.GIndSerialRingsID == ring).StartNumber);
                // Rolling back leaves the database as it was before the two reads.
                tran.Rollback();
            }
        }

        [Fact]
        public void CostReportListsTheSavedProduction()
        {
            Guid store = Store();
            // A production of 3 with one ingredient; its product number "RP" is the filter used by
            // the report below.
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 9, 1), GInvID = store, GProductId = Goods("RP"), Amount = 3, RealAmount = 3,
                StartTime = "08:00", EndTime = "10:00", Atf = "", pDesc = "" };
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = Goods("RM"), GInvID = store, Amount = 1 });
            // Two hours of staff work in a cost centre that has no hour rate for the month.
            Guid cb = Guid.NewGuid();
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // Every run inserts another centre with code C1. The analysis below stays
                // unambiguous because it filters by this run's product.
                var cmd = new SqlCommand("INSERT INTO dbo.tblCenterBase (GcbID, cbCode, cbName, SharingBaseCode) VALUES (@id, 'C1', 'Centre', 1)", con);
                cmd.Parameters.AddWithValue("@id", cb);
                cmd.ExecuteNonQuery();
                // The sharing base is added only if code 1 is missing, so reruns do not duplicate
                // it.
                new SqlCommand("INSERT INTO dbo.SharingBase (SharingBaseCode, SharingBaseTitle) SELECT 1, 'Staff hours' WHERE NOT EXISTS (SELECT 1 FROM dbo.SharingBase WHERE SharingBaseCode = 1)", con).ExecuteNonQuery();
            }
            // PersonelFunction "000002:00:00" is two hours, which both reports read back.
            p.LstProductionToCenterBase.Add(new ProductionToCenterBaseModel { GCbId = cb, PersonelFunction = "000002:00:00", MachineFunction = "000000:00:00" });
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            // FormProductionCostReportRiz: the year's dates, the store and the product's code.
            var rows = ProductionDAL.SelectProductionCostReportRiz(new DateTime(2024, 3, 20), new DateTime(2025, 3, 20), store, "RP").Tables[0].Rows.Cast<System.Data.DataRow>();
            // Rows are matched on the production key, since other runs' productions with code "RP"
            // can also be listed.
            var row = rows.Single(r => new Guid(r["GProductionId"].ToString()) == id);
            // Column 2 is the production date, shown as the program's own formatted text.
            Assert.Equal("1403/06/11", row[2].ToString());
            // Column 8 is the produced amount, 3.
            Assert.Equal(3m, Convert.ToDecimal(row[8]));
            Assert.Equal(2m, Convert.ToDecimal(row[18])); // کارکرد پرسنل: the staff hours
            // The centre analysis of the product reads the same two hours from the stored work time.
            var centre = ProductionDAL.SelectProductionCenterBaseAnalysisReport("1403/01/01", "1403/12/29", p.GProductId).Tables[0].Rows.Cast<System.Data.DataRow>();
            // The C1 row of the product's analysis has 2 hours in its third column.
            Assert.Equal(2m, Convert.ToDecimal(centre.Single(r => r[0].ToString() == "C1")[2]));
        }

        [Fact]
        public void AnEstimatePlansLineWithNoStockRowsIsRequestedInFull()
        {
            // Two new goods, one covered partly by stock and one not covered at all.
            Guid store = Store(), raw = Goods("EPR"), part = Goods("EPS");
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // Both goods get goods type 2 before the plan is saved.
                var cmd = new SqlCommand("UPDATE dbo.tblKala SET InvKalaTypeID = 2 WHERE GKalaID IN (@raw, @part)", con);
                cmd.Parameters.AddWithValue("@raw", raw); cmd.Parameters.AddWithValue("@part", part);
                cmd.ExecuteNonQuery();
            }
            // One line with 30 of its 100 found in stock, one with no stock rows at all.
            var plan = new EstimatePlanningModel { EstimatePlanningNo = "EP1", EstimatePlanningDate = "1403/05/01", EstimatePlanningDesc = "" };
            var covered = new EstimatePlanningDetailModel { GKalaID = raw, GInvID = store, Amount = 100 };
            // Of the 100 planned for the first good, 30 are found in the store.
            covered.LstEstimatePlanningDetailInv.Add(new EstimatePlanningDetailInvModel { GKalaId = raw, GInvId = store, Amount = 30 });
            plan.LstEstimatePlanningDetail.Add(covered);
            // The second good's 40 has no stock lines.
            plan.LstEstimatePlanningDetail.Add(new EstimatePlanningDetailModel { GKalaID = part, GInvID = store, Amount = 40 });
            // Insert fills plan.GEstimatePlanningID, which the request step and the queries below
            // use.
            new EstimatePlanningBLL().Insert(plan);
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                // The goods-request tables of the base schema, which the update alters but does not create, made and dropped here.
                new SqlCommand("CREATE TABLE dbo.RequestKalaMaster (GRequestKalaMasterID uniqueidentifier DEFAULT (newid()), RequestNo nvarchar(10), RequestDate nvarchar(10), AtfNumber nvarchar(50), RequestKindCode int, RequestStatus int, ReqDesc nvarchar(500), GInvID uniqueidentifier, GCbID uniqueidentifier, RequestTime nvarchar(5), GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), CenterProjectId1 uniqueidentifier, GEstimatePlanningID uniqueidentifier) "
                    + "CREATE TABLE dbo.RequestKalaDetail (GRequestKalaMasterID uniqueidentifier, GKalaID uniqueidentifier, RequestAmount decimal(20, 8), ApprovedAmount decimal(20, 8), OrderedAmount decimal(20, 8), CenterProjectId1 uniqueidentifier, KalaDescript nvarchar(500), SecUnitRequestAmount decimal(20, 8), SecUnitApprovedAmount decimal(20, 8), SecUnitOrderedAmount decimal(20, 8))", con).ExecuteNonQuery();
                // The finally block drops the two tables even when an assertion fails, so the next
                // run can create them again.
                try
                {
                    // CreateRequestKala returns 1 for this plan, request date and user.
                    Assert.Equal(1, EstimatePlanningDAL.CreateRequestKala(plan.GEstimatePlanningID, "1403/05/02", User));
                    // Sums the requested amounts over every request made for the plan, for one
                    // good at a time.
                    var cmd = new SqlCommand("SELECT SUM(d.RequestAmount) FROM dbo.RequestKalaDetail d INNER JOIN dbo.RequestKalaMaster m ON d.GRequestKalaMasterID = m.GRequestKalaMasterID WHERE m.GEstimatePlanningID = @plan AND d.GKalaID = @kala", con);
                    cmd.Parameters.AddWithValue("@plan", plan.GEstimatePlanningID);
                    cmd.Parameters.AddWithValue("@kala", raw);
                    // The covered good is requested for what stock lacks: 100 − 30 = 70.
                    Assert.Equal(70m, Convert.ToDecimal(cmd.ExecuteScalar()));
                    // The same command is reused with the parameter switched to the second good.
                    cmd.Parameters["@kala"].Value = part;
                    // The good with no stock lines is requested in full: 40.
                    Assert.Equal(40m, Convert.ToDecimal(cmd.ExecuteScalar()));
                }
                finally { new SqlCommand("DROP TABLE dbo.RequestKalaMaster DROP TABLE dbo.RequestKalaDetail", con).ExecuteNonQuery(); }
            }
        }

        /// <summary>
        /// A fixed user key used as GuCode in InvUser, as CreatedBy on the contractor documents, as
        /// the list's current user and as the request maker.
        /// </summary>
        static readonly Guid User = new Guid("5d0a1f3c-0000-4000-8000-000000000001");
    }
}
