/*
 * Shows service invoices of one year in an upper grid and, for the selected invoice, its detail
 * lines in a lower grid with other-cost and discount totals. A refresh reads the database on a
 * worker thread and binds the result back on the UI thread with BeginInvoke. The isLoad flag and
 * timer1 then hide the loading image. Moving the upper grid's current row reloads the detail
 * lines. Add, edit, delete, show and print open FormCRMFactorServiceQuick in the matching mode,
 * and approve and return switch the status code between 2 and 1 in place. When the hidden select
 * button is used, the chosen invoice and its lists are left in public fields and the form returns
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CRMModel;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using Janus.Windows.GridEX;
using ArgessAccModel;
using ArgessAccWin;
using ArgessAccData;
using DORSANEX.CommonLibrary;
using BuyAndSale.Entity;

using System.Threading;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
    public partial class FormCRMFactorServiceMain : frmBase
    {
        /// <summary>
        /// Worker thread that runs LoadData; btnVakeshi_Click creates a new one on every refresh
        /// clicked while no load runs.
        /// </summary>
        Thread progressThread;
        /// <summary>
        /// Delegate wrapping LoadData; btnVakeshi_Click recreates it along with each new thread.
        /// </summary>
        ThreadStart StartMethod;
        /// <summary>
        /// Most handlers set this to the row that is current in CRMFactorServiceBS before acting on
        /// it. After an edit it refers to the object returned by the dialog, not to the bound row.
        /// </summary>
        public CRMFactorServiceModel m_CurrentCRMFactorService;
        /// <summary>
        /// Filled only by btnSelect_Click, together with m_ListCRMFactorServiceElement, so the code
        /// that opened this form can read them after it returns OK.
        /// </summary>
        public List<CRMFactorServiceDetailModel> m_ListCRMFactorServiceDetail = null;
        public List<CRMFactorServiceElementModel> m_ListCRMFactorServiceElement = null;
        public List<CRMFactorServiceDetailElementModel> m_ListCRMFactorServiceDetailElement = null;

        public FormCRMFactorServiceMain()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent because CRMFactorServiceBS only
            // exists once that has run. From then on, every move of the upper grid's current row
            // reloads the lower grid.
            CRMFactorServiceBS.PositionChanged +=new EventHandler(CRMFactorServiceBS_PositionChanged);
            this.Invalidate();
        }

        /// <summary>
        /// True from the start of a refresh until the UI-thread delegate in LoadData has bound the
        /// rows. It is written and read only on the UI thread (click handler, BeginInvoke delegate,
        /// timer tick), so no lock is involved.
        /// </summary>
        bool isLoad = false;
        /// <summary>
        /// Fires every 200 ms while enabled, and the designer starts it enabled. On the first tick
        /// after isLoad is false it stops itself and hides the loading image; btnVakeshi_Click
        /// turns it back on for the next refresh.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!isLoad)
            {
                timer1.Enabled = false;
                pictureBox1.Visible = false;
                if (progressThread != null)
                    progressThread.Abort();
            }
        }


        void CRMFactorServiceBS_PositionChanged(object sender, EventArgs e)
        {

            // Clearing first leaves the lower grid empty whenever the early return below is taken,
            // for example after the last invoice is removed.
            CRMFactorServiceDetailBS.Clear();

            // Mono raises PositionChanged while a new list is being bound (position -1), and again once it is bound.
            if (CRMFactorServiceBS.Count == 0 || CRMFactorServiceBS.Position < 0)
                return;

            // Detail lines are read from the database on every position change; nothing is cached
            // between rows.
            CRMFactorServiceDetailBS.DataSource = CRMFactorServiceDetailDAL.SelectByGCRMFactorServiceID(((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCRMFactorServiceID);

            // All element rows of the invoice are fetched in one call and then split per detail
            // line in memory, instead of one query per line.
            List<CRMFactorServiceDetailElementModel> ListCRMFactorServiceElement = CRMFactorServiceDetailElementDAL.SelectByGCRMFactorServiceID(((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCRMFactorServiceID);

            foreach (CRMFactorServiceDetailModel item in CRMFactorServiceDetailBS)
            {
                // Worked example: a detail line with kind-3 elements priced 100 and 50 and no
                // kind-4 elements gets OtherCost 150 and Discount 0, because Sum over an empty
                // list is zero. Elements of any other kind are ignored here.
                item.ListCRMFactorServiceElementModel3 = ListCRMFactorServiceElement.Where(p => p.CalcKindCode == 3 && p.GCRMFactorServiceDetailID == item.GCRMFactorServiceDetailID).ToList();
                item.ListCRMFactorServiceElementModel4 = ListCRMFactorServiceElement.Where(p => p.CalcKindCode == 4 && p.GCRMFactorServiceDetailID == item.GCRMFactorServiceDetailID).ToList(); //ریز کاهنده به صورت لیست

                //لیستی برای نگهداری هزینه های دیگر
                item.OtherCost = item.ListCRMFactorServiceElementModel3.Sum(p => p.ElementPrice);

                item.Discount = item.ListCRMFactorServiceElementModel4.Sum(p => p.ElementPrice);


            }



        }


        /// <summary>
        /// Runs on progressThread, not on the UI thread. It loads only invoices of the year held in
        /// CGolobalValue.year, then, on the UI thread, binds them and reapplies the filter editor's
        /// current conditions to the new rows.
        /// </summary>
        private void LoadData()
        {

            // The database read runs on the worker thread. Only the binding below is marshalled,
            // because the grid and binding source may be touched only from the UI thread.
            var rows = CRMFactorServiceDAL.SelectAll(CGolobalValue.year);
            // BeginInvoke queues the delegate and returns at once, so the worker thread finishes
            // right after posting it.
            BeginInvoke((MethodInvoker)delegate
            {
                CRMFactorServiceBS.DataSource = rows;
                this.Invalidate();

                filterEditor1.ApplyFilter();

                // isLoad is cleared only after binding. This means the timer hides the image once
                // the rows are in place, and a second refresh cannot start during the binding.
                isLoad = false;
            });
        }

        /// <summary>
        /// Guards run in this order: delete access, an empty list, a year status of "3", status
        /// code 2 (the code btnOk sets), then HaveACoding. The delete itself happens inside
        /// FormCRMFactorServiceQuick opened in Delete mode.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;

            if (CRMFactorServiceBS.Count == 0)
                return;

            if (ArgessAccWin. CGolobalValue.GetYearStatus() == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 2)
            {
                FMessageBox.Show("این فاکتور تائید شده است و قابل حذف نیست");
                return;
            }

            if (!CGolobalValue.HaveACoding())
                return;

            FormCRMFactorServiceQuick f = new FormCRMFactorServiceQuick(FormMode.Delete, m_CurrentCRMFactorService);

            if (f.ShowDialog() == DialogResult.OK)
            {
                // The row leaves the bound list only when the dialog reports OK. The refetch
                // redraws the upper grid without reading the database again.
                CRMFactorServiceBS.Remove(m_CurrentCRMFactorService);
                GrdCRMFactorService.Refetch();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Read-only view, reached from the first Show menu item or F10. Unlike the write actions,
        /// it checks neither button access nor year status.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {

            if (CRMFactorServiceBS.Count == 0)
                return;

            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;
                FormCRMFactorServiceQuick f = new FormCRMFactorServiceQuick(FormMode.Show, m_CurrentCRMFactorService);
                f.ShowDialog();
        }



        private void FormCRMFactorServiceMain_Load(object sender, EventArgs e)
        {



            // Both grids get the same AHelper.FarsiBuilt treatment before any column settings
            // below are applied.
            AHelper.FarsiBuilt(GrdCRMFactorService);
            AHelper.FarsiBuilt(grdCRMFactorServiceDetail);
            ConfigEntity entity = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", BuyAndSale.CGolobalValue.GuCode);
            if (entity != null)
            {
                // Quantity formats follow the sale configuration's decimals. For example,
                // Vahed1Decimal 2 gives "N2", so a quantity of 1234.5 shows with two decimals.
                grdCRMFactorServiceDetail.RootTable.Columns["Quantity"].FormatString = "N" + entity.Vahed1Decimal;
                grdCRMFactorServiceDetail.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + entity.Vahed2Decimal;
                // The secondary-unit columns show only when the configuration has two units. With
                // no configuration row, the designer layout is kept as it is.
                grdCRMFactorServiceDetail.RootTable.Columns["SecUnitName"].Visible = entity.VahedCount == 2;
                grdCRMFactorServiceDetail.RootTable.Columns["SecUnitQuantity"].Visible = entity.VahedCount == 2;
            }


            // This only starts the refresh; its rows are bound later on the UI thread. The
            // explicit PositionChanged call that follows clears the lower grid and returns early
            // while nothing is bound.
            btnVakeshi_Click(null, null);
            CRMFactorServiceBS_PositionChanged(null, null);
            // BtnAccess is assigned last, from the form's Tag, through
            // CGolobalValue.SetUserAccess.
            BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());
        }

        /// <summary>
        /// Hidden in the designer but reachable through F5. It repeats the detail and element
        /// loading of CRMFactorServiceBS_PositionChanged into m_ListCRMFactorServiceDetail, then
        /// loads the invoice-level elements.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {

            if (CRMFactorServiceBS.Count == 0)
                return;


            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            m_ListCRMFactorServiceDetail = CRMFactorServiceDetailDAL.SelectByGCRMFactorServiceID(m_CurrentCRMFactorService.GCRMFactorServiceID);

            List<CRMFactorServiceDetailElementModel> ListCRMFactorServiceElement = CRMFactorServiceDetailElementDAL.SelectByGCRMFactorServiceID(m_CurrentCRMFactorService.GCRMFactorServiceID);

            foreach (CRMFactorServiceDetailModel item in m_ListCRMFactorServiceDetail)
            {
                item.ListCRMFactorServiceElementModel3 = ListCRMFactorServiceElement.Where(p => p.CalcKindCode == 3 && p.GCRMFactorServiceDetailID == item.GCRMFactorServiceDetailID).ToList();
                item.ListCRMFactorServiceElementModel4 = ListCRMFactorServiceElement.Where(p => p.CalcKindCode == 4 && p.GCRMFactorServiceDetailID == item.GCRMFactorServiceDetailID).ToList(); //ریز کاهنده به صورت لیست

                //لیستی برای نگهداری هزینه های دیگر
                item.OtherCost = item.ListCRMFactorServiceElementModel3.Sum(p => p.ElementPrice);

                item.Discount = item.ListCRMFactorServiceElementModel4.Sum(p => p.ElementPrice);
            }

            m_ListCRMFactorServiceElement = CRMFactorServiceElementDAL.SelectByGCRMFactorServiceID(m_CurrentCRMFactorService.GCRMFactorServiceID);

            // Must stay last, since the caller reads the public fields once the form returns.
            // Setting DialogResult closes a form that was shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// First print type, also bound to F7.
        /// </summary>
        private void btnPrint1_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorServiceFaxEmail.frx");
        }

        /// <summary>
        /// Shared by all ten print items; only the report file name differs. The dialog opens with
        /// Show rather than ShowDialog, so this form stays usable while it is open.
        /// </summary>
        private void PrintFactor(string PrintFileName)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;

            if (CRMFactorServiceBS.Count == 0)
                return;

            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;
                FormCRMFactorServiceQuick f = new FormCRMFactorServiceQuick(FormMode.Print, m_CurrentCRMFactorService, PrintFileName);
                f.Show();
        }

        private void btnPrint2_Click(object sender, EventArgs e)
        {

            PrintFactor("CRMFactorServicePrint.frx");
        }

        /// <summary>
        /// Shows the loading image and starts the load on a new thread. timer1 hides the image
        /// again once isLoad drops back to false. A click while a load still runs is ignored, so
        /// the end of that load does not stop a newer one halfway.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            if (isLoad)
                return;
            isLoad = true;
            timer1.Enabled = true;
            pictureBox1.Visible = true;
            // A new Thread is built each time because a Thread object can be started only once.
            StartMethod = new ThreadStart(LoadData);
            progressThread = new Thread(StartMethod);
            progressThread.Start();
        }

        private void btnPrint3_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService3.frx");
        }

        private void btnPrint4_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService4.frx");
        }

        private void btnPrint5_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService5.frx");
        }

        private void btnPrint6_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService6.frx");
        }

        private void btnPrint7_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService7.frx");
        }

        private void btnPrint8_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService8.frx");
        }

        private void btnPrint9_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService9.frx");
        }

        private void btnPrint10_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMFactorService10.frx");
        }
        /// <summary>
        /// Uses the same access, year-status and HaveACoding guards as delete, but needs no current
        /// row. The dialog gets an empty model, and its saved result, f.CRMFactorService, is
        /// appended to the bound list. The explicit PositionChanged call then reloads the lower
        /// grid for whichever row is current.
        /// </summary>
        private void btnADDQuick_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;

            if (ArgessAccWin. CGolobalValue.GetYearStatus() == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!CGolobalValue.HaveACoding())
                return;

                FormCRMFactorServiceQuick f = new FormCRMFactorServiceQuick(FormMode.Add, new CRMFactorServiceModel());
                if (f.ShowDialog() == DialogResult.OK)
                {
                    CRMFactorServiceBS.Add(f.CRMFactorService);
                    GrdCRMFactorService.Refetch();
                    CRMFactorServiceBS_PositionChanged(null, null);
                }
        }

        /// <summary>
        /// Adds two status checks to the usual guards: code 2 and code 3 each stop the edit with a
        /// message, so only invoices in any other status reach the dialog.
        /// </summary>
        private void btnEditQuick_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;

            if (CRMFactorServiceBS.Count == 0)
                return;

            if (ArgessAccWin. CGolobalValue.GetYearStatus() == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!CGolobalValue.HaveACoding())
                return;

            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 2)
            {
                FMessageBox.Show("این فاکتور نهایی شده است و قابل اصلاح نیست");
                return;
            }

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 3)
            {
                FMessageBox.Show("این فاکتور باطل شده است و قابل اصلاح نیست");
                return;
            }


                FormCRMFactorServiceQuick f = new FormCRMFactorServiceQuick(FormMode.Edit, m_CurrentCRMFactorService);

                if (f.ShowDialog() == DialogResult.OK)
                {

                    // Copying field by field keeps the same object in the bound list, so the grid
                    // row and position stay put. A field added to CRMFactorServiceModel and shown
                    // in the grid needs a line here too, or the row keeps its old value until the
                    // next refresh.
                    m_CurrentCRMFactorService = f.CRMFactorService;

                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCRMFactorServiceID = f.CRMFactorService.GCRMFactorServiceID;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).AccYear = f.CRMFactorService.AccYear;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GBranchID = f.CRMFactorService.GBranchID;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).BranchName = f.CRMFactorService.BranchName;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCreatedBy = f.CRMFactorService.GCreatedBy;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CreatedDate = f.CRMFactorService.CreatedDate;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCustomerID = f.CRMFactorService.GCustomerID;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CustName = f.CRMFactorService.CustName;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GLastUpdatedBy = f.CRMFactorService.GLastUpdatedBy;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).LastUpdatedDate = f.CRMFactorService.LastUpdatedDate;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMFactorServiceDate = f.CRMFactorService.CRMFactorServiceDate;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMFactorServiceDesc = f.CRMFactorService.CRMFactorServiceDesc;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMFactorServiceStatusName = f.CRMFactorService.CRMFactorServiceStatusName;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMFactorServiceStatusCode = f.CRMFactorService.CRMFactorServiceStatusCode;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMFactorServiceNo = f.CRMFactorService.CRMFactorServiceNo;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CRMReceptionNo = f.CRMFactorService.CRMReceptionNo;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).GCRMReceptionID = f.CRMFactorService.GCRMReceptionID;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).KalaName = f.CRMFactorService.KalaName;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).LastUpdatedByName = f.CRMFactorService.LastUpdatedByName;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).SerialNo = f.CRMFactorService.SerialNo;
                    ((CRMFactorServiceModel)CRMFactorServiceBS.Current).CreatedByName = f.CRMFactorService.CreatedByName;

                    GrdCRMFactorService.Refetch();
                    CRMFactorServiceBS_PositionChanged(null, null);
                }
        }

        /// <summary>
        /// Shortcut keys: F4 add, F6 edit, F8 delete, F10 show, F5 select, F7 first print type,
        /// Escape close. Each test is independent, so every handler whose key matches runs.
        /// </summary>
        private void FormCRMFactorServiceMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4) btnADDQuick_Click(null, null);
            if (e.KeyCode == Keys.F6) btnEditQuick_Click(null, null);
            if (e.KeyCode == Keys.F8) btnDelete_Click(null, null);
            if (e.KeyCode == Keys.F10) btnShow_Click(null, null);
            if (e.KeyCode == Keys.Escape) btnClose_Click(null, null);

            if (e.KeyCode == Keys.F5) btnSelect_Click(null, null);
            if (e.KeyCode == Keys.F7) btnPrint1_Click(null, null);

            if (e.KeyCode == Keys.Escape) toolStripButton1_Click(null, null);
        }

        /// <summary>
        /// Exports the upper grid; btnExcelDown_Click does the same for the lower grid. Both use
        /// CreateXLSFile with the default ExportMode.
        /// </summary>
        private void btnExcelUp_Click(object sender, EventArgs e)
        {
            CreateXLSFile("CRMFactorService.xls", GrdCRMFactorService, default(ExportMode));
        }

        private void btnExcelDown_Click(object sender, EventArgs e)
        {
            CreateXLSFile("CRMFactorServiceDetail.xls", grdCRMFactorServiceDetail, default(ExportMode));

        }

        /// <summary>
        /// Moves an invoice to status 2 and refuses codes 2 and 3. The bound row is changed in
        /// memory first, then CRMFactorServiceDAL.UpdateStatus writes it, and Refetch redraws the
        /// grid from the changed object.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            if (CRMFactorServiceBS.Count == 0)
                return;

            if (ArgessAccWin. CGolobalValue.GetYearStatus() == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 2)
            {
                FMessageBox.Show("این فاکتور قبلا نهایی شده است.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 3)
            {
                FMessageBox.Show("این فاکتور باطل شده است و غیر قابل تائید می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            m_CurrentCRMFactorService.CRMFactorServiceStatusCode = 2;
            m_CurrentCRMFactorService.CRMFactorServiceStatusName = "تائید شده";
            CRMFactorServiceDAL.UpdateStatus(m_CurrentCRMFactorService);
            GrdCRMFactorService.Refetch();
        }

        /// <summary>
        /// Reverse of btnOk, under the same OK access right. Any status other than 1 or 3 is set
        /// back to 1, after which edit and delete accept the invoice again.
        /// </summary>
        private void btnRetOK_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            if (CRMFactorServiceBS.Count == 0)
                return;


            if (ArgessAccWin. CGolobalValue.GetYearStatus() == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 1)
            {
                FMessageBox.Show("این فاکتور قبلا موقت شده است.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (m_CurrentCRMFactorService.CRMFactorServiceStatusCode == 3)
            {
                FMessageBox.Show("این فاکتور باطل شده است و غیر قابل تغییر می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            m_CurrentCRMFactorService.CRMFactorServiceStatusCode = 1;
            m_CurrentCRMFactorService.CRMFactorServiceStatusName = "ثبت شده";
            CRMFactorServiceDAL.UpdateStatus(m_CurrentCRMFactorService);
            GrdCRMFactorService.Refetch();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An invoice whose GSanadID is Guid.Empty is skipped silently. Otherwise the linked record
        /// opens in FormSanad in Show mode.
        /// </summary>
        private void btnViewSanad_Click(object sender, EventArgs e)
        {
            if (CRMFactorServiceBS.Count == 0)
                return;

            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            if (m_CurrentCRMFactorService.GSanadID == default(Guid))
                return;

            ArgessAccWin.FormSanad f = new ArgessAccWin.FormSanad(ArgessAccWin.FormMode.Show, m_CurrentCRMFactorService.GSanadID);
            f.ShowDialog();
        }

        /// <summary>
        /// Passes the whole current model to FormCRMReceptionSend; no access or status check is
        /// made here.
        /// </summary>
        private void btnFactorSend_Click(object sender, EventArgs e)
        {
            if (CRMFactorServiceBS.Count == 0)
                return;
            CRMFactorServiceModel m = (CRMFactorServiceModel)CRMFactorServiceBS.Current;

            FormCRMReceptionSend f = new FormCRMReceptionSend(m);
            f.ShowDialog();
        }

        /// <summary>
        /// Checks the FinalSanad access right, then opens FormCrmReceptionStatus for the reception
        /// the invoice refers to, by its GCRMReceptionID.
        /// </summary>
        private void btnRecieptStatus_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.FinalSanad))
                return;

            if (CRMFactorServiceBS.Count == 0)
                return;
            m_CurrentCRMFactorService = (CRMFactorServiceModel)CRMFactorServiceBS.Current;
            FormCrmReceptionStatus f = new FormCrmReceptionStatus(m_CurrentCRMFactorService.GCRMReceptionID);
            f.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Help is looked up by the same Tag value that supplies the access rights in the Load
            // handler.
            AHelper.Help(this.Tag);

        }
    }
}
