/*
 * A dialog for entering, editing, deleting, viewing or printing a production formula. The header
 * holds a warehouse, a product, an amount, a second unit and an optional production order. Below
 * it sit two grids: the formula's detail rows, and the consumed items of whichever detail row is
 * current. The constructor fills the controls according to the form mode. Grid events keep each
 * row's cells and its bound model in step. PinpFormulaDetailBS_PositionChanged swaps the item
 * grid's contents as the detail selection moves, and RefreshIngData copies item edits back into
 * the current detail. On OK, btnOk_Click rebuilds a PinpFormulaModel from the controls, including
 * each detail with its item list, and Save inserts, updates or deletes it according to FMode.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Janus.Windows.GridEX;
using System.Windows.Forms;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.CommonLibrary;
using Inventory.Business;
using Inventory.Entity;
using BuyAndSale;
using DORSANEX.IndustrialAccModel;
using BuyAndSale.Entity;
using DORSANEX.FastReports;
using Inventory.Data;
using DORSANEX.IndustrialAccDAL;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormPinpFormula : frmBase
    {
        #region Constructor
        /// <summary>
        /// The formula handed in by the caller; in every mode except Insert, UpdateInitForm reads
        /// it to load the record. After a save it holds the model that Save returned: on insert
        /// this carries the new id, and on delete the id is Guid.Empty, so the caller can read the
        /// outcome.
        /// </summary>
        public PinpFormulaModel CurrentPinpFormula;
        /// <summary>
        /// Mode that drives both InitForm and Save. CopyInitForm rewrites it to Insert, so a copied
        /// formula is saved as a new record.
        /// </summary>
        private FormMode FMode;
        public FormPinpFormula(FormMode formMode, PinpFormulaModel PinpFormula)
        {
            // Controls must exist before InvBS and the text boxes are filled below.
            InitializeComponent();
            FMode = formMode;
            // The warehouse binding source is filled once per form instance, before any
            // mode-specific setup runs.
            InvBS.DataSource = InvDAL.SelectAll(CGolobalValue.GUCode, null, null, "");
            // Assigned before InitForm because UpdateInitForm reads
            // CurrentPinpFormula.GPinpFormulaID to load the header, details and items.
            CurrentPinpFormula = PinpFormula;
            this.InitForm();
        }

        private void InitForm()
        {
            // Every mode except Insert (and the default) first runs UpdateInitForm to load the
            // stored formula, then layers its own restrictions on top. For example, Print loads
            // the record, applies the View lockdown, then runs the print-specific step.
            switch (FMode)
            {
                case FormMode.Insert:
                    this.InsertInitForm();
                    break;
                case FormMode.Update:
                    this.UpdateInitForm();
                    break;
                case FormMode.Delete:
                    this.UpdateInitForm();
                    this.DeleteInitForm();
                    break;
                case FormMode.Copy:
                    this.UpdateInitForm();
                    this.CopyInitForm();
                    break;
                case FormMode.View:
                    this.UpdateInitForm();
                    this.ViewInitForm();
                    break;
                case FormMode.Print:
                    this.UpdateInitForm();
                    this.ViewInitForm();
                    this.PrintInitForm();
                    break;
                default:
                    this.InsertInitForm();
                    break;
            }

        }

        /// <summary>
        /// The data is already loaded by UpdateInitForm; switching to Insert makes Save call
        /// PinpFormulaBLL.Insert and makes btnInv_Click accept a new warehouse.
        /// </summary>
        private void CopyInitForm()
        {
            FMode = FormMode.Insert;
        }
        private void PrintInitForm()
        {

        }
        /// <summary>
        /// Locks the header group, turns Cancel into an exit button placed where OK was, and hides
        /// OK. It also blocks editing and adding on the detail grid only; the item grid's settings
        /// are left unchanged.
        /// </summary>
        private void ViewInitForm()
        {
            groupBox1.Enabled = false;
            // Cancel's caption becomes the exit label because it is the only visible button.
            btnCancel.Text = "خروج";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
            GrdPinpFormulaDetail.AllowEdit = InheritableBoolean.False;
            GrdPinpFormulaDetail.AllowAddNew = InheritableBoolean.False;
        }

        /// <summary>
        /// Header fields are frozen so the record shown is the one deleted; OK is relabelled, and
        /// Save routes it to PinpFormulaBLL.Delete.
        /// </summary>
        private void DeleteInitForm()
        {
            this.groupBox1.Enabled = false;
            this.btnOk.Text = "حذف";
            GrdPinpFormulaDetail.AllowEdit = InheritableBoolean.False;
            GrdPinpFormulaDetail.AllowAddNew = InheritableBoolean.False;
        }

        /// <summary>
        /// Reloads the formula by identity through the business layer instead of using the
        /// passed-in object's fields. Each picked entity's Guid goes into the Tag of its text box;
        /// btnOk_Click later parses these Tags back with new Guid(Tag.ToString()).
        /// </summary>
        private void UpdateInitForm()
        {
            PinpFormulaBLL PinpFormulaBLL = new PinpFormulaBLL();
            PinpFormulaModel PinpFormula=PinpFormulaBLL.Select(CurrentPinpFormula, "");

            this.txtAmount.Text = PinpFormula.Amount.ToString();
            this.txtKalaName.Text = PinpFormula.KalaName;
            this.txtKalaNo.Text = PinpFormula.KalaNo;
            this.txtKalaNo.Tag = PinpFormula.GPinpKalaID;
            this.txtKalaUnitName.Text = PinpFormula.Vahed1;
            this.txtPinpFormulaCode.Text = PinpFormula.FormulaCode;
            this.txtPinpFormulaName.Text = PinpFormula.FormulaName;
            this.txtInv.Tag = PinpFormula.GInvID;
            this.txtInv.Text = PinpFormula.InvName;

            this.txtSecUnitName.Tag = PinpFormula.GKalaSecUnitID;
            this.txtSecUnitName.Text = PinpFormula.SecUnitName;
            // SecUnitQuantity is written as text here, while btnOk_Click reads it back through the
            // numeric box's Value.
            this.txtSecUnitQuantity.Text = PinpFormula.SecUnitQuantity.ToString();
            this.txtProductionOrder.Tag = PinpFormula.GProductionOrderId;
            this.txtProductionOrder.Text = PinpFormula.OrderNo;
            this.txtCustNo.Tag = PinpFormula.GCustomerID;
            this.txtCustNo.Text = PinpFormula.CustNo;
            this.txtCustName.Text = PinpFormula.CustName;
            // Every item of the formula is fetched in one call and then spread over the details in
            // the loop below, rather than queried per detail.
            List<PinpFormulaIngModel> LstPinpFormulaIng = PinpFormulaIngDAL.SelectAllByPinpFormulaID(CurrentPinpFormula.GPinpFormulaID,null,null,"");

            // Details are bound first so the loop can walk the binding source's items, which are
            // the very objects the grid will display.
            PinpFormulaDetailBS.DataSource=PinpFormulaDetailDAL.SelectAll(CurrentPinpFormula.GPinpFormulaID, null, null, "");
            foreach (PinpFormulaDetailModel PinpFormulaDetail in PinpFormulaDetailBS)
            {
                // Each detail gets only the items whose GPinpFormulaDetailID matches its own. For
                // example, if the items have detail ids A, A, B, detail A gets two items, B gets
                // one, and a detail with no match gets an empty list.
                PinpFormulaDetail.LstPinpFormulaIng = LstPinpFormulaIng.Where(p => p.GPinpFormulaDetailID == PinpFormulaDetail.GPinpFormulaDetailID).ToList();
                
            }
        }

        /// <summary>
        /// Production order, customer and second unit are optional in a new formula. Their Tags
        /// start as Guid.Empty so that btnOk_Click's new Guid(Tag.ToString()) still parses when the
        /// user never picks them. Warehouse and product Tags get set by their pickers, and
        /// IsInputDataValid makes sure those pickers ran.
        /// </summary>
        private void InsertInitForm()
        {
            this.txtSecUnitName.Tag = new Guid();
            this.txtProductionOrder.Tag = new Guid();
            this.txtCustNo.Tag = new Guid();
        }
        #endregion
    

        #region Frame

        private void btnKala_Click(object sender, EventArgs e)
        {
            // The product list is filtered by warehouse, so a warehouse must be chosen first;
            // txtInv is read-only and is only filled together with its Tag.
            if (txtInv.Text == string.Empty)
            {
                FMessageBox.Show("ابتدا انبار را انتخاب نمایید", "انتخاب انبار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Both Tags must hold Guid text. In Insert mode the production-order Tag is
                // Guid.Empty unless an order was picked.
                FormKalaList frm = new FormKalaList(new Guid(txtInv.Tag.ToString()), new Guid(this.txtProductionOrder.Tag.ToString()));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.txtKalaNo.Text = frm.KalaSelect.KalaNo;
                    this.txtKalaNo.Tag = frm.KalaSelect.GKalaID;
                    this.txtKalaName.Text = frm.KalaSelect.KalaName;
                    this.txtKalaUnitName.Text = frm.KalaSelect.vahed1;
                    // Focus moves to the amount because it is the next required header field.
                    this.txtAmount.Focus();
                }
            }

        }

      
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it, with nothing saved.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Validation only checks that required fields are not empty; nothing is built or saved
            // when it fails.
            if (!IsInputDataValid())
                return;

            // A fresh model is filled from the controls instead of editing CurrentPinpFormula, so
            // the header values come only from what is on screen. The identity is copied over
            // separately two lines down.
            PinpFormulaModel PinpFormula = new PinpFormulaModel();
            PinpFormula.GPinpKalaID = new Guid(txtKalaNo.Tag.ToString());
            PinpFormula.KalaName = txtKalaName.Text;
            PinpFormula.KalaNo = txtKalaNo.Text;
            PinpFormula.Vahed1 = txtKalaUnitName.Text;
            PinpFormula.FormulaCode = txtPinpFormulaCode.Text;
            PinpFormula.GPinpFormulaID = CurrentPinpFormula.GPinpFormulaID;
            PinpFormula.FormulaName = txtPinpFormulaName.Text;
            // Decimal.Parse throws FormatException on non-numeric text; IsInputDataValid only
            // rules out empty text.
            PinpFormula.Amount = Decimal.Parse(txtAmount.Text);
            PinpFormula.GInvID = new Guid(this.txtInv.Tag.ToString());
            PinpFormula.InvName = this.txtInv.Text;
            PinpFormula.GProductionOrderId = new Guid(this.txtProductionOrder.Tag.ToString());
            PinpFormula.OrderNo = this.txtProductionOrder.Text;
            PinpFormula.GCustomerID = new Guid(this.txtCustNo.Tag.ToString());
            PinpFormula.CustNo = this.txtCustNo.Text;
            PinpFormula.CustName = this.txtCustName.Text;
            PinpFormula.FormulaStatusCode = 1;

            PinpFormula.GKalaSecUnitID = new Guid(txtSecUnitName.Tag.ToString());
            PinpFormula.SecUnitName = this.txtSecUnitName.Text;
            // Reads the numeric box's Value, not its Text, so the display format does not matter
            // here.
            PinpFormula.SecUnitQuantity = Decimal.Parse(this.txtSecUnitQuantity.Value.ToString());

            PinpFormula.LstPinpFormulaDetail = new List<PinpFormulaDetailModel>();

            // Detail objects are added by reference straight from the binding source. Each one
            // carries the LstPinpFormulaIng that RefreshIngData kept current, so items are saved
            // together with their detail.
            foreach (PinpFormulaDetailModel PinpFormulaDetail in PinpFormulaDetailBS)
            {
                PinpFormula.LstPinpFormulaDetail.Add(PinpFormulaDetail);
            }
            // Save may change the id (new id on insert, Guid.Empty on delete); keeping its result
            // lets the caller see that.
            CurrentPinpFormula = Save(PinpFormula);
                // The F5 shortcut reaches this method even when OK is hidden. In View mode Save
                // does nothing, but the dialog still closes with OK.
                DialogResult = DialogResult.OK;
           
        }

        /// <summary>
        /// Sends the model to the business layer according to FMode and returns it. Copy never
        /// reaches this switch as Copy because CopyInitForm already turned it into Insert; View,
        /// Print and unknown modes save nothing.
        /// </summary>
        private PinpFormulaModel Save(PinpFormulaModel PinpFormula)
        {
            PinpFormulaBLL PinpFormulaBLL = new PinpFormulaBLL();

            switch (FMode)
            {
                case FormMode.Insert:
                    // The business layer returns the new identity, which is stored back so
                    // CurrentPinpFormula refers to the inserted record.
                    PinpFormula.GPinpFormulaID=PinpFormulaBLL.Insert(PinpFormula, "");
                    break;
                case FormMode.Update:
                    PinpFormulaBLL.Update(PinpFormula, "");
                    break;
                case FormMode.Delete:
                    PinpFormulaBLL.Delete(PinpFormula, "");
                    // After deletion the id is cleared to Guid.Empty, telling the caller that no
                    // record remains.
                    PinpFormula.GPinpFormulaID = new Guid();
                    break;
                case FormMode.View:
                    break;
                default:
                    break;
            }
            return PinpFormula;
        }

        /// <summary>
        /// Checks run in order, and only the first failure is reported. Each check only tests for
        /// an empty string, so format and range checks, such as the amount parsing, happen
        /// elsewhere.
        /// </summary>
        private bool IsInputDataValid()
        {
            if (txtPinpFormulaCode.Text == string.Empty)
            {
                FMessageBox.Show("کد وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtPinpFormulaName.Text == string.Empty)
            {
                FMessageBox.Show("عنوان وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Warehouse and product are tested through their text because the pickers set Text and
            // Tag together, so non-empty text implies a usable Tag.
            if (txtInv.Text == string.Empty)
            {
                FMessageBox.Show("انبار وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtKalaNo.Text == string.Empty)
            {
                FMessageBox.Show("محصول وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtAmount.Text == string.Empty)
            {
                FMessageBox.Show("مقدار وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

       

        private void txtKalaNo_KeyDown(object sender, KeyEventArgs e)
        {
            // The product box is read-only, so Space or F3 acts as the way to open the picker from
            // the keyboard.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnKala_Click(null, null);
        }

       

        private void FormPinpFormula_KeyDown(object sender, KeyEventArgs e)
        {
            // Form-level shortcuts: Escape cancels, F5 saves. They are routed through the same
            // click handlers as the buttons, so the same validation and mode rules apply.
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

        #endregion

       
        #region GrdPinpFormulaDetail Event

        #region InitCustomEdit
        /// <summary>
        /// Puts the shared txtKalaIng text box in place as the editor for the detail grid's KalaNo
        /// column. The item grid's InitCustomEdit uses the same box, so only one cell can be edited
        /// with it at a time.
        /// </summary>
        private void GrdPinpFormulaDetail_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                // When editing starts with a typed character, the box starts with just that
                // character and the caret goes after it, so typing continues naturally.
                if (e.EditChar != char.MinValue && !txtKalaIng.ReadOnly)
                {
                    txtKalaIng.Text = e.EditChar.ToString();
                    txtKalaIng.SelectionStart = txtKalaIng.Text.Length;
                }
                else
                {
                    // When editing starts without a typed character, the box shows the cell's
                    // current code, or empty for a null cell, with the text selected.
                    if (e.Value == null)
                        txtKalaIng.Text = string.Empty;
                    else
                        txtKalaIng.Text = e.Value.ToString();

                    txtKalaIng.SelectionLength = txtKalaIng.Text.Length;
                }
                e.EditControl = txtKalaIng;
            }
        }
        #endregion
        #region EndCustomEdit
        /// <summary>
        /// Runs when the KalaNo editor closes and turns a typed product code into product id, name
        /// and unit on the row. The lookup runs only when the text differs from the cell's previous
        /// value.
        /// </summary>
        private void GrdPinpFormulaDetail_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            // A null previous value is treated as empty when something was typed, so the
            // comparison below sees a change; with nothing typed either, there is nothing to do.
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }


            if (e.Column.DataMember == "KalaNo")
            {

                if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    // The product lookup needs the row's warehouse. Without one the edit is left
                    // as it was and a warning is shown.
                    if (GrdPinpFormulaDetail.GetValue("GInvId") == null || new Guid(GrdPinpFormulaDetail.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Guid GInvID = new Guid(GrdPinpFormulaDetail.GetValue("GInvId").ToString());
                    // The typed code is committed to the cell before the lookup, so it stays even
                    // when the product turns out not to exist, until the branch below clears it.
                    e.DataChanged = true;
                    e.Value = txtKalaIng.Text;
                    KalaBLL KalaBusiness = new KalaBLL();
                    // The lookup is by code within the chosen warehouse, the global year and the
                    // company code.
                    KalaModel Kala = KalaBusiness.SelectByKalaNoAndInv(txtKalaIng.Text, GInvID, CGolobalValue.year, AHelper.GuCode, "");
                    // A result that differs from a blank KalaModel counts as found, and its id,
                    // name and unit are copied into the row's cells.
                    if (Kala != new KalaModel())
                    {

                        e.Row.Cells["GKalaId"].Value = Kala.GKalaID;
                        e.Row.Cells["KalaName"].Value = Kala.KalaName;
                        e.Row.Cells["Vahed1"].Value = Kala.vahed1;

                    }
                    else
                    {

                        // For an unknown code, the id is reset to Guid.Empty, which makes
                        // GrdPinpFormulaDetail_DataValid reject the row. The name cell shows a
                        // not-found message, and both the editor and the code cell are cleared.
                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaIng.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;

                    }
                }
            }
        }
        #endregion

        #region ColumnButtonClick
        /// <summary>
        /// Handles the ellipsis buttons of three detail columns: warehouse, product and second
        /// unit. It branches on the grid's current column rather than on the event arguments, which
        /// is why the F3 handler can call it with null arguments.
        /// </summary>
        private void GrdPinpFormulaDetail_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (GrdPinpFormulaDetail.CurrentColumn.DataMember == "InvName")
            {
                FormInvLookup frm = new FormInvLookup();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Warehouse name and id go into the grid cells first; the id is written as
                    // text because other handlers parse it back with new Guid(...ToString()).
                    this.GrdPinpFormulaDetail.CurrentRow.Cells["InvName"].Value = frm.CurrentInv.InvName;
                    this.GrdPinpFormulaDetail.SetValue("GInvId", frm.CurrentInv.GInvID.ToString());

                    // The bound model is written directly only when the current row is a stored
                    // record. On other row types, such as the new-row line, only the grid cells
                    // are set.
                    if (GrdPinpFormulaDetail.CurrentRow.RowType==RowType.Record)
                    {
                        (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).GInvID = frm.CurrentInv.GInvID;
                        (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).InvName = frm.CurrentInv.InvName;
                        GrdPinpFormulaDetail.Refetch();
                    }

                    // Picking a warehouse invalidates any product chosen earlier, so the product
                    // is cleared and the product list for the new warehouse opens straight away.
                    AutoOpenKalaListDetail(frm.CurrentInv.GInvID);
                }
            }
            else if (GrdPinpFormulaDetail.CurrentColumn.DataMember == "KalaNo")
            {
                // A warehouse must be set first. Null, empty and "0" all count as unset here,
                // whereas EndCustomEdit tests for Guid.Empty instead.
                if (((GrdPinpFormulaDetail.GetValue("GInvId") == null) || (GrdPinpFormulaDetail.GetValue("GInvId").ToString() == string.Empty)) || GrdPinpFormulaDetail.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    FormKalaList frm = new FormKalaList(new Guid(), new Guid(this.GrdPinpFormulaDetail.GetValue("GInvId").ToString()), false, "", 0, new Guid(), new Guid(), "", false);
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                       
                        // The shared editor box is synced too, so a later EndCustomEdit compares
                        // against the picked code and does not repeat the lookup.
                        txtKalaIng.Text = frm.KalaSelect.KalaNo;
                        this.GrdPinpFormulaDetail.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                        this.GrdPinpFormulaDetail.SetValue("GKalaId", frm.KalaSelect.GKalaID);
                        this.GrdPinpFormulaDetail.SetValue("KalaName", frm.KalaSelect.KalaName);
                        this.GrdPinpFormulaDetail.SetValue("Vahed1", frm.KalaSelect.vahed1);

                        if (GrdPinpFormulaDetail.CurrentRow.RowType == RowType.Record)
                        {
                            (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).GKalaID = frm.KalaSelect.GKalaID;
                            (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaName = frm.KalaSelect.KalaName;
                            (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).Vahed1 = frm.KalaSelect.vahed1;
                            (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaNo = frm.KalaSelect.KalaNo;
                            GrdPinpFormulaDetail.Refetch(); 
                        }
                        
                       
                    }
                
                }
            }
            else if (GrdPinpFormulaDetail.CurrentColumn.DataMember == "SecUnitName")
            {
                // A second unit belongs to a product, so nothing opens until the row has a
                // non-empty product id.
                if (GrdPinpFormulaDetail.GetValue("GKalaID") == null || GrdPinpFormulaDetail.GetValue("GKalaID").ToString() == new Guid().ToString()) return;
                FormkalaUnit FormKalaUnit = new FormkalaUnit(new Guid(GrdPinpFormulaDetail.GetValue("GKalaID").ToString()));

                if (FormKalaUnit.ShowDialog() == DialogResult.OK)
                {
                    this.GrdPinpFormulaDetail.SetValue("SecUnitName", FormKalaUnit.SecondaryUnit.SecUnitName);
                    // On the detail grid the chosen unit's id goes into the GKalaSecUnitID column
                    // and model property.
                    this.GrdPinpFormulaDetail.SetValue("GKalaSecUnitID", FormKalaUnit.SecondaryUnit.GSecUnitID);

                    if (GrdPinpFormulaDetail.CurrentRow.RowType == RowType.Record)
                    {
                        (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).SecUnitName = FormKalaUnit.SecondaryUnit.SecUnitName;
                        (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).GKalaSecUnitID = FormKalaUnit.SecondaryUnit.GSecUnitID;
                        GrdPinpFormulaDetail.Refetch();
                    }
                }

            }
        }
        #endregion

        #region AutoOpenKalaListDetail
        /// <summary>
        /// Clears the current detail row's product in both the grid and the model before showing
        /// the product list for the given warehouse. If the user cancels the list, the row is left
        /// with no product, not one from the previous warehouse.
        /// </summary>
        private void AutoOpenKalaListDetail(Guid GInvID)
        {
            this.txtKalaIng.Text = "";
            this.GrdPinpFormulaDetail.SetValue("KalaNo", "");
            this.GrdPinpFormulaDetail.SetValue("GKalaId", new Guid());
            this.GrdPinpFormulaDetail.SetValue("KalaName", "");
            this.GrdPinpFormulaDetail.SetValue("Vahed1", "");

            if (GrdPinpFormulaDetail.CurrentRow.RowType == RowType.Record)
            {
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).GKalaID = new Guid();
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaName = "";
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).Vahed1 = "";
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaNo = "";
            }
            FormKalaList frm = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtKalaIng.Text = frm.KalaSelect.KalaNo;
                this.GrdPinpFormulaDetail.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                this.GrdPinpFormulaDetail.SetValue("GKalaId", frm.KalaSelect.GKalaID);
                this.GrdPinpFormulaDetail.SetValue("KalaName", frm.KalaSelect.KalaName);
                this.GrdPinpFormulaDetail.SetValue("Vahed1", frm.KalaSelect.vahed1);

                if (GrdPinpFormulaDetail.CurrentRow.RowType == RowType.Record)
                {
                    (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).GKalaID = frm.KalaSelect.GKalaID;
                    (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaName = frm.KalaSelect.KalaName;
                    (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).Vahed1 = frm.KalaSelect.vahed1;
                    (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaNo = frm.KalaSelect.KalaNo;
                    // Refetch redraws the grid from the model values just written, so the visible
                    // cells match the bound object.
                    GrdPinpFormulaDetail.Refetch();
                }
            }
        }
        #endregion

        #region AddingRecord
        /// <summary>
        /// New detail rows are accepted only when GrdPinpFormulaDetail_DataValid passes; otherwise
        /// the add is cancelled and the row stays in edit.
        /// </summary>
        private void GrdPinpFormulaDetail_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!GrdPinpFormulaDetail_DataValid())
                e.Cancel = true;
        }
        #endregion

        #region GrdPinpFormulaDetail_DataValid
        /// <summary>
        /// A detail row is valid only when it has a non-empty product id, a non-empty warehouse id,
        /// and an Amount whose text is neither empty nor "0". Amount is filled by CalcAmount from
        /// the standard quantity plus the loss.
        /// </summary>
        private bool GrdPinpFormulaDetail_DataValid()
        {
            if (new Guid(this.GrdPinpFormulaDetail.GetValue("GKalaId").ToString()) == new Guid())
                return false;

            if (this.GrdPinpFormulaDetail.GetValue("GInvId") != null)
            {
                if (new Guid(this.GrdPinpFormulaDetail.GetValue("GInvId").ToString()) == new Guid())
                    return false;
            }
            else
                return false;

            if (this.GrdPinpFormulaDetail.GetValue("Amount").ToString() == string.Empty || this.GrdPinpFormulaDetail.GetValue("Amount").ToString() == "0")
                return false;


            return true;
        }
        #endregion

        #region DeletingRecord
        /// <summary>
        /// Deletion goes ahead only when the user answers Yes; any other answer cancels it.
        /// </summary>
        private void GrdPinpFormulaDetail_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }
        #endregion

        #region GrdPinpFormulaDetail_KeyDown
        /// <summary>
        /// F3 in the detail grid opens the picker for the current column, just as clicking the
        /// cell's button does.
        /// </summary>
        private void GrdPinpFormulaDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdPinpFormulaDetail_ColumnButtonClick(null, null);
            }
        }
        #endregion

        #region RecordsDeleted
        /// <summary>
        /// Redraws the grid after deletion so row indexes and the fixed total row reflect the
        /// remaining records.
        /// </summary>
        private void GrdPinpFormulaDetail_RecordsDeleted(object sender, EventArgs e)
        {
            GrdPinpFormulaDetail.Refetch();
        }
        #endregion

        #region CellEdited
        /// <summary>
        /// Keeps the percentage and the standard quantity consistent with the header amount, and
        /// recomputes the row's Amount. Editing one of the two fields derives the other; editing
        /// the loss only recomputes Amount.
        /// </summary>
        private void GrdPinpFormulaDetail_CellEdited(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.DataMember == "KalaPercent")
            {
                // A missing or zero percentage leaves the row as it is.
                if (this.GrdPinpFormulaDetail.GetValue("KalaPercent") == null || decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaPercent").ToString()) == 0) return;
                // Prefixing "0" lets empty header text parse as 0 instead of throwing. For
                // example, "" becomes "0" and "25" becomes "025", which is 25. A zero header
                // amount stops the calculation.
                if (decimal.Parse("0" + txtAmount.Text) == 0) return;

                decimal KalaPercent = decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaPercent").ToString());
                decimal Amount = decimal.Parse("0" + txtAmount.Text);
                // The standard quantity is that percentage of the header amount. For example, with
                // amount 200 and percent 15, KalaStandard = 15 * 200 / 100 = 30.
                GrdPinpFormulaDetail.SetValue("KalaStandard", (KalaPercent * Amount) / 100);

                CalcAmount();
            }
            else if (e.Column.DataMember == "KalaStandard")
            {
                if (this.GrdPinpFormulaDetail.GetValue("KalaStandard") == null || decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaStandard").ToString()) == 0) return;
                // This guard also prevents a division by zero in the percentage formula below.
                if (decimal.Parse("0" + txtAmount.Text) == 0) return;

                decimal KalaStandard = decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaStandard").ToString());
                decimal Amount = decimal.Parse("0" + txtAmount.Text);
                // This is the inverse of the percentage case. For example, standard 30 with amount
                // 200 gives KalaPercent = 30 * 100 / 200 = 15.
                GrdPinpFormulaDetail.SetValue("KalaPercent", (KalaStandard * 100) / Amount);
                CalcAmount();
            }
            else if (e.Column.DataMember == "KalaLoss")
            {
                CalcAmount();
            }
        }
        #endregion

        #region UpdatingRecord
        /// <summary>
        /// Edits to existing detail rows go through the same validation as new rows, and a failing
        /// edit is cancelled.
        /// </summary>
        private void GrdPinpFormulaDetail_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!GrdPinpFormulaDetail_DataValid())
                e.Cancel = true;
        }
        #endregion


        #endregion

        #region InitCustomEdit
        /// <summary>
        /// Does the same for the item grid's KalaNo column, using the shared txtKalaIng box. It
        /// does nothing while there are no detail rows, because items always belong to the current
        /// detail.
        /// </summary>
        private void GrdPinpFormulaIng_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (PinpFormulaDetailBS.Count == 0) return;
            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != char.MinValue && !txtKalaIng.ReadOnly)
                {
                    txtKalaIng.Text = e.EditChar.ToString();
                    txtKalaIng.SelectionStart = txtKalaIng.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaIng.Text = string.Empty;
                    else
                        txtKalaIng.Text = e.Value.ToString();

                    txtKalaIng.SelectionLength = txtKalaIng.Text.Length;
                }
                e.EditControl = txtKalaIng;
            }
        }
        #endregion

        #region EndCustomEdit
        /// <summary>
        /// Same code-to-product lookup as the detail grid's EndCustomEdit, applied to the current
        /// item row and skipped entirely when no detail exists.
        /// </summary>
        private void GrdPinpFormulaIng_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            if (PinpFormulaDetailBS.Count == 0) return;

              
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }

            if (e.Column.DataMember == "KalaNo")
            {

                if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    // The item row's own warehouse is used, which may differ from the header
                    // warehouse.
                    if (GrdPinpFormulaIng.GetValue("GInvId") == null || new Guid(GrdPinpFormulaIng.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Guid GInvID = new Guid(GrdPinpFormulaIng.GetValue("GInvId").ToString());
                    e.DataChanged = true;
                    e.Value = txtKalaIng.Text;
                    KalaBLL KalaBusiness = new KalaBLL();
                    KalaModel Kala = KalaBusiness.SelectByKalaNoAndInv(txtKalaIng.Text, GInvID, CGolobalValue.year, AHelper.GuCode, "");
                    // Found products fill id, name and unit. Otherwise the id goes to Guid.Empty,
                    // which makes GrdPinpFormulaIng_DataValid reject the row.
                    if (Kala != new KalaModel())
                    {

                        e.Row.Cells["GKalaId"].Value = Kala.GKalaID;
                        e.Row.Cells["KalaName"].Value = Kala.KalaName;
                        e.Row.Cells["Vahed1"].Value = Kala.vahed1;

                    }
                    else
                    {

                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaIng.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;

                    }
                }
            }
        }
        #endregion

        #region ColumnButtonClick
        /// <summary>
        /// Item-grid counterpart of GrdPinpFormulaDetail_ColumnButtonClick, covering warehouse,
        /// product and second unit. Nothing opens while the detail list is empty.
        /// </summary>
        private void GrdPinpFormulaIng_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (PinpFormulaDetailBS.Count == 0) return;

            if (GrdPinpFormulaIng.CurrentColumn.DataMember == "InvName")
            {
                FormInvLookup frm = new FormInvLookup();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.GrdPinpFormulaIng.CurrentRow.Cells["InvName"].Value = frm.CurrentInv.InvName;
                    this.GrdPinpFormulaIng.SetValue("GInvId", frm.CurrentInv.GInvID.ToString());

                    if (GrdPinpFormulaIng.CurrentRow.RowType == RowType.Record)
                    {
                        (PinpFormulaIngBS.Current as PinpFormulaIngModel).GInvID = frm.CurrentInv.GInvID;
                        (PinpFormulaIngBS.Current as PinpFormulaIngModel).InvName = frm.CurrentInv.InvName;
                        GrdPinpFormulaIng.Refetch();
                    }

                    // As in the detail grid, choosing a warehouse clears the item's product and
                    // opens the product list for that warehouse.
                    AutoOpenKalaListIng(frm.CurrentInv.GInvID);
                }
            }
            else if (GrdPinpFormulaIng.CurrentColumn.DataMember == "KalaNo")
            {
                // Null, empty and "0" all count as no warehouse chosen for this item.
                if (((GrdPinpFormulaIng.GetValue("GInvId") == null) || (GrdPinpFormulaIng.GetValue("GInvId").ToString() == string.Empty)) || GrdPinpFormulaIng.GetValue("GInvId").ToString()=="0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    FormKalaList frm = new FormKalaList(new Guid(), new Guid(this.GrdPinpFormulaIng.GetValue("GInvId").ToString()), false, "", 0, new Guid(), new Guid(), "", false);
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                        txtKalaIng.Text = frm.KalaSelect.KalaNo;
                        this.GrdPinpFormulaIng.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                        this.GrdPinpFormulaIng.SetValue("GKalaId", frm.KalaSelect.GKalaID);
                        this.GrdPinpFormulaIng.SetValue("KalaName", frm.KalaSelect.KalaName);
                        this.GrdPinpFormulaIng.SetValue("Vahed1", frm.KalaSelect.vahed1);

                        if (GrdPinpFormulaIng.CurrentRow.RowType == RowType.Record)
                        {
                            (PinpFormulaIngBS.Current as PinpFormulaIngModel).GKalaID= frm.KalaSelect.GKalaID;
                            (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaName= frm.KalaSelect.KalaName;
                            (PinpFormulaIngBS.Current as PinpFormulaIngModel).Vahed1=frm.KalaSelect.vahed1;
                            (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaNo=frm.KalaSelect.KalaNo;
                            GrdPinpFormulaIng.Refetch(); 
                        }
                        
                       
                    }
                
                }
            }
            else if (GrdPinpFormulaIng.CurrentColumn.DataMember == "SecUnitName")
            {
                // No unit picker opens until the item row has a non-empty product id.
                if (GrdPinpFormulaIng.GetValue("GKalaID") == null || GrdPinpFormulaIng.GetValue("GKalaID").ToString() == new Guid().ToString()) return;
                FormkalaUnit FormKalaUnit = new FormkalaUnit(new Guid(GrdPinpFormulaIng.GetValue("GKalaID").ToString()));

                if (FormKalaUnit.ShowDialog() == DialogResult.OK)
                {
                    this.GrdPinpFormulaIng.SetValue("SecUnitName", FormKalaUnit.SecondaryUnit.SecUnitName);
                    // Item rows keep the chosen unit id in the GSecUnitId column and property,
                    // while detail rows use GKalaSecUnitID.
                    this.GrdPinpFormulaIng.SetValue("GSecUnitId", FormKalaUnit.SecondaryUnit.GSecUnitID);

                    if (GrdPinpFormulaIng.CurrentRow.RowType == RowType.Record)
                    {
                        (PinpFormulaIngBS.Current as PinpFormulaIngModel).SecUnitName = FormKalaUnit.SecondaryUnit.SecUnitName;
                        (PinpFormulaIngBS.Current as PinpFormulaIngModel).GSecUnitId = FormKalaUnit.SecondaryUnit.GSecUnitID;
                        GrdPinpFormulaIng.Refetch();
                    }
                }
                
            }
        }
        #endregion

        #region AutoOpenKalaListIng
        /// <summary>
        /// Clears the current item row's product in grid and model, then offers the product list
        /// for the given warehouse. It stops early when there is no detail to attach items to.
        /// </summary>
        private void AutoOpenKalaListIng(Guid GInvID)
        {
            if (PinpFormulaDetailBS.Count == 0) return;
            this.txtKalaIng.Text = "";
            this.GrdPinpFormulaIng.SetValue("KalaNo", "");
            this.GrdPinpFormulaIng.SetValue("GKalaId", new Guid());
            this.GrdPinpFormulaIng.SetValue("KalaName", "");
            this.GrdPinpFormulaIng.SetValue("Vahed1", "");
            if (GrdPinpFormulaIng.CurrentRow.RowType == RowType.Record)
            {
                (PinpFormulaIngBS.Current as PinpFormulaIngModel).GKalaID =new Guid();
                (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaName ="";
                (PinpFormulaIngBS.Current as PinpFormulaIngModel).Vahed1 ="";
                (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaNo ="";
            }
            FormKalaList frm = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtKalaIng.Text = frm.KalaSelect.KalaNo;
                this.GrdPinpFormulaIng.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                this.GrdPinpFormulaIng.SetValue("GKalaId", frm.KalaSelect.GKalaID);
                this.GrdPinpFormulaIng.SetValue("KalaName", frm.KalaSelect.KalaName);
                this.GrdPinpFormulaIng.SetValue("Vahed1", frm.KalaSelect.vahed1);

                if (GrdPinpFormulaIng.CurrentRow.RowType == RowType.Record)
                {
                    (PinpFormulaIngBS.Current as PinpFormulaIngModel).GKalaID = frm.KalaSelect.GKalaID;
                    (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaName = frm.KalaSelect.KalaName;
                    (PinpFormulaIngBS.Current as PinpFormulaIngModel).Vahed1 = frm.KalaSelect.vahed1;
                    (PinpFormulaIngBS.Current as PinpFormulaIngModel).KalaNo = frm.KalaSelect.KalaNo;
                    GrdPinpFormulaIng.Refetch();
                }


            }
        }
        #endregion

        #region AddingRecord
        /// <summary>
        /// New item rows are accepted only when GrdPinpFormulaIng_DataValid passes.
        /// </summary>
        private void GrdPinpFormulaIng_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!GrdPinpFormulaIng_DataValid())
                e.Cancel = true;
        }
        #endregion
 

        #region RefreshIngData
        /// <summary>
        /// Replaces the current detail's item list with the item binding source's contents, so
        /// edits made in the item grid reach the objects that btnOk_Click saves. It assumes a
        /// current detail whose LstPinpFormulaIng is not null.
        /// </summary>
        private void RefreshIngData()
        {
            (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).LstPinpFormulaIng.Clear();
            // The binding source holds its own list, filled one item at a time in
            // PinpFormulaDetailBS_PositionChanged, so adding and removing rows there does not
            // change the detail's list by itself.
            foreach (PinpFormulaIngModel PinpFormulaIng in PinpFormulaIngBS)
            {
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).LstPinpFormulaIng.Add(PinpFormulaIng);
            }
        }
        #endregion

        #region GrdPinpFormulaIng_DataValid
        /// <summary>
        /// An item row is valid only when a detail exists and the row has a non-empty product id, a
        /// non-empty warehouse id, and an IngAmount whose text is neither empty nor "0".
        /// </summary>
        private bool GrdPinpFormulaIng_DataValid()
        {
            if (PinpFormulaDetailBS.Count == 0) return false;
            if (new Guid(this.GrdPinpFormulaIng.GetValue("GKalaId").ToString()) == new Guid())
                return false;

            if (this.GrdPinpFormulaIng.GetValue("GInvId") != null)
            {
                if (new Guid(this.GrdPinpFormulaIng.GetValue("GInvId").ToString()) == new Guid())
                    return false;
            }
            else
                return false;

            if (this.GrdPinpFormulaIng.GetValue("IngAmount").ToString() == string.Empty || this.GrdPinpFormulaIng.GetValue("IngAmount").ToString() == "0")
                return false;


            return true;
        }
        #endregion

        #region DeletingRecord
        /// <summary>
        /// Item rows are deleted only after the user confirms with Yes.
        /// </summary>
        private void GrdPinpFormulaIng_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }
        #endregion

        #region GrdPinpFormulaIng_KeyDown
        /// <summary>
        /// F3 opens the picker for the item grid's current column.
        /// </summary>
        private void GrdPinpFormulaIng_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdPinpFormulaIng_ColumnButtonClick(null, null);
            }
        }
        #endregion

        #region RecordsDeleted
        private void GrdPinpFormulaIng_RecordsDeleted(object sender, EventArgs e)
        {
            GrdPinpFormulaIng.Refetch();
            // After the grid drops rows, the current detail's list is rebuilt so the deleted items
            // are not saved.
            RefreshIngData();
        }
        #endregion

        #region RecordAdded
        private void GrdPinpFormulaIng_RecordAdded(object sender, EventArgs e)
        {
            // A newly committed item is copied into the current detail's list right away.
            RefreshIngData();
        }
        #endregion

        #region RecordUpdated
        private void GrdPinpFormulaIng_RecordUpdated(object sender, EventArgs e)
        {
            // The list is rebuilt after updates as well, keeping the detail's list in the same
            // order and with the same members as the grid.
            RefreshIngData();
        }
        #endregion

        #region UpdatingRecord
        /// <summary>
        /// Edits to item rows are cancelled when the row fails GrdPinpFormulaIng_DataValid.
        /// </summary>
        private void GrdPinpFormulaIng_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!GrdPinpFormulaIng_DataValid())
                e.Cancel = true;
        }

        #endregion

        #region Form Event

        #region FormLoad
        /// <summary>
        /// In Print mode the report is shown before the form appears and Close is then requested;
        /// the lines after that block still run in this call. Otherwise the form is resized to fill
        /// the primary screen's working area.
        /// </summary>
        private void FormPinpFormula_Load(object sender, EventArgs e)
        {
            if (FMode == FormMode.Print)
            {
                this.PrintPinpFormula();
                Close();
            }
            this.Location = new Point(0, 0);
            this.Size = Screen.PrimaryScreen.WorkingArea.Size;

            // The handler is attached here, after the constructor has already bound the details,
            // and is then called once by hand so the item grid shows the first detail's items.
            PinpFormulaDetailBS.PositionChanged += new EventHandler(PinpFormulaDetailBS_PositionChanged);
            PinpFormulaDetailBS_PositionChanged(null, null);
         
        }

        /// <summary>
        /// Each time the detail selection moves, the item binding source is emptied and refilled
        /// from the newly current detail's LstPinpFormulaIng. With no details, the item grid stays
        /// empty.
        /// </summary>
        private void PinpFormulaDetailBS_PositionChanged(object sender, EventArgs e)
        {
            this.PinpFormulaIngBS.Clear();
            if (PinpFormulaDetailBS.Count == 0) return;
            var PinpFormulaDetail = PinpFormulaDetailBS.Current as PinpFormulaDetailModel;
            foreach (PinpFormulaIngModel PinpFormulaIng in PinpFormulaDetail.LstPinpFormulaIng)
            {
                PinpFormulaIngBS.Add(PinpFormulaIng);
            }
            // Refetch makes the item grid redraw from the refilled binding source.
            GrdPinpFormulaIng.Refetch();
        }
        #endregion

        #region Print

        /// <summary>
        /// Starts from the base form's parameter list and adds header values from the text boxes as
        /// named report parameters. It then opens the PinpFormula.frx report under ReportPath, with
        /// the detail rows as its data.
        /// </summary>
        private void PrintPinpFormula()
        {
            List<DORSANEXParameter> DORSANEXParameters = SetReportParameters();

            DORSANEXParameter PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "انبار",
                ParameterValue = this.txtInv.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "کد فرمول",
                ParameterValue = this.txtPinpFormulaCode.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "عنوان فرمول",
                ParameterValue = this.txtPinpFormulaName.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "کد کالا",
                ParameterValue = this.txtKalaNo.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "نام کالا",
                ParameterValue = this.txtKalaName.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "واحد شمارش",
                ParameterValue = this.txtKalaUnitName.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            PinpFormulaResult = new DORSANEXParameter()
            {
                ParameterName = "مقدار مصرفی",
                ParameterValue = this.txtAmount.Text
            };
            DORSANEXParameters.Add(PinpFormulaResult);
            // The report's data is the detail binding source's DataSource as loaded by
            // UpdateInitForm; the header values travel only as parameters.
            FormFastReport FrmReport = new FormFastReport(PinpFormulaDetailBS.DataSource, ReportPath + "PinpFormula.frx", DORSANEXParameters, LogoPath, "");
            FrmReport.ShowDialog();

        }
        #endregion

       
        #region Forms Element Event

        #region btnInv_Click
        /// <summary>
        /// Choosing a warehouse is allowed only in Insert and Update. Copy counts as Insert here,
        /// while Delete, View and Print return at once.
        /// </summary>
        private void btnInv_Click(object sender, EventArgs e)
        {
            if (FMode != FormMode.Insert && FMode != FormMode.Update) return;
            FormInvLookup frm = new FormInvLookup();
            if (frm.ShowDialog() != DialogResult.OK) return;
            this.txtInv.Text = frm.CurrentInv.InvName;
            // Tag receives the warehouse Guid that btnKala_Click and btnOk_Click parse back.
            this.txtInv.Tag = frm.CurrentInv.GInvID;

        }
        #endregion

        #region txtInv_KeyDown
        private void txtInv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnInv_Click(null, null);
        }
        #endregion

        #region btnSecUnit_Click
        private void btnSecUnit_Click(object sender, EventArgs e)
        {
            // Units are listed per product, so a product must be chosen first; its Guid comes from
            // txtKalaNo.Tag.
            if (this.txtKalaNo.Text == "") return;
            FormkalaUnit FormKalaUnit = new FormkalaUnit(new Guid(txtKalaNo.Tag.ToString()));
            if (FormKalaUnit.ShowDialog() == DialogResult.OK)
            {
                this.txtSecUnitName.Text = FormKalaUnit.SecondaryUnit.SecUnitName;
                // The unit's id goes into the Tag, replacing the Guid.Empty set by InsertInitForm,
                // and btnOk_Click saves it as GKalaSecUnitID.
                this.txtSecUnitName.Tag = FormKalaUnit.SecondaryUnit.GSecUnitID;

            }
        }
        #endregion

        #region txtSecUnitName_KeyDown
        /// <summary>
        /// The second-unit box is read-only, so Space or F3 opens the unit picker.
        /// </summary>
        private void txtSecUnitName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSecUnit_Click(null, null);
        }
        #endregion

        #region btnProductionOrder_Click
        /// <summary>
        /// Picking a production order fills the order and its customer together; their Guids go
        /// into the Tags that btnOk_Click saves. This handler has no mode check of its own.
        /// </summary>
        private void btnProductionOrder_Click(object sender, EventArgs e)
        {
            FormProductionOrderLOV frm = new FormProductionOrderLOV(false);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtProductionOrder.Text = frm.ProductionOrder.OrderNo;
                txtProductionOrder.Tag = frm.ProductionOrder.GProductionOrderId;

                txtCustNo.Text = frm.ProductionOrder.CustNo;
                txtCustName.Text = frm.ProductionOrder.CustName;
                txtCustNo.Tag = frm.ProductionOrder.GCustomerID;
            }
        }
        #endregion

        #region txtProductionOrder_KeyDown
        private void txtProductionOrder_KeyDown(object sender, KeyEventArgs e)
        {
            // Space or F3 opens the production-order list, because the box is read-only.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnProductionOrder_Click(null, null);
        }
        #endregion
        #endregion
        #endregion


        /// <summary>
        /// Recomputes the current detail row's Amount as its standard quantity plus its loss, for
        /// example 30 + 2 = 32. It writes the result to the grid cell, and for stored records to
        /// the bound model as well. Both KalaPercent and KalaStandard must already hold numeric
        /// values, because both are parsed.
        /// </summary>
        private void CalcAmount()
        {
            // A missing loss is set to 0 first, so the sum below always has a value.
            if (GrdPinpFormulaDetail.GetValue("KalaLoss") == null) GrdPinpFormulaDetail.SetValue("KalaLoss", 0);

            // The percentage is not part of the sum; it is read only so it can be copied into the
            // model together with the other values.
            decimal KalaPercent = decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaPercent").ToString());
            decimal KalaStandard = decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaStandard").ToString());
            decimal KalaLoss = decimal.Parse(this.GrdPinpFormulaDetail.GetValue("KalaLoss").ToString());
            decimal Amount = KalaStandard + KalaLoss;
            GrdPinpFormulaDetail.SetValue("Amount", Amount);

            // As in the pickers, only a stored record's model is written directly; the new-row
            // line keeps its values in the grid cells until it is added.
            if (GrdPinpFormulaDetail.CurrentRow.RowType==RowType.Record)
            {
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaPercent = KalaPercent;
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaStandard = KalaStandard;
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).KalaLoss = KalaLoss;
                (PinpFormulaDetailBS.Current as PinpFormulaDetailModel).Amount = Amount;
                GrdPinpFormulaDetail.Refetch();
            }
        }
    }
}
