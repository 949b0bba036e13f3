/*
 * Edits one service invoice in a form built in code, with a header strip of boxes and buttons
 * above a grid bound to the invoice's lines. The constructor gives a new invoice the next number,
 * today's Shamsi date and the sale-settings branch, or loads the stored lines of an existing one.
 * The reception overload then copies the reception and its customer onto the model. Editing a cell
 * recalculates that line, and Save recalculates every line before passing the model to
 * CRMFactorServiceBLL.Insert_Update. In Print mode the report opens on Load and the form closes
 * itself.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using DORSANEX.FastReports;

namespace DORSANEX.CRM.Win
{
    /// <summary>A service invoice: its header and service lines, entered (Add, New from a reception, Edit), removed (Delete),
    /// viewed (Show) or printed (Print). Saving goes through CRMFactorServiceBLL.Insert_Update.</summary>
    public class FormCRMFactorServiceQuick : frmBase
    {
        /// <summary>
        /// Fixed for the form's life: it sets the button's text and enabled state, whether the grid
        /// is read-only, and whether Save deletes or stores.
        /// </summary>
        readonly FormMode mode;
        readonly string printFileName;
        readonly TextBox txtNo = new TextBox(), txtDate = new TextBox(), txtCustomer = new TextBox { ReadOnly = true, Width = 250 }, txtDesc = new TextBox { Width = 400 };
        /// <summary>
        /// The grid's data source, wrapping the model's detail list; Save copies it back with
        /// ToList.
        /// </summary>
        readonly BindingList<CRMFactorServiceDetailModel> lines;

        public CRMFactorServiceModel CRMFactorService { get; private set; }

        public FormCRMFactorServiceQuick(FormMode mode, CRMFactorServiceModel model) : this(mode, model, (string)null) { }

        /// <summary>
        /// The main constructor runs first and has already put the model's CustName into
        /// txtCustomer, so the box is set again here after the reception's customer is copied over.
        /// </summary>
        public FormCRMFactorServiceQuick(FormMode mode, CRMFactorServiceModel model, CRMReceptionModel reception) : this(mode, model, (string)null)
        {
            model.GCRMReceptionID = reception.GCRMReceptionID;
            model.CRMReceptionNo = reception.CRMReceptionNo;
            model.GCustomerID = reception.GCustomerID;
            txtCustomer.Text = model.CustName = reception.CustName;
        }

        public FormCRMFactorServiceQuick(FormMode mode, CRMFactorServiceModel model, string PrintFileName)
        {
            this.mode = mode;
            printFileName = PrintFileName;
            CRMFactorService = model;
            Text = "فاکتور خدمات";
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(760, 480);
            // An empty key marks an invoice not yet stored; Save uses the same test to stamp the
            // creator.
            bool isNew = model.GCRMFactorServiceID == Guid.Empty;
            if (isNew)
            {
                // The number is drawn when the form opens, but Save stores whatever txtNo holds,
                // so a typed number wins.
                model.CRMFactorServiceNo = CRMFactorServiceDAL.SelectNextNo(CGolobalValue.year);
                model.CRMFactorServiceDate = AHelper.ToShamsi(DateTime.Now);
                // A new invoice is issued at the user's branch of the sale settings, as the service order is.
                var config = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", BuyAndSale.CGolobalValue.GuCode);
                if (config != null) model.GBranchID = config.GBranchID;
            }
            else
                model.LstCRMFactorServiceDetail = CRMFactorServiceDetailDAL.SelectByGCRMFactorServiceID(model.GCRMFactorServiceID);
            // The null guard gives the grid an empty list to add rows to when the model has none.
            lines = new BindingList<CRMFactorServiceDetailModel>(model.LstCRMFactorServiceDetail ?? new System.Collections.Generic.List<CRMFactorServiceDetailModel>());
            txtNo.Text = model.CRMFactorServiceNo;
            txtDate.Text = model.CRMFactorServiceDate;
            txtCustomer.Text = model.CustName;
            txtDesc.Text = model.CRMFactorServiceDesc;

            var pickCustomer = new Button { Text = "..." };
            pickCustomer.Click += (s, e) =>
            {
                var f = new FormTblCustomerMain(FormMode.Show, false, BuyAndSale.CustomerKind.Customer);
                if (f.ShowDialog() != DialogResult.OK) return;
                CRMFactorService.GCustomerID = f.CurrentTblCustomer.GCustomerID;
                txtCustomer.Text = CRMFactorService.CustName = f.CurrentTblCustomer.CustName;
            };
            // The serviceman (operator) who did the lines, picked for all of them.
            var pickOperator = new Button { Text = "سرویسکار", AutoSize = true };
            pickOperator.Click += (s, e) =>
            {
                var f = new FormPersonToOperator(true);
                if (f.ShowDialog() != DialogResult.OK) return;
                // Only lines already in the grid get the operator; rows added later keep none
                // until the button is used again. ResetBindings makes the grid reread them.
                foreach (var line in lines) { line.GOperatorID = f.m_CurrentPersonToOperator.GOperatorID; line.OperatorName = f.m_CurrentPersonToOperator.OperatorName; }
                lines.ResetBindings();
            };
            var ok = new Button { Text = mode == FormMode.Delete ? "حذف" : "ثبت", Enabled = mode != FormMode.Show };
            ok.Click += (s, e) => Save();
            var head = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70 };
            head.Controls.AddRange(new Control[] { new Label { Text = "شماره", AutoSize = true }, txtNo, new Label { Text = "تاریخ", AutoSize = true }, txtDate,
                new Label { Text = "مشتری", AutoSize = true }, txtCustomer, pickCustomer, new Label { Text = "شرح", AutoSize = true }, txtDesc, pickOperator, ok });
            // Show and Delete only display the lines.
            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = lines, ReadOnly = mode == FormMode.Show || mode == FormMode.Delete };
            // A line's service is found by the code typed in ServiceCode (goods of tblKala are group 1, as in View_KalaService);
            // its additions and deductions follow its service, quantity and price.
            grid.CellEndEdit += (s, e) =>
            {
                var line = lines[e.RowIndex];
                // Only an edit in the ServiceCode column triggers a lookup, and a null code is
                // searched as "". A result with an empty GKalaID counts as not found, so the line
                // keeps its previous service, while Calculate still runs for every edited cell.
                var k = grid.Columns[e.ColumnIndex].DataPropertyName == "ServiceCode" ? Inventory.Data.KalaDAL.SelectByKalaNo(line.ServiceCode ?? "", AHelper.GuCode) : null;
                if (k != null && k.GKalaID != Guid.Empty) { line.GServiceID = k.GKalaID; line.ServiceName = k.KalaName; line.Vahed = k.vahed1; line.GroupId = k.GroupID; }
                Calculate(line);
                grid.Refresh();
            };
            Controls.Add(grid);
            Controls.Add(head);
            Load += (s, e) =>
            {
                if (mode == FormMode.Print)
                {
                    // The report file is read from the ReportFiles folder under the program's
                    // start-up path; the editor itself is never used in this mode.
                    new FormFastReport(CRMFactorService, Application.StartupPath + "\\ReportFiles\\" + printFileName, GetReportParameter(), null, null).Show();
                    Close();
                }
            };
        }

        /// <summary>A line's additions and deductions: the sale elements of the invoice's branch on its date, as for the lines of a
        /// service order (SaleElementBLL.Calculate34Sale).</summary>
        void Calculate(CRMFactorServiceDetailModel line)
        {
            // Both start at zero and are filled only through the ref arguments.
            decimal otherCost = 0, discount = 0;
            // The date comes from txtDate rather than the model, so a typed but unsaved date
            // already affects the result.
            new BuyAndSale.Business.SaleElementBLL().Calculate34Sale(line.GServiceID, CRMFactorService.GCustomerID, CRMFactorService.GBranchID, line.Quantity, line.UnitPrice, txtDate.Text,
                ref otherCost, ref discount, line);
            line.OtherCost = otherCost;
            line.Discount = discount;
        }

        /// <summary>Saves (or deletes) the invoice with its lines and their additions and deductions. A save that fails is undone
        /// whole, and the invoice keeps the keys it had, so that the next save stores it again.</summary>
        public void Save()
        {
            // Deleting skips the field copying and recalculation; OK is set once Delete returns.
            if (mode == FormMode.Delete)
            {
                new CRMFactorServiceBLL().Delete(CRMFactorService, CGolobalValue.GUCode);
                DialogResult = DialogResult.OK;
                return;
            }
            CRMFactorService.CRMFactorServiceNo = txtNo.Text;
            CRMFactorService.CRMFactorServiceDate = txtDate.Text;
            CRMFactorService.CRMFactorServiceDesc = txtDesc.Text;
            CRMFactorService.AccYear = CGolobalValue.year;
            // Creator fields are stamped only on the first save; the updater fields below are
            // stamped on every save.
            if (CRMFactorService.GCRMFactorServiceID == Guid.Empty)
            {
                CRMFactorService.GCreatedBy = CGolobalValue.GUCode;
                CRMFactorService.CreatedByName = CGolobalValue.User_Name;
                CRMFactorService.CreatedDate = AHelper.ToShamsi(DateTime.Now);
            }
            CRMFactorService.GLastUpdatedBy = CGolobalValue.GUCode;
            CRMFactorService.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
            // Lines are recalculated again because the customer, date or branch may have changed
            // after their cells were edited.
            foreach (var line in lines)
                Calculate(line);
            CRMFactorService.LstCRMFactorServiceDetail = lines.ToList();
            if (CRMFactorService.LstCRMFactorServiceElement == null)
                CRMFactorService.LstCRMFactorServiceElement = new System.Collections.Generic.List<CRMFactorServiceElementModel>();
            // For a new invoice id is Guid.Empty; putting it back after a failure keeps the next
            // Save on the insert path.
            Guid id = CRMFactorService.GCRMFactorServiceID, stock = CRMFactorService.GOrderStockID, sanad = CRMFactorService.GSanadID;
            try
            {
                // The model is replaced by the returned one, and setting DialogResult closes a
                // modal form.
                CRMFactorService = new CRMFactorServiceBLL().Insert_Update(CRMFactorService, BuyAndSale.CGolobalValue.globalValue, CGolobalValue.GUCode);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CRMFactorService.GCRMFactorServiceID = id;
                CRMFactorService.GOrderStockID = stock;
                CRMFactorService.GSanadID = sanad;
                FMessageBox.Show("خطا در ثبت فاکتور\r\n" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
