/*
 * A Windows Forms screen that copies sale invoices from a source SQL Server year database into a
 * destination one. Load reads the two connection files and fills the source and destination
 * company and year lists. Changing a selection cascades through the binding-source position
 * handlers into the destination inventory, branch and user lists. Show Data lists the source
 * invoices whose id is not yet at the destination. Send starts three timers: one runs the copy on
 * a worker thread, one recounts progress from the grid on another thread into static counters, and
 * one shows those counters and re-enables the screen when every checked row has a result. Settings
 * are saved to and restored from a file whose lines are encoded character by character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DORSANEX.CommonLibrary;
using Janus.Windows.GridEX;
using BuyAndSale;
using BuyAndSale.Entity;
using BuyAndSale.Data;
using Inventory.Entity;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using SalMaliModel;
using SalMaliDAL;
using UserAccessModel;
using Inventory.Data;
using UserAccessDAL;
using Janus.Windows.UI.Dock;

namespace DORSANEX.Transfer
{
    /// <summary>
    /// The form keeps the connection details for both sides in fields. Its event handlers, timers
    /// and worker threads all share the same controls and static counters.
    /// </summary>
    public class FormTransferData : FormBase
    {
        /// <summary>
        /// Database name from the first config file. It is set in ConnectToServer alongside the
        /// server, user and password.
        /// </summary>
        string sqlcatalog_Src;
        string sqlcatalog_dst;
        /// <summary>
        /// Set before a worker thread starts and cleared when the send ends. While it is true, the
        /// send timer does not start a second thread.
        /// </summary>
        public static bool isSend = false;
        /// <summary>
        /// Reset to zero on each Send. timerProgress increments it on ticks where the counters hold
        /// nothing to finish on.
        /// </summary>
        public static int tryCount = 0;
        /// <summary>
        /// These four counters are written by CalcRemain on a worker thread and read by
        /// timerProgress on the UI thread. "Roz" values count distinct invoice dates, and "Record"
        /// values count rows.
        /// </summary>
        public static int RozCount = 0;
        public static int RozCalculated = 0;
        public static int RecordCount = 0;
        public static int RecordCalculated = 0;
        /// <summary>
        /// AppVersion comes from the constructor, and Send requires both version labels to equal
        /// it. ConfigConStr_Src uses the catalog named in the source config file and is only used
        /// to list companies and years.
        /// </summary>
        string AppVersion = "",ConfigConStr_Src = "";
        /// <summary>
        /// Replaced every time a source year is selected or Show Data runs. It is built by
        /// GetSqlConnection for the selected year's database name.
        /// </summary>
        SqlConnection SqlCon_Src = null;
        /// <summary>
        /// Server, user and password decoded from the source config file. They are combined with a
        /// year database name whenever a source connection is built.
        /// </summary>
        string sqldata_source_Src = "";
        string sqluser_id_Src = "";
        string sqlpassword_Src = "";

        /// <summary>
        /// These mirror the source fields, but are read from the destination config file and used
        /// for the destination side.
        /// </summary>
        string ConfigConStr_dst = "" ;
        /// <summary>
        /// Shared by the worker thread in SendFactor, which opens it and closes it again for every
        /// invoice.
        /// </summary>
        SqlConnection SqlCon_dst = null;
        string sqldata_source_dst = "";
        string sqluser_id_dst = "";
        string sqlpassword_dst = "";
        
        /// <summary>
        /// Copied from the branch, inventory and user combos in btnSend_Click, only when the
        /// matching box is checked. The worker thread reads them in SendFactor.
        /// </summary>
        public static Guid GBranchId = new Guid();
        public static Guid GInvId = new Guid();
        public static Guid GuCode = new Guid();

        private System.ComponentModel.IContainer components = null;
        private ComboBox CmbInfoType;
        private TextBox txtEndDate;
        private TextBox txtStartDate;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private GridEX GrdTransferData;
        private GroupBox GrpRight;
        private ToolStrip toolStrip1;
        private ToolStripButton btnShowData;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnExcel;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton btnSend;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton bbtnCancel;
        private ComboBox CmbCompany;
        private Label label5;
        private GroupBox GrpLeft;
        private ComboBox CmbDestCompany;
        private Label label10;
        private ComboBox CmbYear;
        private ComboBox CmbDestYear;
        private Label label6;
        private CheckBox ChkUser;
        private CheckBox ChkBranch;
        private CheckBox ChkInv;
        private ComboBox CmbUser;
        private ComboBox CmbBranch;
        private ComboBox CmbInv;
        private ToolStripButton btnSave;
        private ToolStripSeparator toolStripSeparator1;
        private BindingSource YearSrcBS;
        private BindingSource CompanySrcBS;
        private BindingSource YearDstBS;
        private BindingSource CompanyDstBS;
        private BindingSource InvBS;
        private BindingSource BranchBS;
        private BindingSource UserBS;
        private GroupBox groupBox2;
        private TextBox txtRozRemain;
        private Label label12;
        private TextBox txtRecordRemain;
        private Label label11;
        private ProgressBar progressBar1;
        private TextBox txtRecordCalculated;
        private Label label7;
        private TextBox txtRozCalculated;
        private Label label9;
        private TextBox txtRecordCount;
        private Label label8;
        private TextBox txtRozCount;
        private Label label13;
        /// <summary>
        /// timerRemain and timerProgress tick every 1000 ms. TimerSend has no interval set, so it
        /// uses the Windows Forms default.
        /// </summary>
        private System.Windows.Forms.Timer timerRemain;
        private System.Windows.Forms.Timer timerProgress;
        private System.Windows.Forms.Timer TimerSend;
        /// <summary>
        /// Feeds the grid. Show Data sets its data source to the list returned by GetDiference.
        /// </summary>
        private BindingSource SaleFactorBS;
        private Label lblSrcVersion;
        private Label lblDstVersion;
        /// <summary>
        /// When checked, LegalNo replaces SaleFactorNo both in the listed rows and in each invoice
        /// written to the destination.
        /// </summary>
        private CheckBox ChkLegalNo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton btnTransferBasic;
        private ToolStripMenuItem btnSendTafsil;
        private ToolStripMenuItem btnSendKalaService;
        private ToolStripMenuItem btnSendUser;


        /// <summary>
        /// The version string given here must match both database version labels before
        /// btnSend_Click lets a send start.
        /// </summary>
        public FormTransferData(string appVersion)
        {
            InitializeComponent();

            AppVersion = appVersion;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Wired to both date boxes. Key filtering is delegated to CFormTools.ChekDate, which
        /// receives the sender and event arguments by reference.
        /// </summary>
        private void txtStartDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Validates through CanSave, rebuilds both connections for the selected year databases,
        /// and resolves the "admin" user's GuCode on each side as a filter argument. Only info type
        /// index 1 loads anything; any other index leaves the grid unchanged.
        /// </summary>
        private void btnShowData_Click(object sender, EventArgs e)
        {
            if (!CanSave())
                return;

            // SelectedValue is the DBName field (the combo's ValueMember), while Text is the
            // displayed yYear. That is why the year is parsed from Text further down.
            string Src_YearDBName = CmbYear.SelectedValue.ToString();
            string Dst_YearDBName = CmbDestYear.SelectedValue.ToString();
            SqlCon_Src = GetSqlConnection(1, Src_YearDBName);
            SqlCon_dst = GetSqlConnection(2, Dst_YearDBName);

            Guid Src_uGuid =UserAccessDAL.TUA_UserDAL.SelectByUID("admin", SqlCon_Src, null, "").GuCode;
            Guid Dst_uGuid =UserAccessDAL.TUA_UserDAL.SelectByUID("admin", SqlCon_dst, null, "").GuCode;

            int i = CmbInfoType.SelectedIndex;
            switch (i)
            {
                case 1:
                    {
                        // Both sides are read with the same date range, each with its own year and
                        // admin id. All other filter arguments are fixed.
                        List<SaleFactorMasterModel> lstSrc = SaleFactorMasterDAL.SelectAll(int.Parse(CmbYear.Text), Src_uGuid, txtStartDate.Text, txtEndDate.Text, 0, new Guid(), null, 0, false, 0, SqlCon_Src, null, "");
                        List<SaleFactorMasterModel> lstDst = SaleFactorMasterDAL.SelectAll(int.Parse(CmbDestYear.Text), Dst_uGuid, txtStartDate.Text, txtEndDate.Text, 0, new Guid(), null, 0, false, 0, SqlCon_dst, null, "");
                        SaleFactorBS.DataSource = GetDiference(lstSrc, lstDst);
                        break;
                    }

            }
        }

        /// <summary>
        /// Returns the source invoices whose GSaleFactorMasterID is absent from the destination
        /// list, in source order. Each source item is compared against every destination item. For
        /// example, source A,B,C against destination B gives A,C. An empty destination list returns
        /// every source item, and an empty source list returns an empty list.
        /// </summary>
        private List<SaleFactorMasterModel> GetDiference(List<SaleFactorMasterModel> lstSrc, List<SaleFactorMasterModel> lstDst)
        {
            List<SaleFactorMasterModel> result = new List<SaleFactorMasterModel>();
            foreach (var masterSrc in lstSrc)
            {
                // Overwrites the number on the source model itself, and it does so before the
                // match test, so rows left out of the result are changed too.
                if (ChkLegalNo.Checked)
                    masterSrc.SaleFactorNo = masterSrc.LegalNo;

                bool isSent = false;
                foreach (var masterDst in lstDst)
                {
                    if (masterDst.GSaleFactorMasterID == masterSrc.GSaleFactorMasterID)
                    {
                        isSent = true;
                        break;
                    }
                }

                if (!isSent)
                    result.Add(masterSrc);
            }

            return result;
        }

        /// <summary>
        /// Runs its checks in order. The first failure shows an error and returns false, and every
        /// check must pass for true. Show Data and Save settings both call it.
        /// </summary>
        private bool CanSave()
        {
            if (CmbInfoType.SelectedIndex == 0)
            {
                FMessageBox.Show("لطفا یک نوع از اطلاعات را برای نمایش انتخاب کنید", "خطا", MessageBoxButtons.OK);
                return false;
            }

            // The year is read from the displayed combo text. The two years must be equal before
            // anything else is compared.
            var yearSrc = int.Parse(CmbYear.Text);
            var yearDst = int.Parse(CmbDestYear.Text);
            if (yearSrc != yearDst)
            {
                FMessageBox.Show("سال مالی منبع با مقصد متفاوت می باشد.", "خطا", MessageBoxButtons.OK);
                return false;
            }

            var txtStartDateTemp = txtStartDate.Text;
            var txtEndDateTemp = txtEndDate.Text;

            // Each date must be exactly ten characters, in the yyyy/mm/dd shape that
            // txtStartDate_KeyPress and AHelper.ToShamsi produce. The first four characters are
            // then read as the year.
            if (txtStartDateTemp.Length != 10 || txtEndDateTemp.Length != 10)
            {
                FMessageBox.Show("لطفا مقادیر تاریخ را وارد نمایید", "خطا", MessageBoxButtons.OK);
                return false;
            }

            if (int.Parse(txtStartDateTemp.Substring(0, 4)) != int.Parse(txtEndDateTemp.Substring(0, 4)))
            {
                FMessageBox.Show("تاریخ ها باید در یک سال باشند", "خطا", MessageBoxButtons.OK);
                return false;
            }

            // The date year must equal the source year. Since the source and destination years
            // were already required to match, it equals the destination year as well.
            if (int.Parse(txtStartDateTemp.Substring(0, 4)) != yearSrc)
            {
                FMessageBox.Show("تاریخ ها باید با سال مالی انتخاب شده قرار بگیرند.", "خطا", MessageBoxButtons.OK);
                return false;
            }

            // Rejects a copy onto itself. It blocks only the case where the server names match
            // ignoring case and the same year database is selected on both sides.
            if (sqldata_source_Src.ToLower() == sqldata_source_dst.ToLower() && CmbYear.SelectedValue.ToString() == CmbDestYear.SelectedValue.ToString())
            {
                FMessageBox.Show("دیتابیس مبدا و مقصد نباید یکی باشد.", "خطا", MessageBoxButtons.OK);
                return false;
            }

            // Each optional destination override needs a selected item in its combo when its box
            // is checked.
            if (ChkBranch.Checked && CmbBranch.SelectedValue == null)
            {
                FMessageBox.Show("شعبه مقصد را انتخاب نمائید.", "خطا", MessageBoxButtons.OK);
                return false;
            }

            if (ChkInv.Checked && CmbInv.SelectedValue == null)
            {
                FMessageBox.Show("انبار مقصد را انتخاب نمائید.", "خطا", MessageBoxButtons.OK);
                return false;
            }

            if (ChkUser.Checked && CmbUser.SelectedValue == null)
            {
                FMessageBox.Show("کاربر ثبت کننده مقصد را انتخاب نمائید.", "خطا", MessageBoxButtons.OK);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Builds an unopened connection from the stored server credentials of side 1 (source) or
        /// side 2 (destination) and the given catalog. Any other number returns a connection with
        /// no connection string.
        /// </summary>
        private SqlConnection GetSqlConnection(int SrcDst, string DBName)
        {
            var result = new SqlConnection();

            if (SrcDst == 1)
            {
                string conStr = "Data Source=" + sqldata_source_Src + ";Initial Catalog=" + DBName + ";Persist Security Info=True;User ID=" + sqluser_id_Src + ";Password=" + sqlpassword_Src;
                result = new SqlConnection(conStr);
            }
            if (SrcDst == 2)
            {
                string conStr = "Data Source=" + sqldata_source_dst + ";Initial Catalog=" + DBName + ";Persist Security Info=True;User ID=" + sqluser_id_dst + ";Password=" + sqlpassword_dst;
                result = new SqlConnection(conStr);
            }

            return result;
        }

        /// <summary>
        /// Guards the send: both version labels must equal AppVersion and each other, and at least
        /// one grid row must be checked. It then stores the overrides, clears the counters and
        /// progress display, disables the screen and starts the three timers.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (lblSrcVersion.Text != AppVersion || lblDstVersion.Text != AppVersion)
            {
                FMessageBox.Show("ورژن برنامه با دیتابیس های شما همخوانی ندارد.", "خطا", MessageBoxButtons.OK);
                return;
            }

            if (lblDstVersion.Text != lblSrcVersion.Text)
            {
                FMessageBox.Show("ورژن های مبدا و مقصد همخوانی ندارند.", "خطا", MessageBoxButtons.OK);
                return;
            }


            if (GrdTransferData.GetCheckedRows().Count() == 0)
            {
                FMessageBox.Show("فاکتوری برای انتقال انتخاب نشده است.", "خطا", MessageBoxButtons.OK);
                return;
            }
            // The statics are updated only for boxes that are checked. SendFactor reads them only
            // under the same checks, so a value left from an earlier send is not used while its
            // box is unchecked.
            if (ChkBranch.Checked)
                GBranchId = new Guid(CmbBranch.SelectedValue.ToString());
            if (ChkUser.Checked)
                GuCode = new Guid(CmbUser.SelectedValue.ToString());


            if (ChkInv.Checked)
                GInvId = new Guid(CmbInv.SelectedValue.ToString());
            // The counters are zeroed before the timers start, so the first timerProgress tick
            // sees zero rows and keeps waiting instead of finishing.
            RozCount = 0;
            RozCalculated = 0;
            RecordCount = 0;
            RecordCalculated = 0;
            txtRozCount.Text = "";
            txtRozCalculated.Text = "";
            txtRecordCount.Text = "";
            txtRecordCalculated.Text = "";
            txtRozRemain.Text = "";
            txtRecordRemain.Text = "";
            progressBar1.Value = 0;
            tryCount = 0;


            EnableItems(false);
            // Lets the disabled state paint before the timers begin ticking.
            Application.DoEvents();
            TimerSend.Enabled = true;
            timerRemain.Enabled = true;
            timerProgress.Enabled = true;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            CreateXLSFile("TransferData.xls", GrdTransferData);
        }

        /// <summary>
        /// Both config files must load and list their companies. Otherwise an error is shown and
        /// Close is queued with BeginInvoke to run after the Load handler returns. On success it
        /// enables the screen, fills the cascading lists, sets the default dates, applies saved
        /// settings and adds grid row colours.
        /// </summary>
        private void FormTransferData_Load(object sender, EventArgs e)
        {
            if (!ConnectToServer(1) || !ConnectToServer(2))
            {
                FMessageBox.Show("ارتباط با دیتابیس مقدور نمی باشد.",
                                 "خطا",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            else
            {
                GrpRight.Enabled = GrpLeft.Enabled = true;
                btnShowData.Enabled = true;
                btnSend.Enabled = true;
                btnExcel.Enabled = true;
                btnSave.Enabled = true;
                // Basic-data transfer is offered only when both config files name the same server,
                // compared ignoring case.
                btnTransferBasic.Enabled=sqldata_source_Src.ToLower() == sqldata_source_dst.ToLower();
            }

            CalculateSize();
            // Each handler is subscribed and then called once by hand, so the year, inventory,
            // branch, user and version data match the initial positions. The company handlers also
            // call their year handlers, so the year handlers run more than once here.
            CompanySrcBS.PositionChanged += CompanySrcBS_PositionChanged;
            CompanySrcBS_PositionChanged(null,null);

            CompanyDstBS.PositionChanged += CompanydstBS_PositionChanged;
            CompanydstBS_PositionChanged(null, null);

            YearDstBS.PositionChanged += YearDstBS_PositionChanged;
            YearDstBS_PositionChanged(null, null);
            

            YearSrcBS.PositionChanged += YearSrcBS_PositionChanged;
            YearSrcBS_PositionChanged(null, null);


            CmbInfoType.SelectedIndex = 0;

            // The default range runs from one month back to today, in the format AHelper.ToShamsi
            // returns.
            txtEndDate.Text = AHelper.ToShamsi(DateTime.Now);
            txtStartDate.Text = AHelper.ToShamsi(DateTime.Now.AddMonths(-1));

            // If one month back falls in an earlier year than the selected source year, the start
            // date is moved to the first day of the selected year, so CanSave's same-year rule
            // holds.
            if (int.Parse(txtStartDate.Text.Substring(0, 4)) != int.Parse(CmbYear.Text))
                txtStartDate.Text = CmbYear.Text + "/01/01";


            // Runs after the defaults, so any saved values override them.
            LoadSetting();

            // Rows with status 88, which SendFactors sets on success, get one back colour. Rows
            // with 55, set on failure, get another.
            JanusSetting.GridFormatConditionSetting(GrdTransferData, GrdTransferData.RootTable.Columns["SaleFactorStatusCode"], "88",
                                                    ConditionOperator.Equal, Color.AliceBlue);

            JanusSetting.GridFormatConditionSetting(GrdTransferData, GrdTransferData.RootTable.Columns["SaleFactorStatusCode"], "55",
                                                    ConditionOperator.Equal, Color.BlanchedAlmond);

        }

        /// <summary>
        /// Points the source connection at the selected year's database and shows that database's
        /// BatchId as the source version. On an error the message is shown and the label keeps its
        /// previous text.
        /// </summary>
        void YearSrcBS_PositionChanged(object sender, EventArgs e)
        {
            if (YearSrcBS.Count == 0)
                return;

            string currentDBName = ((YearModel)YearSrcBS.Current).DBName;
            SqlCon_Src = GetSqlConnection(1, currentDBName);

            #region Version
            try
            {
                var version = SalMaliData.SelectNegareshDB(SqlCon_Src.ConnectionString, currentDBName);
                lblSrcVersion.Text = version.BatchId;
            }
            catch (Exception ex)
            {
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// Clears the inventory, branch and user lists first, so lists from the previous year never
        /// remain. Each list and the version are then loaded in a separate try, so one failing
        /// query does not stop the others.
        /// </summary>
        void YearDstBS_PositionChanged(object sender, EventArgs e)
        {
            InvBS.Clear();
            BranchBS.Clear();
            UserBS.Clear();

            if (YearDstBS.Count == 0)
                return;

            string currentDBName = ((YearModel)YearDstBS.Current).DBName;
            SqlCon_dst = GetSqlConnection(2, currentDBName);
            #region Inventory
            try
            {
                InvBS.DataSource = Inventory.Data.InvDAL.SelectAll(new Guid(), SqlCon_dst);
            }
            catch (Exception ex)
            {
               

                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);

            }
            #endregion
            #region Branches
            try
            {
                BranchBS.DataSource = BranchesDAL.SelectAll(SqlCon_dst);
            }
            catch (Exception ex)
            {
                
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);

            }
            #endregion
            #region Users
            try
            {
                UserBS.DataSource = TUA_UserDAL.SelectAll(SqlCon_dst);
            }
            catch (Exception ex)
            {
               
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);

            }
            #endregion
            #region Version
            try
            {
                var version = SalMaliData.SelectNegareshDB(SqlCon_dst.ConnectionString, currentDBName);
                lblDstVersion.Text = version.BatchId;
            }
            catch (Exception ex)
            {
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);

            }
            #endregion
        }

        /// <summary>
        /// The left group gets half of the working-area width less 17, and the grid gets the
        /// working height less 400. For example, a 1920×1040 area gives (1903 × 50) / 100 = 951
        /// pixels of width and a grid 640 high.
        /// </summary>
        private void CalculateSize()
        {
            var size = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Width - 17);
            GrpLeft.Width = (size * 50) / 100;
            GrdTransferData.Height = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Height - 400);
        }

        /// <summary>
        /// Reloads the destination years for the selected company through the config connection,
        /// then runs the year handler. With no companies, the year list stays cleared.
        /// </summary>
        private void CompanydstBS_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                YearDstBS.Clear();
                if (CompanyDstBS.Count == 0)
                    return;

                YearDstBS.DataSource = SalMaliData.SelectAllYear(ConfigConStr_dst, CmbDestCompany.SelectedValue.ToString(), "admin", "0");
                YearDstBS_PositionChanged(null,null);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same cascade as the destination handler, for the source company and year lists.
        /// </summary>
        private void CompanySrcBS_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                YearSrcBS.Clear();
                if (CompanySrcBS.Count == 0)
                    return;

                YearSrcBS.DataSource = SalMaliData.SelectAllYear(ConfigConStr_Src, CmbCompany.SelectedValue.ToString(), "admin", "0");
                YearSrcBS_PositionChanged(null,null);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("کاربر گرامی...\r\nدر ارتباط با بانک اطلاعاتی، مشکل ایجاد شده است:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reads sorc.cfg for server 1 or dest.cfg for server 2 from the startup folder. The first
        /// four lines are server, user, password and database, each decoded with Decript. Missing
        /// lines stay empty strings and extra lines are ignored. It then builds the config
        /// connection string, lists companies, and stores the parts for GetSqlConnection. Any
        /// exception makes it return false.
        /// </summary>
        private bool ConnectToServer(int ServerNumber)
        {
            var startupPath = Application.StartupPath;
            var path = startupPath + "\\sorc.cfg";
            if (ServerNumber == 2) path = startupPath + "\\dest.cfg";

            var result = true;
            try
            {
                var fileInfo = new FileInfo(path);
                StreamReader reader = fileInfo.OpenText();

                var databaseName = "";
                var Serverusername = "";
                var password = "";
                string data_source = "";

                int lineNumber = 0;

                // The loop reads at most four lines. On the fifth pass no case matches and the
                // lineNumber test breaks out.
                while (reader.Peek() > -1)
                {
                    switch (lineNumber)
                    {
                        case 0:
                            data_source = reader.ReadLine();
                            break;
                        case 1:
                            Serverusername = reader.ReadLine();
                            break;
                        case 2:
                            password = reader.ReadLine();
                            break;
                        case 3:
                            databaseName = reader.ReadLine();
                            break;
                    }
                    if (lineNumber > 3)
                        break;
                    lineNumber++;
                }

                reader.Close();

                databaseName = Decript(databaseName);
                password = Decript(password);

                data_source = Decript(data_source);
                Serverusername = Decript(Serverusername);

                if (ServerNumber == 1)
                {

                    ConfigConStr_Src = "Data Source=" + data_source +
                                            ";Initial Catalog=" + databaseName +
                                            ";Persist Security Info=True;User ID=" + Serverusername + ";Password=" + password;

                    // Listing companies inside the try means an unreachable server also makes this
                    // method return false, not just a missing file.
                    CompanySrcBS.DataSource = SalMaliData.SelectAllCompany(ConfigConStr_Src, "0", "");

                    sqlcatalog_Src = databaseName;
                    sqlpassword_Src = password;
                    sqldata_source_Src = data_source;
                    sqluser_id_Src = Serverusername;
                }

                if (ServerNumber == 2)
                {

                    ConfigConStr_dst = "Data Source=" + data_source +
                                            ";Initial Catalog=" + databaseName +
                                            ";Persist Security Info=True;User ID=" + Serverusername + ";Password=" + password;

                    CompanyDstBS.DataSource = SalMaliData.SelectAllCompany(ConfigConStr_dst, "0", "");

                    sqlcatalog_dst = databaseName;
                    sqlpassword_dst = password;
                    sqldata_source_dst = data_source;
                    sqluser_id_dst = Serverusername;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Each override combo is enabled only while its checkbox is checked.
        /// </summary>
        private void ChkInv_CheckedChanged(object sender, EventArgs e)
        {
            CmbInv.Enabled = ChkInv.Checked;
        }

        private void ChkBranch_CheckedChanged(object sender, EventArgs e)
        {
            CmbBranch.Enabled = ChkBranch.Checked;
        }

        private void ChkUser_CheckedChanged(object sender, EventArgs e)
        {
            CmbUser.Enabled = ChkUser.Checked;
        }

        /// <summary>
        /// Validates with CanSave, then writes fourteen values to Settings.mas, one per line, each
        /// encoded with Encript and in UTF-16. FileMode.Create replaces any earlier file. The line
        /// order must match the indexes that LoadSetting reads.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CanSave())
                return;
            try
            {
                // The stored values are the company id, the year database name, the date texts and
                // the info type index, followed by the destination values. Branch, inventory and
                // user are written empty when their box is unchecked.
                var comp = CmbCompany.SelectedValue.ToString();
                var year = CmbYear.SelectedValue.ToString();
                var startDate = txtStartDate.Text;
                var EndDate = txtEndDate.Text;
                var infoType = CmbInfoType.SelectedIndex.ToString();

                var compDst = CmbDestCompany.SelectedValue.ToString();
                var yearDst = CmbDestYear.SelectedValue.ToString();
                var chkBranch = ChkBranch.Checked.ToString();
                var branchDst = ChkBranch.Checked ? CmbBranch.SelectedValue.ToString() : "";
                var chkInv = ChkInv.Checked.ToString();
                var invDst = ChkInv.Checked ? CmbInv.SelectedValue.ToString() : "";
                var chkUser = ChkUser.Checked.ToString();
                var userDst = ChkUser.Checked ? CmbUser.SelectedValue.ToString() : "";

                var Legals = ChkLegalNo.Checked.ToString();

                using (StreamWriter outputFile = new StreamWriter(File.Open(Application.StartupPath + "//Settings.mas", FileMode.Create), Encoding.Unicode))
                {
                    outputFile.WriteLine(Encript(comp));
                    outputFile.WriteLine(Encript(year));
                    outputFile.WriteLine(Encript(startDate));
                    outputFile.WriteLine(Encript(EndDate));
                    outputFile.WriteLine(Encript(infoType));
                    outputFile.WriteLine(Encript(compDst));
                    outputFile.WriteLine(Encript(yearDst));
                    outputFile.WriteLine(Encript(chkBranch));
                    outputFile.WriteLine(Encript(branchDst));
                    outputFile.WriteLine(Encript(chkInv));
                    outputFile.WriteLine(Encript(invDst));
                    outputFile.WriteLine(Encript(chkUser));
                    outputFile.WriteLine(Encript(userDst));
                    outputFile.WriteLine(Encript(Legals));

                    outputFile.Flush();
                    outputFile.Close();
                }
                FMessageBox.Show("تنظیمات با موفقیت ذخیره شد", "اطلاع", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                FMessageBox.Show("کاربر گرامی...\r\nدر ذخیره تنظیمات مشکل ایجاد شده است:\r\n" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }


        }

        /// <summary>
        /// Restores each saved value from its line index, each in its own try. A missing line or a
        /// value that fails to parse leaves only that control unchanged.
        /// </summary>
        private void LoadSetting()
        {
            if (File.Exists(Application.StartupPath + "\\Settings.mas"))
            {

                string[] ales = File.ReadAllLines(Application.StartupPath + "\\Settings.mas", Encoding.UTF8);
                try
                {
                    // Setting SelectedValue on the bound company combo moves its binding source
                    // and fires the position handler, which reloads the year list. That is why the
                    // year line is applied after the company line.
                    CmbCompany.SelectedValue = int.Parse(Decript(ales[0]));
                }
                catch (Exception)
                { }
                try
                {
                    CmbYear.SelectedValue = Decript(ales[1]);
                }
                catch (Exception)
                { }
                try
                {
                    txtStartDate.Text = Decript(ales[2]);
                }
                catch (Exception)
                { }
                try
                {
                    txtEndDate.Text = Decript(ales[3]);
                }
                catch (Exception)
                { }
                try
                {
                    CmbInfoType.SelectedIndex = int.Parse(Decript(ales[4]));
                }
                catch (Exception)
                { }
                try
                {
                    CmbDestCompany.SelectedValue = int.Parse(Decript(ales[5]));
                }
                catch (Exception)
                { }
                try
                {
                    CmbDestYear.SelectedValue = Decript(ales[6]);
                }
                catch (Exception)
                { }
                try
                {
                    ChkBranch.Checked = bool.Parse(Decript(ales[7]));
                }
                catch (Exception)
                { }
                try
                {
                    // An empty saved line makes the Guid constructor throw, and the catch leaves
                    // the branch selection as it was.
                    CmbBranch.SelectedValue = new Guid(Decript(ales[8]));
                }
                catch (Exception)
                { }
                try
                {
                    ChkInv.Checked = bool.Parse(Decript(ales[9]));
                }
                catch (Exception)
                { }
                try
                {
                    CmbInv.SelectedValue = new Guid(Decript(ales[10]));
                }
                catch (Exception)
                { }
                try
                {
                    ChkUser.Checked = bool.Parse(Decript(ales[11]));
                }
                catch (Exception)
                { }
                try
                {
                    CmbUser.SelectedValue = new Guid(Decript(ales[12]));
                }
                catch (Exception)
                { }
                try
                {
                    ChkLegalNo.Checked = bool.Parse(Decript(ales[13]));
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Replaces the character at each 1-based position k with c × k + 12. For example, "AB"
        /// gives 65 × 1 + 12 = 77 and 66 × 2 + 12 = 144. The cast keeps only the low 16 bits of
        /// each result. An empty string returns an empty string.
        /// </summary>
        public static string Encript(string Pass)
        {
            string result = "";
            int len = 1;
            String _Pass = Pass;
            for (int i = 0; i < _Pass.Length; i++)
            {
                char c = _Pass[i];
                result += (char)(c * len + 12);
                len += 1;
            }
            return result;
        }

        /// <summary>
        /// Reverses Encript with (c − 12) / k, using integer division at each 1-based position k.
        /// For example, 144 at position 2 gives (144 − 12) / 2 = 66.
        /// </summary>
        public static string Decript(string Pass)
        {
            string result = "";
            int len = 1;
            String _Pass = Pass;
            for (int i = 0; i < _Pass.Length; i++)
            {
                char c = _Pass[i];
                result += (char)((c - 12) / len);
                len += 1;
            }
            return result;
        }

        /// <summary>
        /// The timer keeps ticking during a send. isSend is set before the thread starts, so later
        /// ticks start nothing until SendFactors clears it.
        /// </summary>
        private void TimerSend_Tick(object sender, EventArgs e)
        {
            if (!isSend)
            {
                isSend = true;
                var t = new Thread(SendFactors);
                t.Start();
            }
        }

        /// <summary>
        /// Takes a snapshot of the checked rows on the UI thread, then sends each one in turn. The
        /// bound model is marked with status 88 on success, or 55 with the error message in
        /// SaleFactorDesc. CalcRemain counts those status codes to drive the progress display.
        /// </summary>
        void SendFactors()
        {
            isSend = true;

            // The grid belongs to the UI thread, so the checked rows are collected there through
            // Invoke and copied into a list.
            var checkedRows = (List<GridEXRow>)Invoke(new Func<List<GridEXRow>>(() => GrdTransferData.GetCheckedRows().ToList()));
            foreach (var rowsSrc in checkedRows)
            {
                var error = SendFactor((SaleFactorMasterModel)rowsSrc.DataRow);

                if (error == "")
                    ((SaleFactorMasterModel)rowsSrc.DataRow).SaleFactorStatusCode = 88;
                else
                {
                    ((SaleFactorMasterModel)rowsSrc.DataRow).SaleFactorStatusCode = 55;
                    ((SaleFactorMasterModel)rowsSrc.DataRow).SaleFactorDesc = error;
                }
            }

            // A screen closed during the send has no window left to report to.
            if (IsDisposed)
            {
                isSend = false;
                return;
            }
            // The flag is cleared and TimerSend stopped on the UI thread. The remaining timers
            // stop themselves in timerProgress once the counts are complete.
            Invoke(new MethodInvoker(() =>
            {
                isSend = false;
                TimerSend.Enabled = false;
                FMessageBox.Show("انتقال اطلاعات با موفقیت انجام گردید.", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }));
        }

        /// <summary>
        /// Returns an empty string on success or the exception message on failure. A row already at
        /// status 88 returns at once, so sending again skips invoices already copied. Otherwise it
        /// loads the invoice and its four child lists from the source, applies the chosen
        /// overrides, and inserts everything at the destination in one transaction.
        /// </summary>
        string SendFactor(SaleFactorMasterModel SaleFactorMaster)
        {
            var result = "";
            if (SaleFactorMaster.SaleFactorStatusCode == 88)
                return result;

            var Fact = SaleFactorMasterDAL.Select(SaleFactorMaster.GSaleFactorMasterID, SqlCon_Src);
            Fact.LstSaleFactorDetail = SaleFactorDetailDAL.SelectBySaleFactorMasterID(SaleFactorMaster.GSaleFactorMasterID, false, SqlCon_Src);
            Fact.LstSaleFactorDetailElement = SaleFactorDetailElementDAL.SelectAllBySaleFactorId(SaleFactorMaster.GSaleFactorMasterID, SqlCon_Src);
            Fact.LstSaleFactorElement = SaleFactorElementDAL.SelectBySaleFactorMasterID(SaleFactorMaster.GSaleFactorMasterID, SqlCon_Src);
            Fact.LstSaleFactorToVisitor = SaleFactorToVisitorDAL.SelectAllByGSaleFactorId(SaleFactorMaster.GSaleFactorMasterID, 1, SqlCon_Src);

            // Overrides are applied only for checked boxes, using the values stored by
            // btnSend_Click.
            if (ChkBranch.Checked)
                Fact.GBranchID = GBranchId;
            if (ChkUser.Checked)
                Fact.GCreatedBy = GuCode;
            if (ChkInv.Checked)
            {
                Fact.GInvID = GInvId;
                // The chosen inventory goes on the invoice and on every detail row.
                foreach (var row in Fact.LstSaleFactorDetail)
                    row.GInvID = GInvId;
            }

            if (ChkLegalNo.Checked)
                Fact.SaleFactorNo = SaleFactorMaster.LegalNo;

            Fact.NeedToEdit = true;
            Fact.MabnaKind = 1;
            Fact.GMabnaOperID = new Guid();

            // The invoice and its rows reach the destination together or not at all, so a failed send can be sent again.
            SqlTransaction tran = null;
            try
            {
                if (SqlCon_dst.State != System.Data.ConnectionState.Open)
                    SqlCon_dst.Open();
                tran = SqlCon_dst.BeginTransaction();
                // The invoice keeps its source id, which is how GetDiference later sees it as
                // already present at the destination. Child rows are inserted after the invoice.
                SaleFactorMasterDAL.InsertWithGSaleFactorMasterID(Fact, SqlCon_dst, tran);
                foreach (var row in Fact.LstSaleFactorDetail)
                    SaleFactorDetailDAL.InsertWithID(row, SqlCon_dst, tran);


                foreach (var row in Fact.LstSaleFactorDetailElement)
                    SaleFactorDetailElementDAL.Insert(row, SqlCon_dst, tran);

                foreach (var row in Fact.LstSaleFactorElement)
                    SaleFactorElementDAL.Insert(row, SqlCon_dst, tran);

                foreach (var row in Fact.LstSaleFactorToVisitor)
                    SaleFactorToVisitorDAL.Insert(row, SqlCon_dst, tran);
                tran.Commit();
            }
            catch (Exception ex)
            {
                // If the rollback itself fails, that error is discarded, so the insert error is
                // still the one returned.
                if (tran != null)
                    try { tran.Rollback(); } catch { }
                result = ex.Message;
            }
            finally
            {
                // The connection closes after every invoice, whether or not the insert succeeded,
                // and the next call reopens it.
                SqlCon_dst.Close();
            }

            return result;
        }

        /// <summary>
        /// Shows the shared counters each second. Progress is 100 × RecordCalculated / RecordCount,
        /// with a zero count treated as 1; for example, 7 of 20 gives 35. When nothing remains, it
        /// keeps waiting while RecordCount is zero. Otherwise it stops all three timers and
        /// re-enables the screen.
        /// </summary>
        private void timerProgress_Tick(object sender, EventArgs e)
        {
            txtRozCount.Text = RozCount.ToString("N0");
            txtRozCalculated.Text = RozCalculated.ToString("N0");
            txtRecordCount.Text = RecordCount.ToString("N0");
            txtRecordCalculated.Text = RecordCalculated.ToString("N0");

            int RozRemindr = RozCount - RozCalculated;
            int RecordRemaind = RecordCount - RecordCalculated;
            int progress = ((100 * RecordCalculated) / (RecordCount == 0 ? 1 : RecordCount));

            txtRozRemain.Text = RozRemindr.ToString("N0");
            txtRecordRemain.Text = RecordRemaind.ToString("N0");

            progressBar1.Value = progress;

            if (RozRemindr == 0 && RecordRemaind == 0)
            {
                if (RecordCount == 0 || (RozCount == 0 && tryCount == 10))
                {
                    tryCount += 1;
                }
                else
                {
                    TimerSend.Enabled = false;
                    timerRemain.Enabled = false;
                    timerProgress.Enabled = false;
                    EnableItems(true);
                }
            }
        }

        /// <summary>
        /// Enables or disables every input and toolbar action together, so no settings change while
        /// a send is running.
        /// </summary>
        private void EnableItems(bool Flg)
        {
            btnExcel.Enabled = Flg;
            btnSave.Enabled = Flg;
            btnSend.Enabled = Flg;
            btnShowData.Enabled = Flg;
            bbtnCancel.Enabled = Flg;
            btnTransferBasic.Enabled = Flg;
            GrdTransferData.Enabled = Flg;
            GrpLeft.Enabled = Flg;
            GrpRight.Enabled = Flg;
        }

        /// <summary>
        /// Each tick starts a new thread to recount progress from the grid.
        /// </summary>
        private void timerRemain_Tick(object sender, EventArgs e)
        {
            var t = new Thread(CalcRemain);
            t.Start();
        }

        /// <summary>
        /// Counts, across the checked rows, the distinct SaleFactorDate values and the rows, and
        /// the same two counts over rows whose status is 88 or 55. For example, three rows dated
        /// d1, d1, d2 with only the first done give 2, 3, 1 and 1. A grid refresh is then queued so
        /// row colours update.
        /// </summary>
        private void CalcRemain()
        {
            var any = new List<SaleFactorMasterModel>();
            // Stops before calling Invoke once the form has been disposed.
            if (IsDisposed)
                return;

            foreach (GridEXRow rowsSrc in (List<GridEXRow>)Invoke(new Func<List<GridEXRow>>(() => GrdTransferData.GetCheckedRows().ToList())))
            {
                any.Add((SaleFactorMasterModel)rowsSrc.DataRow);
            }

            RozCount = any.Select(t => t.SaleFactorDate).Distinct().Count();
            RecordCount = any.Count;
            RozCalculated =
                any.Where(p => p.SaleFactorStatusCode == 88 ||
                               p.SaleFactorStatusCode == 55).Select(t => t.SaleFactorDate).
                    Distinct().Count();
            RecordCalculated =
                any.Where(p => p.SaleFactorStatusCode == 88 ||
                               p.SaleFactorStatusCode == 55).Count();

            BeginInvoke(new MethodInvoker(GrdTransferData.Refresh));
        }

        /// <summary>
        /// Refuses when both sides name the same year database, compared ignoring case. Otherwise
        /// it rebuilds the source connection and passes it with both database names to
        /// TransferData.SendTafsilToDst. Any exception is shown as an error.
        /// </summary>
        private void btnSendTafsil_Click(object sender, EventArgs e)
        {
            try
            {
                var yearSrc = CmbYear.SelectedValue.ToString();
                var yearDst = CmbDestYear.SelectedValue.ToString();
                
                if (yearDst.ToLower() == yearSrc.ToLower())
                {
                    FMessageBox.Show("اشکال در انتقال اطلاعات تفصیلی ها و مشتریان:\r\nدیتابیس مبدأ و مقصد نمی تواند یکی باشد", "خطا",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                    return;
                }

                 SqlCon_Src = GetSqlConnection(1, yearSrc);


                TransferData.SendTafsilToDst(SqlCon_Src, yearSrc, yearDst);
                FMessageBox.Show("انتقال تفصیلی ها و مشتریان با موفقیت انجام پذیرفت", "توجه", MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("اشکال در انتقال اطلاعات تفصیلی ها و مشتریان:\r\n"+ex.Message, "خطا", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same checks and flow as btnSendTafsil_Click, but hands off to
        /// TransferData.SendKalaServiceToDst.
        /// </summary>
        private void btnSendKalaService_Click(object sender, EventArgs e)
        {
            try
            {
                var yearSrc = CmbYear.SelectedValue.ToString();
                var yearDst = CmbDestYear.SelectedValue.ToString();

                if (yearDst.ToLower() == yearSrc.ToLower())
                {
                    FMessageBox.Show("اشکال در انتقال اطلاعات کالا و خدمات:\r\nدیتابیس مبدأ و مقصد نمی تواند یکی باشد", "خطا",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                    return;
                }

                SqlCon_Src = GetSqlConnection(1, yearSrc);


                TransferData.SendKalaServiceToDst(SqlCon_Src, yearSrc, yearDst);
                FMessageBox.Show("انتقال کالا و خدمات با موفقیت انجام پذیرفت", "توجه", MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("اشکال در انتقال اطلاعات کالا و خدمات:\r\n" + ex.Message, "خطا", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same checks and flow as btnSendTafsil_Click, but hands off to
        /// TransferData.SendUsersToDst.
        /// </summary>
        private void btnSendUser_Click(object sender, EventArgs e)
        {
            try
            {
                var yearSrc = CmbYear.SelectedValue.ToString();
                var yearDst = CmbDestYear.SelectedValue.ToString();

                if (yearDst.ToLower() == yearSrc.ToLower())
                {
                    FMessageBox.Show("اشکال در انتقال اطلاعات کالا و خدمات:\r\nدیتابیس مبدأ و مقصد نمی تواند یکی باشد", "خطا",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                    return;
                }

                SqlCon_Src = GetSqlConnection(1, yearSrc);


                TransferData.SendUsersToDst(SqlCon_Src, yearSrc, yearDst);
                FMessageBox.Show("انتقال کاربران با موفقیت انجام پذیرفت", "توجه", MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("اشکال در انتقال اطلاعات کاربران:\r\n" + ex.Message, "خطا", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disposing the container also disposes the binding sources and timers that were created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The year combos show yYear and return DBName, the company combos
        /// return CompanyID, and the override combos return Guid keys. Both groups and the main
        /// buttons start disabled until Load has connected to both servers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GridEXLayout GrdTransferData_DesignTimeLayout = new GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTransferData));
            this.CmbInfoType = new ComboBox();
            this.txtEndDate = new TextBox();
            this.txtStartDate = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.GrdTransferData = new GridEX();
            this.SaleFactorBS = new BindingSource(this.components);
            this.GrpRight = new GroupBox();
            this.ChkLegalNo = new CheckBox();
            this.lblSrcVersion = new Label();
            this.CmbYear = new ComboBox();
            this.YearSrcBS = new BindingSource(this.components);
            this.CmbCompany = new ComboBox();
            this.CompanySrcBS = new BindingSource(this.components);
            this.label5 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.btnShowData = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.btnTransferBasic = new ToolStripDropDownButton();
            this.btnSendTafsil = new ToolStripMenuItem();
            this.btnSendKalaService = new ToolStripMenuItem();
            this.btnSendUser = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnSend = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.btnExcel = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnSave = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.bbtnCancel = new ToolStripButton();
            this.GrpLeft = new GroupBox();
            this.lblDstVersion = new Label();
            this.ChkUser = new CheckBox();
            this.ChkBranch = new CheckBox();
            this.ChkInv = new CheckBox();
            this.CmbDestYear = new ComboBox();
            this.YearDstBS = new BindingSource(this.components);
            this.CmbUser = new ComboBox();
            this.UserBS = new BindingSource(this.components);
            this.CmbBranch = new ComboBox();
            this.BranchBS = new BindingSource(this.components);
            this.CmbInv = new ComboBox();
            this.InvBS = new BindingSource(this.components);
            this.CmbDestCompany = new ComboBox();
            this.CompanyDstBS = new BindingSource(this.components);
            this.label6 = new Label();
            this.label10 = new Label();
            this.groupBox2 = new GroupBox();
            this.txtRozRemain = new TextBox();
            this.label12 = new Label();
            this.txtRecordRemain = new TextBox();
            this.label11 = new Label();
            this.progressBar1 = new ProgressBar();
            this.txtRecordCalculated = new TextBox();
            this.label7 = new Label();
            this.txtRozCalculated = new TextBox();
            this.label9 = new Label();
            this.txtRecordCount = new TextBox();
            this.label8 = new Label();
            this.txtRozCount = new TextBox();
            this.label13 = new Label();
            this.timerRemain = new System.Windows.Forms.Timer(this.components);
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            this.TimerSend = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GrdTransferData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaleFactorBS)).BeginInit();
            this.GrpRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YearSrcBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanySrcBS)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.GrpLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YearDstBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BranchBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanyDstBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // CmbInfoType
            // 
            this.CmbInfoType.Anchor = AnchorStyles.None;
            this.CmbInfoType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbInfoType.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbInfoType.FormattingEnabled = true;
            this.CmbInfoType.ImeMode = ImeMode.NoControl;
            this.CmbInfoType.Items.AddRange(new object[] {
            "--انتخاب کنید--",
            "فاکتور فروش"});
            this.CmbInfoType.Location = new Point(5, 72);
            this.CmbInfoType.Margin = new Padding(2);
            this.CmbInfoType.Name = "CmbInfoType";
            this.CmbInfoType.RightToLeft = RightToLeft.Yes;
            this.CmbInfoType.Size = new Size(382, 22);
            this.CmbInfoType.Sorted = true;
            this.CmbInfoType.TabIndex = 31;
            // 
            // txtEndDate
            // 
            this.txtEndDate.Anchor = AnchorStyles.None;
            this.txtEndDate.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.txtEndDate.Location = new Point(5, 48);
            this.txtEndDate.Margin = new Padding(2);
            this.txtEndDate.MaxLength = 10;
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Size = new Size(120, 22);
            this.txtEndDate.TabIndex = 28;
            this.txtEndDate.KeyPress += new KeyPressEventHandler(this.txtStartDate_KeyPress);
            // 
            // txtStartDate
            // 
            this.txtStartDate.Anchor = AnchorStyles.None;
            this.txtStartDate.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.txtStartDate.Location = new Point(267, 48);
            this.txtStartDate.Margin = new Padding(2);
            this.txtStartDate.MaxLength = 10;
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.Size = new Size(120, 22);
            this.txtStartDate.TabIndex = 27;
            this.txtStartDate.KeyPress += new KeyPressEventHandler(this.txtStartDate_KeyPress);
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new Point(391, 76);
            this.label4.Margin = new Padding(2);
            this.label4.Name = "label4";
            this.label4.Size = new Size(67, 14);
            this.label4.TabIndex = 21;
            this.label4.Text = "نوع اطلاعات";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new Point(129, 52);
            this.label3.Margin = new Padding(2);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 14);
            this.label3.TabIndex = 20;
            this.label3.Text = "تا تاریخ";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new Point(391, 52);
            this.label2.Margin = new Padding(2);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 14);
            this.label2.TabIndex = 19;
            this.label2.Text = "از تاریخ";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new Point(66, 27);
            this.label1.Margin = new Padding(2);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 14);
            this.label1.TabIndex = 18;
            this.label1.Text = "سال";
            // 
            // GrdTransferData
            // 
            this.GrdTransferData.AllowEdit = InheritableBoolean.False;
            this.GrdTransferData.DataSource = this.SaleFactorBS;
            GrdTransferData_DesignTimeLayout.LayoutString = resources.GetString("GrdTransferData_DesignTimeLayout.LayoutString");
            this.GrdTransferData.DesignTimeLayout = GrdTransferData_DesignTimeLayout;
            this.GrdTransferData.Dock = DockStyle.Bottom;
            this.GrdTransferData.FilterMode = FilterMode.Automatic;
            this.GrdTransferData.Font = new Font("Tahoma", 9.75F);
            this.GrdTransferData.GroupByBoxVisible = false;
            this.GrdTransferData.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdTransferData.Location = new Point(0, 161);
            this.GrdTransferData.Name = "GrdTransferData";
            this.GrdTransferData.RecordNavigator = true;
            this.GrdTransferData.RightToLeft = RightToLeft.Yes;
            this.GrdTransferData.RowFormatStyle.BackColor = SystemColors.Menu;
            this.GrdTransferData.RowFormatStyle.BackColorGradient = Color.White;
            this.GrdTransferData.RowHeaderContent = RowHeaderContent.RowPosition;
            this.GrdTransferData.RowHeaders = InheritableBoolean.True;
            this.GrdTransferData.Size = new Size(930, 233);
            this.GrdTransferData.TabIndex = 35;
            this.GrdTransferData.TableHeaderFormatStyle.BackColor = Color.White;
            this.GrdTransferData.TableHeaderFormatStyle.BackColorGradient = Color.White;
            this.GrdTransferData.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdTransferData.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdTransferData.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // SaleFactorBS
            // 
            this.SaleFactorBS.DataSource = typeof(SaleFactorMasterModel);
            // 
            // GrpRight
            // 
            this.GrpRight.Controls.Add(this.ChkLegalNo);
            this.GrpRight.Controls.Add(this.lblSrcVersion);
            this.GrpRight.Controls.Add(this.CmbYear);
            this.GrpRight.Controls.Add(this.CmbCompany);
            this.GrpRight.Controls.Add(this.CmbInfoType);
            this.GrpRight.Controls.Add(this.txtEndDate);
            this.GrpRight.Controls.Add(this.txtStartDate);
            this.GrpRight.Controls.Add(this.label5);
            this.GrpRight.Controls.Add(this.label4);
            this.GrpRight.Controls.Add(this.label3);
            this.GrpRight.Controls.Add(this.label2);
            this.GrpRight.Controls.Add(this.label1);
            this.GrpRight.Dock = DockStyle.Fill;
            this.GrpRight.Enabled = false;
            this.GrpRight.Location = new Point(467, 39);
            this.GrpRight.Name = "GrpRight";
            this.GrpRight.Size = new Size(463, 122);
            this.GrpRight.TabIndex = 36;
            this.GrpRight.TabStop = false;
            this.GrpRight.Text = "اطلاعات منبع";
            // 
            // ChkLegalNo
            // 
            this.ChkLegalNo.Anchor = AnchorStyles.None;
            this.ChkLegalNo.AutoSize = true;
            this.ChkLegalNo.Location = new Point(143, 98);
            this.ChkLegalNo.Name = "ChkLegalNo";
            this.ChkLegalNo.Size = new Size(244, 18);
            this.ChkLegalNo.TabIndex = 35;
            this.ChkLegalNo.Text = "شماره رسمی بجای شماره فاکتور درج گردد";
            this.ChkLegalNo.UseVisualStyleBackColor = true;
            // 
            // lblSrcVersion
            // 
            this.lblSrcVersion.Anchor = AnchorStyles.None;
            this.lblSrcVersion.AutoSize = true;
            this.lblSrcVersion.Location = new Point(5, 99);
            this.lblSrcVersion.Name = "lblSrcVersion";
            this.lblSrcVersion.Size = new Size(0, 14);
            this.lblSrcVersion.TabIndex = 34;
            // 
            // CmbYear
            // 
            this.CmbYear.Anchor = AnchorStyles.None;
            this.CmbYear.DataSource = this.YearSrcBS;
            this.CmbYear.DisplayMember = "yYear";
            this.CmbYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbYear.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbYear.FormattingEnabled = true;
            this.CmbYear.ImeMode = ImeMode.NoControl;
            this.CmbYear.Location = new Point(5, 23);
            this.CmbYear.Margin = new Padding(2);
            this.CmbYear.Name = "CmbYear";
            this.CmbYear.RightToLeft = RightToLeft.Yes;
            this.CmbYear.Size = new Size(57, 22);
            this.CmbYear.TabIndex = 31;
            this.CmbYear.ValueMember = "DBName";
            // 
            // YearSrcBS
            // 
            this.YearSrcBS.DataSource = typeof(YearModel);
            // 
            // CmbCompany
            // 
            this.CmbCompany.Anchor = AnchorStyles.None;
            this.CmbCompany.DataSource = this.CompanySrcBS;
            this.CmbCompany.DisplayMember = "CompName";
            this.CmbCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbCompany.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbCompany.FormattingEnabled = true;
            this.CmbCompany.ImeMode = ImeMode.NoControl;
            this.CmbCompany.Location = new Point(101, 23);
            this.CmbCompany.Margin = new Padding(2);
            this.CmbCompany.Name = "CmbCompany";
            this.CmbCompany.RightToLeft = RightToLeft.Yes;
            this.CmbCompany.Size = new Size(286, 22);
            this.CmbCompany.TabIndex = 31;
            this.CmbCompany.ValueMember = "CompanyID";
            // 
            // CompanySrcBS
            // 
            this.CompanySrcBS.DataSource = typeof(CompanyModel);
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new Point(391, 27);
            this.label5.Margin = new Padding(2);
            this.label5.Name = "label5";
            this.label5.Size = new Size(59, 14);
            this.label5.TabIndex = 21;
            this.label5.Text = "نام شرکت";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.btnShowData,
            this.toolStripSeparator5,
            this.btnTransferBasic,
            this.toolStripSeparator2,
            this.btnSend,
            this.toolStripSeparator8,
            this.btnExcel,
            this.toolStripSeparator3,
            this.btnSave,
            this.toolStripSeparator1,
            this.bbtnCancel});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(930, 39);
            this.toolStrip1.TabIndex = 37;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnShowData
            // 
            this.btnShowData.Enabled = false;
            this.btnShowData.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnShowData.Image = global::DORSANEX.Transfer.Properties.Resources.Refresh;
            this.btnShowData.ImageScaling = ToolStripItemImageScaling.None;
            this.btnShowData.ImageTransparentColor = Color.Magenta;
            this.btnShowData.Name = "btnShowData";
            this.btnShowData.Size = new Size(121, 36);
            this.btnShowData.Text = "نمایش اطلاعات";
            this.btnShowData.Click += new EventHandler(this.btnShowData_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 39);
            // 
            // btnTransferBasic
            // 
            this.btnTransferBasic.DropDownItems.AddRange(new ToolStripItem[] {
            this.btnSendTafsil,
            this.btnSendKalaService,
            this.btnSendUser});
            this.btnTransferBasic.Enabled = false;
            this.btnTransferBasic.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnTransferBasic.Image = global::DORSANEX.Transfer.Properties.Resources.SendToKartable;
            this.btnTransferBasic.ImageTransparentColor = Color.Magenta;
            this.btnTransferBasic.Name = "btnTransferBasic";
            this.btnTransferBasic.Size = new Size(146, 36);
            this.btnTransferBasic.Text = "انتقال اطلاعات پایه";
            // 
            // btnSendTafsil
            // 
            this.btnSendTafsil.Name = "btnSendTafsil";
            this.btnSendTafsil.Size = new Size(183, 22);
            this.btnSendTafsil.Text = "1- تفصیلی و مشتریان";
            this.btnSendTafsil.Click += new EventHandler(this.btnSendTafsil_Click);
            // 
            // btnSendKalaService
            // 
            this.btnSendKalaService.Name = "btnSendKalaService";
            this.btnSendKalaService.Size = new Size(183, 22);
            this.btnSendKalaService.Text = "2- کالا و خدمات";
            this.btnSendKalaService.Click += new EventHandler(this.btnSendKalaService_Click);
            // 
            // btnSendUser
            // 
            this.btnSendUser.Name = "btnSendUser";
            this.btnSendUser.Size = new Size(183, 22);
            this.btnSendUser.Text = "3- کاربران";
            this.btnSendUser.Click += new EventHandler(this.btnSendUser_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 39);
            // 
            // btnSend
            // 
            this.btnSend.Enabled = false;
            this.btnSend.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnSend.Image = global::DORSANEX.Transfer.Properties.Resources.SendToKartable;
            this.btnSend.ImageTransparentColor = Color.Magenta;
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(116, 36);
            this.btnSend.Text = "انتقال اطلاعات";
            this.btnSend.ToolTipText = "F5";
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(6, 39);
            // 
            // btnExcel
            // 
            this.btnExcel.Enabled = false;
            this.btnExcel.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnExcel.Image = global::DORSANEX.Transfer.Properties.Resources.Excel2007;
            this.btnExcel.ImageScaling = ToolStripItemImageScaling.None;
            this.btnExcel.ImageTransparentColor = Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new Size(74, 36);
            this.btnExcel.Text = "اکسل";
            this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 39);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnSave.Image = global::DORSANEX.Transfer.Properties.Resources.Save;
            this.btnSave.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(116, 36);
            this.btnSave.Text = "ذخیره تنظیمات";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 39);
            // 
            // bbtnCancel
            // 
            this.bbtnCancel.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.bbtnCancel.Image = global::DORSANEX.Transfer.Properties.Resources.Cancel;
            this.bbtnCancel.ImageTransparentColor = Color.Magenta;
            this.bbtnCancel.Name = "bbtnCancel";
            this.bbtnCancel.Size = new Size(68, 36);
            this.bbtnCancel.Text = "خروج";
            this.bbtnCancel.ToolTipText = "Esc";
            this.bbtnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // GrpLeft
            // 
            this.GrpLeft.Controls.Add(this.lblDstVersion);
            this.GrpLeft.Controls.Add(this.ChkUser);
            this.GrpLeft.Controls.Add(this.ChkBranch);
            this.GrpLeft.Controls.Add(this.ChkInv);
            this.GrpLeft.Controls.Add(this.CmbDestYear);
            this.GrpLeft.Controls.Add(this.CmbUser);
            this.GrpLeft.Controls.Add(this.CmbBranch);
            this.GrpLeft.Controls.Add(this.CmbInv);
            this.GrpLeft.Controls.Add(this.CmbDestCompany);
            this.GrpLeft.Controls.Add(this.label6);
            this.GrpLeft.Controls.Add(this.label10);
            this.GrpLeft.Dock = DockStyle.Left;
            this.GrpLeft.Enabled = false;
            this.GrpLeft.Location = new Point(0, 39);
            this.GrpLeft.Name = "GrpLeft";
            this.GrpLeft.Size = new Size(467, 122);
            this.GrpLeft.TabIndex = 36;
            this.GrpLeft.TabStop = false;
            this.GrpLeft.Text = "اطلاعات مقصد";
            // 
            // lblDstVersion
            // 
            this.lblDstVersion.Anchor = AnchorStyles.None;
            this.lblDstVersion.AutoSize = true;
            this.lblDstVersion.Location = new Point(13, 99);
            this.lblDstVersion.Name = "lblDstVersion";
            this.lblDstVersion.Size = new Size(0, 14);
            this.lblDstVersion.TabIndex = 33;
            // 
            // ChkUser
            // 
            this.ChkUser.Anchor = AnchorStyles.None;
            this.ChkUser.AutoSize = true;
            this.ChkUser.Location = new Point(411, 95);
            this.ChkUser.Margin = new Padding(2);
            this.ChkUser.Name = "ChkUser";
            this.ChkUser.Size = new Size(48, 18);
            this.ChkUser.TabIndex = 32;
            this.ChkUser.Text = "کاربر";
            this.ChkUser.UseVisualStyleBackColor = true;
            this.ChkUser.CheckedChanged += new EventHandler(this.ChkUser_CheckedChanged);
            // 
            // ChkBranch
            // 
            this.ChkBranch.Anchor = AnchorStyles.None;
            this.ChkBranch.AutoSize = true;
            this.ChkBranch.Location = new Point(404, 70);
            this.ChkBranch.Margin = new Padding(2);
            this.ChkBranch.Name = "ChkBranch";
            this.ChkBranch.Size = new Size(55, 18);
            this.ChkBranch.TabIndex = 32;
            this.ChkBranch.Text = "شعبه";
            this.ChkBranch.UseVisualStyleBackColor = true;
            this.ChkBranch.CheckedChanged += new EventHandler(this.ChkBranch_CheckedChanged);
            // 
            // ChkInv
            // 
            this.ChkInv.Anchor = AnchorStyles.None;
            this.ChkInv.AutoSize = true;
            this.ChkInv.Location = new Point(414, 45);
            this.ChkInv.Margin = new Padding(2);
            this.ChkInv.Name = "ChkInv";
            this.ChkInv.Size = new Size(44, 18);
            this.ChkInv.TabIndex = 32;
            this.ChkInv.Text = "انبار";
            this.ChkInv.UseVisualStyleBackColor = true;
            this.ChkInv.CheckedChanged += new EventHandler(this.ChkInv_CheckedChanged);
            // 
            // CmbDestYear
            // 
            this.CmbDestYear.Anchor = AnchorStyles.None;
            this.CmbDestYear.DataSource = this.YearDstBS;
            this.CmbDestYear.DisplayMember = "yYear";
            this.CmbDestYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbDestYear.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbDestYear.FormattingEnabled = true;
            this.CmbDestYear.ImeMode = ImeMode.NoControl;
            this.CmbDestYear.Location = new Point(13, 17);
            this.CmbDestYear.Margin = new Padding(2);
            this.CmbDestYear.Name = "CmbDestYear";
            this.CmbDestYear.RightToLeft = RightToLeft.Yes;
            this.CmbDestYear.Size = new Size(57, 22);
            this.CmbDestYear.TabIndex = 31;
            this.CmbDestYear.ValueMember = "DBName";
            // 
            // YearDstBS
            // 
            this.YearDstBS.DataSource = typeof(YearModel);
            // 
            // CmbUser
            // 
            this.CmbUser.Anchor = AnchorStyles.None;
            this.CmbUser.DataSource = this.UserBS;
            this.CmbUser.DisplayMember = "uName";
            this.CmbUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbUser.Enabled = false;
            this.CmbUser.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbUser.FormattingEnabled = true;
            this.CmbUser.ImeMode = ImeMode.NoControl;
            this.CmbUser.Location = new Point(109, 93);
            this.CmbUser.Margin = new Padding(2);
            this.CmbUser.Name = "CmbUser";
            this.CmbUser.RightToLeft = RightToLeft.Yes;
            this.CmbUser.Size = new Size(290, 22);
            this.CmbUser.TabIndex = 31;
            this.CmbUser.ValueMember = "GuCode";
            // 
            // UserBS
            // 
            this.UserBS.DataSource = typeof(TUA_UserModel);
            // 
            // CmbBranch
            // 
            this.CmbBranch.Anchor = AnchorStyles.None;
            this.CmbBranch.DataSource = this.BranchBS;
            this.CmbBranch.DisplayMember = "BranchName";
            this.CmbBranch.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbBranch.Enabled = false;
            this.CmbBranch.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbBranch.FormattingEnabled = true;
            this.CmbBranch.ImeMode = ImeMode.NoControl;
            this.CmbBranch.Location = new Point(109, 68);
            this.CmbBranch.Margin = new Padding(2);
            this.CmbBranch.Name = "CmbBranch";
            this.CmbBranch.RightToLeft = RightToLeft.Yes;
            this.CmbBranch.Size = new Size(290, 22);
            this.CmbBranch.TabIndex = 31;
            this.CmbBranch.ValueMember = "GBranchId";
            // 
            // BranchBS
            // 
            this.BranchBS.DataSource = typeof(BranchesModel);
            // 
            // CmbInv
            // 
            this.CmbInv.Anchor = AnchorStyles.None;
            this.CmbInv.DataSource = this.InvBS;
            this.CmbInv.DisplayMember = "InvName";
            this.CmbInv.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbInv.Enabled = false;
            this.CmbInv.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbInv.FormattingEnabled = true;
            this.CmbInv.ImeMode = ImeMode.NoControl;
            this.CmbInv.Location = new Point(109, 43);
            this.CmbInv.Margin = new Padding(2);
            this.CmbInv.Name = "CmbInv";
            this.CmbInv.RightToLeft = RightToLeft.Yes;
            this.CmbInv.Size = new Size(290, 22);
            this.CmbInv.TabIndex = 31;
            this.CmbInv.ValueMember = "GInvID";
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(InvModel);
            // 
            // CmbDestCompany
            // 
            this.CmbDestCompany.Anchor = AnchorStyles.None;
            this.CmbDestCompany.DataSource = this.CompanyDstBS;
            this.CmbDestCompany.DisplayMember = "CompName";
            this.CmbDestCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbDestCompany.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.CmbDestCompany.FormattingEnabled = true;
            this.CmbDestCompany.ImeMode = ImeMode.NoControl;
            this.CmbDestCompany.Location = new Point(109, 17);
            this.CmbDestCompany.Margin = new Padding(2);
            this.CmbDestCompany.Name = "CmbDestCompany";
            this.CmbDestCompany.RightToLeft = RightToLeft.Yes;
            this.CmbDestCompany.Size = new Size(290, 22);
            this.CmbDestCompany.TabIndex = 31;
            this.CmbDestCompany.ValueMember = "CompanyID";
            // 
            // CompanyDstBS
            // 
            this.CompanyDstBS.DataSource = typeof(CompanyModel);
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new Point(403, 21);
            this.label6.Margin = new Padding(2);
            this.label6.Name = "label6";
            this.label6.Size = new Size(59, 14);
            this.label6.TabIndex = 21;
            this.label6.Text = "نام شرکت";
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.None;
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label10.Location = new Point(74, 21);
            this.label10.Margin = new Padding(2);
            this.label10.Name = "label10";
            this.label10.Size = new Size(31, 14);
            this.label10.TabIndex = 18;
            this.label10.Text = "سال";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtRozRemain);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txtRecordRemain);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.progressBar1);
            this.groupBox2.Controls.Add(this.txtRecordCalculated);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.txtRozCalculated);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.txtRecordCount);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtRozCount);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Dock = DockStyle.Bottom;
            this.groupBox2.Location = new Point(0, 394);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(930, 100);
            this.groupBox2.TabIndex = 38;
            this.groupBox2.TabStop = false;
            // 
            // txtRozRemain
            // 
            this.txtRozRemain.Anchor = AnchorStyles.None;
            this.txtRozRemain.Location = new Point(128, 16);
            this.txtRozRemain.MaxLength = 4;
            this.txtRozRemain.Name = "txtRozRemain";
            this.txtRozRemain.ReadOnly = true;
            this.txtRozRemain.Size = new Size(60, 22);
            this.txtRozRemain.TabIndex = 33;
            // 
            // label12
            // 
            this.label12.Anchor = AnchorStyles.None;
            this.label12.AutoSize = true;
            this.label12.Location = new Point(197, 20);
            this.label12.Name = "label12";
            this.label12.Size = new Size(89, 14);
            this.label12.TabIndex = 32;
            this.label12.Text = "روزهای باقیمانده";
            // 
            // txtRecordRemain
            // 
            this.txtRecordRemain.Anchor = AnchorStyles.None;
            this.txtRecordRemain.Location = new Point(128, 44);
            this.txtRecordRemain.MaxLength = 4;
            this.txtRecordRemain.Name = "txtRecordRemain";
            this.txtRecordRemain.ReadOnly = true;
            this.txtRecordRemain.Size = new Size(60, 22);
            this.txtRecordRemain.TabIndex = 31;
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.None;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(197, 48);
            this.label11.Name = "label11";
            this.label11.Size = new Size(101, 14);
            this.label11.TabIndex = 30;
            this.label11.Text = "رکوردهای باقیمانده";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.progressBar1.Location = new Point(128, 72);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(675, 23);
            this.progressBar1.TabIndex = 21;
            // 
            // txtRecordCalculated
            // 
            this.txtRecordCalculated.Anchor = AnchorStyles.None;
            this.txtRecordCalculated.Location = new Point(382, 44);
            this.txtRecordCalculated.MaxLength = 4;
            this.txtRecordCalculated.Name = "txtRecordCalculated";
            this.txtRecordCalculated.ReadOnly = true;
            this.txtRecordCalculated.Size = new Size(60, 22);
            this.txtRecordCalculated.TabIndex = 29;
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.None;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(448, 48);
            this.label7.Name = "label7";
            this.label7.Size = new Size(118, 14);
            this.label7.TabIndex = 28;
            this.label7.Text = "رکوردهای ارسال شده";
            // 
            // txtRozCalculated
            // 
            this.txtRozCalculated.Anchor = AnchorStyles.None;
            this.txtRozCalculated.Location = new Point(634, 44);
            this.txtRozCalculated.MaxLength = 4;
            this.txtRozCalculated.Name = "txtRozCalculated";
            this.txtRozCalculated.ReadOnly = true;
            this.txtRozCalculated.Size = new Size(60, 22);
            this.txtRozCalculated.TabIndex = 27;
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.None;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(700, 48);
            this.label9.Name = "label9";
            this.label9.Size = new Size(106, 14);
            this.label9.TabIndex = 26;
            this.label9.Text = "روزهای ارسال شده";
            // 
            // txtRecordCount
            // 
            this.txtRecordCount.Anchor = AnchorStyles.None;
            this.txtRecordCount.Location = new Point(382, 16);
            this.txtRecordCount.MaxLength = 4;
            this.txtRecordCount.Name = "txtRecordCount";
            this.txtRecordCount.ReadOnly = true;
            this.txtRecordCount.Size = new Size(60, 22);
            this.txtRecordCount.TabIndex = 25;
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.None;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(448, 20);
            this.label8.Name = "label8";
            this.label8.Size = new Size(92, 14);
            this.label8.TabIndex = 24;
            this.label8.Text = "تعداد کل رکوردها";
            // 
            // txtRozCount
            // 
            this.txtRozCount.Anchor = AnchorStyles.None;
            this.txtRozCount.Location = new Point(633, 16);
            this.txtRozCount.MaxLength = 4;
            this.txtRozCount.Name = "txtRozCount";
            this.txtRozCount.ReadOnly = true;
            this.txtRozCount.Size = new Size(60, 22);
            this.txtRozCount.TabIndex = 23;
            // 
            // label13
            // 
            this.label13.Anchor = AnchorStyles.None;
            this.label13.AutoSize = true;
            this.label13.Location = new Point(700, 20);
            this.label13.Name = "label13";
            this.label13.Size = new Size(80, 14);
            this.label13.TabIndex = 22;
            this.label13.Text = "تعداد کل روزها";
            // 
            // timerRemain
            // 
            this.timerRemain.Interval = 1000;
            this.timerRemain.Tick += new EventHandler(this.timerRemain_Tick);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 1000;
            this.timerProgress.Tick += new EventHandler(this.timerProgress_Tick);
            // 
            // TimerSend
            // 
            this.TimerSend.Tick += new EventHandler(this.TimerSend_Tick);
            // 
            // FormTransferData
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(930, 494);
            this.Controls.Add(this.GrpRight);
            this.Controls.Add(this.GrpLeft);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.GrdTransferData);
            this.Controls.Add(this.groupBox2);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "FormTransferData";
            this.Opacity = 1D;
            this.Text = "انتقال کلی اطلاعات";
            this.Load += new EventHandler(this.FormTransferData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GrdTransferData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaleFactorBS)).EndInit();
            this.GrpRight.ResumeLayout(false);
            this.GrpRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YearSrcBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanySrcBS)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.GrpLeft.ResumeLayout(false);
            this.GrpLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YearDstBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BranchBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanyDstBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

   
}
