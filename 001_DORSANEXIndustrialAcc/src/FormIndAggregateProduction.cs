/*
 * Records an aggregate production: a master number and date, plus grid lines that each name a
 * formula, work shift, times and amount. Each line's formula ingredients and waste are scaled by
 * the line amount over the formula amount, previewed per line, and summed across lines by
 * CalcAgain. On OK the form recomputes the totals, runs CanSave, and saves the master and detail
 * rows. It then deletes the productions earlier created for this master and creates one new
 * production per line. The FormMode given to the constructor decides which steps act, and the
 * master passed in must not be null, since handlers read its id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Inventory.Entity;
using Inventory.Business;
using Janus.Windows.GridEX;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;
using Inventory.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>
    /// Derives from frmBase and keeps its working state in the fields below and in the binding
    /// sources. This form's own code writes to the database only from btnOk_Click; every other
    /// handler only reads.
    /// </summary>
    public class FormIndAggregateProduction : frmBase
    {
        /// <summary>
        /// The master being edited. It is public and is the same object Save receives, so in Insert
        /// mode the id assigned by InsertMaster is written back here. InsertNewProductions then
        /// uses that id for the link rows.
        /// </summary>
        public IndAggregateProductionMasterModel CurrentIndAggregateProductionMaster = null;
        /// <summary>
        /// Lines, summed ingredients and summed waste as loaded by UpdateInitForm and bound to
        /// their binding sources. In Insert mode they are set to new empty lists. The save code
        /// reads the binding sources, not these lists.
        /// </summary>
        public List<IndAggregateProductionModel> LstIndAggregateProduction = null;
        public List<IndAggregateProductionIngredientsModel> LstIndAggregateProductionIngredients = null;
        public List<IndAggregateProductionLossProductModel> LstIndAggregateProductionLossProduct = null;
        /// <summary>
        /// Chosen once in the constructor; InitForm, CanSave, Save and InsertNewProductions all
        /// branch on it.
        /// </summary>
        FormMode FMode;
        /// <summary>
        /// Stock movements of the productions already linked to this master, rebuilt on Load by
        /// FillSanadKala_Old. CheckMojodiKala hands them to the stock checker as the movements the
        /// save will remove.
        /// </summary>
        private List<SanadKalaEntity> LstDeleteSanadKala = new List<SanadKalaEntity>();

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource InvBS;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Summed ingredients of all lines, bound to IndAggregateProductionIngredientsBS; CalcAgain
        /// rebuilds them and SaveDetail stores them row by row.
        /// </summary>
        private Janus.Windows.GridEX.GridEX grdIndAggregateProductionIngredients;
        private System.Windows.Forms.BindingSource IndAggregateProductionIngredientsBS;
        private System.Windows.Forms.BindingSource IndAggregateProductionLossProductBS;
        /// <summary>
        /// Custom editor for the FormulaCode column of grdIndAggPro. InitCustomEdit hands it to the
        /// grid and EndCustomEdit reads the typed code back from it.
        /// </summary>
        private System.Windows.Forms.TextBox txtFormulaCode;
        /// <summary>
        /// Summed waste of all lines, bound to IndAggregateProductionLossProductBS; it is rebuilt
        /// and saved the same way as the ingredients.
        /// </summary>
        private Janus.Windows.GridEX.GridEX grdIndAggregateProductionLossProduct;
        private System.Windows.Forms.BindingSource WorkShiftBS;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Editable grid of production lines bound to IndAggregateProductionBS. Its add, update and
        /// delete events keep the total grids in step through CalcAgain.
        /// </summary>
        private Janus.Windows.GridEX.GridEX grdIndAggPro;
        private System.Windows.Forms.BindingSource IndAggregateProductionBS;
        private System.Windows.Forms.GroupBox groupBox5;
        /// <summary>
        /// A plain TextBox that holds the date as Shamsi text. It is converted with
        /// AHelper.ToMiladi when saving and is used directly as OperDate text in the stock check.
        /// </summary>
        private System.Windows.Forms.TextBox CmbProductionDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtProductionNo;
        private System.Windows.Forms.Label lblCode;
        /// <summary>
        /// Preview of the ingredients of the selected line only, filled by
        /// IndAggregateProductionBS_PositionChanged; its binding source is never saved.
        /// </summary>
        private Janus.Windows.GridEX.GridEX GrdTmpIng;
        private System.Windows.Forms.BindingSource TmpIngBS;
        /// <summary>
        /// Waste preview for the selected line, filled the same way and likewise never saved.
        /// </summary>
        private Janus.Windows.GridEX.GridEX GrdTmpLoss;
        private System.Windows.Forms.BindingSource TmpLossBS;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The mode and master are stored, and the PositionChanged handler is attached, before
        /// InitForm runs. InitForm binds the stored lines, and the handler reads the master's id.
        /// </summary>
        public FormIndAggregateProduction(FormMode formMode, IndAggregateProductionMasterModel IndAggregateProductionMaster)
        {
            InitializeComponent();
            FMode = formMode;
            CurrentIndAggregateProductionMaster = IndAggregateProductionMaster;
            IndAggregateProductionBS.PositionChanged += new EventHandler(IndAggregateProductionBS_PositionChanged);
            InitForm();
        }

        /// <summary>
        /// Rebuilds the two preview grids for the selected line only. Both previews are cleared
        /// first, so an empty line list or a formula that is not found leaves them empty. The
        /// handler ignores sender and e, which lets CalcAgain call it directly with nulls.
        /// </summary>
        private void IndAggregateProductionBS_PositionChanged(object sender, EventArgs e)
        {
            TmpIngBS.Clear();
            TmpLossBS.Clear();
            if (IndAggregateProductionBS.Count == 0) return;
            IndAggregateProductionModel Current = (IndAggregateProductionModel)IndAggregateProductionBS.Current;
            FormulaModel FormulaRes = FormulaDAL.Select(Current.GFormulaId , null, null, "");
            if (FormulaRes == null) return;
            List<IngredientsModel> LstIngredients = IngredientsDAL.SelectAllByFormulaId(Current.GFormulaId, null, null, "");
            List<LossProductModel> LstLossProduct = LossProductDAL.SelectAllByFormulaId(Current.GFormulaId, null, null, "");
            // Scale factor from the formula's base amount to the line amount. Formula Amount 100
            // with line Amount 250 gives Rate 2.5, so an ingredient of 40 shows as 100. A formula
            // Amount of zero makes this decimal division throw DivideByZeroException.
            decimal Rate = Current.Amount / FormulaRes.Amount;
            foreach (IngredientsModel Ingredients in LstIngredients)
            {
                IndAggregateProductionIngredientsModel ModelIng = new IndAggregateProductionIngredientsModel();
                // Primary and secondary quantities are both scaled; names and ids are copied
                // unchanged from the formula's ingredient row.
                ModelIng.Amount = Ingredients.Amount * Rate;
                ModelIng.GInvID = Ingredients.GInvID;
                ModelIng.InvName = Ingredients.InvName;
                ModelIng.GKalaId = Ingredients.GKalaId;
                ModelIng.KalaName = Ingredients.KalaName;
                ModelIng.KalaNo = Ingredients.KalaNo;
                ModelIng.KalaUnitName = Ingredients.KalaUnitName;
                ModelIng.GKalaSecUnitID = Ingredients.GKalaSecUnitID;
                ModelIng.SecUnitName = Ingredients.SecUnitName;
                ModelIng.SecUnitQuantity = Ingredients.SecUnitQuantity * Rate;
                ModelIng.GIndAggregateProductionMasterId = CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId;
                TmpIngBS.Add(ModelIng);
            }
            GrdTmpIng.Refetch();
            foreach (LossProductModel LossProduct in LstLossProduct)
            {
                IndAggregateProductionLossProductModel ModelLoss = new IndAggregateProductionLossProductModel();
                ModelLoss.Amount = LossProduct.Amount * Rate ;
                // Waste cost is scaled by the same Rate as the quantities.
                ModelLoss.Cost = LossProduct.Cost * Rate;
                ModelLoss.GInvID = LossProduct.GInvID;
                ModelLoss.InvName = LossProduct.InvName;
                ModelLoss.GKalaId = LossProduct.GKalaId;
                ModelLoss.KalaName = LossProduct.KalaName;
                ModelLoss.KalaNo = LossProduct.KalaNo;
                ModelLoss.KalaUnitName = LossProduct.KalaUnitName;
                ModelLoss.GKalaSecUnitID = LossProduct.GKalaSecUnitID;
                ModelLoss.SecUnitName = LossProduct.SecUnitName;
                ModelLoss.SecUnitQuantity = LossProduct.SecUnitQuantity * Rate;
                ModelLoss.GIndAggregateProductionMasterId = CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId;
                TmpLossBS.Add(ModelLoss);
            }
            GrdTmpLoss.Refetch();
        }

        /// <summary>
        /// Fills the work-shift column's value list once, so the grid shows shift titles for stored
        /// GWorkShiftId values, and then prepares the controls for the mode.
        /// </summary>
        private void InitForm()
        {
            GridEXColumn clmWorkShift = grdIndAggPro.RootTable.Columns["GWorkShiftId"];
            GridEXValueListItemCollection itmWorkShift = clmWorkShift.ValueList;
            clmWorkShift.HasValueList = true;

            WorkShiftBLL WorkShiftBLL = new WorkShiftBLL();
            List<WorkShiftModel> WorkShiftLst = WorkShiftBLL.SelectAll();
            itmWorkShift.PopulateValueList(WorkShiftLst, "GWorkShiftId", "WorkShiftTitle");

            // Delete and View first load the stored master as Update does and then lock the
            // editing area; an unknown mode is handled as Insert.
            switch (FMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;
                case FormMode.Update:
                    UpdateInitForm();
                    break;
                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                case FormMode.View:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
                default:
                    InsertInitForm();
                    break;
            }
        }

        /// <summary>
        /// Read-only mode. The line grid's group box is disabled, and the Cancel button takes an
        /// exit caption and OK's position. OK is hidden.
        /// </summary>
        private void ViewInitForm()
        {
            groupBox1.Enabled = false;
            btnCancel.Text = "خروج";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
        }

        /// <summary>
        /// Delete mode keeps the loaded data visible but not editable. OK is relabelled as a delete
        /// button and still runs btnOk_Click.
        /// </summary>
        private void DeleteInitForm()
        {
            groupBox1.Enabled = false;
            btnOk.Text = "حذف";
        }

        /// <summary>
        /// Loads the stored master for Update, Delete and View. The number and date go to the
        /// header boxes, and the lines, waste and ingredient rows are fetched by master id and
        /// bound to their binding sources.
        /// </summary>
        private void UpdateInitForm()
        {
            txtProductionNo.Text = CurrentIndAggregateProductionMaster.IndAggregateProductionNo;
            // The stored Gregorian date is shown as Shamsi text; btnOk_Click converts it back with
            // ToMiladi.
            CmbProductionDate.Text = AHelper.ToShamsi(CurrentIndAggregateProductionMaster.IndAggregateProductionDate);

            IndAggregateProductionBLL IndAggregateProductionBLL = new IndAggregateProductionBLL();
            LstIndAggregateProduction = IndAggregateProductionBLL.SelectAll(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
            // The line grid and the PositionChanged preview work from this binding.
            IndAggregateProductionBS.DataSource = LstIndAggregateProduction;

            IndAggregateProductionLossProductBLL IndAggregateProductionLossProductBLL = new IndAggregateProductionLossProductBLL();
            LstIndAggregateProductionLossProduct = IndAggregateProductionLossProductBLL.SelectAllByIndAggregateProductionMasterId(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
            IndAggregateProductionLossProductBS.DataSource = LstIndAggregateProductionLossProduct;

            IndAggregateProductionIngredientsBLL IndAggregateProductionIngredientsBLL = new IndAggregateProductionIngredientsBLL();
            LstIndAggregateProductionIngredients = IndAggregateProductionIngredientsBLL.SelectAllByIndAggregateProductionMasterId(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
            IndAggregateProductionIngredientsBS.DataSource = LstIndAggregateProductionIngredients;

        }

        /// <summary>
        /// Prepares a new master: the next production number for the current financial year,
        /// today's date as Shamsi text, and empty lists.
        /// </summary>
        private void InsertInitForm()
        {
            // The number stays editable, up to 10 characters. CanSave rejects a number that
            // HaveDuplicateCode reports as taken.
            txtProductionNo.Text = IndAggregateProductionDAL.SelectNewCode(CGolobalValue.year);
            CmbProductionDate.Text = AHelper.ToShamsi(DateTime.Now);


            LstIndAggregateProductionIngredients = new List<IndAggregateProductionIngredientsModel>();
            LstIndAggregateProductionLossProduct = new List<IndAggregateProductionLossProductModel>();
            LstIndAggregateProduction = new List<IndAggregateProductionModel>();
        }



        /// <summary>
        /// Builds LstDeleteSanadKala from the productions already linked to this master, all with
        /// kind Tolid. Each production adds a product row, one row per stored ingredient and one
        /// per stored waste item. The list mirrors the movements DeleteProductions will remove, so
        /// the stock check can count them as undone.
        /// </summary>
        private void FillSanadKala_Old()
        {
            // A fresh list on each call, so earlier contents are discarded.
            LstDeleteSanadKala = new List<SanadKalaEntity>();

            SanadKalaEntity Itm = new SanadKalaEntity();
            List<IndAggregareToProductionModel> lstAggregareToProduction = IndAggregateProductionDAL.SelectAggregareToProduction(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
            foreach (IndAggregareToProductionModel AggregareToProduction in lstAggregareToProduction)
            {
                Itm = new SanadKalaEntity();
                // The product's quantity, inventory, year and date come from the stored production
                // record itself.
                ProductionModel RecProduction = ProductionDAL.Select(AggregareToProduction.GProductionId);
                Itm.FinancialYear = RecProduction.FinancialYear;
                Itm.GKalaID = RecProduction.GProductId;
                Itm.GInvID = RecProduction.GInvID;
                // The production id is the GOperID under which DeleteProductions later deletes
                // these movements with kind Tolid.
                Itm.GOperID =  AggregareToProduction.GProductionId;
                Itm.OperKind = (byte)enumOperKind.Tolid;
                Itm.OperDate = RecProduction.ShamsiProductionDate;
                Itm.RadyabiNo = "";
                Itm.SefareshNo = "";
                Itm.Varede =  RecProduction.Amount;
                Itm.Sadere = 0;
                LstDeleteSanadKala.Add(Itm);

                // Stored ingredient and waste amounts are taken as they are, with no Rate applied.
                List<ProductionIngredientsModel> LstProdIngredients = ProductionIngredientsDAL.SelectAllByProductionId(AggregareToProduction.GProductionId);
                foreach (ProductionIngredientsModel Ingredients in LstProdIngredients)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = CGolobalValue.year;
                    Itm.GKalaID = Ingredients.GKalaId;
                    Itm.GInvID = Ingredients.GInvID;
                    Itm.GOperID = AggregareToProduction.GProductionId;
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperDate = CmbProductionDate.Text;
                    Itm.RadyabiNo = "";
                    Itm.SefareshNo = "";
                    // Ingredient quantities go into Sadere with Varede zero, the opposite side
                    // from the product row above; waste rows below use Varede again.
                    Itm.Sadere = Ingredients.Amount;
                    Itm.Varede = 0;
                    LstDeleteSanadKala.Add(Itm);
                }

                List<ProductionLossProductModel> lstLossProduc = ProductionLossProductDAL.SelectAllByProductionId(AggregareToProduction.GProductionId);
                foreach (ProductionLossProductModel LossProduce in lstLossProduc)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = CGolobalValue.year;
                    Itm.GKalaID = LossProduce.GKalaId;
                    Itm.GInvID = LossProduce.GInvID;
                    Itm.GOperID = AggregareToProduction.GProductionId;
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperDate = CmbProductionDate.Text;
                    Itm.RadyabiNo = "";
                    Itm.SefareshNo = "";
                    Itm.Sadere = 0;
                    Itm.Varede = LossProduce.Amount;
                    LstDeleteSanadKala.Add(Itm);
                }
            }
        }

        /// <summary>
        /// Nothing is written. Setting DialogResult closes a form shown with ShowDialog and reports
        /// Cancel to the caller.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

        }

        /// <summary>
        /// CalcAgain runs first so the total grids reflect the current lines before they are
        /// validated and stored. A failed check in CanSave returns before the database is touched.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            CalcAgain();
            if (!CanSave()) return;
            // Header values are copied into the master only after validation; the date text is
            // turned back into a Gregorian date without its time part.
            CurrentIndAggregateProductionMaster.FinancialYear = CGolobalValue.year;
            CurrentIndAggregateProductionMaster.IndAggregateProductionDate = AHelper.ToMiladi(CmbProductionDate.Text).Date;
            CurrentIndAggregateProductionMaster.IndAggregateProductionNo = txtProductionNo.Text;
            // Save runs first, so in Insert mode the master has its id before new productions are
            // linked to it. DeleteProductions runs before InsertNewProductions because it deletes
            // all link rows for this master and would otherwise remove the new ones too.
            Save(CurrentIndAggregateProductionMaster);
            DeleteProductions();
            InsertNewProductions();
            // Reports OK to the caller and closes the dialog.
            DialogResult = DialogResult.OK;
           
        }

        /// <summary>
        /// Virtual stock check for the planned save. It builds the movements the new lines would
        /// produce: product in, each scaled ingredient out, each scaled waste item in. These go
        /// with LstDeleteSanadKala to Kala.CheckVirtualMojoodi_ForTajmi. A non-empty returned list
        /// blocks the save with an error listing the items; otherwise entries in LstErrMsg only
        /// raise a warning. CanSave passes kind 0 in Delete mode and 1 otherwise.
        /// </summary>
        private bool CheckMojodiKala(int kind)
        {
            List<SanadKalaEntity> LstInsertSanadKala = new List<SanadKalaEntity>();
            foreach (IndAggregateProductionModel AggregateProduction in IndAggregateProductionBS)
            {
                FormulaModel FormulaRes = FormulaDAL.Select(AggregateProduction.GFormulaId);
                List<IngredientsModel> LstIngredients = IngredientsDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                List<LossProductModel> LstLossProduct = LossProductDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                // Same Rate as the preview. Line Amount 30 over formula Amount 10 gives 3, so an
                // ingredient of 2 is checked as 6 out.
                decimal Rate = AggregateProduction.Amount / FormulaRes.Amount;

                // These rows carry no operation number and no secondary-unit quantities, unlike
                // the ones InsertNewProductions writes.
                SanadKalaEntity Itm = new SanadKalaEntity();
                Itm.FinancialYear = CGolobalValue.year;
                Itm.GKalaID = FormulaRes.GProductId;
                Itm.GInvID = FormulaRes.GInvID;
                Itm.GOperID = new Guid();
                Itm.OperKind = (byte)enumOperKind.Tolid;
                Itm.OperNo = "";
                Itm.OperDate = CmbProductionDate.Text;
                Itm.RadyabiNo = "";
                Itm.SefareshNo = "";
                Itm.Varede = AggregateProduction.Amount;
                LstInsertSanadKala.Add(Itm);
                foreach (IngredientsModel Ingredients in LstIngredients)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = CGolobalValue.year;
                    Itm.GKalaID = Ingredients.GKalaId;
                    Itm.GInvID = Ingredients.GInvID;
                    Itm.GOperID = new Guid();
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperNo = "";
                    Itm.OperDate = CmbProductionDate.Text;
                    Itm.RadyabiNo = "";
                    Itm.SefareshNo = "";
                    // Ingredients are checked on the Sadere side and waste below on the Varede
                    // side; the product row's Varede is the unscaled line amount.
                    Itm.Sadere = Rate * Ingredients.Amount;
                    Itm.Varede = 0;
                    LstInsertSanadKala.Add(Itm);
                }
                foreach (LossProductModel LossProduct in LstLossProduct)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = CGolobalValue.year;
                    Itm.GKalaID = LossProduct.GKalaId;
                    Itm.GInvID = LossProduct.GInvID;
                    Itm.GOperID = new Guid();
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperNo = "";
                    Itm.OperDate = CmbProductionDate.Text;
                    Itm.RadyabiNo = "";
                    Itm.SefareshNo = "";
                    Itm.Sadere = 0;
                    Itm.Varede = Rate * LossProduct.Amount;
                    LstInsertSanadKala.Add(Itm);
                }
            }
                        
            Kala BLL = new Kala();
            List<DORSANEX.CommonLibrary.ErrorEntity> LstErrMsg = new List<DORSANEX.CommonLibrary.ErrorEntity>();
            // The returned list holds the blocking shortages; LstErrMsg is filled by reference
            // with items that would only go negative.
            List<DORSANEX.CommonLibrary.ErrorEntity> LstErrMsgVirtual = BLL.CheckVirtualMojoodi_ForTajmi(LstDeleteSanadKala, LstInsertSanadKala, CGolobalValue.year, (int)enumOperKind.Tolid, kind, ref LstErrMsg);
            if (LstErrMsgVirtual.Count > 0)
            {
                // The error text says the stock of the listed items is not enough for this
                // operation.
                FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد",
                    "کمبود موجودی کالا", MessageBoxIcon.Error, LstErrMsgVirtual);
                return false;
            }
            else
            {
                // The warning text says the stock of the listed items will become negative after
                // this operation; the user is told, but true is still returned.
                if (LstErrMsg.Count > 0)
                    FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود",
                        "کمبود موجودی کالا", MessageBoxIcon.Warning, LstErrMsg);
                return true;
            }
        }

        /// <summary>
        /// Removes every production previously created for this master, together with its
        /// centre-base links, waste rows, ingredient rows and kind Tolid stock movements, and then
        /// the master-to-production link rows. This runs in every mode, including Delete.
        /// </summary>
        private void DeleteProductions()
        {
            // The link rows are read before the loop and deleted only after it, since the loop
            // needs the production ids they hold.
            List<IndAggregareToProductionModel> lstAggregareToProduction ;
            lstAggregareToProduction = IndAggregateProductionDAL.SelectAggregareToProduction(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
            foreach (IndAggregareToProductionModel AggregareToProduction in lstAggregareToProduction)
            {
                // Workstation rows are removed here as well. Every child of the production is
                // deleted before the production row itself.
                ProductionToWorkStationDAL.DeleteByGProductionId(AggregareToProduction.GProductionId);
                ProductionToCenterBaseDAL.DeleteByGProductionId(AggregareToProduction.GProductionId);
                ProductionLossProductDAL.DeleteByProductionId(AggregareToProduction.GProductionId);
                ProductionIngredientsDAL.DeleteByProductionId(AggregareToProduction.GProductionId);
                // Only movements with this production id as GOperID and kind Tolid are removed.
                SanadKalaData.DeleteSanadKalaByGOperID(AggregareToProduction.GProductionId, (byte)enumOperKind.Tolid );
                ProductionDAL.Delete(AggregareToProduction.GProductionId);
            }
            // Removes the links from this master to the productions just deleted.
            IndAggregateProductionDAL.DeleteAggregareToProduction(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
        }

        /// <summary>
        /// Creates one production per grid line. For each line it loads the formula and inserts the
        /// production with its scaled ingredient and waste rows and the matching stock movements.
        /// It then adds one workstation row per formula workstation, at most one centre-base row,
        /// and finally the link row to this master.
        /// </summary>
        private void InsertNewProductions()
        {
            // In Delete mode DeleteProductions has already removed everything, and nothing is
            // recreated.
            if (FMode == FormMode.Delete) return;
            foreach (IndAggregateProductionModel AggregateProduction in IndAggregateProductionBS)
            {
                FormulaModel FormulaRes = FormulaDAL.Select(AggregateProduction.GFormulaId);
                List<IngredientsModel> LstIngredients = IngredientsDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                List<LossProductModel> LstLossProduct = LossProductDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);

                ProductionModel RecProduction = new ProductionModel();
                RecProduction.GProductId = FormulaRes.GProductId;
                // Each production gets its own new number for the current financial year, fetched
                // just before its insert.
                RecProduction.ProductionNo = ProductionDAL.SelectNewCode(CGolobalValue.year);
                RecProduction.GProductionId = new Guid();
                // Shift, times, order numbers and amount come from the line, while product and
                // inventory come from the formula; every line uses the form's single date.
                RecProduction.Atf = AggregateProduction.AtfNo;
                RecProduction.Amount = AggregateProduction.Amount;
                RecProduction.GInvID = FormulaRes.GInvID;
                RecProduction.StartTime = AggregateProduction.StartTime;
                RecProduction.EndTime = AggregateProduction.EndTime;
                RecProduction.GFormulaId = AggregateProduction.GFormulaId;
                RecProduction.ProductionDate = AHelper.ToMiladi(CmbProductionDate.Text).Date;
                RecProduction.FinancialYear = CGolobalValue.year;
                RecProduction.GWorkShiftId = AggregateProduction.GWorkShiftId;
                RecProduction.SefareshNo = AggregateProduction.SefareshNo;
                RecProduction.RadyabiNo = AggregateProduction.RadyabiNo;
                RecProduction.GKalaSecUnitID = AggregateProduction.GKalaSecUnitID;
                RecProduction.SecUnitName = AggregateProduction.SecUnitName;
                RecProduction.SecUnitQuantity = AggregateProduction.SecUnitQuantity;
                RecProduction.pDesc = "";
                ProductionBLL ProductionBLL = new ProductionBLL();
                // The id returned by Insert replaces the one set above, and every child row and
                // movement below refers to it.
                RecProduction.GProductionId = ProductionBLL.Insert(RecProduction, BuyAndSale.CGolobalValue.globalValue);

                // Same scale factor as elsewhere: line Amount 500 over formula Amount 200 gives
                // 2.5.
                decimal Rate = AggregateProduction.Amount / FormulaRes.Amount;

                ProductionIngredientsBLL ProductionIngredients = new ProductionIngredientsBLL();
                List<ProductionIngredientsModel> LstProductionIng = new List<ProductionIngredientsModel>();
                foreach (IngredientsModel Ingredients in LstIngredients)
                {
                    ProductionIngredientsModel ProductionIngredientsModel = new ProductionIngredientsModel();
                    ProductionIngredientsModel.Amount = Rate * Ingredients.Amount;
                    ProductionIngredientsModel.GProductionId = RecProduction.GProductionId;
                    ProductionIngredientsModel.GInvID = Ingredients.GInvID;
                    ProductionIngredientsModel.GKalaId = Ingredients.GKalaId;
                    ProductionIngredientsModel.GKalaSecUnitID = Ingredients.GKalaSecUnitID;
                    ProductionIngredientsModel.SecUnitName = Ingredients.SecUnitName;
                    ProductionIngredientsModel.SecUnitQuantity = Rate * Ingredients.SecUnitQuantity;
                    ProductionIngredients.Insert(ProductionIngredientsModel);
                    // Also kept in a list, because the stock movements below are built from these
                    // scaled rows.
                    LstProductionIng.Add(ProductionIngredientsModel);
                }

                ProductionLossProductBLL ProductionLossProduct = new ProductionLossProductBLL();
                List<ProductionLossProductModel> LstProductionLoss = new List<ProductionLossProductModel>();
                foreach (LossProductModel LossProduct in LstLossProduct)
                {
                    ProductionLossProductModel ProductionLossProductmodel = new ProductionLossProductModel();
                    ProductionLossProductmodel.Amount = Rate  * LossProduct.Amount;
                    ProductionLossProductmodel.GProductionId = RecProduction.GProductionId;
                    ProductionLossProductmodel.GInvID = LossProduct.GInvID;
                    ProductionLossProductmodel.GKalaId = LossProduct.GKalaId;
                    // Cost scales with the amount, as in the preview and the totals.
                    ProductionLossProductmodel.Cost = LossProduct.Cost * Rate;
                    ProductionLossProductmodel.GKalaSecUnitID = LossProduct.GKalaSecUnitID;
                    ProductionLossProductmodel.SecUnitName = LossProduct.SecUnitName;
                    ProductionLossProductmodel.SecUnitQuantity = Rate * LossProduct.SecUnitQuantity;
                    LstProductionLoss.Add(ProductionLossProductmodel);
                    ProductionLossProduct.Insert(ProductionLossProductmodel);
                }

                // The stock movements for this production are the product in, each ingredient out
                // and each waste item in. All share GOperID = production id and OperKind Tolid,
                // which is how DeleteProductions finds them later.
                List<SanadKalaEntity> LstInsertSanadKala = new List<SanadKalaEntity>();
                SanadKalaEntity Itm = new SanadKalaEntity();
                Itm.FinancialYear = RecProduction.FinancialYear;
                Itm.GKalaID = RecProduction.GProductId;
                Itm.GInvID = RecProduction.GInvID;
                Itm.GOperID = RecProduction.GProductionId;
                Itm.OperKind = (byte)enumOperKind.Tolid;
                Itm.OperNo = RecProduction.ProductionNo;
                // OperDate is text, so the production date is converted back to Shamsi.
                Itm.OperDate = AHelper.ToShamsi(RecProduction.ProductionDate);
                Itm.RadyabiNo = RecProduction.RadyabiNo;
                Itm.SefareshNo = RecProduction.SefareshNo;
                Itm.Varede = RecProduction.Amount;

                // The product row also records its secondary-unit quantity, on the SecUnitVarede
                // side.
                Itm.GKalaSecUnitID = RecProduction.GKalaSecUnitID;
                Itm.SecUnitName = RecProduction.SecUnitName;
                Itm.SecUnitVarede = RecProduction.SecUnitQuantity;
                Itm.SecUnitSadere = 0;

                LstInsertSanadKala.Add(Itm);
                foreach (ProductionIngredientsModel Ingredients in LstProductionIng)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = RecProduction.FinancialYear;
                    Itm.GKalaID = Ingredients.GKalaId;
                    Itm.GInvID = Ingredients.GInvID;
                    Itm.GOperID = RecProduction.GProductionId;
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperNo = RecProduction.ProductionNo;
                    Itm.OperDate = AHelper.ToShamsi(RecProduction.ProductionDate);
                    Itm.RadyabiNo = RecProduction.RadyabiNo;
                    Itm.SefareshNo = RecProduction.SefareshNo;
                    // Each ingredient row's Sadere is the amount already scaled above.
                    Itm.Sadere = Ingredients.Amount;
                    Itm.Varede = 0;

                    Itm.GKalaSecUnitID = Ingredients.GKalaSecUnitID;
                    Itm.SecUnitName = Ingredients.SecUnitName;
                    Itm.SecUnitVarede = 0;
                    Itm.SecUnitSadere = Ingredients.SecUnitQuantity;

                    LstInsertSanadKala.Add(Itm);
                }
                foreach (ProductionLossProductModel LossProduct in LstProductionLoss)
                {
                    Itm = new SanadKalaEntity();
                    Itm.FinancialYear = RecProduction.FinancialYear;
                    Itm.GKalaID = LossProduct.GKalaId;
                    Itm.GInvID = LossProduct.GInvID;
                    Itm.GOperID = RecProduction.GProductionId;
                    Itm.OperKind = (byte)enumOperKind.Tolid;
                    Itm.OperNo = RecProduction.ProductionNo;
                    Itm.OperDate = AHelper.ToShamsi(RecProduction.ProductionDate);
                    Itm.RadyabiNo = RecProduction.RadyabiNo;
                    Itm.SefareshNo = RecProduction.SefareshNo;
                    Itm.Sadere = 0;
                    Itm.Varede = LossProduct.Amount;

                    Itm.GKalaSecUnitID = LossProduct.GKalaSecUnitID;
                    Itm.SecUnitName = LossProduct.SecUnitName;
                    Itm.SecUnitVarede = LossProduct.SecUnitQuantity;
                    Itm.SecUnitSadere = 0;

                    LstInsertSanadKala.Add(Itm);
                }
                // All movements for this production are inserted in one call, after every row is
                // built.
                SanadKalaData.InsertSanadKala_Guid(LstInsertSanadKala);
                // Workstation rows are copied field by field from the formula's workstations, with
                // Amount starting at 0.
                List<FormulaToWorkStationModel> LstFormulaWorkStation = FormulaToWorkStationDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                ProductionToWorkStationBLL ProductionWorkstation = new ProductionToWorkStationBLL();
                foreach (FormulaToWorkStationModel FormulaWorkStation in LstFormulaWorkStation)
                {
                    ProductionToWorkStationModel RecProductionWorkStation = new ProductionToWorkStationModel();
                    RecProductionWorkStation.GProductionId = RecProduction.GProductionId;
                    RecProductionWorkStation.GMachineId = FormulaWorkStation.GMachineId;
                    RecProductionWorkStation.SetupTime = FormulaWorkStation.SetupTime;
                    RecProductionWorkStation.wFunction = FormulaWorkStation.wFunction;
                    RecProductionWorkStation.GWorkStationId = FormulaWorkStation.GWorkStationId;
                    RecProductionWorkStation.GServiceID = FormulaWorkStation.GServiceID;
                    RecProductionWorkStation.CenterProjectId1 = FormulaWorkStation.CenterProjectId1;
                    RecProductionWorkStation.CenterProjectId2 = FormulaWorkStation.CenterProjectId2;
                    RecProductionWorkStation.GSaleRequestID = FormulaWorkStation.GSaleRequestID;
                    RecProductionWorkStation.MasrafUnitId = FormulaWorkStation.MasrafUnitId;
                    RecProductionWorkStation.FromTime = FormulaWorkStation.FromTime;
                    RecProductionWorkStation.ToTime = FormulaWorkStation.ToTime;
                    RecProductionWorkStation.StandardAmount = FormulaWorkStation.StandardAmount;
                    RecProductionWorkStation.Amount = 0;
                    RecProductionWorkStation.GProductionToWorkStationId = ProductionWorkstation.Insert(RecProductionWorkStation);
                }

                List<FormulaToCenterBaseModel> LstFormulaCenterBase = FormulaToCenterBaseDAL.SelectAllByFormulaId (AggregateProduction.GFormulaId);
                ProductionToCenterBaseBLL ProductionCenterBase = new ProductionToCenterBaseBLL();
                // Only the first centre-base entry of the formula is copied; a formula with none
                // gets no centre-base row.
                if (LstFormulaCenterBase.Count > 0)
                {
                    ProductionToCenterBaseModel RecProductionToCenterBase = new ProductionToCenterBaseModel();
                    RecProductionToCenterBase.GProductionId = RecProduction.GProductionId;
                    RecProductionToCenterBase.GCbId = LstFormulaCenterBase[0].GCbId;
                    RecProductionToCenterBase.MachineFunction = LstFormulaCenterBase[0].MachineFunction;
                    RecProductionToCenterBase.PersonelFunction = LstFormulaCenterBase[0].PersonelFunction;
                    RecProductionToCenterBase.GProductionToCenterBaseId = ProductionCenterBase.Insert(RecProductionToCenterBase);
                }
                // SelectAggregareToProduction returns this link row on the next save or load,
                // which is how DeleteProductions and FillSanadKala_Old find this production.
                IndAggregateProductionDAL.InsertAggregateToProduction(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId, RecProduction.GProductionId);
            }
        }

        /// <summary>
        /// Validation before saving. A year status of "3" for the entered date stops the save with
        /// no message shown here. Delete mode then goes straight to the stock check. Other modes
        /// also need a date accepted by CheckYearDate and a number not reported as a duplicate.
        /// </summary>
        private bool CanSave()
        {
            if (ArgessAccWin.CGolobalValue.GetYearStatus(CmbProductionDate.Text, true) == "3") return false;

            // In Delete mode the date and duplicate checks are skipped, and the stock check runs
            // with kind 0.
            if (FMode==FormMode.Delete)  return CheckMojodiKala(0);
            if (!CGolobalValue.CheckYearDate(CmbProductionDate.Text)) return false;
            

            IndAggregateProductionBLL BLL = new IndAggregateProductionBLL();

            // The trimmed number, the current master id and the year are passed to
            // HaveDuplicateCode.
            if (BLL.HaveDuplicateCode(txtProductionNo.Text.Trim(), CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId, CGolobalValue.year))
            {
                FMessageBox.Show("شماره وارد شده تکراری میباشد.", "شماره تکراری", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The result now rests on the stock check alone; a warning from it does not stop the
            // save.
            return CheckMojodiKala(1);
        }

        /// <summary>
        /// Writes the master and its detail rows according to the mode. Insert stores the id
        /// returned by InsertMaster into the passed model. Update rewrites the master, deletes all
        /// its lines, ingredient and waste rows, and inserts them again from the grids. Delete
        /// removes the detail rows first and the master last. View writes nothing.
        /// </summary>
        private void Save(DORSANEX.IndustrialAccModel.IndAggregateProductionMasterModel IndAggregateProductionMaster)
        {
            IndAggregateProductionBLL IndAggregateProductionBLL = new IndAggregateProductionBLL();
            IndAggregateProductionIngredientsBLL IndAggregateProductionIngredientsBLL = new IndAggregateProductionIngredientsBLL();
            IndAggregateProductionLossProductBLL IndAggregateProductionLossProductBLL = new IndAggregateProductionLossProductBLL();
            switch (FMode)
            {
                case FormMode.Insert:
                    IndAggregateProductionMaster.GIndAggregateProductionMasterId = IndAggregateProductionBLL.InsertMaster(IndAggregateProductionMaster);
                    SaveDetail(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    break;
                case FormMode.Update:
                    IndAggregateProductionBLL.UpdateMaster(IndAggregateProductionMaster);
                    // Details are replaced wholesale rather than matched row by row, so line,
                    // ingredient and waste rows are inserted anew on each save.
                    IndAggregateProductionBLL.DeleteByGIndAggregateProductionMasterId(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    IndAggregateProductionIngredientsBLL.DeleteByIndAggregateProductionId(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    IndAggregateProductionLossProductBLL.DeleteByIndAggregateProductionId(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    SaveDetail(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    break;
                case FormMode.Delete:
                    IndAggregateProductionBLL.DeleteByGIndAggregateProductionMasterId(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    IndAggregateProductionIngredientsBLL.DeleteByIndAggregateProductionId(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    IndAggregateProductionLossProductBLL.DeleteByIndAggregateProductionId(IndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    IndAggregateProductionBLL.DeleteMaster(CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId);
                    break;
                case FormMode.View:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Inserts the current grid contents under the given master id: first the lines from
        /// IndAggregateProductionBS, then the summed ingredient and waste rows that CalcAgain
        /// produced. Each returned id is written back onto its model.
        /// </summary>
        private void SaveDetail(Guid IndAggregateProductionMasterId)
        {
            IndAggregateProductionBLL IndAggregateProductionBLL = new IndAggregateProductionBLL();
            foreach (IndAggregateProductionModel item in IndAggregateProductionBS)
            {
                item.GIndAggregateProductionMasterId = IndAggregateProductionMasterId;
                // Null text fields become empty strings before the insert.
                if (item.AtfNo == null) item.AtfNo = "";
                if (item.SefareshNo == null) item.SefareshNo = "";
                if (item.RadyabiNo == null) item.RadyabiNo = "";
                item.GIndAggregateProductionId = IndAggregateProductionBLL.Insert(item);
            }

            IndAggregateProductionIngredientsBLL IndAggregateProductionIngredientsBLL = new IndAggregateProductionIngredientsBLL();
            foreach (IndAggregateProductionIngredientsModel item in IndAggregateProductionIngredientsBS)
            {
                item.GIndAggregateProductionMasterId = IndAggregateProductionMasterId;
                item.GIndAggregateProductionIngredientsId = IndAggregateProductionIngredientsBLL.Insert(item);
            }

            IndAggregateProductionLossProductBLL IndAggregateProductionLossProductBLL = new IndAggregateProductionLossProductBLL();
            foreach (IndAggregateProductionLossProductModel item in IndAggregateProductionLossProductBS)
            {
                item.GIndAggregateProductionMasterId = IndAggregateProductionMasterId;
                item.GIndAggregateProductionLossProductId = IndAggregateProductionLossProductBLL.Insert(item);
            }
        }

        /// <summary>
        /// Escape acts like Cancel and F5 like OK, both through the same click handlers.
        /// </summary>
        private void FormIndAggregateProduction_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    btnOk_Click(null, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Recomputes the summed ingredients and waste for all lines. It first refreshes the
        /// preview and empties both total lists. Then, for each line, it scales that line's formula
        /// rows by Rate and either adds to an existing total row for the same item and inventory or
        /// appends a new one.
        /// </summary>
        private void CalcAgain()
        {
            IndAggregateProductionBS_PositionChanged(null, null);
            // Both total lists are emptied first, so the totals are rebuilt from the lines and
            // never added onto earlier values.
            IndAggregateProductionIngredientsBS.Clear();
            IndAggregateProductionLossProductBS.Clear();
            foreach (IndAggregateProductionModel AggregateProduction in IndAggregateProductionBS)
            {
                FormulaModel FormulaRes = FormulaDAL.Select(AggregateProduction.GFormulaId);
                List<IngredientsModel> LstIngredients = IngredientsDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                List<LossProductModel> LstLossProduct = LossProductDAL.SelectAllByFormulaId(AggregateProduction.GFormulaId);
                decimal Rate = AggregateProduction.Amount / FormulaRes.Amount;
                foreach (IngredientsModel Ingredients in LstIngredients)
                {
                    bool ChangeFind = false;
                    foreach (IndAggregateProductionIngredientsModel Ret in IndAggregateProductionIngredientsBS)
                    {
                        if (Ingredients.GKalaId == Ret.GKalaId && Ingredients.GInvID == Ret.GInvID)
                        {
                            Ret.Amount += Ingredients.Amount * Rate;
                            Ret.SecUnitQuantity += Ingredients.SecUnitQuantity * Rate;
                            ChangeFind = true;
                            break;
                        }
                    }
                    if (!ChangeFind)
                    {
                        IndAggregateProductionIngredientsModel ModelIng = new IndAggregateProductionIngredientsModel();
                        ModelIng.Amount = Ingredients.Amount * Rate;
                        ModelIng.GInvID = Ingredients.GInvID;
                        ModelIng.InvName = Ingredients.InvName;
                        ModelIng.GKalaId = Ingredients.GKalaId;
                        ModelIng.KalaName = Ingredients.KalaName;
                        ModelIng.KalaNo = Ingredients.KalaNo;
                        ModelIng.KalaUnitName = Ingredients.KalaUnitName;
                        ModelIng.GKalaSecUnitID = Ingredients.GKalaSecUnitID;
                        ModelIng.SecUnitName = Ingredients.SecUnitName;
                        ModelIng.SecUnitQuantity = Ingredients.SecUnitQuantity * Rate;
                        ModelIng.GIndAggregateProductionMasterId = CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId;
                        IndAggregateProductionIngredientsBS.Add(ModelIng);
                    }
                }
                // The grid is refetched after each line so that changes to rows already in the
                // list show up.
                grdIndAggregateProductionIngredients.Refetch();
                foreach (LossProductModel LossProduct in LstLossProduct)
                {
                    bool ChangeFind = false;
                    foreach (IndAggregateProductionLossProductModel Ret in IndAggregateProductionLossProductBS)
                    {
                        // Waste merges on the same key, adding amount, secondary quantity and
                        // cost.
                        if (LossProduct.GKalaId == Ret.GKalaId && LossProduct.GInvID == Ret.GInvID)
                        {
                            Ret.Amount += LossProduct.Amount * Rate;
                            Ret.SecUnitQuantity += LossProduct.SecUnitQuantity * Rate;
                            Ret.Cost += LossProduct.Cost * Rate;
                            ChangeFind = true;
                            break;
                        }
                    }
                    if (!ChangeFind)
                    {
                        IndAggregateProductionLossProductModel ModelLoss = new IndAggregateProductionLossProductModel();
                        ModelLoss.Amount = LossProduct.Amount * Rate;
                        ModelLoss.Cost = LossProduct.Cost * Rate;
                        ModelLoss.GInvID = LossProduct.GInvID;
                        ModelLoss.InvName = LossProduct.InvName;
                        ModelLoss.GKalaId = LossProduct.GKalaId;
                        ModelLoss.KalaName = LossProduct.KalaName;
                        ModelLoss.KalaNo = LossProduct.KalaNo;
                        ModelLoss.KalaUnitName = LossProduct.KalaUnitName;
                        ModelLoss.GKalaSecUnitID = LossProduct.GKalaSecUnitID;
                        ModelLoss.SecUnitName = LossProduct.SecUnitName;
                        ModelLoss.SecUnitQuantity = LossProduct.SecUnitQuantity * Rate;
                        ModelLoss.GIndAggregateProductionMasterId = CurrentIndAggregateProductionMaster.GIndAggregateProductionMasterId;
                        IndAggregateProductionLossProductBS.Add(ModelLoss);
                    }
                }
                grdIndAggregateProductionLossProduct.Refetch();

            }

        }

        /// <summary>
        /// Cancels adding a grid row that fails CanSaveRow.
        /// </summary>
        private void grdIndAggPro_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRow()) e.Cancel = true;
        }

        /// <summary>
        /// Checks the grid's current row. Formula, start time, end time and work shift must be set,
        /// and the shift id must not equal a default new Guid(). Amount must be set and must not
        /// read "0".
        /// </summary>
        private bool CanSaveRow()
        {
            if (grdIndAggPro.GetValue("GFormulaID") == null) return false;
            if (grdIndAggPro.GetValue("StartTime") == null) return false;
            if (grdIndAggPro.GetValue("EndTime") == null) return false;
            if (grdIndAggPro.GetValue("GWorkShiftId") == null || new Guid(grdIndAggPro.GetValue("GWorkShiftId").ToString())  == new Guid()) return false ;
            // The amount test compares text, so only a value whose ToString is exactly "0" counts
            // as zero here.
            if (grdIndAggPro.GetValue("Amount") == null || grdIndAggPro.GetValue("Amount").ToString () == "0") return false;
            return true;
        }

        /// <summary>
        /// After a row is added the totals are rebuilt, so the total grids follow the committed
        /// lines.
        /// </summary>
        private void grdIndAggPro_RecordAdded(object sender, EventArgs e)
        {
            CalcAgain();   
        }

        /// <summary>
        /// The button in the FormulaCode cell opens the formula list in View mode, and on OK the
        /// chosen formula's data fill the row. The line Amount is set to the formula's own Amount,
        /// so the starting Rate is 1.
        /// </summary>
        private void grdIndAggPro_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (grdIndAggPro.CurrentColumn.DataMember == "FormulaCode")
            {
                FormFormulaMain FrmFO = new FormFormulaMain(FormMode.View, SoftwareType.Namadpa, false);
                DialogResult Res = FrmFO.ShowDialog();
                if (Res == DialogResult.OK)
                {
                    // A position of -1 is treated as the grid's new-row line, which has no bound
                    // item yet, so values go into the grid cells. For an existing row they go into
                    // the bound model, and the grid is refetched.
                    if (grdIndAggPro.CurrentRow.Position == -1)
                    {
                        // The code also goes into txtFormulaCode, so a later custom edit compares
                        // against it.
                        txtFormulaCode.Text = FrmFO.CurrentFormulaModel.FormulaCode;
                        grdIndAggPro.SetValue("GFormulaId", FrmFO.CurrentFormulaModel.GFormulaId);
                        grdIndAggPro.SetValue("Amount", FrmFO.CurrentFormulaModel.Amount);

                        grdIndAggPro.SetValue("FormulaCode", FrmFO.CurrentFormulaModel.FormulaCode);
                        grdIndAggPro.SetValue("FormulaName", FrmFO.CurrentFormulaModel.FormulaName);
                        grdIndAggPro.SetValue("InvName", FrmFO.CurrentFormulaModel.InvName);
                        grdIndAggPro.SetValue("ProductCode", FrmFO.CurrentFormulaModel.ProductCode);
                        grdIndAggPro.SetValue("ProductName", FrmFO.CurrentFormulaModel.ProductName);
                        grdIndAggPro.SetValue("ProductUnit", FrmFO.CurrentFormulaModel.ProductUnit);
                        grdIndAggPro.SetValue("GKalaSecUnitID", FrmFO.CurrentFormulaModel.GKalaSecUnitID);
                        grdIndAggPro.SetValue("SecUnitName", FrmFO.CurrentFormulaModel.SecUnitName);
                        grdIndAggPro.SetValue("SecUnitQuantity", FrmFO.CurrentFormulaModel.SecUnitQuantity);

                        
                    }
                    else
                    {

                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).GFormulaId = FrmFO.CurrentFormulaModel.GFormulaId;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).Amount = FrmFO.CurrentFormulaModel.Amount;

                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).FormulaCode = FrmFO.CurrentFormulaModel.FormulaCode;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).FormulaName = FrmFO.CurrentFormulaModel.FormulaName;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).InvName = FrmFO.CurrentFormulaModel.InvName;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductCode = FrmFO.CurrentFormulaModel.ProductCode;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductName = FrmFO.CurrentFormulaModel.ProductName;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductUnit = FrmFO.CurrentFormulaModel.ProductUnit;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).GKalaSecUnitID = FrmFO.CurrentFormulaModel.GKalaSecUnitID;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).SecUnitName = FrmFO.CurrentFormulaModel.SecUnitName;
                        ((IndAggregateProductionModel)IndAggregateProductionBS.Current).SecUnitQuantity = FrmFO.CurrentFormulaModel.SecUnitQuantity;


                        grdIndAggPro.Refetch();
                    }
                }
            }

        }

        /// <summary>
        /// Applies the code typed into txtFormulaCode when the FormulaCode cell leaves edit.
        /// Nothing changes when the code equals the old value. Otherwise the formula is looked up
        /// by the trimmed code, and the row is filled from it or cleared.
        /// </summary>
        private void grdIndAggPro_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "FormulaCode")
            {
                // A null old value with an empty box means nothing was entered, so the handler
                // returns. With text in the box, the value becomes an empty string so the
                // comparison below can run.
                if (e.Value == null)
                {
                    if (txtFormulaCode.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                }

                if (txtFormulaCode.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtFormulaCode.Text;
                    FormulaModel FrmFO = FormulaDAL.SelectByFormulaCode(txtFormulaCode.Text.Trim());
                        if (FrmFO == null)
                        {

                            // With no formula found the row keeps no GFormulaId, which makes
                            // CanSaveRow refuse it; FormulaName shows a not-found message instead.
                            e.Row.Cells["GFormulaId"].Value = null;
                            e.Row.Cells["Amount"].Value = "";

                            e.Row.Cells["FormulaCode"].Value = "";
                            e.Row.Cells["FormulaName"].Value = "فرمول پیدا نشد";
                            e.Row.Cells["InvName"].Value = "";
                            e.Row.Cells["ProductName"].Value = "";
                            e.Row.Cells["ProductUnit"].Value = "";
                            e.Row.Cells["GKalaSecUnitID"].Value = new Guid();
                            e.Row.Cells["SecUnitName"].Value = "";
                            e.Row.Cells["SecUnitQuantity"].Value = "";
                            
                            return;
                        }

                        e.Row.Cells["GFormulaId"].Value = FrmFO.GFormulaId;
                        e.Row.Cells["Amount"].Value = FrmFO.Amount;

                        e.Row.Cells["FormulaCode"].Value = FrmFO.FormulaCode;
                        e.Row.Cells["FormulaName"].Value = FrmFO.FormulaName;
                        e.Row.Cells["InvName"].Value = FrmFO.InvName ;
                        e.Row.Cells["ProductCode"].Value = FrmFO.ProductCode;
                        e.Row.Cells["ProductName"].Value = FrmFO.ProductName;
                        e.Row.Cells["ProductUnit"].Value = FrmFO.ProductUnit;
                        e.Row.Cells["GKalaSecUnitID"].Value = FrmFO.GKalaSecUnitID;
                        e.Row.Cells["SecUnitName"].Value = FrmFO.SecUnitName;
                        e.Row.Cells["SecUnitQuantity"].Value = FrmFO.SecUnitQuantity;
                        // For a row already in the list, the same values are also written to the
                        // bound model.
                        if (grdIndAggPro.CurrentRow.Position > -1)
                        {
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).GFormulaId = FrmFO.GFormulaId;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).Amount = FrmFO.Amount;

                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).FormulaCode = FrmFO.FormulaCode;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).FormulaName = FrmFO.FormulaName;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).InvName = FrmFO.InvName;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductCode = FrmFO.ProductCode;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductName = FrmFO.ProductName;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).ProductUnit = FrmFO.ProductUnit;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).GKalaSecUnitID = FrmFO.GKalaSecUnitID;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).SecUnitName = FrmFO.SecUnitName;
                            ((IndAggregateProductionModel)IndAggregateProductionBS.Current).SecUnitQuantity = FrmFO.SecUnitQuantity;
                        }
                }
            }

        }

        /// <summary>
        /// Uses txtFormulaCode as the editor for the FormulaCode column. If the edit began with a
        /// typed character, the box starts with that character and the caret after it. Otherwise it
        /// shows the current value with a selection length covering the whole text.
        /// </summary>
        private void grdIndAggPro_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "FormulaCode")
            {
                // '\0' means the edit did not start from a keystroke.
                if (e.EditChar != '\0' && !txtFormulaCode.ReadOnly)
                {
                    txtFormulaCode.Text = e.EditChar.ToString();
                    txtFormulaCode.SelectionStart = txtFormulaCode.Text.Length; ;
                }
                else
                {
                    if (e.Value == null)
                        txtFormulaCode.Text = string.Empty;
                    else
                        txtFormulaCode.Text = e.Value.ToString();
                    txtFormulaCode.SelectionLength = txtFormulaCode.Text.Length;
                }
                // Handing the box to the grid makes it the cell editor; EndCustomEdit later reads
                // its text.
                e.EditControl = txtFormulaCode;
            }
        }

        /// <summary>
        /// Totals are rebuilt after rows are deleted.
        /// </summary>
        private void grdIndAggPro_RecordsDeleted(object sender, EventArgs e)
        {
            CalcAgain();
        }

        /// <summary>
        /// Totals are rebuilt after an existing row is changed.
        /// </summary>
        private void grdIndAggPro_RecordUpdated(object sender, EventArgs e)
        {
            CalcAgain();   
        }

        /// <summary>
        /// Updates to existing rows go through the same row check as new ones.
        /// </summary>
        private void grdIndAggPro_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRow()) e.Cancel = true;
        }

        /// <summary>
        /// Asks for confirmation; any answer other than Yes cancels the delete.
        /// </summary>
        private void grdIndAggPro_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("سطر انتخاب شده حذف گردد؟", "حذف سطر", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                != DialogResult.Yes)
                e.Cancel = true;

        }

        /// <summary>
        /// Choosing a work shift fills the row's start and end time from that shift's FromHour and
        /// ToHour, replacing any times already entered. A cleared shift changes nothing.
        /// </summary>
        private void grdIndAggPro_CellEdited(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.DataMember == "GWorkShiftId")
            {
                if (grdIndAggPro.GetValue("GWorkShiftId") == null) return;
                Guid id = new Guid(grdIndAggPro.GetValue("GWorkShiftId").ToString());
                WorkShiftModel Work = WorkShiftDAL.Select(id);
                grdIndAggPro.SetValue("StartTime",Work .FromHour );
                grdIndAggPro.SetValue("EndTime", Work.ToHour);
                if (grdIndAggPro.CurrentRow.Position > -1)
                {
                    ((IndAggregateProductionModel)IndAggregateProductionBS.Current).StartTime = Work.FromHour;
                    ((IndAggregateProductionModel)IndAggregateProductionBS.Current).EndTime = Work.ToHour;
                }
            }

        }

        /// <summary>
        /// Runs after the constructor has stored the master, so the movements of its existing
        /// productions are captured before any save.
        /// </summary>
        private void FormIndAggregateProduction_Load(object sender, EventArgs e)
        {
            FillSanadKala_Old();
        }

        /// <summary>
        /// Each keystroke in the date box goes by reference to the shared date-entry helper
        /// CFormTools.ChekDate.
        /// </summary>
        private void CmbProductionDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Standard designer dispose: it releases the components container, which owns the binding
        /// sources.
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
        /// Designer layout: five grids with layouts from the form's resources, and binding sources
        /// typed to the model classes so the grids have columns before data arrive. The line grid
        /// allows add and delete, while the preview and total grids are not editable. Each preview
        /// grid shares a group box with its total grid, both docked to fill it. The grid, Load,
        /// KeyDown and date-box KeyPress events used above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdIndAggPro_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIndAggregateProduction));
            Janus.Windows.GridEX.GridEXLayout GrdTmpIng_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdIndAggregateProductionIngredients_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdIndAggregateProductionLossProduct_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdTmpLoss_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdIndAggPro = new Janus.Windows.GridEX.GridEX();
            this.IndAggregateProductionBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtFormulaCode = new System.Windows.Forms.TextBox();
            this.InvBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GrdTmpIng = new Janus.Windows.GridEX.GridEX();
            this.TmpIngBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdIndAggregateProductionIngredients = new Janus.Windows.GridEX.GridEX();
            this.IndAggregateProductionIngredientsBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdIndAggregateProductionLossProduct = new Janus.Windows.GridEX.GridEX();
            this.IndAggregateProductionLossProductBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.GrdTmpLoss = new Janus.Windows.GridEX.GridEX();
            this.TmpLossBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.CmbProductionDate = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtProductionNo = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.WorkShiftBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggPro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdTmpIng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TmpIngBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggregateProductionIngredients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionIngredientsBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggregateProductionLossProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionLossProductBS)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdTmpLoss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TmpLossBS)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkShiftBS)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(5, 576);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(934, 58);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.publish_x;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(752, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.tick;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(841, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdIndAggPro);
            this.groupBox1.Controls.Add(this.txtFormulaCode);
            this.groupBox1.Location = new System.Drawing.Point(5, 74);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox1.Size = new System.Drawing.Size(934, 162);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "فرمول های مورد استفاده";
            // 
            // grdIndAggPro
            // 
            this.grdIndAggPro.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIndAggPro.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIndAggPro.DataSource = this.IndAggregateProductionBS;
            this.grdIndAggPro.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdIndAggPro_DesignTimeLayout.LayoutString = resources.GetString("grdIndAggPro_DesignTimeLayout.LayoutString");
            this.grdIndAggPro.DesignTimeLayout = grdIndAggPro_DesignTimeLayout;
            this.grdIndAggPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdIndAggPro.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdIndAggPro.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdIndAggPro.GroupByBoxVisible = false;
            this.grdIndAggPro.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdIndAggPro.Location = new System.Drawing.Point(3, 21);
            this.grdIndAggPro.Name = "grdIndAggPro";
            this.grdIndAggPro.RecordNavigator = true;
            this.grdIndAggPro.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdIndAggPro.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggPro.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdIndAggPro.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIndAggPro.Size = new System.Drawing.Size(928, 136);
            this.grdIndAggPro.TabIndex = 1;
            this.grdIndAggPro.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdIndAggPro.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggPro.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdIndAggPro.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggPro.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggPro.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggPro.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.grdIndAggPro_DeletingRecord);
            this.grdIndAggPro.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdIndAggPro_CellEdited);
            this.grdIndAggPro.RecordsDeleted += new System.EventHandler(this.grdIndAggPro_RecordsDeleted);
            this.grdIndAggPro.RecordUpdated += new System.EventHandler(this.grdIndAggPro_RecordUpdated);
            this.grdIndAggPro.RecordAdded += new System.EventHandler(this.grdIndAggPro_RecordAdded);
            this.grdIndAggPro.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grdIndAggPro_UpdatingRecord);
            this.grdIndAggPro.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdIndAggPro_AddingRecord);
            this.grdIndAggPro.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdIndAggPro_ColumnButtonClick);
            this.grdIndAggPro.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdIndAggPro_InitCustomEdit);
            this.grdIndAggPro.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdIndAggPro_EndCustomEdit);
            // 
            // IndAggregateProductionBS
            // 
            this.IndAggregateProductionBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IndAggregateProductionModel);
            // 
            // txtFormulaCode
            // 
            this.txtFormulaCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtFormulaCode.Location = new System.Drawing.Point(484, 77);
            this.txtFormulaCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtFormulaCode.Name = "txtFormulaCode";
            this.txtFormulaCode.Size = new System.Drawing.Size(133, 23);
            this.txtFormulaCode.TabIndex = 0;
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(Inventory.Entity.InvModel);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.GrdTmpIng);
            this.groupBox3.Controls.Add(this.grdIndAggregateProductionIngredients);
            this.groupBox3.Location = new System.Drawing.Point(5, 246);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox3.Size = new System.Drawing.Size(934, 159);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "مواد و اجزاء تشکیل دهنده";
            // 
            // GrdTmpIng
            // 
            this.GrdTmpIng.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdTmpIng.DataSource = this.TmpIngBS;
            this.GrdTmpIng.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdTmpIng_DesignTimeLayout.LayoutString = resources.GetString("GrdTmpIng_DesignTimeLayout.LayoutString");
            this.GrdTmpIng.DesignTimeLayout = GrdTmpIng_DesignTimeLayout;
            this.GrdTmpIng.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdTmpIng.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdTmpIng.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdTmpIng.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdTmpIng.GroupByBoxVisible = false;
            this.GrdTmpIng.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdTmpIng.Location = new System.Drawing.Point(3, 21);
            this.GrdTmpIng.Name = "GrdTmpIng";
            this.GrdTmpIng.RecordNavigator = true;
            this.GrdTmpIng.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdTmpIng.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdTmpIng.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdTmpIng.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdTmpIng.Size = new System.Drawing.Size(928, 133);
            this.GrdTmpIng.TabIndex = 1;
            this.GrdTmpIng.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdTmpIng.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdTmpIng.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdTmpIng.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdTmpIng.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdTmpIng.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // TmpIngBS
            // 
            this.TmpIngBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IndAggregateProductionIngredientsModel);
            // 
            // grdIndAggregateProductionIngredients
            // 
            this.grdIndAggregateProductionIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdIndAggregateProductionIngredients.DataSource = this.IndAggregateProductionIngredientsBS;
            this.grdIndAggregateProductionIngredients.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdIndAggregateProductionIngredients_DesignTimeLayout.LayoutString = resources.GetString("grdIndAggregateProductionIngredients_DesignTimeLayout.LayoutString");
            this.grdIndAggregateProductionIngredients.DesignTimeLayout = grdIndAggregateProductionIngredients_DesignTimeLayout;
            this.grdIndAggregateProductionIngredients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdIndAggregateProductionIngredients.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdIndAggregateProductionIngredients.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdIndAggregateProductionIngredients.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdIndAggregateProductionIngredients.GroupByBoxVisible = false;
            this.grdIndAggregateProductionIngredients.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdIndAggregateProductionIngredients.Location = new System.Drawing.Point(3, 21);
            this.grdIndAggregateProductionIngredients.Name = "grdIndAggregateProductionIngredients";
            this.grdIndAggregateProductionIngredients.RecordNavigator = true;
            this.grdIndAggregateProductionIngredients.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdIndAggregateProductionIngredients.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggregateProductionIngredients.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIndAggregateProductionIngredients.Size = new System.Drawing.Size(928, 133);
            this.grdIndAggregateProductionIngredients.TabIndex = 0;
            this.grdIndAggregateProductionIngredients.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdIndAggregateProductionIngredients.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggregateProductionIngredients.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdIndAggregateProductionIngredients.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggregateProductionIngredients.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggregateProductionIngredients.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // IndAggregateProductionIngredientsBS
            // 
            this.IndAggregateProductionIngredientsBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IndAggregateProductionIngredientsModel);
            // 
            // grdIndAggregateProductionLossProduct
            // 
            this.grdIndAggregateProductionLossProduct.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdIndAggregateProductionLossProduct.DataSource = this.IndAggregateProductionLossProductBS;
            this.grdIndAggregateProductionLossProduct.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdIndAggregateProductionLossProduct_DesignTimeLayout.LayoutString = resources.GetString("grdIndAggregateProductionLossProduct_DesignTimeLayout.LayoutString");
            this.grdIndAggregateProductionLossProduct.DesignTimeLayout = grdIndAggregateProductionLossProduct_DesignTimeLayout;
            this.grdIndAggregateProductionLossProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdIndAggregateProductionLossProduct.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdIndAggregateProductionLossProduct.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdIndAggregateProductionLossProduct.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdIndAggregateProductionLossProduct.GroupByBoxVisible = false;
            this.grdIndAggregateProductionLossProduct.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdIndAggregateProductionLossProduct.Location = new System.Drawing.Point(3, 21);
            this.grdIndAggregateProductionLossProduct.Name = "grdIndAggregateProductionLossProduct";
            this.grdIndAggregateProductionLossProduct.RecordNavigator = true;
            this.grdIndAggregateProductionLossProduct.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdIndAggregateProductionLossProduct.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggregateProductionLossProduct.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIndAggregateProductionLossProduct.Size = new System.Drawing.Size(928, 131);
            this.grdIndAggregateProductionLossProduct.TabIndex = 0;
            this.grdIndAggregateProductionLossProduct.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdIndAggregateProductionLossProduct.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIndAggregateProductionLossProduct.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdIndAggregateProductionLossProduct.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggregateProductionLossProduct.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIndAggregateProductionLossProduct.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // IndAggregateProductionLossProductBS
            // 
            this.IndAggregateProductionLossProductBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IndAggregateProductionLossProductModel);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.GrdTmpLoss);
            this.groupBox4.Controls.Add(this.grdIndAggregateProductionLossProduct);
            this.groupBox4.Location = new System.Drawing.Point(5, 415);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox4.Size = new System.Drawing.Size(934, 157);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ضایعات";
            // 
            // GrdTmpLoss
            // 
            this.GrdTmpLoss.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdTmpLoss.DataSource = this.TmpLossBS;
            this.GrdTmpLoss.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdTmpLoss_DesignTimeLayout.LayoutString = resources.GetString("GrdTmpLoss_DesignTimeLayout.LayoutString");
            this.GrdTmpLoss.DesignTimeLayout = GrdTmpLoss_DesignTimeLayout;
            this.GrdTmpLoss.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdTmpLoss.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdTmpLoss.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdTmpLoss.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdTmpLoss.GroupByBoxVisible = false;
            this.GrdTmpLoss.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdTmpLoss.Location = new System.Drawing.Point(3, 21);
            this.GrdTmpLoss.Name = "GrdTmpLoss";
            this.GrdTmpLoss.RecordNavigator = true;
            this.GrdTmpLoss.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdTmpLoss.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdTmpLoss.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdTmpLoss.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdTmpLoss.Size = new System.Drawing.Size(928, 131);
            this.GrdTmpLoss.TabIndex = 1;
            this.GrdTmpLoss.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdTmpLoss.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdTmpLoss.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdTmpLoss.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdTmpLoss.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdTmpLoss.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // TmpLossBS
            // 
            this.TmpLossBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IndAggregateProductionLossProductModel);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.CmbProductionDate);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.txtProductionNo);
            this.groupBox5.Controls.Add(this.lblCode);
            this.groupBox5.Location = new System.Drawing.Point(8, 9);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(928, 57);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            // 
            // CmbProductionDate
            // 
            this.CmbProductionDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmbProductionDate.Location = new System.Drawing.Point(273, 24);
            this.CmbProductionDate.Name = "CmbProductionDate";
            this.CmbProductionDate.Size = new System.Drawing.Size(120, 23);
            this.CmbProductionDate.TabIndex = 1;
            this.CmbProductionDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CmbProductionDate_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(653, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "شماره*";
            // 
            // txtProductionNo
            // 
            this.txtProductionNo.Location = new System.Drawing.Point(565, 24);
            this.txtProductionNo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtProductionNo.MaxLength = 10;
            this.txtProductionNo.Name = "txtProductionNo";
            this.txtProductionNo.Size = new System.Drawing.Size(78, 23);
            this.txtProductionNo.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(399, 27);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(42, 16);
            this.lblCode.TabIndex = 3;
            this.lblCode.Text = "تاریخ*";
            // 
            // WorkShiftBS
            // 
            this.WorkShiftBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WorkShiftModel);
            // 
            // FormIndAggregateProduction
            // 
            this.ClientSize = new System.Drawing.Size(944, 640);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormIndAggregateProduction";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Text = "ثبت تولید تجمیعی";
            this.Load += new System.EventHandler(this.FormIndAggregateProduction_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormIndAggregateProduction_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggPro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdTmpIng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TmpIngBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggregateProductionIngredients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionIngredientsBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIndAggregateProductionLossProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndAggregateProductionLossProductBS)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdTmpLoss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TmpLossBS)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkShiftBS)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
