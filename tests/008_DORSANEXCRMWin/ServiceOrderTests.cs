using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CRM.Win;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Dorsanex.Win;
using Janus.Windows.GridEX;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The service-order screens (FormCRMDoServiceMain / FormCRMDoServiceQuick) through the SQL Server stand-in
    /// with its seed: an order entered on the screen is stored with each line's own additions and deductions, listed, and
    /// reopened with its branch and totals; the line's additions and deductions follow the branch's sale elements.</summary>
    public class ServiceOrderTests
    {
        // The program's start: the session values the screens read (set for each test) and FixTables' update of the year catalog.
        public ServiceOrderTests()
        {
            ProgramStart.Crm();
            DORSANEX.CommonLibrary.CGolobalValue.year = BuyAndSale.CGolobalValue.year = 1403;
            BuyAndSale.CGolobalValue.FromDate = "1403/01/01";
            BuyAndSale.CGolobalValue.ToDate = "1403/12/29";
            BuyAndSale.CGolobalValue.GuCode = new Guid("5d0a1f3c-0000-4000-8000-000000000001");
            DORSANEX.CommonLibrary.AHelper.GuCode = Guid.Empty;
        }

        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static ServiceOrderTests()
        {
            new FixTables(DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString)).SetNewDataChange();
        }

        static T Field<T>(object form, string name) { return (T)form.GetType().GetField(name, Any).GetValue(form); }

        // Types text into a line's cell as the user does: the screen's own editor (InitCustomEdit), then Enter (or the key given).
        internal static void Type(GridEX grid, string column, TextBox editor, string text, Keys end = Keys.Enter)
        {
            var cells = Field<DataGridView>(grid, "Grid");
            cells.CurrentCell = cells.Rows[cells.RowCount - 1].Cells[column];
            cells.BeginEdit(true);
            Application.DoEvents();
            editor.Text = text;
            UserInput.Key(editor, end);
        }

        [Fact]
        public void SavedServiceOrderIsListedAgainWithItsLine()
        {
            // Entered as the user does: the reception and operator picked, then two lines typed (store, service, quantity, price),
            // the second opened with Down at the end of the first.
            var form = new FormCRMDoServiceQuick(FormMode.New, new CRMDoServiceModel());
            form.Show();
            Field<Control>(form, "txtDate").Text = "1403/06/15";
            UserInput.Answer<FormReceptionList>(() => Field<Button>(form, "btnReception").PerformClick());
            UserInput.Answer<FormPersonToOperator>(() => Field<Button>(form, "btnOperator").PerformClick());
            var grid = Field<GridEX>(form, "grdCRMDoServiceDetail");
            var cells = Field<DataGridView>(grid, "Grid");
            cells.Focus();
            foreach (var line in new[] { new[] { "951", "2", "" }, new[] { "201", "3", "150000" } })
            {
                if (line[0] == "201") cells.GetType().GetMethod("ProcessDialogKey", Any).Invoke(cells, new object[] { Keys.Down });
                cells.CurrentCell = cells.Rows[cells.RowCount - 1].Cells["InvName"];
                UserInput.Answer<InventoryWin.FormLookUpInv>(() => UserInput.Key(grid, Keys.F3));
                Type(grid, "ServiceCode", Field<TextBox>(form, "txtKalaNo"), line[0]);
                Type(grid, "Quantity", Field<TextBox>(form, "txtQuantity"), line[1]);
                if (line[2] != "") Type(grid, "UnitPrice", Field<TextBox>(form, "txtQuantity"), line[2]);
            }
            UserInput.Answer<Form>(() => Field<Button>(form, "btnSave").PerformClick());
            Guid id = form.CRMDoService.GCRMDoServiceID;

            // Each line is stored with its own deduction (10%) and addition (9% of the rest).
            var lines = CRMDoServiceDetailDAL.SelectByGCRMDoServiceID(id);
            var elements = CRMDoServiceDetailElementDAL.SelectByGCRMDoServiceID(id);
            Assert.Equal(new[] { "951", "201" }, lines.Select(l => l.ServiceCode));
            Assert.Equal(new[] { 100000m, 81000m, 45000m, 36450m }, lines.SelectMany(l => elements.Where(e => e.GCRMDoServiceDetailID == l.GCRMDoServiceDetailID)
                .OrderByDescending(e => e.CalcKindCode).Select(e => e.ElementPrice)));

            // The list screen, opened, lists it with its customer and the reception's serial.
            var listed = CrmScreenTests.Opened(new FormCRMDoServiceMain(), "CRMDoServiceBS").Cast<CRMDoServiceModel>().Single(o => o.GCRMDoServiceID == id);
            Assert.Equal(form.CRMDoService.CRMDoServiceNo, listed.CRMDoServiceNo);
            Assert.Equal("مشتری نمونه", listed.CustName);
            Assert.Equal("SN-1001", listed.SerialNo);

            // Reopened, it shows its service centre and its lines' totals: 981000 + 441450.
            var again = new FormCRMDoServiceQuick(FormMode.Show, listed);
            Assert.Equal("مرکز خدمات تهران", Field<Label>(again, "lblBranchName").Text);
            Assert.Equal(1422450m, decimal.Parse(Field<Control>(again, "txtSumDetail").Text));
        }

        [Fact]
        public void ALineTypedBeforeTheReceptionIsChosenTakesItsQuantity()
        {
            // A new order's line typed first (store, service, quantity), the reception and operator picked after it.
            var form = new FormCRMDoServiceQuick(FormMode.New, new CRMDoServiceModel());
            form.Show();
            Field<Control>(form, "txtDate").Text = "1403/06/15";
            var grid = Field<GridEX>(form, "grdCRMDoServiceDetail");
            var cells = Field<DataGridView>(grid, "Grid");
            cells.Focus();
            cells.CurrentCell = cells.Rows[cells.RowCount - 1].Cells["InvName"];
            UserInput.Answer<InventoryWin.FormLookUpInv>(() => UserInput.Key(grid, Keys.F3));
            Type(grid, "ServiceCode", Field<TextBox>(form, "txtKalaNo"), "951");
            Type(grid, "Quantity", Field<TextBox>(form, "txtQuantity"), "2");
            Assert.Equal("2", grid.GetValue("Quantity").ToString());
        }

        [Fact]
        public void AnEntryScreenThatShowedAMessageIsNotLaidOutByItsFinalizer()
        {
            // The list's add button opens the entry screen modal and drops it undisposed; there save is refused with a message
            // (its date, today, is outside the session year), answered, and the screen closed.
            DORSANEX.CommonLibrary.CGolobalValue.User_Code = "admin";
            var laidOutOn = new System.Collections.Concurrent.ConcurrentBag<int>();
            var list = new FormCRMDoServiceMain();
            CrmScreenTests.Opened(list, "CRMDoServiceBS");
            AddRefusedAndClose(list, laidOutOn);
            list.Close();

            // Collected, the screen lays nothing out off this thread (Mono's finalizer would, for a message form left owned).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.All(laidOutOn, thread => Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, thread));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void AddRefusedAndClose(FormCRMDoServiceMain list, System.Collections.Concurrent.ConcurrentBag<int> laidOutOn)
        {
            bool saved = false;
            EventHandler idle = (s, e) =>
            {
                foreach (var d in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    if (!(d is FormCRMDoServiceQuick)) d.Close();
                    else if (!saved)
                    {
                        saved = true;
                        d.Layout += (o, a) => laidOutOn.Add(System.Threading.Thread.CurrentThread.ManagedThreadId);
                        Field<Button>(d, "btnSave").PerformClick();
                        d.Close();
                    }
            };
            Application.Idle += idle;
            try { Field<ToolStripButton>(list, "btnADDQuick").PerformClick(); } finally { Application.Idle -= idle; }
        }
    }

    /// <summary>What the user does that tests repeat: a key pressed in a control, a dialog answered.</summary>
    static class UserInput
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        internal static void Key(Control c, Keys k) { typeof(Control).GetMethod("OnKeyDown", Any).Invoke(c, new object[] { new KeyEventArgs(k) }); Application.DoEvents(); }

        /// <summary>Runs open while the dialog of type T that it shows is answered with its first button (OK); other dialogs
        /// (message boxes), and one that OK does not close, are closed.</summary>
        internal static void Answer<T>(Action open) where T : Form
        {
            EventHandler idle = (s, e) =>
            {
                foreach (var d in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (d is T) (d.AcceptButton as Button ?? d.Controls.OfType<Button>().First()).PerformClick();
                    if (d.DialogResult == DialogResult.None) d.Close();
                }
            };
            Application.Idle += idle;
            try { open(); } finally { Application.Idle -= idle; }
        }
    }
}