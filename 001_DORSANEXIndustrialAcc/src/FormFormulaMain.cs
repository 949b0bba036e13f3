/*
 * Shows formulas in the upper grid and, for the current formula, its ingredient rows in the lower
 * grid. Load fills FormulaBS through btnVakeshi_Click and hooks PositionChanged, so each move to
 * another formula reloads IngredientsBS from IngredientsDAL. Add, edit, copy, delete, view and
 * print open a FormFormula dialog in the matching FormMode; on OK, add, copy, edit and delete
 * patch the bound list in place instead of reloading it. In View mode the form also works as a
 * picker: btnSelect_Click stores the current formula in CurrentFormulaModel and the quantity in
 * Zarib, then sets DialogResult to OK. Several actions first check UserHasAccess, and those that
 * act on the current formula return early when the list is empty.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccDAL;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using Janus.Windows.GridEX;
using DORSANEX.FastReports;
using DORSANEX.IndustrialAcc.Properties;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormulaMain : frmBase
    {
        /// <summary>
        /// Chosen by the constructors and read by btnVakeshi_Click: View loads only formulas with
        /// the فعال status, any other mode loads all of them.
        /// </summary>
        FormMode fMode;

        /// <summary>
        /// With this constructor the form is in Insert mode, so every formula is loaded and the
        /// select button and quantity box stay hidden.
        /// </summary>
        public FormFormulaMain(SoftwareType softwareType)
        {
            InitializeComponent();

            m_SoftwareType = softwareType;
            fMode = FormMode.Insert;
        }

        public FormFormulaMain(FormMode formMode, SoftwareType softwareType, Boolean FromInv = false)
        {
            InitializeComponent();

            m_SoftwareType = softwareType;
            fMode = formMode;

            // View mode shows btnSelect. With FromInv the quantity box also appears, and the
            // ingredient grid shows TaminInvName in place of InvName.
            if (formMode == FormMode.View)
            {
                btnSelect.Visible = true;
                btnCancel.Visible = true;
                if (FromInv)
                {
                    groupBox1.Visible = true;
                    GrdIngredients.RootTable.Columns["TaminInvName"].Visible = true;
                    GrdIngredients.RootTable.Columns["InvName"].Visible = false;
                }
            }
        }

        /// <summary>
        /// CurrentFormulaModel is set only in btnSelect_Click. Zarib stays 0 until then and then
        /// takes txtQuantity.Value, which the designer limits to 1 through 10,000,000 with a
        /// default of 1.
        /// </summary>
        public FormulaModel CurrentFormulaModel { get; set; }
        public Decimal Zarib = 0;
        

        #region Events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add)) return;

            FormFormula frm = new FormFormula(FormMode.Insert, new FormulaModel(), m_SoftwareType);

            // A cancelled dialog adds nothing. On OK the returned model is appended to FormulaBS
            // and the grid refetched, so the new row appears without a reload from the database.
            if (frm.ShowDialog() != DialogResult.OK) return;

            FormulaBS.Add(frm.CurrentFormula);
            GrdFormula.Refetch();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            // Guards the cast of FormulaBS.Current, which has no item to return when the list is
            // empty.
            if (FormulaBS.Count == 0) return;

            FormulaModel model = (FormulaModel)FormulaBS.Current;
            FormFormula frm = new FormFormula(FormMode.Update, model, m_SoftwareType);

            // On OK the dialog's values are copied field by field into the bound object, so the
            // row keeps its place. A property not copied here, such as FormulaStatusCode, keeps
            // its old value in the grid until btnVakeshi_Click reloads the list.
            if (frm.ShowDialog() != DialogResult.OK) return;

            ((FormulaModel)FormulaBS.Current).Amount = frm.CurrentFormula.Amount;
            ((FormulaModel)FormulaBS.Current).FormulaCode = frm.CurrentFormula.FormulaCode;
            ((FormulaModel)FormulaBS.Current).GFormulaId = frm.CurrentFormula.GFormulaId;
            ((FormulaModel)FormulaBS.Current).FormulaName = frm.CurrentFormula.FormulaName;
            ((FormulaModel)FormulaBS.Current).FormulaDate = frm.CurrentFormula.FormulaDate;
            ((FormulaModel)FormulaBS.Current).GInvID = frm.CurrentFormula.GInvID;
            ((FormulaModel)FormulaBS.Current).InvCode = frm.CurrentFormula.InvCode;
            ((FormulaModel)FormulaBS.Current).InvName = frm.CurrentFormula.InvName;
            ((FormulaModel)FormulaBS.Current).ProductCode = frm.CurrentFormula.ProductCode;
            ((FormulaModel)FormulaBS.Current).GProductId = frm.CurrentFormula.GProductId;
            ((FormulaModel)FormulaBS.Current).ProductName = frm.CurrentFormula.ProductName;
            ((FormulaModel)FormulaBS.Current).ProductUnit = frm.CurrentFormula.ProductUnit;
            ((FormulaModel)FormulaBS.Current).barCode = frm.CurrentFormula.barCode;
            ((FormulaModel)FormulaBS.Current).CbCode = frm.CurrentFormula.CbCode;
            ((FormulaModel)FormulaBS.Current).CbName = frm.CurrentFormula.CbName;
            ((FormulaModel)FormulaBS.Current).CustName = frm.CurrentFormula.CustName;
            ((FormulaModel)FormulaBS.Current).CustNo = frm.CurrentFormula.CustNo;
            ((FormulaModel)FormulaBS.Current).OrderNo = frm.CurrentFormula.OrderNo;

            ((FormulaModel)FormulaBS.Current).LastProductCode = frm.CurrentFormula.LastProductCode;
            ((FormulaModel)FormulaBS.Current).LastProductFaniNo = frm.CurrentFormula.LastProductFaniNo;
            ((FormulaModel)FormulaBS.Current).LastProductName = frm.CurrentFormula.LastProductName;
            ((FormulaModel)FormulaBS.Current).LastProductVahed = frm.CurrentFormula.LastProductVahed;

            GrdFormula.Refetch();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete)) return;

            if (FormulaBS.Count == 0) return;

            FormulaModel model = (FormulaModel)FormulaBS.Current;
            FormFormula frm = new FormFormula(FormMode.Delete, model, m_SoftwareType);

            // The row leaves the bound list only when the dialog returns OK; the list is not
            // reloaded.
            if (frm.ShowDialog() != DialogResult.OK) return;

            FormulaBS.RemoveCurrent();
            GrdFormula.Refetch();
        }

        /// <summary>
        /// The F5 key calls this handler too, so it can run even while btnSelect is hidden.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (FormulaBS.Count == 0) return;
            CurrentFormulaModel = (FormulaModel)FormulaBS.Current;
            Zarib = txtQuantity.Value;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Escape cancels and F5 selects. F7 prints the formula table (btnPrintKoli), not a single
        /// formula. F9 is caught but does nothing.
        /// </summary>
        private void FormFormulaMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;

                case Keys.F5:
                    btnSelect_Click(null, null);
                    break;

                case Keys.F4: //Add
                    btnAdd_Click(null, null);
                    break;
                case Keys.F6: //Edit
                    btnEdit_Click(null, null);
                    break;
                case Keys.F8: //Delete
                    btnDelete_Click(null, null);
                    break;
                case Keys.F7: //Print
                    btnPrintKoli_Click(null, null);
                    break;
                case Keys.F10:  //View
                    btnShow_Click(null, null);
                    break;
                case Keys.F9:
                    break;
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// BtnAccess is set from the form's Tag before any handler runs. PositionChanged is hooked
        /// before the data is loaded, and it is then called once directly so the first formula's
        /// ingredients appear even if loading raised no position change. Decimal places come from
        /// the sale config: with Vahed1Decimal = 2 the format is "N2", so 1234.5 shows as 1,234.50.
        /// </summary>
        private void FormFormulaMain_Load(object sender, EventArgs e)
        {
            Location = new System.Drawing.Point(0, 0);
            Size = Screen.PrimaryScreen.WorkingArea.Size;

            BtnAccess = CGolobalValue.SetUserAccess(Tag.ToString());

            FormulaBS.PositionChanged += new EventHandler(FormulaBS_PositionChanged);
            btnVakeshi_Click(null, null);
            FormulaBS_PositionChanged(null, null);

            var SalaryConfig = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode);
            if (SalaryConfig != null)
            {
                GrdFormula.RootTable.Columns["Amount"].FormatString = "N" + SalaryConfig.Vahed1Decimal.ToString();
                GrdFormula.RootTable.Columns["Amount"].TotalFormatString = "N" + SalaryConfig.Vahed1Decimal.ToString();

                GrdIngredients.RootTable.Columns["Amount"].FormatString = "N" + SalaryConfig.Vahed1Decimal.ToString();
                GrdIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + SalaryConfig.Vahed1Decimal.ToString();

                GrdIngredients.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + SalaryConfig.Vahed2Decimal.ToString();
                GrdIngredients.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + SalaryConfig.Vahed2Decimal.ToString();
            }


            //-------------------------------------------------------- Build Farsi Grid
            AHelper.FarsiBuilt(GrdFormula);
            AHelper.FarsiBuilt(GrdIngredients);
        }

        /// <summary>
        /// The ingredient list is cleared first, so an empty or unpositioned formula list leaves
        /// the lower grid empty. Otherwise its source is replaced with the ingredients of the
        /// current formula's GFormulaId.
        /// </summary>
        private void FormulaBS_PositionChanged(object sender, EventArgs e)
        {
            IngredientsBS.Clear();
            // Mono's binding raises PositionChanged while the first list is bound, before it has a position.
            if (FormulaBS.Count == 0 || FormulaBS.Position < 0) return;
            FormulaModel frm=(FormulaModel)FormulaBS.Current;
            IngredientsBS.DataSource = IngredientsDAL.SelectAllByFormulaId(frm.GFormulaId);
            GrdIngredients.Refetch();
        }

        #endregion Methods

        /// <summary>
        /// Replaces the whole formula source from FormulaBLL. In View mode only formulas with the
        /// فعال status are fetched, so a selection can only return one of those.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            FormulaBLL FAP = new FormulaBLL();
            if (fMode == FormMode.View)
                FormulaBS.DataSource = FAP.SelectAllByStatus(CGolobalValue.GUCode, (byte)EnumFormulaStatus.فعال);
            else
                FormulaBS.DataSource = FAP.SelectAll(CGolobalValue.GUCode);
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            if (FormulaBS.Count == 0) return;

            FormulaModel model = (FormulaModel)FormulaBS.Current;
            FormFormula frm = new FormFormula(FormMode.View, model, m_SoftwareType);

            frm.ShowDialog();
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;
            CreateXLSFile("FormulaMain.Xls", GrdFormula,ExportMode.AllRows);
        }

        private void btnPrintKoli_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            // The report gets FormulaBS.DataSource, the whole loaded list, and ignores any filter
            // applied in the grid.
            FormFastReport frm = new FormFastReport(FormulaBS.DataSource, ReportPath + "FormulaMain.frx", SetReportParameters(), LogoPath, "");
            frm.ShowDialog();
        }

        private void btnPrintFormula_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;
            if (FormulaBS.Count == 0) return;
            FormulaModel model = (FormulaModel)FormulaBS.Current;
            FormFormula frm = new FormFormula(FormMode.Print, model, m_SoftwareType);
            frm.ShowDialog();
        }

        private void btnTreeBOM_Click(object sender, EventArgs e)
        {
            if (FormulaBS.Count == 0) return;
            FormulaModel model = (FormulaModel)FormulaBS.Current;
            // The tree is built from the current formula's product id and formula id.
            FormBOMTree frm = new FormBOMTree(model.GProductId, model.GFormulaId);
            frm.ShowDialog();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            if (FormulaBS.Count == 0) return;
            FormulaModel model = (FormulaModel)FormulaBS.Current;

            // Copy mode returns a new model on OK, and it is appended like a new formula.
            FormFormula frm = new FormFormula(FormMode.Copy, model, m_SoftwareType);
            if (frm.ShowDialog() != DialogResult.OK) return;
            FormulaBS.Add(frm.CurrentFormula);
            GrdFormula.Refetch();
        }

        /// <summary>
        /// فعال یا غیر فعال کردن
        /// </summary>

        private void btnStatusChange_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;
            if (FormulaBS.Count == 0) return;

            FormulaModel mdl = (FormulaModel)FormulaBS.Current;

            // Toggles the status: فعال becomes غیر_فعال, and any other code becomes فعال. The
            // bound model is changed first and then saved with FormulaDAL.UpdateStatus, so the
            // grid shows the new status after the refetch.
            if (mdl.FormulaStatusCode == (Byte)EnumFormulaStatus.فعال) {
                mdl.FormulaStatusCode = (Byte)EnumFormulaStatus.غیر_فعال;
                mdl.FormulaStatusName = "غیر فعال";
            } else {
                mdl.FormulaStatusCode = (Byte)EnumFormulaStatus.فعال;
                mdl.FormulaStatusName = "فعال";

            }

            FormulaDAL.UpdateStatus(mdl.GFormulaId, mdl.FormulaStatusCode);
            GrdFormula.Refetch();
        }

        private void btnCostEstimate_Click(object sender, EventArgs e)
        {
            if (FormulaBS.Count == 0) return;

            FormulaModel mdl = (FormulaModel)FormulaBS.Current;

            FormCostEstimate frm = new FormCostEstimate(mdl, SoftwareType.Namadpa);
            frm.ShowDialog();

        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(this.Tag);
        }

        /// <summary>
        /// Exports every row of the lower ingredient grid, that is, the ingredients of the current
        /// formula only.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;
            CreateXLSFile("FormulaIngredients.Xls", GrdIngredients, ExportMode.AllRows);
        }

        private void btnAdremIng_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;
            if (FormulaBS.Count == 0) return;
            // This action works on the checked rows of the formula grid, not the current row, and
            // warns when none are checked.
            if (GrdFormula.GetCheckedRows().Length==0) {
                FMessageBox.Show("فرمولی جهت حذف/اضافه کالا انتخاب نشده است.","اخطار",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }

            List<FormulaModel> frmlist = new List<FormulaModel>();
            // Each checked row's DataRow is the bound FormulaModel, so the dialog receives the
            // same objects the grid shows, and the grid is not refetched after it closes.
            foreach (var item in GrdFormula.GetCheckedRows())
                frmlist.Add((FormulaModel)item.DataRow);

            var frm = new FormFormulaAdRem(frmlist);
            frm.ShowDialog();
        }
    }
}
