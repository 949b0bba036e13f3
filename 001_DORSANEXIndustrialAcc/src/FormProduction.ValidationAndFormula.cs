/*
 * Validates the production form before it is saved, fills the form from a chosen formula, and
 * handles keyboard shortcuts and custom editing of the ingredients grid. IsInputDataValid checks
 * the fields in a fixed order and stops at the first failure with a message and false. Along the
 * way it can change data: it sets txtAtf, may rebuild ProductionKardexBS, and runs CalculateKardex
 * twice. btnFormula_Click copies the chosen formula into the header fields and replaces the rows
 * of the four binding sources. The grid handlers use txtKalaIng as the editor for the KalaNo
 * column and keep each row's Amount equal to Charge1 + Charge2 + Charge3.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using Inventory.Business;
using Inventory.Data;
using Inventory.Entity;
using Janus.Windows.GridEX;
using System.Collections.Generic;

#endregion

namespace DORSANEX.IndustrialAcc
{
    /// <summary>
    /// This class is used as a form to define Production information.
    /// </summary>
    public partial class FormProduction :frmBase
    {
        #region Methods

        #region Misc

        /// <summary>
        /// Returns true only when every check passes and CheckMojodiKala(1) also returns true. Each
        /// failing check shows its message and returns false at once, so later checks never run.
        /// Some steps change the form even when a later check fails, so callers must not treat it
        /// as a read-only check.
        /// </summary>
        private bool IsInputDataValid()
        {
            if (txtProductionNo.Text == string.Empty)
            {
                FMessageBox.Show("شماره وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                return false;
            }
            // The duplicate lookup gets the current GProductionId together with the entered number
            // and CGolobalValue.year.
            if (ProductionDAL.IsDuplicate(CurrentProduction.GProductionId, txtProductionNo.Text, CGolobalValue.year))
            {
                FMessageBox.Show("شماره وارد شده تکراری می باشد.", "اخطار", MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                return false;
            }

            // An empty txtAtf is not rejected; it is filled with "-", and that change stays even
            // if validation fails later.
            if (txtAtf.Text == string.Empty)
            {
                txtAtf.Text = "-";
            }

            // new Guid() is the empty Guid. When SelectByInvDate reports a match for this date,
            // the user is asked to confirm; No stops validation and Yes continues to the next
            // checks.
            if (StoreWieldDAL.SelectByInvDate(txtDate.Text, new Guid()))
            {
                if (
                    FMessageBox.Show("در این تاریخ انبارگردانی ثبت شده است." + "\r\n" +
                                     "آیا تمایل به ثبت کاردکس در این تاریخ را دارید؟", @"توجه", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.No)
                    return false;
            }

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
            // The value goes through ToString and Decimal.Parse. Only exactly zero is rejected
            // here.
            if (Decimal.Parse(txtAmount.Value.ToString()) == 0)
            {
                FMessageBox.Show("مقدار وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // txtRealAmount is read only after CalculateKardex has run on the current kardex rows.
            CalculateKardex();
            if (Decimal.Parse(txtRealAmount.Value.ToString()) == 0)
            {
                // The || short-circuits. With no kardex rows the question is never asked and the
                // list is rebuilt. With rows, any answer other than Yes also rebuilds it, while
                // Yes keeps the zero rows.
                if (ProductionKardexBS.Count == 0 ||
                    FMessageBox.Show("کاردکس با مقدار صفر ثبت شده است." + "\r\n" + "آیا میخواهید کاردکس صفر ثبت شده اعمال شود؟",
                                     "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    ProductionKardexBS.Clear();
                    // The replacement is a single row built from txtKardexAmount,
                    // txtSecUnitQuantity, txtDate, txtRadyabiNo and txtSefareshNo, with an empty
                    // KardexDesc.
                    ProductionKardexModel Fm = new ProductionKardexModel();
                    Fm.Amount = decimal.Parse(txtKardexAmount.Value.ToString());
                    Fm.SecUnitAmount = decimal.Parse(txtSecUnitQuantity.Value.ToString());
                    Fm.KardexDate = txtDate.Text;
                    Fm.KardexDesc = "";
                    Fm.RadyabiNo = txtRadyabiNo.Text;
                    Fm.SefareshNo = txtSefareshNo.Text;
                    ProductionKardexBS.Add(Fm);
                }
            }
            // CalculateKardex runs again because ProductionKardexBS may have just been replaced,
            // and the comparison below must use that list.
            CalculateKardex();
            // Fails only when txtAmount is below txtRealAmount. For example, 100 against 120 is
            // rejected, while 120 against 120 passes.
            if (Decimal.Parse(txtAmount.Value.ToString()) < Decimal.Parse(txtRealAmount.Value.ToString()))
            {
                FMessageBox.Show("مقدار وارد شده کمتر از مقدار کاردکس می باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A work shift is required unless m_SoftwareType is Sama.
            if (CmbWorkShift.Text == string.Empty && m_SoftwareType != SoftwareType.Sama)
            {
                FMessageBox.Show("شیفت انتخاب شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // txtPeymankarCode is required only while ChkPeymankar is checked.
            if (ChkPeymankar.Checked && txtPeymankarCode.Text == string.Empty)
            {
                FMessageBox.Show("پیمانکار را انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Flag marks a weaker kind of repeat: two rows with the same GKalaId and GInvID but a
            // different UsingUnit, SefareshNo or RadyabiNo. It only triggers a warning.
            bool Flag = false;
            // Each row is compared with every row, itself included, so i and i2 reach 1 on the
            // self-match and only a count above 1 means another row matches. Example: two rows
            // that share GKalaId, GInvID, UsingUnit, SefareshNo and RadyabiNo push i to 2 and
            // fail. If they differ only in UsingUnit, i stays at 1 but i2 reaches 2, so Flag is
            // set.
            foreach (ProductionIngredientsModel Fm in ProductionIngredientsBS)
            {
                // A zero Amount in any ingredient row fails before that row is checked for
                // repeats.
                if (Fm.Amount == 0)
                {
                    FMessageBox.Show("در مواد مصرفی مقدار صفر (0) مجاز نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false; 
                }
                int i = 0;
                int i2 = 0;
                foreach (ProductionIngredientsModel Fm2 in ProductionIngredientsBS)
                {
                    if (Fm2.GKalaId == Fm.GKalaId && Fm2.GInvID == Fm.GInvID && 
                        Fm2.UsingUnit == Fm.UsingUnit && Fm2.SefareshNo == Fm.SefareshNo  && Fm2.RadyabiNo == Fm.RadyabiNo)
                        i++;
                    if (Fm2.GKalaId == Fm.GKalaId && Fm2.GInvID == Fm.GInvID)
                        i2++;
                    if (i > 1)
                    {
                       FMessageBox.Show("در مواد مصرفی موارد تکراری وجود دارد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                       return false; 
                    }
                    if (i2 > 1) Flag = true;
                }
            }
            // The warning is skipped while Flg_AutoEdit is set. It never stops validation, so the
            // method goes on to the loss-product checks.
            if (!Flg_AutoEdit & Flag)
                FMessageBox.Show("وجود کالاهای تکراری در لیست مواد مصرفی، در حال حاضر باعث اشکال در گزارشات تولید و مواد مصرفی میشود.",
                    "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning, true);

            // Loss-product rows get the same zero and repeat checks. Their key has no UsingUnit,
            // and there is no warning-only case.
            foreach (ProductionLossProductModel Fm in ProductionLossProductBS)
            {
                if (Fm.Amount == 0)
                {
                    FMessageBox.Show("در ضایعات مقدار صفر (0) مجاز نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                int i = 0;
                foreach (ProductionLossProductModel Fm2 in ProductionLossProductBS)
                {
                    if (Fm2.GKalaId == Fm.GKalaId && Fm2.GInvID == Fm.GInvID && Fm2.SefareshNo == Fm.SefareshNo && Fm2.RadyabiNo == Fm.RadyabiNo)
                        i++;
                    if (i > 1)
                    {
                        FMessageBox.Show("در ضایعات موارد تکراری وجود دارد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // The && chain short-circuits, so txtLastProductCode.Tag and txtInv.Tag are
                    // parsed as Guids only for rows whose ProductionLossProductId is 2. Those Tags
                    // must then hold Guid text. Such a row fails when its item, GInvID,
                    // SefareshNo, RadyabiNo and Amount all match the header's last product and
                    // txtAmount.
                    if (Fm2.ProductionLossProductId == 2 && Fm2.GKalaId == new Guid(txtLastProductCode.Tag.ToString())
                        && Fm2.GInvID == new Guid(txtInv.Tag.ToString()) && Fm2.SefareshNo == txtSefareshNo.Text
                        && Fm2.RadyabiNo == txtRadyabiNo.Text
                        && Fm2.Amount == Decimal.Parse(txtAmount.Value.ToString()))
                    {
                        FMessageBox.Show("مقدار محصول فرعی وارد شده اشتباه میباشد." + "\r\n" +
                            "میتوانید از انبار یا سفارش و ردیابی استفاده نمایید.",
                            "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            // Once every check above has passed, the result of CheckMojodiKala(1) becomes the
            // method's result.
            return CheckMojodiKala(1);
        }
        #endregion

        #region Events

        /// <summary>
        /// Space or F3 opens the item picker through btnKala_Click, passing null for both sender
        /// and event arguments.
        /// </summary>
        private void txtKalaNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnKala_Click(null, null);
        }
        /// <summary>
        /// Form-level shortcuts: Escape runs the cancel handler and F5 runs the OK handler, both
        /// with null arguments.
        /// </summary>
        private void FormProduction_KeyDown(object sender, KeyEventArgs e)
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
        /// <summary>
        /// Opens FormFormulaMain in View mode and does nothing unless it closes with OK. On OK the
        /// chosen formula overwrites the header fields and replaces the rows of all four binding
        /// sources. The Tags set here carry the ids that validation later parses, such as
        /// txtInv.Tag and txtLastProductCode.Tag.
        /// </summary>
        private void btnFormula_Click(object sender, EventArgs e)
        {
            FormFormulaMain frm = new FormFormulaMain(FormMode.View, m_SoftwareType, false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtFormulaCode.Tag = frm.CurrentFormulaModel.GFormulaId;
                txtFormulaCode.Text = frm.CurrentFormulaModel.FormulaCode;
                txtFormulaName.Text = frm.CurrentFormulaModel.FormulaName;
                txtKalaNo.Tag = frm.CurrentFormulaModel.GProductId;
                txtKalaNo.Text = frm.CurrentFormulaModel.ProductCode;
                txtKalaName.Text = frm.CurrentFormulaModel.ProductName;
                txtKalaUnitName.Text = frm.CurrentFormulaModel.ProductUnit;
                txtInv.Tag = frm.CurrentFormulaModel.GInvID;
                txtInv.Text = frm.CurrentFormulaModel.InvName;
                txtFaniNo.Text = frm.CurrentFormulaModel.FaniNo;
                // txtAmount and txtRealAmount both start from the formula's Amount.
                txtAmount.Text = frm.CurrentFormulaModel.Amount.ToString();
                txtRealAmount.Text = frm.CurrentFormulaModel.Amount.ToString();
                txtSecUnitQuantity.Text = frm.CurrentFormulaModel.SecUnitQuantity.ToString();
                txtSecUnitName.Tag = frm.CurrentFormulaModel.GKalaSecUnitID;
                txtSecUnitName.Text = frm.CurrentFormulaModel.SecUnitName;
                txtLastProductCode.Text = frm.CurrentFormulaModel.LastProductCode;
                txtLastProductCode.Tag = frm.CurrentFormulaModel.GLastProductId;
                txtLastProductName.Text = frm.CurrentFormulaModel.LastProductName;
                // Each formula ingredient becomes a new production row. Charge1 gets the full
                // Amount, so with Charge2 and Charge3 at zero the sum rule in CellEdited gives the
                // same Amount. For example, a formula amount of 5 becomes Charge1 = 5 and Amount =
                // 5; setting Charge2 to 2 later makes Amount 7.
                IngredientsBLL IngredientsBLL = new IngredientsBLL();
                List<IngredientsModel> IM = IngredientsBLL.SelectAllByFormulaId(frm.CurrentFormulaModel.GFormulaId);
                ProductionIngredientsBS.Clear();
                foreach (IngredientsModel FM in IM)
                {
                    ProductionIngredientsModel PFM = new ProductionIngredientsModel();
                    PFM.Amount = FM.Amount;
                    PFM.Charge1 = FM.Amount;
                    PFM.GInvID = FM.GInvID;
                    PFM.InvName = FM.InvName;
                    PFM.GKalaId = FM.GKalaId;
                    PFM.KalaName = FM.KalaName;
                    PFM.Effective = FM.Effective;
                    PFM.Scale = FM.Scale;
                    PFM.KalaNo = FM.KalaNo;
                    PFM.SecUnitName = FM.SecUnitName;
                    PFM.UsingUnit = FM.UsingUnit;
                    PFM.SecUnitQuantity = FM.SecUnitQuantity;
                    PFM.GKalaSecUnitID = FM.GKalaSecUnitID;
                    PFM.KalaUnitName = FM.KalaUnitName;
                    // Each new row gets m_ProductionId as its GProductionId.
                    PFM.GProductionId = m_ProductionId;
                    PFM.SefareshNo = FM.SefareshNo;
                    PFM.RadyabiNo = FM.RadyabiNo;
                    ProductionIngredientsBS.Add(PFM);
                }
                // Refetch redraws the grid from ProductionIngredientsBS after its rows were
                // replaced in bulk.
                GrdProductionIngredients.Refetch();
                // Loss-product rows copy Cost but not UsingUnit, SefareshNo or RadyabiNo.
                LossProductBLL LossProductBLL = new LossProductBLL();
                List<LossProductModel> LM = LossProductBLL.SelectAllByFormulaId(frm.CurrentFormulaModel.GFormulaId);
                ProductionLossProductBS.Clear();
                foreach (LossProductModel FM in LM)
                {
                    ProductionLossProductModel PFM = new ProductionLossProductModel();
                    PFM.Amount = FM.Amount;
                    PFM.Cost = FM.Cost;
                    PFM.GInvID = FM.GInvID;
                    PFM.InvName = FM.InvName;
                    PFM.GKalaId = FM.GKalaId;
                    PFM.KalaName = FM.KalaName;
                    PFM.Effective = FM.Effective;
                    PFM.Scale = FM.Scale;
                    PFM.KalaNo = FM.KalaNo;
                    PFM.SecUnitName = FM.SecUnitName;
                    PFM.SecUnitQuantity = FM.SecUnitQuantity;
                    PFM.GKalaSecUnitID = FM.GKalaSecUnitID;
                    PFM.KalaUnitName = FM.KalaUnitName;
                    PFM.GProductionId = m_ProductionId;
                    ProductionLossProductBS.Add(PFM);
                }
                grdProductionLossProduct.Refetch();
                // Workstation rows start with Amount 0 and copy StandardAmount, times, machine,
                // service and account fields from the formula.
                List<FormulaToWorkStationModel> FTWModelList = FormulaToWorkStationDAL.SelectAllByFormulaId(frm.CurrentFormulaModel.GFormulaId);
                ProductionToWorkStationBS.Clear();
                foreach (FormulaToWorkStationModel FTWModel in FTWModelList)
                {
                    ProductionToWorkStationModel FModel = new ProductionToWorkStationModel();
                    FModel.Amount = 0;
                    FModel.StandardAmount = FTWModel.StandardAmount;
                    FModel.CenterProjectId1 = FTWModel.CenterProjectId1;
                    FModel.CenterProjectId2 = FTWModel.CenterProjectId2;
                    FModel.GMachineId = FTWModel.GMachineId;
                    FModel.GSaleRequestID = FTWModel.GSaleRequestID;
                    FModel.GWorkStationId = FTWModel.GWorkStationId;
                    FModel.MachineCode = FTWModel.MachineCode;
                    FModel.MachineName = FTWModel.MachineName;
                    FModel.MasrafUnitCode = FTWModel.MasrafUnitCode;
                    FModel.MasrafUnitId = FTWModel.MasrafUnitId;
                    FModel.MasrafUnitName = FTWModel.MasrafUnitName;
                    FModel.SaleReqCustName = FTWModel.SaleReqCustName;
                    FModel.SaleRequestNo = FTWModel.SaleRequestNo;
                    FModel.VcpCode1 = FTWModel.VcpCode1;
                    FModel.VcpCode2 = FTWModel.VcpCode2;
                    FModel.VcpName1 = FTWModel.VcpName1;
                    FModel.VcpName2 = FTWModel.VcpName2;
                    FModel.SetupTime = FTWModel.SetupTime;
                    FModel.wFunction = FTWModel.wFunction;
                    FModel.WorkStationCode = FTWModel.WorkStationCode;
                    FModel.WorkStationName = FTWModel.WorkStationName;
                    FModel.GServiceID = FTWModel.GServiceID;
                    FModel.FromTime = FTWModel.FromTime;
                    FModel.ToTime = FTWModel.ToTime;
                    FModel.ServiceCode = FTWModel.ServiceCode;
                    FModel.ServiceName = FTWModel.ServiceName;
                    FModel.vahed1 = FTWModel.vahed1;
                    ProductionToWorkStationBS.Add(FModel);
                }
                List<FormulaToCenterBaseModel> FTCModelList = FormulaToCenterBaseDAL.SelectAllByFormulaId(frm.CurrentFormulaModel.GFormulaId);

                // The cost-center list is cleared before loading, like the materials, waste and
                // workstation lists, so choosing a formula again replaces the earlier rows.
                ProductionToCenterBaseBS.Clear();
                foreach (FormulaToCenterBaseModel FTCModel in FTCModelList)
                {
                    ProductionToCenterBaseModel FModel = new ProductionToCenterBaseModel();
                    FModel.CbCode = FTCModel.CbCode;
                    FModel.CbName = FTCModel.CbName;
                    FModel.GCbId = FTCModel.GCbId;
                    // PadLeft(12, '0') left-fills the text to 12 characters, so "345" becomes
                    // "000000000345", and longer text is left unchanged. Both function values must
                    // be non-null, or PadLeft throws.
                    FModel.MachineFunction = FTCModel.MachineFunction.PadLeft(12, '0');
                    FModel.PersonelFunction = FTCModel.PersonelFunction.PadLeft(12, '0');
                    ProductionToCenterBaseBS.Add(FModel);
                }
                // Focus moves to txtAmount so the production quantity can be typed next.
                txtAmount.Focus();
            }
        }
        /// <summary>
        /// Space or F3 in the formula code box opens the formula picker, as with the item code box.
        /// </summary>
        private void txtFormulaCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnFormula_Click(null, null);
        }

        #endregion

        #region Ingredients

        /// <summary>
        /// Only the KalaNo column uses txtKalaIng as its editor. When editing starts with a typed
        /// character and the editor is writable, that character becomes the text and the caret goes
        /// after it. Otherwise the cell's value is shown, or empty text for null, and the selection
        /// length covers the whole text.
        /// </summary>
        private void GrdProductionIngredients_InitCustomEdit(object sender, InitCustomEditEventArgs e)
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
        /// <summary>
        /// A null old value counts as empty when the editor has text; when both are empty there is
        /// nothing to do. The lookup runs only when the editor text differs from the old value.
        /// </summary>
        private void GrdProductionIngredients_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty) e.Value = string.Empty;
                else return;
            }

            if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
            {
                // The row's GInvId must be set and not the empty Guid. If not, a warning is shown
                // and the handler returns before e.DataChanged is set.
                if (GrdProductionIngredients.GetValue("GInvId") == null || new Guid(GrdProductionIngredients.GetValue("GInvId").ToString()) == new Guid())
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Guid Ginv = new Guid(GrdProductionIngredients.GetValue("GInvId").ToString());
                e.DataChanged = true;
                e.Value = txtKalaIng.Text;
                KalaBLL currentdata = new KalaBLL();
                // The item is looked up by the typed code, the row's inventory, CGolobalValue.year
                // and AHelper.GuCode.
                KalaModel currentmodel = currentdata.SelectByKalaNoAndInv(txtKalaIng.Text,Ginv,CGolobalValue.year,AHelper.GuCode);
                // A found item fills the row only when its InvKalaTypeID is not 1; otherwise the
                // row is treated as not found.
                if (currentmodel != new KalaModel() && currentmodel.InvKalaTypeID != 1)
                {
                    e.Row.Cells["GKalaId"].Value = currentmodel.GKalaID;
                    e.Row.Cells["KalaName"].Value = currentmodel.KalaName;
                    e.Row.Cells["Effective"].Value = currentmodel.Effective;
                    e.Row.Cells["SCALE"].Value = currentmodel.SCALE;
                    e.Row.Cells["KalaUnitName"].Value = currentmodel.vahed1;
                    e.Row.Cells["FaniNo"].Value = currentmodel.FaniNo;
                }
                else
                {
                    // The not-found row gets the empty Guid in GKalaId, and its name cell carries
                    // the not-found message.
                    e.Row.Cells["GKalaId"].Value = Guid.Empty;
                    e.Row.Cells["KalaName"].Value = @"مواد مصرفی مورد نظر یافت نشد.";
                    // The editor text, KalaNo and FaniNo are also cleared, so the row keeps no
                    // code.
                    txtKalaIng.Text = string.Empty;
                    e.Row.Cells["KalaNo"].Value = string.Empty;
                    e.Row.Cells["FaniNo"].Value = string.Empty;
                }
            }
        }
        /// <summary>
        /// Runs for any column whose DataMember contains "charge", in any letter case. Null charges
        /// are set to 0 first so the Parse calls succeed, and Amount becomes their sum. For
        /// example, 2.5, null and 1 store Charge2 = 0 and Amount = 3.5.
        /// </summary>
        private void GrdProductionIngredients_CellEdited(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.DataMember.ToLower().Contains("charge"))
            {
                if (GrdProductionIngredients.GetValue("Charge1") == null)
                    GrdProductionIngredients.SetValue("Charge1", 0);
                if (GrdProductionIngredients.GetValue("Charge2") == null)
                    GrdProductionIngredients.SetValue("Charge2", 0);
                if (GrdProductionIngredients.GetValue("Charge3") == null)
                    GrdProductionIngredients.SetValue("Charge3", 0);
                decimal Charge1 = decimal.Parse(GrdProductionIngredients.GetValue("Charge1").ToString());
                decimal Charge2 = decimal.Parse(GrdProductionIngredients.GetValue("Charge2").ToString());
                decimal Charge3 = decimal.Parse(GrdProductionIngredients.GetValue("Charge3").ToString());
                GrdProductionIngredients.SetValue("Amount", Charge1 + Charge2 + Charge3);
                // The bound model is updated only when the current row is a record row. Refetch
                // then shows the stored values.
                if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
                {
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge1 = Charge1;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge2 = Charge2;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge3 = Charge3;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Amount =
                        Convert.ToDecimal(Charge1 + Charge2 + Charge3);
                    GrdProductionIngredients.Refetch();
                }
            }
        }
        #endregion
        #endregion

    }

}
