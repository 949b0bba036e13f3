/*
 * Lists pre-production records loaded by PreProductionDAL.SelectAllIsOk. For the selected record
 * it shows the ingredients and waste. It can turn checked records into confirmed production
 * records, or cancel a record. ProductionBS is the master source. Its PositionChanged handler
 * reloads ProductionIngredientsBS and ProductionLossProductBS from the database for the current
 * GPreProductionId, and CheckMojodiKala later reads those detail rows. The add, edit, delete, view
 * and print handlers all open FormProduction as a modal dialog in the matching FormMode and then
 * update ProductionBS in place. The form's KeyDown handler routes the function keys to these
 * handlers.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.FastReports;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Inventory.Entity;
using BuyAndSale.Entity;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>
    /// Modal list form built on frmBase, which supplies the members used here but not declared in
    /// this class: m_SoftwareType, BtnAccess, UserHasAccess, ReportPath, LogoPath,
    /// SetReportParameters and CreateXLSFile.
    /// </summary>
    public class FormPreProductionMain : frmBase
    {
        /// <summary>
        /// Filled by btnSelect_Click just before DialogResult is set to OK, so a caller can read
        /// the chosen row after ShowDialog returns OK; it stays null after Escape or exit.
        /// </summary>
        public DORSANEX.IndustrialAccModel.ProductionModel CurrentProductionModel { get; set; }
        /// <summary>
        /// Forwarded to every FormProduction dialog, and picks the window title in
        /// FormProductionMain_Load; it stays false when the single-argument constructor is used.
        /// </summary>
        private bool HavePaymankar;
        /// <summary>
        /// Forwarded unchanged to every FormProduction dialog this form opens.
        /// </summary>
        private bool ForQC;
        /// <summary>
        /// Static, so it is shared by all instances of this form; btnAutoEditSave_Click holds one
        /// dialog in it at a time and sets it back to null after each row.
        /// </summary>
        private static DORSANEX.IndustrialAcc.FormProduction frmAuto = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.BindingSource ProductionBS;
        private Janus.Windows.GridEX.GridEX grdProduction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private Janus.Windows.GridEX.GridEX grdProductionIngredients;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource ProductionIngredientsBS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private Janus.Windows.FilterEditor.FilterEditor filterEditor1;
        private System.Windows.Forms.ToolStripDropDownButton btnOperation;
        private System.Windows.Forms.ToolStripMenuItem btnOK;
        private System.Windows.Forms.ToolStripMenuItem btnOkUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem btnCreateFormula;
        private System.Windows.Forms.GroupBox groupBox2;
        private Janus.Windows.GridEX.GridEX grdProductionLossProduct;
        private System.Windows.Forms.BindingSource ProductionLossProductBS;
        private System.Windows.Forms.ToolStripButton btnHelp;
        #region " Windows Form Designer generated code "
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The list is bound before PositionChanged is subscribed, so any position change caused by
        /// that first binding is not seen; the handler is then called by hand so the detail grids
        /// match the starting row.
        /// </summary>
        public FormPreProductionMain(SoftwareType softwareType)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();


            //Add any constructor code after InitializeComponent call
            this.m_SoftwareType = softwareType;

            btnVakeshi_Click(null, null);
            ProductionBS.PositionChanged += new EventHandler(ProductionBS_PositionChanged);
            ProductionBS_PositionChanged(null, null);

        }

        /// <summary>
        /// Same start-up order as the other constructor, with the two flags stored first so every
        /// dialog opened later receives them.
        /// </summary>
        public FormPreProductionMain(SoftwareType softwareType, bool _HavePaymankar, bool _ForQC)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();


            //Add any constructor code after InitializeComponent call
            this.m_SoftwareType = softwareType;
            this.HavePaymankar = _HavePaymankar;
            this.ForQC = _ForQC;
            btnVakeshi_Click(null, null);
            ProductionBS.PositionChanged += new EventHandler(ProductionBS_PositionChanged);
            ProductionBS_PositionChanged(null, null);

        }

        /// <summary>
        /// Runs on every row change of the main grid; it swaps in fresh detail lists rather than
        /// merging, and it uses a direct cast, so it expects the PreProductionModel items that
        /// ProductionBS is typed to in InitializeComponent.
        /// </summary>
        void ProductionBS_PositionChanged(object sender, EventArgs e)
        {
            // Both detail sources are cleared before the early return below, so rows from the
            // previously selected record never linger when nothing is selected.
            ProductionIngredientsBS.Clear();
            ProductionLossProductBS.Clear();

            // An empty list leaves the detail grids empty, and Current is never read (nor while Mono
            // binds a new list, at position -1).
            if (ProductionBS.Count == 0 || ProductionBS.Position < 0) return;
            DORSANEX.IndustrialAccModel.PreProductionModel current =
                (DORSANEX.IndustrialAccModel.PreProductionModel)this.ProductionBS.Current;

            // Both queries use the same GPreProductionId, so the ingredient and waste grids always
            // describe the same record.
            this.ProductionIngredientsBS.DataSource =
                DORSANEX.IndustrialAccDAL.PreProductionIngredientsDAL.SelectByGPreProductionId(current.GPreProductionId);

            this.ProductionLossProductBS.DataSource =
                DORSANEX.IndustrialAccDAL.PreProductionLossDAL.SelectByGPreProductionId(current.GPreProductionId);

        }


        /// <summary>
        /// F4 handler. It opens FormProduction in Insert mode with an empty ProductionModel; only
        /// when the dialog returns OK is its CurrentProduction appended to ProductionBS, and the
        /// grid is refetched so the new row shows.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Without Add permission nothing happens and no message is shown from here.
            if (!UserHasAccess(UserButtonAccess.Add)) return;

            FormProduction frmAdd = new FormProduction(FormMode.Insert, new DORSANEX.IndustrialAccModel.ProductionModel(), m_SoftwareType, HavePaymankar, ForQC, false, 1);

            if (frmAdd.ShowDialog() == DialogResult.OK)
            {
                this.ProductionBS.Add(frmAdd.CurrentProduction);
                this.grdProduction.Refetch();
            }
        }
        /// <summary>
        /// F6 handler. The current row is read with an as-cast, so if it is not a ProductionModel
        /// the method returns quietly; after OK the dialog's values are copied back property by
        /// property onto the object already bound in ProductionBS.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            if (ProductionBS.Count == 0) return;
            DORSANEX.IndustrialAccModel.ProductionModel current = ProductionBS.Current as DORSANEX.IndustrialAccModel.ProductionModel;
            if (current == null) return;
            // StatusCode 0 or 1 may be edited; 2 or higher counts as confirmed and is refused with
            // a message before any dialog opens.
            if (current.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده و قابل ویرایش نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FormProduction frmEdit = new FormProduction(FormMode.Update, current, m_SoftwareType, HavePaymankar, ForQC, false, 1);

            // Copying onto the existing bound object keeps its place in ProductionBS, so the grid
            // row keeps its position once Refetch redraws it.
            if (frmEdit.ShowDialog() == DialogResult.OK)
            {
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).Amount = frmEdit.CurrentProduction.Amount;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ProductionNo = frmEdit.CurrentProduction.ProductionNo;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GProductionId = frmEdit.CurrentProduction.GProductionId;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GFormulaId = frmEdit.CurrentProduction.GFormulaId;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).FormulaCode = frmEdit.CurrentProduction.FormulaCode;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).FormulaName = frmEdit.CurrentProduction.FormulaName;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GInvID = frmEdit.CurrentProduction.GInvID;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).InvName = frmEdit.CurrentProduction.InvName;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ProductCode = frmEdit.CurrentProduction.ProductCode;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GProductId = frmEdit.CurrentProduction.GProductId;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ProductName = frmEdit.CurrentProduction.ProductName;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ProductUnit = frmEdit.CurrentProduction.ProductUnit;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).EndTime = frmEdit.CurrentProduction.EndTime;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).StartTime = frmEdit.CurrentProduction.StartTime;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).Atf = frmEdit.CurrentProduction.Atf;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ProductionDate = frmEdit.CurrentProduction.ProductionDate;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).ShamsiProductionDate = frmEdit.CurrentProduction.ShamsiProductionDate;

                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GWorkShiftId = frmEdit.CurrentProduction.GWorkShiftId;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).WorkShiftTitle = frmEdit.CurrentProduction.WorkShiftTitle;

                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).StatusCode = frmEdit.CurrentProduction.StatusCode;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).StatusName = frmEdit.CurrentProduction.StatusName;

                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).LastProductCode = frmEdit.CurrentProduction.LastProductCode;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).LastProductFaniNo = frmEdit.CurrentProduction.LastProductFaniNo;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).LastProductName = frmEdit.CurrentProduction.LastProductName;
                ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).LastProductVahed = frmEdit.CurrentProduction.LastProductVahed;

                // Refetch makes the grid re-read the changed properties, since plain property sets
                // on the bound object are not pushed to the grid here.
                this.grdProduction.Refetch();
            }
        }
        /// <summary>
        /// F8 handler, with checks in this order: permission, a selected row, StatusCode at most 1,
        /// the stock check, and then the FormProduction dialog in Delete mode; the row leaves
        /// ProductionBS only when that dialog returns OK.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete)) return;
            if (ProductionBS.Count == 0) return;
            DORSANEX.IndustrialAccModel.ProductionModel current =
                this.ProductionBS.Current as DORSANEX.IndustrialAccModel.ProductionModel;
            if (current == null) return;
            if (current.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده و قابل حذف نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The stock check runs before the delete dialog opens, and a false result stops the
            // delete; kind 0 is passed through to CheckVirtualMojoodi.
            if (!CheckMojodiKala(0, current))
                return;

            FormProduction frmDelete = new FormProduction(FormMode.Delete, current, m_SoftwareType, HavePaymankar, ForQC, false, 1);

            if (frmDelete.ShowDialog() == DialogResult.OK)
            {
                this.ProductionBS.RemoveCurrent();
                this.grdProduction.Refetch();
            }
        }

        /// <summary>
        /// F5 handler. Setting DialogResult on a form shown with ShowDialog closes it, which hands
        /// CurrentProductionModel back to the caller.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // An empty list, or a current item that is not a ProductionModel, leaves the form open
            // with DialogResult unchanged.
            if (ProductionBS.Count == 0) return;
            this.CurrentProductionModel = this.ProductionBS.Current as DORSANEX.IndustrialAccModel.ProductionModel;
            if (this.CurrentProductionModel == null) return;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Escape and the exit button both end here with DialogResult Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void FormProductionMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Key map: Esc exits, F4 adds, F5 selects, F6 edits, F7 prints the first layout, F8
            // deletes, F10 views, and F9 does nothing.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    btnSelect_Click(null, null);
                    break;
                case Keys.F4:
                    btnAdd_Click(null, null);
                    break;
                case Keys.F6:
                    btnEdit_Click(null, null);
                    break;
                case Keys.F8:
                    btnDelete_Click(null, null);
                    break;
                case Keys.F7:
                    btnPrint1_Click(null, null);
                    break;
                case Keys.F10:
                    btnShow_Click(null, null);
                    break;
                case Keys.F9:
                    break;
            }
        }

        /// <summary>
        /// Reloads the whole list by replacing the DataSource. It is used by the constructors and
        /// again after confirming or cancelling, so the grid reflects the stored state.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            this.ProductionBS.DataSource = DORSANEX.IndustrialAccDAL.PreProductionDAL.SelectAllIsOk();
        }

        /// <summary>
        /// Load-time setup: it prepares the three grids, sets the title from HavePaymankar, reads
        /// the access rights for this form, and applies the decimal places from the sale
        /// configuration to the ingredient grid's number columns.
        /// </summary>
        private void FormProductionMain_Load(object sender, EventArgs e)
        {
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdProduction);
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdProductionIngredients);
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdProductionLossProduct);
            if (HavePaymankar) this.Text = "ثبت تولید روزانه پیمانکار";
            else this.Text = "ثبت تولید روزانه داخلی";
            #region -------CheckAccess--------
            // Tag is set to "0701" in InitializeComponent; the same string keys this access lookup
            // and the help call in btnHelp_Click.
            this.BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());
            #endregion


            // The configuration is looked up under "SaleFactor" for the current GUCode; when none
            // is found, the formats from the designer layout stay in place.
            ConfigEntity conf = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", DORSANEX.CommonLibrary.CGolobalValue.GUCode);
            if (conf != null)
            {
                // Vahed1Decimal is turned into a standard numeric format; for example a value of 3
                // gives "N3", so 1234.5 shows as 1,234.500 in both the cells and the total row.
                grdProductionIngredients.RootTable.Columns["Amount"].FormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge1"].FormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge1"].TotalFormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge2"].FormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge2"].TotalFormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge3"].FormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge3"].TotalFormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Amount"].FormatString = "N" + conf.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + conf.Vahed1Decimal.ToString();
            }
        }
        /// <summary>
        /// F10 handler. It opens the current row in FormProduction View mode and ignores the dialog
        /// result, so nothing in the list changes.
        /// </summary>
        private void btnShow_Click(object sender, System.EventArgs e)
        {
            if (ProductionBS.Count == 0) return;
            DORSANEX.IndustrialAccModel.ProductionModel current = ProductionBS.Current as DORSANEX.IndustrialAccModel.ProductionModel;
            if (current == null) return;
            FormProduction frmEdit = new FormProduction(FormMode.View, current, m_SoftwareType, HavePaymankar, ForQC, false, 1);
            frmEdit.ShowDialog();
        }

        /// <summary>
        /// Shared by the three print handlers. PFileName is appended to ReportPath, so
        /// btnPrint2_Click opens ReportPath + "Production2.frx". The row must be a ProductionModel,
        /// or nothing is printed.
        /// </summary>
        private void Print(string PFileName)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            if (ProductionBS.Count == 0) return;
            DORSANEX.IndustrialAccModel.ProductionModel current = ProductionBS.Current as DORSANEX.IndustrialAccModel.ProductionModel;
            if (current == null) return;


            // The report data comes from the business layer, keyed by both the production id and
            // its Shamsi date, not from the objects bound to the grid.
            System.Data.DataSet dst = new DORSANEX.IndustrialAccBLL.ProductionBLL().SelectForPrint(current.GProductionId, current.ShamsiProductionDate);


            DORSANEX.FastReports.FormFastReport frmReport = new DORSANEX.FastReports.FormFastReport(dst, ReportPath + PFileName, SetReportParameters(), LogoPath, "");
            frmReport.ShowDialog();
        }

        /// <summary>
        /// Exports every row of grdProduction to "ProductionMain.xls"; it uses the Print permission
        /// rather than a separate one.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            // ExportMode.AllRows asks the grid for all of its rows rather than only the selected
            // ones.
            CreateXLSFile("ProductionMain.xls", this.grdProduction, Janus.Windows.GridEX.ExportMode.AllRows);
        }

        /// <summary>
        /// Builds a virtual stock movement for one production: one incoming line for the product,
        /// plus one outgoing line for each ingredient row now in ProductionIngredientsBS.
        /// Kala.CheckVirtualMojoodi then judges the stock. Shortages block the operation; warnings
        /// are shown but allowed. For example, a product amount of 100 with ingredients of 40 and
        /// 60 gives three lines: +100 for the product, then −40 and −60 on their own goods and
        /// stores.
        /// </summary>
        private bool CheckMojodiKala(int kind, ProductionModel Production)
        {
            List<DORSANEX.IndustrialAccModel.DocumentModel> lst_Shop = new List<DORSANEX.IndustrialAccModel.DocumentModel>();
            List<Inventory.Entity.SanadKalaEntity> lst_Inventory = new List<SanadKalaEntity>();

            SanadKalaEntity skala = new SanadKalaEntity();
            // The product line takes its financial year from the production itself, while the
            // ingredient lines below use the global CGolobalValue.year.
            skala.FinancialYear = Production.FinancialYear; ;
            skala.GKalaID = Production.GProductId;
            skala.GInvID = Production.GInvID;
            skala.GOperID = Production.GProductionId;
            // This value has to stay equal to the kind passed to CheckVirtualMojoodi below.
            skala.OperKind = (byte)enumOperKind.Tolid;
            skala.OperDate = Production.ShamsiProductionDate;
            skala.RadyabiNo = Production.RadyabiNo;
            skala.SefareshNo = Production.SefareshNo;
            // Only Varede is set on the product line, so it counts as stock coming into GInvID.
            skala.Varede = Production.Amount;
            lst_Inventory.Add(skala);
            // The ingredients come from the detail binding source, which PositionChanged filled
            // for the selected row, so the check is only meaningful when Production is that
            // selected row.
            foreach (PreProductionIngredientsModel productionIngradient in this.ProductionIngredientsBS)
            {

                skala = new SanadKalaEntity();
                skala.FinancialYear = DORSANEX.CommonLibrary.CGolobalValue.year;
                skala.GKalaID = productionIngradient.GKalaId;
                skala.GInvID = productionIngradient.GInvID;
                skala.GOperID = productionIngradient.GProductionId;
                skala.OperKind = (byte)enumOperKind.Tolid;
                skala.OperDate = Production.ShamsiProductionDate;
                skala.RadyabiNo = productionIngradient.RadyabiNo;
                skala.SefareshNo = productionIngradient.SefareshNo;
                // Each ingredient is booked as an outgoing amount (Sadere) with Varede set to
                // zero, from the store named on that ingredient.
                skala.Sadere = productionIngradient.Amount;
                skala.Varede = 0;
                lst_Inventory.Add(skala);
            }
            Inventory.Business.Kala oKala = new Inventory.Business.Kala();

            List<DORSANEX.CommonLibrary.ErrorEntity> lstWarn = new List<DORSANEX.CommonLibrary.ErrorEntity>();
            // OperKind Tolid here must match the OperKind set on each line above. The operation id
            // is read from ProductionBS.Current, not from the Production argument, so callers are
            // expected to pass the current row. lst_Shop is always empty here.
            List<DORSANEX.CommonLibrary.ErrorEntity> lstNeg = oKala.CheckVirtualMojoodi(lst_Inventory, lst_Shop, DORSANEX.CommonLibrary.CGolobalValue.year, ((DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current).GProductionId, (int)enumOperKind.Tolid, kind, out lstWarn);

            // Any shortage means false and a list of the affected goods; with no shortage the
            // method returns true, showing warnings first if any stock would go negative.
            if (lstNeg.Count > 0)
            {
                FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد", "کمبود موجودی کالا", MessageBoxIcon.Error, lstNeg, true);
                return false;
            }
            else
            {
                if (lstWarn.Count > 0)
                    FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود", "کمبود موجودی کالا", MessageBoxIcon.Warning, lstWarn, true);
                return true;
            }
        }


        /// <summary>
        /// Re-runs FormProduction in AutoEdit mode for each row the grid returns, one modal dialog
        /// at a time, after the user answers Yes; the finishing message appears whatever the
        /// dialogs returned.
        /// </summary>
        private void btnAutoEditSave_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            // RecordCount is read from the grid rather than ProductionBS, so an empty grid exits
            // before the question is shown.
            if (grdProduction.RecordCount == 0) return;

            if (FMessageBox.Show(@"کلیه آیتم های موجود در جدول ذیل که دارای فرمول می باشند مجدد محاسبه خواهند شد.
برای ادامه بر روی بلی کلیک نمائید.",
                                 "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;



            foreach (Janus.Windows.GridEX.GridEXRow gridEXRow in grdProduction.GetRows())
            {
                // The direct cast expects every row's DataRow to be a ProductionModel; any other
                // type throws here.
                DORSANEX.IndustrialAccModel.ProductionModel current = (DORSANEX.IndustrialAccModel.ProductionModel)gridEXRow.DataRow;
                using (frmAuto = new DORSANEX.IndustrialAcc.FormProduction(FormMode.AutoEdit, current, m_SoftwareType, HavePaymankar, ForQC, false, 1))
                {
                    frmAuto.ShowDialog();
                    frmAuto.Dispose();
                }
                // Cleared after each row so the static field never keeps a disposed dialog between
                // iterations.
                frmAuto = null;

            }
            FMessageBox.Show("اصلاح اتوماتیک گزارش های تولید با موفقیت به پایان رسید.", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);


        }

        /// <summary>
        /// Confirmation, reached from the btnOK menu item. For each checked row it builds and
        /// inserts a new production record, copies the pre-production ingredients, waste and
        /// worker/machine data under the new id, and then marks the pre-production as confirmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK)) return;

            if (ProductionBS.Count == 0) return;
            // Every grid row whose check box is Checked is turned into a confirmed production
            // record. Rows in any other check state are skipped. The list is reloaded once, after
            // all rows are done.
            foreach (Janus.Windows.GridEX.GridEXRow row in this.grdProduction.GetRows())
            {
                // Only the check box decides which rows are processed; the selected row counts
                // only if it is also checked.
                if (row.CheckState == Janus.Windows.GridEX.RowCheckState.Checked)
                {
                    // The row's DataRow is cast directly to PreProductionModel, matching the type
                    // ProductionBS is bound to.
                    DORSANEX.IndustrialAccModel.PreProductionModel preProdModel = ((DORSANEX.IndustrialAccModel.PreProductionModel)row.DataRow);

                    DORSANEX.IndustrialAccModel.ProductionModel productionModel = new ProductionModel();
                    // A new number is asked for on each pass, before the insert, so each checked
                    // row gets its own production number in the current year.
                    productionModel.ProductionNo = DORSANEX.IndustrialAccDAL.ProductionDAL.SelectNewCode(DORSANEX.CommonLibrary.CGolobalValue.year);
                    // The production date is the time of confirmation, not a date taken from the
                    // pre-production record.
                    productionModel.ProductionDate = DateTime.Now;
                    productionModel.Atf = "";
                    productionModel.StartTime = preProdModel.StartTime;
                    productionModel.EndTime = preProdModel.EndTime;
                    productionModel.GFormulaId = preProdModel.GFormulaID;
                    productionModel.GProductId = preProdModel.GProductID;
                    productionModel.GInvID = preProdModel.GInvID;
                    productionModel.Amount = preProdModel.Amount;
                    productionModel.FinancialYear = DORSANEX.CommonLibrary.CGolobalValue.year;
                    productionModel.GWorkShiftId = preProdModel.GWorkShiftID;
                    productionModel.SefareshNo = "";
                    productionModel.RealAmount = preProdModel.RealAmount;
                    productionModel.RadyabiNo = "";

                    productionModel.GKalaSecUnitID = Guid.Empty;
                    productionModel.SecUnitQuantity = 0;
                    productionModel.pDesc = preProdModel.Description;
                    productionModel.GCustomerID = Guid.Empty;
                    productionModel.HavePeymankar = false;
                    // New productions start with StatusCode 1, which btnEdit_Click and
                    // btnDelete_Click still treat as editable.
                    productionModel.StatusCode = 1;
                    productionModel.GKartSefareshId = Guid.Empty;
                    productionModel.GLastProductId = Guid.Empty;
                    productionModel.LstProductionToCenterBase = new List<ProductionToCenterBaseModel>();
                    // The list holds one center-base record, loaded by the pre-production's
                    // GPreProductionToCenterBaseId.
                    productionModel.LstProductionToCenterBase.Add(DORSANEX.IndustrialAccDAL.ProductionToCenterBaseDAL.Select(preProdModel.GPreProductionToCenterBaseId));
                    productionModel.GAccID = Guid.Empty;
                    productionModel.GSubDetailID = Guid.Empty;
                    productionModel.GSubDetailID5 = Guid.Empty;
                    productionModel.GSubDetailID6 = Guid.Empty;

                    //### ذخیره تولید جدید
                    Guid productionID = DORSANEX.IndustrialAccDAL.ProductionDAL.Insert(productionModel);

                    //### دریافت اجزا تشکیل دهنده از پیش تولید
                    List<PreProductionIngredientsModel> lstIng =
                        DORSANEX.IndustrialAccDAL.PreProductionIngredientsDAL.SelectByGPreProductionId(preProdModel.GPreProductionId);

                    //### دریافت ضایعات از پیش تولید
                    List<PreProductionLossModel> lstLoss =
                        DORSANEX.IndustrialAccDAL.PreProductionLossDAL.SelectByGPreProductionId(preProdModel.GPreProductionId);

                    //### ذخیره اطلاعات کارگر و دستگاه
                    DORSANEX.IndustrialAccDAL.ProductionToCenterBaseDAL.Insert(productionID
                                                                        , preProdModel.GPreProductionToCenterBaseId
                                                                        , preProdModel.PersonelFunction
                                                                        , preProdModel.MachineFunction
                                                                        , Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);

                    // Ingredients and waste are read again from the database rather than from the
                    // detail grids, because those grids only hold the selected row while this loop
                    // covers every checked row.
                    foreach (PreProductionIngredientsModel ingredientModel in lstIng)
                    {
                        // Each ingredient keeps its charges, amount, store and unit price; the
                        // remaining arguments are empty strings, zero or Guid.Empty.
                        DORSANEX.IndustrialAccDAL.ProductionIngredientsDAL.Insert(productionID, ingredientModel.GKalaId
                                        , "", ingredientModel.Charge1, ingredientModel.Charge2, ingredientModel.Charge3
                                        , ingredientModel.Amount, ingredientModel.GInvID, Guid.Empty
                                        , 0, ingredientModel.UnitPrice, "", "", Guid.Empty, Guid.Empty
                                        , Guid.Empty, Guid.Empty);
                    }

                    // The pre-production waste id is passed along with the new production id, so
                    // each waste row stays linked to its source line.
                    foreach (PreProductionLossModel lossModel in lstLoss)
                    {
                        DORSANEX.IndustrialAccDAL.ProductionLossProductDAL.Insert(lossModel.GPreProductionLossId, productionID, lossModel.GKalaId
                                                            , lossModel.Amount, lossModel.GInvID, 0, Guid.Empty, 0, ""
                                                            , "", lossModel.ProductionLossKindId
                                                            , Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
                    }

                    // Confirm runs last, after the production and all its child rows are inserted,
                    // so a record is marked confirmed only once its copy has been written.
                    DORSANEX.IndustrialAccDAL.PreProductionDAL.Confirm(preProdModel.GPreProductionId);

                }


            }

            // One reload after the loop brings the grid up to date with all confirmed rows at
            // once.
            this.btnVakeshi_Click(null, null);
        }

        /// <summary>
        /// Cancels the selected pre-production record. Status 4 (already registered) and status 3
        /// (already cancelled) are refused with a message; any other status goes on to
        /// PreProductionDAL.Cancel, and the list is then reloaded.
        /// </summary>
        private void btnOkUndo_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Ebtal)) return;

            if (ProductionBS.Count == 0) return;
            // The direct cast is needed because Status and GPreProductionId exist on
            // PreProductionModel, the type ProductionBS is bound to.
            DORSANEX.IndustrialAccModel.PreProductionModel current =
                 (DORSANEX.IndustrialAccModel.PreProductionModel)this.ProductionBS.Current;
            if (current.Status == 4)
            {
                FMessageBox.Show("وضعیت تولید انتخاب شده ثبت شده است و قابل برگشت از تائید نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (current.Status == 3)
            {
                FMessageBox.Show("این مورد قبلا ابطال شده و قابل ابطال نمیباشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The check box state plays no part here; only the current row is cancelled.
            DORSANEX.IndustrialAccDAL.PreProductionDAL.Cancel(current.GPreProductionId);
            btnVakeshi_Click(null, null);
        }

        /// <summary>
        /// Opens FormFormula in Copy mode with the current row, using the Edit permission; the
        /// direct cast throws if the current item is not a ProductionModel.
        /// </summary>
        private void btnCreateFormula_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            if (ProductionBS.Count == 0) return;
            DORSANEX.IndustrialAccModel.ProductionModel current = (DORSANEX.IndustrialAccModel.ProductionModel)ProductionBS.Current;

            FormFormula frmEdit = new FormFormula(FormMode.Copy, current, m_SoftwareType);

            // The dialog's result is not read, and the list is not reloaded afterwards.
            frmEdit.ShowDialog();
        }

        /// <summary>
        /// F7 handler; prints the first report layout, "Production.frx", for the current row.
        /// </summary>
        private void btnPrint1_Click(object sender, System.EventArgs e)
        {
            Print("Production.frx");
        }
        /// <summary>
        /// Same as btnPrint1_Click but with the "Production2.frx" layout.
        /// </summary>
        private void btnPrint2_Click(object sender, System.EventArgs e)
        {
            Print("Production2.frx");
        }
        /// <summary>
        /// Same as btnPrint1_Click but with the "Production3.frx" layout.
        /// </summary>
        private void btnPrint3_Click(object sender, System.EventArgs e)
        {
            Print("Production3.frx");
        }

        /// <summary>
        /// Prints every row the grid returns as one list report, "ProductionList.frx", using the
        /// grid's bound objects rather than a new query.
        /// </summary>
        private void btnPrintList_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            if (ProductionBS.Count == 0) return;

            List<DORSANEX.IndustrialAccModel.ProductionModel> lstPr = new List<ProductionModel>();

            foreach (Janus.Windows.GridEX.GridEXRow row in grdProduction.GetRows())
            {
                // The direct cast means any DataRow that is not a ProductionModel throws before
                // the report opens.
                lstPr.Add(((DORSANEX.IndustrialAccModel.ProductionModel)row.DataRow));
            }

            // Guards the case where the grid returns no rows even though ProductionBS is not
            // empty.
            if (lstPr.Count == 0) return;

            DORSANEX.FastReports.FormFastReport frmReport = new DORSANEX.FastReports.FormFastReport(lstPr, ReportPath + "ProductionList.frx", SetReportParameters(), LogoPath, "");
            frmReport.ShowDialog();
        }

        /// <summary>
        /// Help is looked up by the form's Tag, the same "0701" key used for the access rights in
        /// FormProductionMain_Load.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            DORSANEX.CommonLibrary.AHelper.Help(this.Tag);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing is true are the designer components released; the base class is
            // always called afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdProduction_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPreProductionMain));
            Janus.Windows.GridEX.GridEXLayout grdProductionIngredients_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdProductionLossProduct_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOperation = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnOK = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOkUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCreateFormula = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.grdProduction = new Janus.Windows.GridEX.GridEX();
            this.ProductionBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdProductionIngredients = new Janus.Windows.GridEX.GridEX();
            this.ProductionIngredientsBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.filterEditor1 = new Janus.Windows.FilterEditor.FilterEditor();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grdProductionLossProduct = new Janus.Windows.GridEX.GridEX();
            this.ProductionLossProductBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionIngredients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionIngredientsBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionLossProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionLossProductBS)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOperation,
            this.toolStripSeparator4,
            this.btnVakeshi,
            this.toolStripSeparator3,
            this.btnHelp,
            this.toolStripSeparator9,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(909, 39);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnOperation
            // 
            this.btnOperation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOK,
            this.btnOkUndo,
            this.toolStripMenuItem1,
            this.btnCreateFormula});
            this.btnOperation.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.address_f2;
            this.btnOperation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOperation.Name = "btnOperation";
            this.btnOperation.Size = new System.Drawing.Size(88, 36);
            this.btnOperation.Text = "عملیات\r\nتولید";
            this.btnOperation.ToolTipText = "تائید و موقت";
            // 
            // btnOK
            // 
            this.btnOK.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.btnOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(170, 22);
            this.btnOK.Text = "ثبت تولید";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnOkUndo
            // 
            this.btnOkUndo.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnOkUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOkUndo.Name = "btnOkUndo";
            this.btnOkUndo.Size = new System.Drawing.Size(170, 22);
            this.btnOkUndo.Text = "ابطال";
            this.btnOkUndo.Click += new System.EventHandler(this.btnOkUndo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            this.toolStripMenuItem1.Visible = false;
            // 
            // btnCreateFormula
            // 
            this.btnCreateFormula.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.address_f21;
            this.btnCreateFormula.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCreateFormula.Name = "btnCreateFormula";
            this.btnCreateFormula.Size = new System.Drawing.Size(170, 22);
            this.btnCreateFormula.Text = "ایجاد فرمول ساخت";
            this.btnCreateFormula.Visible = false;
            this.btnCreateFormula.Click += new System.EventHandler(this.btnCreateFormula_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macros1;
            this.btnVakeshi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVakeshi.Name = "btnVakeshi";
            this.btnVakeshi.Size = new System.Drawing.Size(78, 36);
            this.btnVakeshi.Text = "به روز\r\nرسانی";
            this.btnVakeshi.Click += new System.EventHandler(this.btnVakeshi_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Help;
            this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 36);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 36);
            this.btnCancel.Text = "خروج";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grdProduction
            // 
            this.grdProduction.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProduction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grdProduction.DataSource = this.ProductionBS;
            this.grdProduction.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdProduction_DesignTimeLayout.LayoutString = resources.GetString("grdProduction_DesignTimeLayout.LayoutString");
            this.grdProduction.DesignTimeLayout = grdProduction_DesignTimeLayout;
            this.grdProduction.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdProduction.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdProduction.GroupByBoxVisible = false;
            this.grdProduction.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProduction.Location = new System.Drawing.Point(5, 120);
            this.grdProduction.Name = "grdProduction";
            this.grdProduction.RecordNavigator = true;
            this.grdProduction.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProduction.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProduction.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdProduction.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProduction.Size = new System.Drawing.Size(909, 174);
            this.grdProduction.TabIndex = 27;
            this.grdProduction.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProduction.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProduction.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProduction.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProduction.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.grdProduction.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.TopFixed;
            this.grdProduction.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProduction.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProduction.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // ProductionBS
            // 
            this.ProductionBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PreProductionModel);
            // 
            // grdProductionIngredients
            // 
            this.grdProductionIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProductionIngredients.DataSource = this.ProductionIngredientsBS;
            grdProductionIngredients_DesignTimeLayout.LayoutString = resources.GetString("grdProductionIngredients_DesignTimeLayout.LayoutString");
            this.grdProductionIngredients.DesignTimeLayout = grdProductionIngredients_DesignTimeLayout;
            this.grdProductionIngredients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProductionIngredients.GroupByBoxVisible = false;
            this.grdProductionIngredients.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProductionIngredients.Location = new System.Drawing.Point(3, 18);
            this.grdProductionIngredients.Name = "grdProductionIngredients";
            this.grdProductionIngredients.RecordNavigator = true;
            this.grdProductionIngredients.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProductionIngredients.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionIngredients.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdProductionIngredients.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionIngredients.Size = new System.Drawing.Size(454, 132);
            this.grdProductionIngredients.TabIndex = 28;
            this.grdProductionIngredients.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProductionIngredients.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionIngredients.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProductionIngredients.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionIngredients.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.grdProductionIngredients.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.TopFixed;
            this.grdProductionIngredients.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProductionIngredients.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProductionIngredients.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // ProductionIngredientsBS
            // 
            this.ProductionIngredientsBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PreProductionIngredientsModel);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.grdProductionIngredients);
            this.groupBox1.Location = new System.Drawing.Point(454, 300);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 153);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "اجزا و مواد تشکیل دهنده";
            // 
            // filterEditor1
            // 
            this.filterEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.filterEditor1.AutoApply = true;
            this.filterEditor1.BackColor = System.Drawing.Color.Transparent;
            this.filterEditor1.BuiltInTextsData = resources.GetString("filterEditor1.BuiltInTextsData");
            this.filterEditor1.DefaultConditionOperator = Janus.Data.ConditionOperator.Contains;
            this.filterEditor1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.filterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
            this.filterEditor1.Location = new System.Drawing.Point(5, 48);
            this.filterEditor1.MinSize = new System.Drawing.Size(16, 44);
            this.filterEditor1.Name = "filterEditor1";
            this.filterEditor1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Default;
            this.filterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Automatic;
            this.filterEditor1.ScrollStep = 15;
            this.filterEditor1.Size = new System.Drawing.Size(909, 66);
            this.filterEditor1.SourceControl = this.grdProduction;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.grdProductionLossProduct);
            this.groupBox2.Location = new System.Drawing.Point(5, 300);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(446, 153);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ضایعات";
            // 
            // grdProductionLossProduct
            // 
            this.grdProductionLossProduct.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProductionLossProduct.DataSource = this.ProductionLossProductBS;
            this.grdProductionLossProduct.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdProductionLossProduct_DesignTimeLayout.LayoutString = resources.GetString("grdProductionLossProduct_DesignTimeLayout.LayoutString");
            this.grdProductionLossProduct.DesignTimeLayout = grdProductionLossProduct_DesignTimeLayout;
            this.grdProductionLossProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProductionLossProduct.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.ControlEnter;
            this.grdProductionLossProduct.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.grdProductionLossProduct.GroupByBoxVisible = false;
            this.grdProductionLossProduct.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProductionLossProduct.Location = new System.Drawing.Point(3, 18);
            this.grdProductionLossProduct.Name = "grdProductionLossProduct";
            this.grdProductionLossProduct.RecordNavigator = true;
            this.grdProductionLossProduct.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProductionLossProduct.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionLossProduct.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdProductionLossProduct.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionLossProduct.Size = new System.Drawing.Size(440, 132);
            this.grdProductionLossProduct.TabIndex = 29;
            this.grdProductionLossProduct.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProductionLossProduct.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionLossProduct.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProductionLossProduct.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionLossProduct.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.grdProductionLossProduct.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.TopFixed;
            this.grdProductionLossProduct.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProductionLossProduct.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdProductionLossProduct.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // ProductionLossProductBS
            // 
            this.ProductionLossProductBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PreProductionLossModel);
            // 
            // FormPreProductionMain
            // 
            this.ClientSize = new System.Drawing.Size(919, 462);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.filterEditor1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdProduction);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormPreProductionMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0701";
            this.Text = "ثبت تولید روزانه تبلت";
            this.Load += new System.EventHandler(this.FormProductionMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProductionMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionIngredients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionIngredientsBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionLossProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionLossProductBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        #endregion
    }

}
