/*
 * Handles the formula edit form's save path and its ingredients grid. The OK button (or F5) runs
 * header validation, then copies the header fields into a new FormulaModel. It pushes the header's
 * sale request, cost centre/project and consumption-unit values into every row of the six child
 * binding sources and hands the result to Save, which acts according to FMode. The ingredients
 * grid gets product numbers through a custom text-box editor or lookup dialogs, checks each row
 * before the grid commits it, and keeps KalaPercent and KalaStandard in step using the header
 * amount in txtAmount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using Janus.Windows.GridEX;
using BuyAndSale;
using BuyAndSale.Entity;






namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormula : frmBase
    {
        
        #region btnOk_Click
        /// <summary>
        /// Builds the full formula from the form and persists it. Validation must pass first,
        /// because the decimal.Parse on txtAmount further down relies on it. The Tag values of
        /// txtKalaNo, txtInvCode, txtLastProductCode, txtProductionOrder, txtCustName and
        /// txtSecUnitName are read with no null check, so each must already hold a Guid string; a
        /// null Tag throws and a non-Guid text throws FormatException.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!IsInputDataValid()) return;

            FormulaModel Formula = new FormulaModel();

            Formula.GProductId = new Guid(txtKalaNo.Tag.ToString());
            Formula.ProductName = txtKalaName.Text;
            Formula.ProductCode = txtKalaNo.Text;
            Formula.ProductUnit = txtKalaUnitName.Text;
            Formula.FormulaCode = txtFormulaCode.Text;
            Formula.FormulaDesc = txtFormulaDesc.Text;
            Formula.GFormulaId = CurrentFormula.GFormulaId;

            Formula.FormulaName = txtFormulaName.Text;
            Formula.FormulaDate = txtFormulaDate.Text;
            // Validation ensures this text is not empty and is numeric.
            Formula.Amount = decimal.Parse(txtAmount.Text);
            Formula.GInvID = new System.Guid(txtInvCode.Tag.ToString());
            Formula.InvCode = txtInvCode.Text;
            Formula.InvName = txtInvName.Text;
            
            Formula.GLastProductId = new Guid(txtLastProductCode.Tag.ToString());
            Formula.LastProductCode = txtLastProductCode.Text;
            Formula.LastProductFaniNo = txtLastProductFaniNo.Text;
            Formula.LastProductName = txtLastProductName.Text;
            Formula.LastProductVahed = txtLastProductVahed.Text;
            // A production order, a customer and a secondary unit are required in the same way,
            // since their Tags are converted unconditionally.
            Formula.GProductionOrderId = new Guid(txtProductionOrder.Tag.ToString());
            Formula.OrderNo = txtProductionOrder.Text;
            Formula.GCustomerID = new Guid(txtCustName.Tag.ToString());
            Formula.CustName = txtCustName.Text;
            Formula.FormulaStatusCode = (Byte)EnumFormulaStatus.فعال;
             Formula.GKalaSecUnitID = new Guid(txtSecUnitName.Tag.ToString());
            Formula.SecUnitName = txtSecUnitName.Text ;
            // The secondary-unit quantity is taken from the control's Value rather than its Text,
            // so it is parsed from whatever that value prints as.
            Formula.SecUnitQuantity = decimal.Parse(txtSecUnitQuantity.Value.ToString());
            // The sale request, consumption unit and the two cost-centre/project ids are optional.
            // They are converted only when a Tag is set; otherwise the model keeps its own default
            // for those properties.
            if (txtSaleReqNo.Tag != null) Formula.GSaleRequestID = new Guid(txtSaleReqNo.Tag.ToString());
            Formula.SaleRequestNo = txtSaleReqNo.Text;
            Formula.SaleReqCustName = txtSaleReqName.Text;
            if (txtMasrafUnitCode.Tag != null) Formula.MasrafUnitId = new Guid(txtMasrafUnitCode.Tag.ToString());
            Formula.MasrafUnitCode = txtMasrafUnitCode.Text;
            Formula.MasrafUnitName = txtMasrafUnitName.Text;
            if (txtVcpCode1.Tag != null) Formula.CenterProjectId1 = new Guid(txtVcpCode1.Tag.ToString());
            Formula.VcpCode1 = txtVcpCode1.Text;
            Formula.VcpName1 = txtVcpName1.Text;
            if (txtVcpCode2.Tag != null) Formula.CenterProjectId2 = new Guid(txtVcpCode2.Tag.ToString());
            Formula.VcpCode2 = txtVcpCode2.Text;
            Formula.VcpName2 = txtVcpName2.Text;

            // Each child loop adds the very objects held by its binding source to the model's list
            // and mutates them in place. The stamped header values therefore also stay on the rows
            // shown in the grids after saving.
            Formula.LstIngredients = new List<IngredientsModel>();
            foreach (IngredientsModel m in IngredientsBS)
            {
                m.GSaleRequestID = Formula.GSaleRequestID;
                m.SaleRequestNo = Formula.SaleRequestNo;
                m.SaleReqCustName = Formula.SaleReqCustName;
                m.CenterProjectId1 = Formula.CenterProjectId1;
                m.CenterProjectId2 = Formula.CenterProjectId2;
                m.VcpCode1 = Formula.VcpCode1;
                m.VcpCode2 = Formula.VcpCode2;
                m.VcpName1 = Formula.VcpName1;
                m.VcpName2 = Formula.VcpName2;
                m.MasrafUnitId = Formula.MasrafUnitId;
                m.MasrafUnitCode = Formula.MasrafUnitCode;
                m.MasrafUnitName = Formula.MasrafUnitName;
                //اگر انبار تخصیص را خالی ارسال کنیم مشکل به وجود می اید 
                 if (m.GTaminInvID ==new Guid()) m.GTaminInvID=m.GInvID;
                Formula.LstIngredients.Add(m);
            }
            Formula.LstCapsule = new List<CapsuleModel>();
            foreach (CapsuleModel m in CapsuleBS)
            {
                m.GSaleRequestID = Formula.GSaleRequestID;
                m.SaleRequestNo = Formula.SaleRequestNo;
                m.SaleReqCustName = Formula.SaleReqCustName;
                m.CenterProjectId1 = Formula.CenterProjectId1;
                m.CenterProjectId2 = Formula.CenterProjectId2;
                m.VcpCode1 = Formula.VcpCode1;
                m.VcpCode2 = Formula.VcpCode2;
                m.VcpName1 =Formula.VcpName1;
                m.VcpName2 =Formula.VcpName2;
                m.MasrafUnitId =Formula.MasrafUnitId;
                m.MasrafUnitCode =Formula.MasrafUnitCode;
                m.MasrafUnitName =Formula.MasrafUnitName;
                Formula.LstCapsule.Add(m);
            }
            // Quality-control rows get the same header stamping, and any null description,
            // standard range or test-resource text is replaced with "-".
            Formula.LstQualityControl = new List<QualityControlModel>();
            foreach (QualityControlModel d in QualityControlBS)
            {
                //اگر فیلد را خالی ارسال کنیم مشکل به وجود می اید 
                d.GSaleRequestID = Formula.GSaleRequestID;
                d.SaleRequestNo = Formula.SaleRequestNo;
                d.SaleReqCustName = Formula.SaleReqCustName;
                d.CenterProjectId1 = Formula.CenterProjectId1;
                d.CenterProjectId2 = Formula.CenterProjectId2;
                d.VcpCode1 = Formula.VcpCode1;
                d.VcpCode2 = Formula.VcpCode2;
                d.VcpName1 = Formula.VcpName1;
                d.VcpName2 = Formula.VcpName2;
                d.MasrafUnitId = Formula.MasrafUnitId;
                d.MasrafUnitCode = Formula.MasrafUnitCode;
                d.MasrafUnitName = Formula.MasrafUnitName;
                if (d.QualityControlDesc == null) d.QualityControlDesc = "-";
                if (d.StandardRange == null) d.StandardRange = "-";
                if (d.TestResources == null) d.TestResources = "-";

                Formula.LstQualityControl.Add(d);
            }
            Formula.LstLossProduct = new List<LossProductModel>();
            foreach (LossProductModel l in LossProductBS)
            {
                l.GSaleRequestID = Formula.GSaleRequestID;
                l.SaleRequestNo = Formula.SaleRequestNo;
                l.SaleReqCustName = Formula.SaleReqCustName;
                l.CenterProjectId1 = Formula.CenterProjectId1;
                l.CenterProjectId2 = Formula.CenterProjectId2;
                l.VcpCode1 = Formula.VcpCode1;
                l.VcpCode2 = Formula.VcpCode2;
                l.VcpName1 = Formula.VcpName1;
                l.VcpName2 = Formula.VcpName2;
                l.MasrafUnitId = Formula.MasrafUnitId;
                l.MasrafUnitCode = Formula.MasrafUnitCode;
                l.MasrafUnitName = Formula.MasrafUnitName;
                Formula.LstLossProduct.Add(l);
            }
            // Work-station rows get the header stamping too. Empty time fields are filled with
            // zero strings in fixed formats, and each field has its own format: two kinds of
            // "00:00:00", "0000:00" for SetupTime and "0000:00:00" for wFunction.
            Formula.LstFormulaToWorkStation = new List<FormulaToWorkStationModel>();
            foreach (FormulaToWorkStationModel bh in FormulaToWorkStationBS)
            {
                //اگر فیلد را خالی ارسال کنیم مشکل به وجود می اید 
                bh.GSaleRequestID = Formula.GSaleRequestID;
                bh.SaleRequestNo = Formula.SaleRequestNo;
                bh.SaleReqCustName = Formula.SaleReqCustName;
                bh.CenterProjectId1 = Formula.CenterProjectId1;
                bh.CenterProjectId2 = Formula.CenterProjectId2;
                bh.VcpCode1 = Formula.VcpCode1;
                bh.VcpCode2 = Formula.VcpCode2;
                bh.VcpName1 = Formula.VcpName1;
                bh.VcpName2 = Formula.VcpName2;
                bh.MasrafUnitId = Formula.MasrafUnitId;
                bh.MasrafUnitCode = Formula.MasrafUnitCode;
                bh.MasrafUnitName = Formula.MasrafUnitName;
                if (string.IsNullOrEmpty(bh.FromTime)) bh.FromTime = "00:00:00";
                if (string.IsNullOrEmpty(bh.ToTime)) bh.ToTime = "00:00:00";
                if (string.IsNullOrEmpty(bh.SetupTime)) bh.SetupTime = "0000:00";
                if (string.IsNullOrEmpty(bh.wFunction)) bh.wFunction = "0000:00:00";
                Formula.LstFormulaToWorkStation.Add(bh);
            }
            Formula.LstFormulaToCenterBase = new List<FormulaToCenterBaseModel>();
            foreach (FormulaToCenterBaseModel fb in FormulaToCenterBaseBS)
            {
                fb.GSaleRequestID = Formula.GSaleRequestID;
                fb.SaleRequestNo = Formula.SaleRequestNo;
                fb.SaleReqCustName = Formula.SaleReqCustName;
                fb.CenterProjectId1 = Formula.CenterProjectId1;
                fb.CenterProjectId2 = Formula.CenterProjectId2;
                fb.VcpCode1 = Formula.VcpCode1;
                fb.VcpCode2 = Formula.VcpCode2;
                fb.VcpName1 = Formula.VcpName1;
                fb.VcpName2 = Formula.VcpName2;
                fb.MasrafUnitId = Formula.MasrafUnitId;
                fb.MasrafUnitCode = Formula.MasrafUnitCode;
                fb.MasrafUnitName = Formula.MasrafUnitName;
                Formula.LstFormulaToCenterBase.Add(fb);
            }
            // Save returns the model with its id updated for inserts and deletes. Both
            // CurrentFormula and m_FormulaId take that id, and setting DialogResult closes the
            // form when it was opened with ShowDialog.
            CurrentFormula = Save(Formula);
            m_FormulaId = CurrentFormula.GFormulaId;
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Save
        /// <summary>
        /// Dispatches on FMode to the business layer. Insert stores the id returned by bll.Insert
        /// on the model. Update and Delete ignore any return value, and Delete then resets the id
        /// to an empty Guid. In View mode, or any other mode, nothing is written and the model
        /// comes back unchanged.
        /// </summary>
        private FormulaModel Save(FormulaModel Formula)
        {
            FormulaBLL bll = new FormulaBLL();
            switch (FMode)
            {
                case FormMode.Insert:
                    Formula.GFormulaId = bll.Insert(Formula, "");
                    break;
                case FormMode.Update:
                    bll.Update(Formula, "");
                    break;
                case FormMode.Delete:
                    bll.Delete(Formula, "");
                    Formula.GFormulaId = new Guid();
                    break;
                case FormMode.View:
                    break;
                default:
                    break;
            }
            return Formula;
        }
        #endregion

        #region IsInputDataValid
        /// <summary>
        /// Checks header fields in a fixed order and stops at the first failure, showing a warning
        /// and returning false. The duplicate-code query runs before the empty-code test and uses
        /// the trimmed code and the current formula's id. The other tests compare the raw text with
        /// string.Empty, so text made only of spaces passes them.
        /// </summary>
        private bool IsInputDataValid()
        {
            decimal parsedAmount;
            if (FormulaDAL.IsDuplicate(txtFormulaCode.Text.Trim(), CurrentFormula.GFormulaId, null, null, ""))
            {
                FMessageBox.Show("کد وارد شده تکراری می باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (txtFormulaCode.Text == string.Empty)
            {
                FMessageBox.Show("کد وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (txtFormulaName.Text == string.Empty)
            {
                FMessageBox.Show("عنوان وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (txtInvCode.Text == string.Empty)
            {
                FMessageBox.Show("انبار وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (txtKalaNo.Text == string.Empty)
            {
                FMessageBox.Show("محصول وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (txtAmount.Text == string.Empty || !decimal.TryParse(txtAmount.Text, out parsedAmount))
            {
                FMessageBox.Show("مقدار وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }
        #endregion

        #region FormKalaList_KeyDown
        /// <summary>
        /// Space or F3 in the product number box opens the product lookup through the button
        /// handler, passing null arguments.
        /// </summary>
        private void txtKalaNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnKala_Click(null, null);

        }

        /// <summary>
        /// Escape goes through the cancel handler and F5 runs the whole OK path, including
        /// validation, exactly as a button click would.
        /// </summary>
        private void FormFormula_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    btnOk_Click(null, null);
                    break;
            }
        }
        #endregion

        #region grdIngredients

        #region grdIngredients_InitCustomEdit
        /// <summary>
        /// Only the KalaNo column gets txtKalaIng as its custom editor. When editing starts with a
        /// typed key, the editor starts from that single character with the caret after it, so
        /// typing '7' gives "7". Otherwise it loads the cell's current value, or empty text for
        /// null, with the whole text selected.
        /// </summary>
        private void grdIngredients_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != 0 && !txtKalaIng.ReadOnly)
                {
                    txtKalaIng.Text = e.EditChar.ToString();
                    txtKalaIng.SelectionStart = txtKalaIng.Text.Length;
                }
                else
                {
                    if (e.Value == null) txtKalaIng.Text = string.Empty;
                    else txtKalaIng.Text = e.Value.ToString();
                    txtKalaIng.SelectionLength = txtKalaIng.Text.Length;

                }
                e.EditControl = txtKalaIng;
            }
        }
        #endregion

        #region grdIngredients_EndCustomEdit
        /// <summary>
        /// Commits the custom editor's text back to the KalaNo cell and resolves it to a product in
        /// the row's warehouse.
        /// </summary>
        private void grdIngredients_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {

            // A null old value becomes empty when the editor holds text, so the comparison below
            // treats it as a change. If both are empty there is nothing to commit and the method
            // returns.
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty) e.Value = string.Empty;
                else return;
            }
            if (e.Column.DataMember == "KalaNo")
            {
                // The lookup runs only when the typed text differs from the cell's previous value,
                // so leaving the editor unchanged keeps the row as it is.
                if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    // The row must have a warehouse (a non-null, non-empty GInvId) before a
                    // product can be looked up; otherwise a warning is shown and the edit is left
                    // uncommitted.
                    if (grdIngredients.GetValue("GInvId") == null || new Guid(grdIngredients.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Guid gInvID = new Guid(grdIngredients.GetValue("GInvId").ToString());
                    // The typed text is accepted as the cell value before the lookup, so it is
                    // kept even if the product fields are filled or cleared afterwards.
                    e.DataChanged = true;
                    e.Value = txtKalaIng.Text;
                    Inventory.Business.KalaBLL kbll = new Inventory.Business.KalaBLL();
                    // Looks the product number up in the row's warehouse for the global fiscal
                    // year, using the AHelper.GuCode value.
                    Inventory.Entity.KalaModel km = kbll.SelectByKalaNoAndInv(txtKalaIng.Text, gInvID, CGolobalValue.year, DORSANEX.CommonLibrary.AHelper.GuCode, "");
                    if (km != new Inventory.Entity.KalaModel())
                    {
                        e.Row.Cells["GKalaId"].Value = km.GKalaID;
                        e.Row.Cells["KalaName"].Value = km.KalaName;
                        e.Row.Cells["KalaUnitName"].Value = km.vahed1;
                        e.Row.Cells["KalaAmount"].Value = km.Amount;
                    }
                    else
                    {
                        // The else branch clears the product id, number and editor text, zeroes
                        // the amount, and puts a not-found message in the name cell instead of a
                        // product name.
                        e.Row.Cells["GKalaId"].Value = new Guid();
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaIng.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;
                        e.Row.Cells["KalaAmount"].Value = "0";
                    }
                }
            }
        }
        #endregion

        #region grdIngredients_ColumnButtonClick
        /// <summary>
        /// Acts on the grid's current column rather than on e, which is why grdIngredients_KeyDown
        /// can call it with null arguments. Each branch opens a lookup dialog and writes the chosen
        /// values into the current row.
        /// </summary>
        private void grdIngredients_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (grdIngredients.CurrentColumn.DataMember == "InvName")
            {
                FormInvLookup frm = new FormInvLookup();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    grdIngredients.CurrentRow.Cells["InvName"].Value = frm.CurrentInv.InvName;
                    grdIngredients.SetValue("GInvId", frm.CurrentInv.GInvID.ToString());
                    // On the new-record row the same values are also written to the binding
                    // source's current IngredientsModel, and the grid is refetched so it shows
                    // them.
                    if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
                    {
                        ((IngredientsModel)IngredientsBS.Current).GInvID = frm.CurrentInv.GInvID;
                        ((IngredientsModel)IngredientsBS.Current).InvName = frm.CurrentInv.InvName;
                        grdIngredients.Refetch();
                    }
                    // Choosing a new warehouse clears the row's product and immediately opens the
                    // product list for that warehouse.
                    AutoOpenKalaListIng(frm.CurrentInv.GInvID);
                }
            }
            else if (grdIngredients.CurrentColumn.DataMember == "TaminInvName")
            {
                FormInvLookup frm = new FormInvLookup();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    grdIngredients.CurrentRow.Cells["TaminInvName"].Value = frm.CurrentInv.InvName;
                    grdIngredients.SetValue("GTaminInvId", frm.CurrentInv.GInvID.ToString());
                    if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
                    {
                        ((IngredientsModel)IngredientsBS.Current).GTaminInvID = frm.CurrentInv.GInvID;
                        ((IngredientsModel)IngredientsBS.Current).TaminInvName = frm.CurrentInv.InvName;
                        grdIngredients.Refetch();
                    }
                }
            }
            else if (grdIngredients.CurrentColumn.DataMember == "KalaNo")
            {
                // This warehouse test is textual: null, empty or "0" blocks the lookup.
                // EndCustomEdit, by contrast, compares the value as a Guid.
                if (grdIngredients.GetValue("GInvId") == null || grdIngredients.GetValue("GInvId").ToString() == string.Empty || grdIngredients.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string KalaName = "";
                if (grdIngredients.GetValue("KalaName") != null) KalaName = (grdIngredients.GetValue("KalaName")).ToString();
                Guid gkalaGroupCode = new Guid();
                Guid gInv = new Guid(grdIngredients.GetValue("GInvId").ToString());
                bool ShowExisting = false;
                // The row's current product name is passed to FormKalaList as its search text, and
                // the other constructor arguments are empty Guids, zero or false.
                string KalaNoOrFaniNo = KalaName;
                int TypeKalaCode = 0;
                Guid gFactorId = new Guid();
                Guid GCntrlVrtype = new Guid();
                FormKalaList frmK = new FormKalaList(gkalaGroupCode, gInv, ShowExisting, KalaNoOrFaniNo, TypeKalaCode, gFactorId, GCntrlVrtype, "", false);
                if (frmK.ShowDialog() == DialogResult.OK)
                {
                    txtKalaIng.Text = frmK.KalaSelect.KalaNo;
                    grdIngredients.SetValue("KalaNo", frmK.KalaSelect.KalaNo);
                    grdIngredients.SetValue("GKalaId", frmK.KalaSelect.GKalaID);
                    grdIngredients.SetValue("KalaName", frmK.KalaSelect.KalaName);
                    grdIngredients.SetValue("KalaUnitName", frmK.KalaSelect.vahed1);
                    grdIngredients.SetValue("KalaAmount", frmK.KalaSelect.Amount);
                    grdIngredients.SetValue("FaniNo", frmK.KalaSelect.FaniNo);
                    // UsingUnit and IngDesc are blanked on every new pick, so notes from a
                    // previously chosen product do not carry over.
                    grdIngredients.SetValue("UsingUnit", "");
                    grdIngredients.SetValue("IngDesc", "");
                    grdIngredients.SetValue("SefareshNo", frmK.KalaSelect.SefareshNo);
                    grdIngredients.SetValue("RadyabiNo", frmK.KalaSelect.RadyabiNo);

                    if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
                    {
                        ((IngredientsModel)IngredientsBS.Current).GKalaId = frmK.KalaSelect.GKalaID;
                        ((IngredientsModel)IngredientsBS.Current).KalaName = frmK.KalaSelect.KalaName;
                        ((IngredientsModel)IngredientsBS.Current).FaniNo = frmK.KalaSelect.FaniNo;
                        ((IngredientsModel)IngredientsBS.Current).KalaUnitName = frmK.KalaSelect.vahed1;
                        ((IngredientsModel)IngredientsBS.Current).KalaNo = frmK.KalaSelect.KalaNo;
                        ((IngredientsModel)IngredientsBS.Current).KalaAmount = frmK.KalaSelect.Amount;
                        ((IngredientsModel)IngredientsBS.Current).UsingUnit = "";
                        ((IngredientsModel)IngredientsBS.Current).IngDesc = "";
                        ((IngredientsModel)IngredientsBS.Current).SefareshNo = frmK.KalaSelect.SefareshNo;
                        ((IngredientsModel)IngredientsBS.Current).RadyabiNo = frmK.KalaSelect.RadyabiNo;
                        grdIngredients.Refetch();
                    }
                }
            }
            else if (grdIngredients.CurrentColumn.DataMember == "SecUnitName")
            {
                // A secondary unit can only be chosen once the row has a product; with no product,
                // or an empty GKalaID, the click does nothing.
                if (grdIngredients.GetValue("GKalaID") == null || grdIngredients.GetValue("GKalaID").ToString() == new Guid().ToString()) return;
                BuyAndSale.FormkalaUnit frm = new BuyAndSale.FormkalaUnit(new Guid(grdIngredients.GetValue("GKalaID").ToString()));
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    grdIngredients.SetValue("SecUnitName", frm.SecondaryUnit.SecUnitName);
                    grdIngredients.SetValue("GKalaSecUnitID", frm.SecondaryUnit.GSecUnitID);
                    if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
                    {
                        ((IngredientsModel)IngredientsBS.Current).SecUnitName = frm.SecondaryUnit.SecUnitName;
                        ((IngredientsModel)IngredientsBS.Current).GKalaSecUnitID = frm.SecondaryUnit.GSecUnitID;
                        grdIngredients.Refetch();
                    }
                }
            }
        }
        #endregion

        #region AutoOpenKalaListIng
        /// <summary>
        /// Resets the current row's product fields, including the editor text and zero amount, and
        /// then lets the user pick a product from the given warehouse. If the dialog is cancelled,
        /// the row is left with no product.
        /// </summary>
        private void AutoOpenKalaListIng(System.Guid GInvID)
        {
            txtKalaIng.Text = "";
            grdIngredients.SetValue("KalaNo", "");
            grdIngredients.SetValue("GKalaId", new Guid());
            grdIngredients.SetValue("KalaName", "");
            grdIngredients.SetValue("KalaUnitName", "");
            grdIngredients.SetValue("KalaAmount", "0");
            grdIngredients.SetValue("FaniNo", "");
            string KalaName = "";
            // The search text is read from KalaName after the cells above have been cleared.
            if (grdIngredients.GetValue("KalaName") != null) KalaName = (grdIngredients.GetValue("KalaName")).ToString();
            if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
            {
                ((IngredientsModel)IngredientsBS.Current).GKalaId = new Guid();
                ((IngredientsModel)IngredientsBS.Current).FaniNo = "";
                ((IngredientsModel)IngredientsBS.Current).KalaName = "";
                ((IngredientsModel)IngredientsBS.Current).KalaUnitName = "";
                ((IngredientsModel)IngredientsBS.Current).KalaNo = "";
                ((IngredientsModel)IngredientsBS.Current).KalaAmount =0;
            }
            // The product list opens for the passed warehouse only, with empty Guids for group,
            // factor and voucher type and a type code of 0.
            FormKalaList frmK = new FormKalaList(new Guid(), GInvID, false, KalaName, 0, new Guid(), new Guid(), "", false);
            if (frmK.ShowDialog() == DialogResult.OK)
            {
                txtKalaIng.Text = frmK.KalaSelect.KalaNo;
                grdIngredients.SetValue("KalaNo", frmK.KalaSelect.KalaNo);
                grdIngredients.SetValue("GKalaId", frmK.KalaSelect.GKalaID);
                grdIngredients.SetValue("KalaName", frmK.KalaSelect.KalaName);
                grdIngredients.SetValue("KalaUnitName", frmK.KalaSelect.vahed1);
                grdIngredients.SetValue("KalaAmount", frmK.KalaSelect.Amount);
                grdIngredients.SetValue("FaniNo", frmK.KalaSelect.FaniNo);
                grdIngredients.SetValue("UsingUnit", "");
                grdIngredients.SetValue("IngDesc", "");
                grdIngredients.SetValue("SefareshNo", frmK.KalaSelect.SefareshNo);
                grdIngredients.SetValue("RadyabiNo", frmK.KalaSelect.RadyabiNo);
              

                if (grdIngredients.CurrentRow.RowType == Janus.Windows.GridEX.RowType.AddNewRecord)
                {
                  ((IngredientsModel)IngredientsBS.Current).GKalaId = frmK.KalaSelect.GKalaID;
                    ((IngredientsModel)IngredientsBS.Current).KalaName = frmK.KalaSelect.KalaName;
                    ((IngredientsModel)IngredientsBS.Current).KalaUnitName = frmK.KalaSelect.vahed1;
                    ((IngredientsModel)IngredientsBS.Current).KalaNo = frmK.KalaSelect.KalaNo;
                    ((IngredientsModel)IngredientsBS.Current).FaniNo = frmK.KalaSelect.FaniNo;
                    ((IngredientsModel)IngredientsBS.Current).KalaAmount = frmK.KalaSelect.Amount;
                    ((IngredientsModel)IngredientsBS.Current).UsingUnit = "";
                    ((IngredientsModel)IngredientsBS.Current).IngDesc = "";
                    ((IngredientsModel)IngredientsBS.Current).SefareshNo = frmK.KalaSelect.SefareshNo;
                    ((IngredientsModel)IngredientsBS.Current).RadyabiNo = frmK.KalaSelect.RadyabiNo;
                    grdIngredients.Refetch();
                }
            }
        }
        #endregion

        #region grdIngredients_AddingRecord
        /// <summary>
        /// Adding and updating share one rule set, and a failed check cancels the grid commit so
        /// the row stays in edit.
        /// </summary>
        private void grdIngredients_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsIngredients_DataValid()) e.Cancel = true;
        }
        #endregion

        #region IsIngredients_DataValid
        /// <summary>
        /// Row rules: a product must be chosen, CheckKala(product, 1) must return false, a
        /// warehouse must be set and Amount must be given. Only the CheckKala case shows a message;
        /// the other failures cancel silently. GKalaId and Amount are read with ToString and no
        /// null check.
        /// </summary>
        private bool IsIngredients_DataValid()
        {

            if (new Guid(grdIngredients.GetValue("GKalaId").ToString()) == new Guid()) return false;
            if (CheckKala(new Guid(grdIngredients.GetValue("GKalaId").ToString()), 1))
            {
                FMessageBox.Show("کالا در جدول ضایعات موجود می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }


            if (grdIngredients.GetValue("GInvId") != null)
            {
                Guid gInvId = new Guid(grdIngredients.GetValue("GInvId").ToString());
                if (gInvId == new Guid()) return false;

            }
            else
                return false;








            // The Amount test is textual: only an empty string or exactly "0" is rejected, so a
            // value such as "0.00" passes this check.
            if (grdIngredients.GetValue("Amount").ToString() == string.Empty || grdIngredients.GetValue("Amount").ToString() == "0") return false;
            return true;


        }
        #endregion

        #region Grid Events
        private void grdIngredients_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            // The delete is cancelled unless the user answers Yes to the confirmation.
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) e.Cancel = true;



        }
        /// <summary>
        /// After any add, update or delete, CalcIndexSAD runs and the grid is refetched so it shows
        /// the recalculated values.
        /// </summary>
        private void grdIngredients_RecordsDeleted(object sender, EventArgs e)
        {
            CalcIndexSAD();
            grdIngredients.Refetch();
        }

        /// <summary>
        /// F3 inside the grid opens the lookup for whichever column is current, as a button click
        /// would.
        /// </summary>
        private void grdIngredients_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.F3)
            {

                grdIngredients_ColumnButtonClick(null, null);
            }


        }
        private void grdIngredients_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsIngredients_DataValid()) e.Cancel = true;
        }

        /// <summary>
        /// Keeps KalaPercent and KalaStandard consistent with the header amount, and then
        /// CalcAmount runs. A zero or missing value, or a zero header amount, skips the update,
        /// which also avoids dividing by zero.
        /// </summary>
        private void grdIngredients_CellEdited(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.DataMember == "KalaPercent")
            {
                if (grdIngredients.GetValue("KalaPercent") == null || decimal.Parse(grdIngredients.GetValue("KalaPercent").ToString()) == 0) return;
                // Prefixing "0" lets an empty amount box parse as 0; for example "" becomes "0"
                // and "12.5" becomes "012.5", which is 12.5.
                if (decimal.Parse("0" + txtAmount.Text) == 0) return;
                decimal mv_Per = decimal.Parse(grdIngredients.GetValue("KalaPercent").ToString());
                decimal amount = decimal.Parse("0" + txtAmount.Text);
                // Standard quantity is the percent of the header amount; for example, a percent of
                // 15 with an amount of 200 gives 15 * 200 / 100 = 30.
                grdIngredients.SetValue("KalaStandard", mv_Per * amount / 100);
                CalcAmount();
            }
            else if (e.Column.DataMember == "KalaStandard")
            {
                if (grdIngredients.GetValue("KalaStandard") == null || decimal.Parse(grdIngredients.GetValue("KalaStandard").ToString()) == 0) return;
                if (decimal.Parse("0" + txtAmount.Text) == 0) return;
                decimal mv_Amount = decimal.Parse(grdIngredients.GetValue("KalaStandard").ToString());
                decimal amount = decimal.Parse("0" + txtAmount.Text);
                // The reverse direction: a standard of 30 with an amount of 200 gives 30 * 100 /
                // 200 = 15 percent.
                grdIngredients.SetValue("KalaPercent", mv_Amount * 100 / amount);
                CalcAmount();
            }
            else if (e.Column.DataMember == "KalaLoss")
            {
                // A change to KalaLoss leaves percent and standard alone and only reruns
                // CalcAmount.
                CalcAmount();
            }
        }
        #endregion
        private void grdIngredients_RecordAdded(object sender, EventArgs e)
        {
            CalcIndexSAD();
            grdIngredients.Refetch();
        }

        private void grdIngredients_RecordUpdated(object sender, EventArgs e)
        {
            CalcIndexSAD();
            grdIngredients.Refetch();
        }

        #endregion
    }
}
