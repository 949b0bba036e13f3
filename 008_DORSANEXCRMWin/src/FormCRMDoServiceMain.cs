/*
 * A Windows form that lists service jobs in an upper grid and the selected job's detail lines in a
 * lower grid. Jobs load on a background thread started by btnVakeshi_Click; a 200 ms timer hides
 * the spinner once isLoad turns false, and isLoad is written only on the UI thread. Moving to
 * another job row reloads its detail lines and their element totals. Add, edit, delete and show
 * open FormCRMDoServiceQuick in the matching mode, while the confirm and undo buttons change the
 * job's status code here and save it with CRMDoServiceDAL.UpdateStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using System.Threading;
using UserAccessModel;
using UserAccess;
using UserAccessBLL;
using ArgessAccModel;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
    public partial class FormCRMDoServiceMain : DORSANEX.CRM.Win.frmBase 
    {
        /// <summary>
        /// The loader thread from the latest refresh; timer1_Tick aborts it once the load has
        /// finished.
        /// </summary>
        private Thread progressThread;
        private ThreadStart StartMethod;
        /// <summary>
        /// True from the start of a refresh until LoadData's UI-thread callback has bound the rows;
        /// it gates both new refreshes and the timer's cleanup.
        /// </summary>
        private bool isLoad = false;
        /// <summary>
        /// The job that the last action worked on, taken from CRMDoServiceBS.Current at the start
        /// of each handler.
        /// </summary>
        public CRMDoServiceModel m_CurrentCRMDoService;
        /// <summary>
        /// These public lists are how a caller of the selecting constructor reads the chosen job's
        /// details after the dialog returns OK.
        /// </summary>
        public List<CRMDoServiceDetailModel> m_ListCRMDoServiceDetail;
        public List<CRMDoServiceElementModel> m_ListCRMDoServiceElement;
        public List<CRMDoServiceDetailElementModel> m_ListCRMDoServiceDetailElement;
        /// <summary>
        /// Passed to CRMDoServiceDAL.SelectAll with the year; only the selecting constructor sets
        /// it.
        /// </summary>
        private Guid m_GCRMReceptionID;
        /// <summary>
        /// The plain constructor browses the list; the Select button stays hidden, as in the
        /// designer.
        /// </summary>
        public FormCRMDoServiceMain()
        {
            InitializeComponent();
            CRMDoServiceBS.PositionChanged += new EventHandler(CRMDoServiceBS_PositionChanged);
            Invalidate();
        }
        /// <summary>
        /// Opens the form for choosing a job: it keeps the reception ID for the load and shows
        /// btnSelect, which returns the chosen job through DialogResult.
        /// </summary>
        public FormCRMDoServiceMain(Guid GCRMReceptionID, bool IsMultiSelect)
        {
            InitializeComponent();
            CRMDoServiceBS.PositionChanged += new EventHandler(CRMDoServiceBS_PositionChanged);
            m_GCRMReceptionID = GCRMReceptionID;
            btnSelect.Visible = true;
        }
        /// <summary>
        /// Runs every 200 ms while enabled and does nothing until a load has finished binding its
        /// rows.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!isLoad)
            {
                // Turning the timer off here means it ticks again only after the next refresh
                // re-enables it.
                timer1.Enabled = false;
                pictureBox1.Visible = false;
                if (progressThread != null)
                    progressThread.Abort();
            }
        }
        /// <summary>
        /// Rebuilds the lower grid for the current job; sender and e are unused, so the handlers
        /// also call it directly with nulls.
        /// </summary>
        private void CRMDoServiceBS_PositionChanged(object sender, EventArgs e)
        {
            // Clearing first means that an empty or out-of-range position leaves the detail grid
            // empty instead of showing the previous job's lines.
            CRMDoServiceDetailBS.Clear();
            // Under Mono the first position change of a new list comes before the position is set.
            if (CRMDoServiceBS.Count == 0 || CRMDoServiceBS.Position < 0 || CRMDoServiceBS.Position >= CRMDoServiceBS.Count)
                return;
            // Two queries per row change: the detail lines and every detail-element row of the
            // job, which are then split per line in memory.
            CRMDoServiceDetailBS.DataSource = CRMDoServiceDetailDAL.SelectByGCRMDoServiceID(((CRMDoServiceModel)CRMDoServiceBS.Current).GCRMDoServiceID);
            List<CRMDoServiceDetailElementModel> tmpListCRMDoServiceDetailElement = CRMDoServiceDetailElementDAL.SelectByGCRMDoServiceID(((CRMDoServiceModel)CRMDoServiceBS.Current).GCRMDoServiceID);
            // Example: a line with code-3 elements priced 100 and 50 and one code-4 element priced
            // 20 gets OtherCost 150 and Discount 20; elements of other lines or other codes are
            // ignored, and a line with none gets 0 for both.
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                item.ListCRMDoServiceElementModel3 = tmpListCRMDoServiceDetailElement.Where(p => p.CalcKindCode == 3 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.ListCRMDoServiceElementModel4 = tmpListCRMDoServiceDetailElement.Where(p => p.CalcKindCode == 4 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.OtherCost = item.ListCRMDoServiceElementModel3.Sum(p => p.ElementPrice);
                item.Discount = item.ListCRMDoServiceElementModel4.Sum(p => p.ElementPrice);
            }
        }
        /// <summary>
        /// Runs on progressThread, not the UI thread. Loads jobs of the current fiscal year
        /// (CGolobalValue.year), then binds them and reapplies the filter editor's conditions to the
        /// new data on the UI thread.
        /// </summary>
        private void LoadData()
        {
            // The database query runs on the loader thread so the form stays responsive during the
            // load.
            var rows = CRMDoServiceDAL.SelectAll(CGolobalValue.year, m_GCRMReceptionID );
            // BeginInvoke queues the binding onto the UI thread, because the binding source and
            // the grids must not be touched from the loader thread.
            BeginInvoke((MethodInvoker)delegate
            {
                CRMDoServiceBS.DataSource = rows;
                Invalidate();
                // Binding new rows would otherwise show them unfiltered while the editor still
                // displays its old conditions.
                filterEditor1.ApplyFilter();
                // Set last, so the timer hides the spinner only after the rows are bound.
                isLoad = false;
            });
        }
        /// <summary>
        /// Delete runs only with the Delete right, a non-empty list, a year status other than "3",
        /// and a job whose status code is not 2.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;
            if (CRMDoServiceBS.Count == 0)
                return;
            // GetYearStatus is asked again on every action, so a status change takes effect
            // without reopening the form.
            if (ArgessAccWin.CGolobalValue.GetYearStatus("", true) == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 2)
            {
                FMessageBox.Show("این سرویس تائید شده است و قابل حذف نیست");
                return;
            }
            // The Quick form runs in Delete mode; the row leaves the local list only when that
            // dialog returns OK, and the list is not reloaded.
            FormCRMDoServiceQuick f = new FormCRMDoServiceQuick(FormMode.Delete, m_CurrentCRMDoService );
            if (f.ShowDialog() == DialogResult.OK)
            {
                CRMDoServiceBS.Remove(m_CurrentCRMDoService);
                GrdCRMDoService.Refetch();
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Viewing needs no access right and no year check, unlike the changing actions.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (CRMDoServiceBS.Count == 0)
                return;
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            FormCRMDoServiceQuick f = new FormCRMDoServiceQuick(FormMode.Show, m_CurrentCRMDoService );
            f.ShowDialog();
        }
        /// <summary>
        /// Order matters: grid text setup and column formats come first, then the background load
        /// starts, and the button rights are read last from the form's Tag.
        /// </summary>
        private void FormCRMDoServiceMain_Load(object sender, EventArgs e)
        {
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(GrdCRMDoService);
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdCRMDoServiceDetail);
            BuyAndSale.Entity.ConfigEntity ent = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", BuyAndSale.CGolobalValue.GuCode);
            if (ent != null)
            {
                // The decimal counts come from the sale config; for example, Vahed1Decimal 3 gives
                // format "N3", so 1234.5 shows as 1,234.500.
                grdCRMDoServiceDetail.RootTable.Columns["Quantity"].FormatString = "N" + ent.Vahed1Decimal;
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + ent.Vahed2Decimal;
                // The second unit's columns show only when the config says two units are used;
                // with no config row, the designer's layout stays.
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitName"].Visible = ent.VahedCount == 2;
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitQuantity"].Visible = ent.VahedCount == 2;
            }
            // The rows arrive later through BeginInvoke, so this direct call usually finds the
            // list still empty and only clears the detail grid.
            btnVakeshi_Click(null, null);
            CRMDoServiceBS_PositionChanged(null,null);
            BtnAccess = CGolobalValue.SetUserAccess(Tag.ToString());
        }
        /// <summary>
        /// Builds the same detail data as the position handler, but into the public fields instead
        /// of the lower grid, so the caller gets element lists and totals ready to use.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (CRMDoServiceBS.Count == 0)
                return;
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;

            m_ListCRMDoServiceDetail = CRMDoServiceDetailDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);
            List<CRMDoServiceDetailElementModel> tmpListCRMDoServiceDetailElement = CRMDoServiceDetailElementDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);
            foreach (CRMDoServiceDetailModel item in m_ListCRMDoServiceDetail)
            {
                item.ListCRMDoServiceElementModel3 = tmpListCRMDoServiceDetailElement.Where(p => p.CalcKindCode == 3 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.ListCRMDoServiceElementModel4 = tmpListCRMDoServiceDetailElement.Where(p => p.CalcKindCode == 4 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.OtherCost = item.ListCRMDoServiceElementModel3.Sum(p => p.ElementPrice);
                item.Discount = item.ListCRMDoServiceElementModel4.Sum(p => p.ElementPrice);
            }
            // The job-level elements are loaded only here; the browsing view never shows them.
            m_ListCRMDoServiceElement = CRMDoServiceElementDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);
            // Setting DialogResult closes the form when it was opened with ShowDialog, handing
            // control back to the caller.
            this.DialogResult = DialogResult.OK;
        }
        private void btnPrint1_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoServiceFaxEmail.frx");
        }
        /// <summary>
        /// Every print menu item routes through here with its own report file; only the file name
        /// differs between them.
        /// </summary>
        private void PrintFactor(string PrintFileName)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            if (CRMDoServiceBS.Count == 0)
                return;
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            FormCRMDoServiceQuick f = new FormCRMDoServiceQuick(FormMode.Print, m_CurrentCRMDoService, PrintFileName);
            // Show rather than ShowDialog, so print windows stay open beside this form and several
            // can be open at once.
            f.Show();
        }
        private void btnPrint2_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoServicePrint.frx");
        }
        /// <summary>
        /// Each refresh starts a new loader thread and shows the spinner until isLoad turns false.
        /// A click while a load still runs is ignored, so the end of that load does not stop a
        /// newer one halfway.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            if (isLoad)
                return;
            isLoad = true;
            timer1.Enabled = true;
            pictureBox1.Visible = true;
            StartMethod = new ThreadStart(LoadData);
            progressThread = new Thread(StartMethod);
            progressThread.Start();
        }
        private void btnPrint3_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService3.frx");
        }
        private void btnPrint4_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService4.frx");
        }
        private void btnPrint5_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService5.frx");
        }
        private void btnPrint6_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService6.frx");
        }
        private void btnPrint7_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService7.frx");
        }
        private void btnPrint8_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService8.frx");
        }
        private void btnPrint9_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService9.frx");
        }
        private void btnPrint10_Click(object sender, EventArgs e)
        {
            PrintFactor("CRMDoService10.frx");
        }
        /// <summary>
        /// Add needs the Add right and a year status other than "3", but not a non-empty list.
        /// </summary>
        private void btnADDQuick_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;
            if (ArgessAccWin.CGolobalValue.GetYearStatus("", true) == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FormCRMDoServiceQuick f = new FormCRMDoServiceQuick(FormMode.Add, new CRMDoServiceModel());
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The new job from the dialog goes to the end of the local list without reloading;
                // the detail refresh then follows whichever row is current.
                CRMDoServiceBS.Add(f.CRMDoService);
                GrdCRMDoService.Refetch();
                CRMDoServiceBS_PositionChanged(null, null);
            }
            f = null;
        }
        /// <summary>
        /// Status 2, which btnOk sets, and status 3 both block editing, on top of the rights and
        /// year checks shared with delete.
        /// </summary>
        private void btnEditQuick_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (CRMDoServiceBS.Count == 0)
                return;
            if (ArgessAccWin.CGolobalValue.GetYearStatus("", true) == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 2)
            {
                FMessageBox.Show("این سرویس نهایی شده است و قابل اصلاح نیست");
                return;
            }
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 3)
            {
                FMessageBox.Show("این سرویس باطل شده است و قابل اصلاح نیست");
                return;
            }
            FormCRMDoServiceQuick f = new FormCRMDoServiceQuick(FormMode.Edit, m_CurrentCRMDoService );
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Each field is copied onto the object the binding source already holds, so the
                // row keeps its place in the list and Refetch shows the dialog's values.
                m_CurrentCRMDoService = f.CRMDoService;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GCRMDoServiceID = f.CRMDoService.GCRMDoServiceID;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).AccYear = f.CRMDoService.AccYear;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GOperatorID = f.CRMDoService.GOperatorID;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GBranchID = f.CRMDoService.GBranchID;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).BranchName = f.CRMDoService.BranchName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GCreatedBy = f.CRMDoService.GCreatedBy;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CreatedDate = f.CRMDoService.CreatedDate;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GCustomerID = f.CRMDoService.GCustomerID ;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CustName = f.CRMDoService.CustName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GLastUpdatedBy = f.CRMDoService.GLastUpdatedBy;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).LastUpdatedDate = f.CRMDoService.LastUpdatedDate;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMDoServiceDate = f.CRMDoService.CRMDoServiceDate;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMDoServiceDesc = f.CRMDoService.CRMDoServiceDesc;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMDoServiceStatusName = f.CRMDoService.CRMDoServiceStatusName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMDoServiceStatusCode = f.CRMDoService.CRMDoServiceStatusCode;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMDoServiceNo = f.CRMDoService.CRMDoServiceNo;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CRMReceptionNo = f.CRMDoService.CRMReceptionNo;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GCRMReceptionDetailID = f.CRMDoService.GCRMReceptionDetailID;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).GOperatorID = f.CRMDoService.GOperatorID;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).KalaName = f.CRMDoService.KalaName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).LastUpdatedByName = f.CRMDoService.LastUpdatedByName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).OperatorName = f.CRMDoService.OperatorName;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).SerialNo = f.CRMDoService.SerialNo;
                ((CRMDoServiceModel)CRMDoServiceBS.Current).CreatedByName = f.CRMDoService.CreatedByName;

                GrdCRMDoService.Refetch();
                // The detail lines may have changed in the dialog, so they are queried again for
                // the current row.
                CRMDoServiceBS_PositionChanged(null, null);
            }
        }
        /// <summary>
        /// Shortcuts: F4 add, F6 edit, F8 delete, F10 show, F5 select, F7 first print layout, and
        /// Escape closes the form.
        /// </summary>
        private void FormCRMDoServiceMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4)
                btnADDQuick_Click(null, null);
            if (e.KeyCode == Keys.F6)
                btnEditQuick_Click(null, null);
            if (e.KeyCode == Keys.F8)
                btnDelete_Click(null, null);
            if (e.KeyCode == Keys.F10)
                btnShow_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(null, null);
            if (e.KeyCode == Keys.F5)
                btnSelect_Click(null, null);
            if (e.KeyCode == Keys.F7)
                btnPrint1_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                toolStripButton1_Click(null, null);

        }
        /// <summary>
        /// Upper and lower menu items export the jobs grid and the details grid respectively, each
        /// with all pages.
        /// </summary>
        private void btnExcelUp_Click(object sender, EventArgs e)
        {
            CreateXLSFile("CRMDoService.xls", GrdCRMDoService, Janus.Windows.GridEX.ExportMode.AllPages);
        }
        private void btnExcelDown_Click(object sender, EventArgs e)
        {
            CreateXLSFile("CRMDoServiceDetail.xls", grdCRMDoServiceDetail, Janus.Windows.GridEX.ExportMode.AllPages);
        }
        /// <summary>
        /// Confirming needs the OK right, a year status other than "3", and a job whose status is
        /// neither 2 nor 3; status 1 is the one that passes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            if (CRMDoServiceBS.Count == 0)
                return;
            if (ArgessAccWin.CGolobalValue.GetYearStatus("", true) == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 2)
            {
                FMessageBox.Show("این سرویس قبلا نهایی شده است.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 3)
            {
                FMessageBox.Show("این سرویس باطل شده است و غیر قابل تائید می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The bound object is changed in place before the save, so after Refetch the grid
            // shows the new status without a reload.
            m_CurrentCRMDoService.CRMDoServiceStatusCode = 2;
            m_CurrentCRMDoService.CRMDoServiceStatusName = "تائید شده";
            m_CurrentCRMDoService.GOkBy = AHelper.GuCode;
            // The approval date is stored as a Shamsi date string built from the local clock.
            m_CurrentCRMDoService.OkDate = AHelper.ToShamsi(DateTime.Now);
            CRMDoServiceDAL.UpdateStatus(m_CurrentCRMDoService);
            GrdCRMDoService.Refetch();
        }
        /// <summary>
        /// Undoing a confirmation reverses btnOk: it refuses status 1 and status 3, and sets status
        /// 2 back to 1.
        /// </summary>
        private void btnRetOK_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            if (CRMDoServiceBS.Count == 0)
                return;
            if (ArgessAccWin.CGolobalValue.GetYearStatus("", true) == "3")
            {
                FMessageBox.Show("اين سال مالي بسته شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            m_CurrentCRMDoService = (CRMDoServiceModel)CRMDoServiceBS.Current;
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 1)
            {
                FMessageBox.Show("این سرویس قبلا موقت شده است.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (m_CurrentCRMDoService.CRMDoServiceStatusCode == 3)
            {
                FMessageBox.Show("این سرویس باطل شده است و غیر قابل تغییر می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_CurrentCRMDoService.CRMDoServiceStatusCode = 1;
            m_CurrentCRMDoService.CRMDoServiceStatusName = "ثبت شده";
            // The approving user and the approval date are reset along with the status, so both
            // are saved again the next time the job is confirmed.
            m_CurrentCRMDoService.GOkBy = new Guid();
            m_CurrentCRMDoService.OkDate = "";
            CRMDoServiceDAL.UpdateStatus(m_CurrentCRMDoService);
            GrdCRMDoService.Refetch();
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// The form's Tag ("0570" from the designer) is both the key for the help topic and the key
        /// for the user's button rights.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            DORSANEX.CommonLibrary.AHelper.Help(this.Tag);
        }
    }
}
