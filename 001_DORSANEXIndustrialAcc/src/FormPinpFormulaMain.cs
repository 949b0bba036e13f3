/*
 * Shows production formulas in the top grid, bound to PinpFormulaBS, and the detail rows of the
 * selected formula in the bottom grid, bound to PinpFormulaDetailBS. Load fills the list through
 * btnVakeshi_Click and then hooks PositionChanged, so moving the current row reloads its details
 * from PinpFormulaDetailDAL. Add, edit, delete and copy open FormPinpFormula modally in the
 * matching FormMode, and only when it returns DialogResult.OK do they change the bound list in
 * memory; they do not re-query it. fMode, set by the constructor, picks which list SelectAll
 * returns, and in View mode the form acts as a picker that hands CurrentPinpFormula back to its
 * caller.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Janus.Windows.GridEX;
using DORSANEX.IndustrialAccDAL;
using System.Data.SqlClient;
using System.Data;
namespace DORSANEX.IndustrialAcc
{
    public partial class FormPinpFormulaMain : frmBase
    {
        /// <summary>
        /// Set only by btnSelect_Click, just before the dialog result becomes OK, so a caller
        /// should read it only after an OK result; until then it is null.
        /// </summary>
        public DORSANEX.IndustrialAccModel.PinpFormulaModel CurrentPinpFormula;
        /// <summary>
        /// Read by btnVakeshi_Click, where View passes 1 to SelectAll and every other mode passes
        /// 0.
        /// </summary>
        private FormMode fMode;

        #region Constructors
        /// <summary>
        /// Without a mode the form behaves as Insert: the list loads with filter 0 and the select
        /// button stays hidden.
        /// </summary>
        public FormPinpFormulaMain()
        {
            InitializeComponent();
            fMode = FormMode.Insert;
        }
        public FormPinpFormulaMain(FormMode formMode)
        {

            InitializeComponent();

            fMode = formMode;
            if (formMode == FormMode.View)
            {
                btnSelect.Visible = true;
                btnCancel.Visible = true;
            }
        }

        #endregion

        #region Event Handlers

        #region Main
        /// <summary>
        /// The dialog receives a fresh, empty model, and the model it returns is appended to the
        /// list. Refetch redraws the grid from the binding source.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;

            FormPinpFormula frm = new FormPinpFormula(FormMode.Insert, new IndustrialAccModel.PinpFormulaModel());
            if (frm.ShowDialog() == DialogResult.OK)//Done
            {
                PinpFormulaBS.Add(frm.CurrentPinpFormula);
                grdPinpFormula.Refetch();
            }
        }
        /// <summary>
        /// The current model itself goes to the dialog, but on OK ten fields are copied back from
        /// frm.CurrentPinpFormula, because the dialog may return a different instance. Fields not
        /// listed here, such as FormulaStatusCode, keep their old values. The position does not
        /// move, so PositionChanged is called directly to reload the details of the edited formula.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;

            if (PinpFormulaBS.Count == 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel accModel = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            FormPinpFormula frm = new FormPinpFormula(FormMode.Update, accModel);

            if (frm.ShowDialog() == DialogResult.OK)//Done
            {
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).Amount = frm.CurrentPinpFormula.Amount;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).FormulaCode = frm.CurrentPinpFormula.FormulaCode;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).GPinpFormulaID = frm.CurrentPinpFormula.GPinpFormulaID;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).FormulaName = frm.CurrentPinpFormula.FormulaName;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).GInvID = frm.CurrentPinpFormula.GInvID;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).InvName = frm.CurrentPinpFormula.InvName;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).KalaNo = frm.CurrentPinpFormula.KalaNo;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).GPinpKalaID = frm.CurrentPinpFormula.GPinpKalaID;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).KalaName = frm.CurrentPinpFormula.KalaName;
                ((IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current).Vahed1 = frm.CurrentPinpFormula.Vahed1;
                grdPinpFormula.Refetch();
                PinpFormulaBS_PositionChanged(null, null);
            }
        }
        /// <summary>
        /// The Delete-mode dialog is given the current row. On OK the row leaves only the in-memory
        /// list, and the explicit PositionChanged call reloads the details for the new current row,
        /// or clears them once the list is empty.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;

            if (PinpFormulaBS.Count == 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel pinpformulaModel = (DORSANEX.IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            FormPinpFormula frm = new FormPinpFormula(FormMode.Delete, pinpformulaModel);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                PinpFormulaBS.RemoveCurrent();
                grdPinpFormula.Refetch();
                PinpFormulaBS_PositionChanged(null, null);
            }

        }
        /// <summary>
        /// On an empty list this does nothing and the form stays open. Setting DialogResult on a
        /// modal form closes it.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if( PinpFormulaBS.Count==0)
            return ;

            this.CurrentPinpFormula = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            this.DialogResult = DialogResult.OK;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shortcut keys call the toolbar handlers directly, so each access check inside those
        /// handlers still applies. F9 is caught but does nothing.
        /// </summary>
        private void FormPinpFormulaMain_KeyDown(object sender, KeyEventArgs e)
        {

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
                    btnPrintKoli_Click(null, null);
                    break;
                case Keys.F10:
                    btnShow_Click(null, null);
                    break;
                case Keys.F9:
                    break;
            }
        }
        /// <summary>
        /// Order matters here. BtnAccess is filled from the form Tag before any handler calls
        /// UserHasAccess. The list is bound before PositionChanged is hooked, and one direct call
        /// then loads the details of the first row.
        /// </summary>
        private void FormPinpFormulaMain_Load(object sender, EventArgs e)
        {
            AHelper.FarsiBuilt(grdPinpFormula);
            AHelper.FarsiBuilt(GrdPinpFormulaDetail);

            BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());
            btnVakeshi_Click(null, null);
            PinpFormulaBS.PositionChanged += new EventHandler(PinpFormulaBS_PositionChanged);
            PinpFormulaBS_PositionChanged(null, null);
        }
        private void PinpFormulaBS_PositionChanged(object sender, EventArgs e)
        {
            // The detail grid is cleared before the empty-list check, so an empty formula list
            // also leaves the detail grid empty (nor is Current read while Mono binds a new list,
            // at position -1).
            PinpFormulaDetailBS.Clear();
            if (PinpFormulaBS.Count == 0 || PinpFormulaBS.Position < 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel PinpFormula = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            // Details are fetched by the current formula's GPinpFormulaID. Each call replaces the
            // detail DataSource rather than appending to it.
            PinpFormulaDetailBS.DataSource = PinpFormulaDetailDAL.SelectAll(PinpFormula.GPinpFormulaID);
            GrdPinpFormulaDetail.Refetch();

        }
     
        #endregion
        #region ToolStrip
        /// <summary>
        /// Reloads the whole list for CGolobalValue.GUCode with an empty third argument. The middle
        /// argument is 1 in View mode and 0 otherwise.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            DORSANEX.IndustrialAccBLL.PinpFormulaBLL PinpFormulaBLL = new IndustrialAccBLL.PinpFormulaBLL();
            if (fMode == FormMode.View)
                PinpFormulaBS.DataSource = PinpFormulaBLL.SelectAll(CGolobalValue.GUCode,1,"");
            else
                PinpFormulaBS.DataSource = PinpFormulaBLL.SelectAll(CGolobalValue.GUCode, 0, "");


        }
        /// <summary>
        /// No access check and no result handling: the dialog only displays the current formula,
        /// and the list is left unchanged.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {

            if (PinpFormulaBS.Count == 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel PinpFormula = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            FormPinpFormula frm = new FormPinpFormula(FormMode.View, PinpFormula);

            frm.ShowDialog();
        }
        #endregion    

        #endregion
        /// <summary>
        /// Export is gated by Print access and writes every row of the top grid only, not the
        /// details.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            CreateXLSFile("PinpFormulaMain.Xls", grdPinpFormula, ExportMode.AllRows);
        }
        /// <summary>
        /// The whole bound list, not only the current row, feeds the PinpFormulaMain.frx report.
        /// </summary>
        private void btnPrintKoli_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            FastReports.FormFastReport frm = new FastReports.FormFastReport(PinpFormulaBS.DataSource, ReportPath + "PinpFormulaMain.frx", SetReportParameters(), LogoPath, "");
            frm.ShowDialog();
        }
        /// <summary>
        /// Three queries share the current GPinpFormulaID, and the first table of each is renamed.
        /// Without distinct names, DataSet.Merge would fold tables with the same name into one.
        /// Only Tables[0] is read, so each query must return at least one table.
        /// </summary>
        private void btnPrintPinpFormula_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;

            if (PinpFormulaBS.Count == 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel accModel = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            DataSet ds = PinpFormulaDAL.SelectAllByDataSet(accModel.GPinpFormulaID);
            ds.Tables[0].TableName = "PinpFormula";

            DataSet ds1 = PinpFormulaDetailDAL.SelectAllByDataSet(accModel.GPinpFormulaID);
            ds1.Tables[0].TableName = "PinpFormulaDetail";

            DataSet ds2 = PinpFormulaIngDAL.SelectAllByDataSet(accModel.GPinpFormulaID);
            ds2.Tables[0].TableName = "PinpFormulaIng";


            DataSet ds3 = new DataSet();
            ds3.Merge(ds);
            ds3.Merge(ds1);
            ds3.Merge(ds2);
            FastReports.FormFastReport frm = new FastReports.FormFastReport(ds3, ReportPath + "PinpFormula.frx", SetReportParameters(), LogoPath, "");
            frm.ShowDialog();
        }

        /// <summary>
        /// No access check. The BOM tree opens for the current formula's GPinpKalaID, with
        /// Guid.Empty as the second argument.
        /// </summary>
        private void btnTreeBOM_Click(object sender, EventArgs e)
        {
            if (PinpFormulaBS.Count == 0)
                return;

            DORSANEX.IndustrialAccModel.PinpFormulaModel accModel = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            FormBOMTree frm = new FormBOMTree(accModel.GPinpKalaID,Guid.Empty);
            frm.ShowDialog();
        }

        /// <summary>
        /// Requires Edit access. The dialog opens in Copy mode from the current formula, and on OK
        /// the returned model is appended as a new row, leaving the source row as it was.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;

            if (PinpFormulaBS.Count == 0)
                return;
            DORSANEX.IndustrialAccModel.PinpFormulaModel accModel = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            FormPinpFormula frm = new FormPinpFormula(FormMode.Copy, accModel);

            if (frm.ShowDialog() == DialogResult.OK)//Done
            {
                PinpFormulaBS.Add(frm.CurrentPinpFormula);
                grdPinpFormula.Refetch();
            }
        }

        /// <summary>
        /// Toggles status with no prompt: code 1 becomes 2, and any other code, such as 0 or 2,
        /// becomes 1. The bound model changes first, so the grid shows the new status after
        /// Refetch.
        /// </summary>
        private void btnStatusChange_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;

            if (PinpFormulaBS.Count == 0)
                return;
            IndustrialAccModel.PinpFormulaModel accModel = (IndustrialAccModel.PinpFormulaModel)PinpFormulaBS.Current;
            if (accModel.FormulaStatusCode == 1)
            {
                accModel.FormulaStatusCode = 2;
                accModel.FormulaStatusName = "غیر فعال";
            }
            else
            {
                accModel.FormulaStatusCode = 1;
                accModel.FormulaStatusName = "فعال";
            }
            PinpFormulaDAL.UpdateStatus(accModel.GPinpFormulaID,accModel.FormulaStatusCode);
            grdPinpFormula.Refetch();
        }

        /// <summary>
        /// Help is looked up by the same Tag value that Load uses to set button access.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(Tag);
        }

 

    }
}
