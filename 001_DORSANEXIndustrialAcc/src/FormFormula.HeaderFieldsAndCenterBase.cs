/*
 * Code-behind for a formula entry form that edits a header (inventory, product, amount, lookups),
 * an ingredient grid, a center-base time grid, a workstation grid and quality-control lists, and
 * prints the result. Header lookups share one pattern: a picker dialog is shown modally and, on
 * OK, its code goes to a text box's Text and its identifier to the box's Tag, while the matching
 * Del buttons reset Text and set Tag to an empty Guid. Grid pickers set the current grid cells
 * and, when the current row is an existing record, also write the bound model object and refetch
 * the grid. Ingredient quantities are derived from the header amount and each line's percent and
 * loss, and a change of the header amount rescales ingredients and center-base times by the ratio
 * of new to old amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using System.Data;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using System.Resources;
using BuyAndSale;
using BuyAndSale.Entity;
using Inventory.Business;
using InventoryWin;
using Inventory.Entity;
using ArgessAccModel;
using ArgessAccWin;
using ArgessAccBusiness;
using System.Data.SqlClient;
using Inventory.Data;
using ArgessPayroll;
using ArgessPayrollData;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormula : frmBase
    {
        /// <summary>
        /// Opens the formula report in a modal dialog, passing the header fields as named report
        /// parameters on top of those from SetReportParameters.
        /// </summary>
        private void PrintFormula()
        {
            // The common parameters come first and the formula-specific ones are appended after
            // them.
            List<DORSANEXParameter> Parameters = SetReportParameters();

            DORSANEXParameter p = new DORSANEXParameter();
            p.ParameterName = "InvName";
            p.ParameterValue = txtInvName.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "FormulaCode";
            p.ParameterValue = txtFormulaCode.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "FormulaDesc";
            p.ParameterValue = txtFormulaDesc.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "FormulaName";
            p.ParameterValue = txtFormulaName.Text;
            Parameters.Add(p);
            

            p = new DORSANEXParameter();
            p.ParameterName = "ProductCode";
            p.ParameterValue = txtKalaNo.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "ProductName";
            p.ParameterValue = txtKalaName.Text;
            Parameters.Add(p);
            
            p = new DORSANEXParameter();
            p.ParameterName = "ProductVahed";
            p.ParameterValue = txtKalaUnitName.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "FormulaAmount";
            p.ParameterValue = txtAmount.Text;
            Parameters.Add(p);

            p = new DORSANEXParameter();
            p.ParameterName = "ProductScale";
            p.ParameterValue = txtScale.Text;
            Parameters.Add(p);

            // This value is read from CurrentFormula rather than a text box, so CurrentFormula
            // must be set before printing.
            p = new DORSANEXParameter();
            p.ParameterName = "FormulaStatusName";
            p.ParameterValue = CurrentFormula.FormulaStatusName;
            Parameters.Add(p);



            // With loss products present, Formula.frx is given both the ingredient and
            // loss-product sources; otherwise Formula2.frx is given the ingredient source alone.
            FastReports.FormFastReport fm;
            if (LossProductBS.Count > 0)
                fm = new DORSANEX.FastReports.FormFastReport(IngredientsBS.DataSource, LossProductBS.DataSource, this.ReportPath + "Formula.frx", Parameters, LogoPath, "");
            else
                fm = new DORSANEX.FastReports.FormFastReport(IngredientsBS.DataSource, this.ReportPath + "Formula2.frx", Parameters, LogoPath, "");
            fm.ShowDialog();
        }


        private void btnInv_Click(object sender, EventArgs e)
        {
            // The inventory can only be changed in Insert or Update mode. In any other mode the
            // picker is ignored.
            if (FMode != FormMode.Insert && FMode != FormMode.Update)
                return;
            // On OK, the inventory code and name are shown and its GInvID is kept in the code
            // box's Tag.
            FormInvLookup frm = new FormInvLookup();
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            txtInvCode.Text = frm.CurrentInv.InvCode;
            txtInvName.Text = frm.CurrentInv.InvName;
            txtInvCode.Tag = frm.CurrentInv.GInvID;
        }

        /// <summary>
        /// Space or F3 in the inventory box opens the same picker as the button, so the mode check
        /// in btnInv_Click applies to the keyboard too.
        /// </summary>
        private void txtInv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnInv_Click(null, null);
        }

        /// <summary>
        /// Lets the user pick a secondary unit of the selected product and stores its name and
        /// GSecUnitID.
        /// </summary>
        private void btnSecUnit_Click(object sender, EventArgs e)
        {
            // Without a product code there is no product to list units for, so nothing happens.
            if (txtKalaNo.Text == "")
                return;
            // txtKalaNo.Tag is expected to hold the product's Guid in text form, which the Guid
            // constructor parses.
            BuyAndSale.FormkalaUnit frm =new BuyAndSale.FormkalaUnit(new Guid(txtKalaNo.Tag.ToString()));
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtSecUnitName.Text = frm.SecondaryUnit.SecUnitName;
                txtSecUnitName.Tag = frm.SecondaryUnit.GSecUnitID;
            }
        }

        /// <summary>
        /// Space or F3 in the secondary unit box opens the unit picker.
        /// </summary>
        private void txtSecUnitName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSecUnit_Click(null, null);
        }

        /// <summary>
        /// Picking a production order also fills the customer of that order, so both boxes change
        /// together.
        /// </summary>
        private void btnProductionOrder_Click(object sender, EventArgs e)
        {
            FormProductionOrderLOV frmLov = new FormProductionOrderLOV(false);
            if (frmLov.ShowDialog() == DialogResult.OK)
            {
                txtProductionOrder.Text = frmLov.ProductionOrder.OrderNo;
                txtProductionOrder.Tag = frmLov.ProductionOrder.GProductionOrderId;
                txtCustName.Text = frmLov.ProductionOrder.CustName;
                txtCustName.Tag = frmLov.ProductionOrder.GCustomerID;
            }
        }

        /// <summary>
        /// Space or F3 in the production order box opens the order picker.
        /// </summary>
        private void txtProductionOrder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnProductionOrder_Click(null, null);
        }

       

        /// <summary>
        /// Recomputes the current ingredient line: Amount is Standard plus Loss, so a standard of
        /// 12.5 with a loss of 0.5 gives 13. Percent is read and written back but takes no part in
        /// the sum.
        /// </summary>
        private void CalcAmount()
        {
            // An empty loss cell is set to 0 first so the parse below gets a number.
            if (grdIngredients.GetValue("KalaLoss") == null)
                grdIngredients.SetValue("KalaLoss", 0);
            decimal Percent = decimal.Parse(grdIngredients.GetValue("KalaPercent").ToString());
            decimal Standard = decimal.Parse(grdIngredients.GetValue("KalaStandard").ToString());
            decimal Loss = decimal.Parse(grdIngredients.GetValue("KalaLoss").ToString());
            decimal Amount = Standard + Loss;
            grdIngredients.SetValue("Amount", Amount);
            // On the new-row line only the grid cells hold the values; on an existing record the
            // bound IngredientsModel is written as well and the grid refetched to show it.
            if (grdIngredients.CurrentRow.RowType == RowType.Record)
            {
                ((IngredientsModel)IngredientsBS.Current).KalaPercent = Percent;
                ((IngredientsModel)IngredientsBS.Current).KalaStandard = Standard;
                ((IngredientsModel)IngredientsBS.Current).KalaLoss = Loss;
                ((IngredientsModel)IngredientsBS.Current).Amount = Amount;
                grdIngredients.Refetch();
            }

            // Each line's share of the total changes whenever one line's Amount changes, so the
            // shares are recomputed after every edit.
            CalcIndexSAD();
        }

        /// <summary>
        /// Rebuilds every ingredient from the header amount: with an amount of 200 and a percent of
        /// 15, KalaStandard is 30, and a loss of 2 makes Amount 32.
        /// </summary>
        private void btnUpdateQuantity_Click(object sender, EventArgs e)
        {
            // Prefixing "0" lets an empty box parse as 0, while "250" becomes "0250", which is
            // still 250.
            decimal Amount = decimal.Parse("0" + txtAmount.Text);
            foreach (IngredientsModel item in IngredientsBS)
            {
                item.KalaStandard = (Amount * item.KalaPercent / 100);
                item.Amount = (Amount * item.KalaPercent / 100) + item.KalaLoss;
            }
            grdIngredients.Refetch();
        }

        /// <summary>
        /// Adopts the computed shares as the new percents, then recalculates quantities from the
        /// header amount with those percents.
        /// </summary>
        private void btnIndexSAD_Click(object sender, EventArgs e)
        {

            foreach (IngredientsModel item in IngredientsBS)
            {
                item.KalaPercent = item.IndexSAD;
            }
            btnUpdateQuantity_Click(null ,null);
        }
        /// <summary>
        /// Sets each ingredient's IndexSAD to its percentage of the total Amount: amounts of 30 and
        /// 10 give 75 and 25.
        /// </summary>
        private void CalcIndexSAD()
        {
            decimal TotalAmount;
            TotalAmount = 0;
            foreach (IngredientsModel item in IngredientsBS)
            {
                TotalAmount += item.Amount;
            }
            // With no lines or a zero total there is nothing to divide by, so the existing
            // IndexSAD values are left unchanged.
            if (IngredientsBS.Count == 0 || TotalAmount == 0)
                return;
            foreach (IngredientsModel item in IngredientsBS)
            {
                item.IndexSAD = 100 * item.Amount / TotalAmount;
            }
        }
       #region QualityControl
        /// <summary>
        /// Turns the QCIndexID column into a drop-down that stores the QCIndexID and shows
        /// QCIndexName, loaded from every QCIndexModel the DAL returns.
        /// </summary>
        private void SetQCIndex()
        {
            GridEXColumn col = GrdQualityControl.RootTable.Columns["QCIndexID"];
            GridEXValueListItemCollection valueList = col.ValueList;
            col.HasValueList = true;
            List<QCIndexModel> list = QCIndexDAL.SelectAll();
            valueList.PopulateValueList(list, "QCIndexID", "QCIndexName");
        }

        /// <summary>
        /// Turns the TestMethodID column into a drop-down that stores the TestMethodID and shows
        /// TestMethodName for each test method loaded.
        /// </summary>
        private void SetTestMethod()
        {
            GridEXColumn col = GrdQualityControl.RootTable.Columns["TestMethodID"];
            GridEXValueListItemCollection valueList = col.ValueList;
            col.HasValueList = true;
            List<TestMethodModel> list = TestMethodDAL.SelectAll();
            valueList.PopulateValueList(list, "TestMethodID", "TestMethodName");
        }
        #endregion
       #region CenterBase

        /// <summary>
        /// Supplies txtCbCode as the editor for the CbCode column, so a typed code can be looked up
        /// when editing ends.
        /// </summary>
        private void GrdFormulaToCenterBase_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "CbCode")
            {
                // When editing starts with a keystroke and the box is editable, that character
                // becomes the text and the caret goes after it, so typing continues naturally.
                if (e.EditChar != '\0' && !txtCbCode.ReadOnly)
                {
                    txtCbCode.Text = e.EditChar.ToString();
                    txtCbCode.SelectionStart = txtCbCode.Text.Length;
                }
                else
                {
                    // Otherwise the editor starts with the current cell value, or empty when the
                    // cell has none, and the text is selected.
                    if (e.Value == null)
                        txtCbCode.Text = string.Empty;
                    else
                        txtCbCode.Text = e.Value.ToString();

                    txtCbCode.SelectionLength = txtCbCode.Text.Length;
                }
                e.EditControl = txtCbCode;
            }
        }
      
        /// <summary>
        /// Resolves a typed center-base code into the row's id, code and name when the editor
        /// closes.
        /// </summary>
        private void GrdFormulaToCenterBase_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            // A null old value is compared as an empty string when text was typed; if both are
            // empty nothing changed and the handler stops.
            if (e.Value == null)
            {
                if (txtCbCode.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }

            if (e.Column.DataMember == "CbCode")
            {
                // Only a changed code triggers a lookup; retyping the same code leaves the row as
                // it is.
                if (txtCbCode.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtCbCode.Text;
                    CenterBaseModel cb = CalcCenterBaseDAL.SelectCenterBaseByCbCode(txtCbCode.Text);
                    // A known code fills GCbId, CbCode and CbName from the stored center base.
                    if (cb != null)
                    {
                        e.Row.Cells["GCbId"].Value = cb.GcbID;
                        e.Row.Cells["CbCode"].Value = cb.cbCode;
                        e.Row.Cells["CbName"].Value = cb.cbName;
                    }
                    else
                    {
                        // An unknown code sets GCbId to an empty Guid and puts a fixed message in
                        // the CbCode cell; the empty Guid makes FormulaToCenterBase_DataValid
                        // reject the row.
                        e.Row.Cells["GCbId"].Value = default(System.Guid);
                        e.Row.Cells["CbCode"].Value = "این مرکز هزینه موجود نمیباشد";
                        txtCbCode.Text = string.Empty;
                        e.Row.Cells["CbName"].Value = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the picker button of the center-base grid and is also called from the F3 key
        /// with null arguments, so it reads the current column from the grid instead of from e.
        /// </summary>
        private void GrdFormulaToCenterBase_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (GrdFormulaToCenterBase.CurrentColumn.DataMember == "CbCode")
            {
                // The center-base list opens in View mode and returns its selection on OK.
                FormCenterBaseMain frm = new FormCenterBaseMain(FormMode.View, 0);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdFormulaToCenterBase.SetValue("GCbId", frm.CurrentCenterBaseModel.GcbID.ToString());
                    GrdFormulaToCenterBase.SetValue("CbCode", frm.CurrentCenterBaseModel.cbCode.ToString());
                    GrdFormulaToCenterBase.SetValue("CbName", frm.CurrentCenterBaseModel.cbName.ToString());
                    txtCbCode.Text = frm.CurrentCenterBaseModel.cbCode;
                    // On an existing record the bound FormulaToCenterBaseModel is updated too; on
                    // the new-row line the cell values wait for AddingRecord.
                    if (GrdFormulaToCenterBase.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToCenterBaseModel)FormulaToCenterBaseBS.Current).GCbId = frm.CurrentCenterBaseModel.GcbID;
                        ((FormulaToCenterBaseModel)FormulaToCenterBaseBS.Current).CbCode = frm.CurrentCenterBaseModel.cbCode;
                        ((FormulaToCenterBaseModel)FormulaToCenterBaseBS.Current).CbName = frm.CurrentCenterBaseModel.cbName;
                        GrdFormulaToCenterBase.Refetch();
                    }
                }
            }

            // Personnel and machine times can only be edited once the row has a center base with a
            // non-empty GCbId.
            if (GrdFormulaToCenterBase.CurrentColumn.DataMember == "PersonelFunction" || GrdFormulaToCenterBase.CurrentColumn.DataMember == "MachineFunction")
            {
                if (GrdFormulaToCenterBase.GetValue("GCbId") == null || new System.Guid(GrdFormulaToCenterBase.GetValue("GCbId").ToString()) == default(System.Guid))
                    return;
                CenterBaseModel cb = new CenterBaseModel();
                cb.GcbID = new System.Guid(GrdFormulaToCenterBase.GetValue("GCbId").ToString());
                cb.cbCode = GrdFormulaToCenterBase.GetValue("cbCode").ToString();
                cb.cbName = GrdFormulaToCenterBase.GetValue("cbName").ToString();
                // Empty time cells are passed to the time dialog as the zero value "0000:00:00".
                string PersonelFunction = "0000:00:00";
                string MachineFunction = "0000:00:00";
                if (GrdFormulaToCenterBase.GetValue("PersonelFunction") != null)
                    PersonelFunction = GrdFormulaToCenterBase.GetValue("PersonelFunction").ToString();
                if (GrdFormulaToCenterBase.GetValue("MachineFunction") != null)
                    MachineFunction = GrdFormulaToCenterBase.GetValue("MachineFunction").ToString();

                // The time dialog gets the center base for display along with both current times
                // and returns both on OK.
                FormCenterbaseTime frm = new FormCenterbaseTime(cb, PersonelFunction, MachineFunction);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdFormulaToCenterBase.SetValue("PersonelFunction", frm.PersonelFunction);
                    GrdFormulaToCenterBase.SetValue("MachineFunction", frm.MachineFunction);
                    if (GrdFormulaToCenterBase.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToCenterBaseModel)FormulaToCenterBaseBS.Current).PersonelFunction = frm.PersonelFunction;
                        ((FormulaToCenterBaseModel)FormulaToCenterBaseBS.Current).MachineFunction = frm.MachineFunction;
                        GrdFormulaToCenterBase.Refetch();
                    }
                }
            }
        }

        /// <summary>
        /// A new center-base row is accepted only if FormulaToCenterBase_DataValid passes.
        /// </summary>
        private void GrdFormulaToCenterBase_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!FormulaToCenterBase_DataValid())
                e.Cancel = true;
        }

        /// <summary>
        /// Rejects a row with no center base or an empty GCbId and fills empty personnel and
        /// machine times with "0000:00:00", so every stored row has both times.
        /// </summary>
        private bool FormulaToCenterBase_DataValid()
        {
            if (GrdFormulaToCenterBase.GetValue("GCbId") == null || new System.Guid(GrdFormulaToCenterBase.GetValue("GCbId").ToString()) == default(System.Guid))
                return false;

            if (GrdFormulaToCenterBase.GetValue("PersonelFunction") == null)
                GrdFormulaToCenterBase.SetValue("PersonelFunction", "0000:00:00");
            if (GrdFormulaToCenterBase.GetValue("MachineFunction") == null)
                GrdFormulaToCenterBase.SetValue("MachineFunction", "0000:00:00");
            return true;
        }

        /// <summary>
        /// Deletion goes ahead only when the user answers Yes to the confirmation message.
        /// </summary>
        private void GrdFormulaToCenterBase_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }

        /// <summary>
        /// Refetches after the delete so the grid matches its data source.
        /// </summary>
        private void GrdFormulaToCenterBase_RecordsDeleted(object sender, EventArgs e)
        {
            GrdFormulaToCenterBase.Refetch();
        }

        /// <summary>
        /// F3 in the center-base grid acts like the current column's button.
        /// </summary>
        private void GrdFormulaToCenterBase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdFormulaToCenterBase_ColumnButtonClick(null, null);
            }		
        }

        /// <summary>
        /// Edits to an existing row pass the same check as new rows.
        /// </summary>
        private void GrdFormulaToCenterBase_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!FormulaToCenterBase_DataValid())
                e.Cancel = true;
        }

        private void GrdFormulaToCenterBase_RecordAdded(object sender, EventArgs e)
        {
            GrdFormulaToCenterBase.Refetch();
        }

        private void GrdFormulaToCenterBase_RecordUpdated(object sender, EventArgs e)
        {
            GrdFormulaToCenterBase.Refetch();
        }
       #endregion



        /// <summary>
        /// Picks the last product from the goods list and fills its code, name, technical number
        /// and first unit, keeping GKalaID in the code box's Tag.
        /// </summary>
        private void btnLastProduct_Click(object sender, EventArgs e)
        {
            FormKalaList frmlov = new FormKalaList(default(System.Guid), default(System.Guid), false, "", 0, default(System.Guid), default(System.Guid), "", false);
            if (frmlov.ShowDialog() == DialogResult.OK)
            {
                // Goods with InvKalaTypeID 2 are refused with a warning and none of the fields
                // change.
                if(frmlov.KalaSelect.InvKalaTypeID==2)
                {
                    FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                txtLastProductCode.Text = frmlov.KalaSelect.KalaNo;
                txtLastProductCode.Tag = frmlov.KalaSelect.GKalaID;
                txtLastProductName.Text = frmlov.KalaSelect.KalaName;
                txtLastProductFaniNo.Text = frmlov.KalaSelect.FaniNo;
                txtLastProductVahed.Text = frmlov.KalaSelect.vahed1;
                // Focus moves to the ingredient grid so entry can continue there.
                grdIngredients.Focus();
            }
        }

        private void txtAmount_Enter(object sender, EventArgs e)
        {
            // This captures the amount before editing, so Leave can compute the scaling ratio. An
            // empty text is taken as zero; a non-numeric text throws here.
            old_Amount = txtAmount.Text == "" ? 0 : decimal.Parse(txtAmount.Text);
        }

        /// <summary>
        /// Scales ingredient quantities and center-base times by new amount over old: raising the
        /// amount from 100 to 150 gives a ratio of 1.5, so a KalaAmount of 20 becomes 30. It relies
        /// on txtAmount_Enter having set old_Amount.
        /// </summary>
        private void txtAmount_Leave(object sender, EventArgs e)
        {
            new_Amount = txtAmount.Text == "" ? 0 : decimal.Parse(txtAmount.Text);
            // A zero old amount would give a division by zero, so nothing is rescaled when the
            // amount was empty or 0 before editing.
            if (old_Amount == 0)
                return;
            decimal ratio;
            ratio = new_Amount / old_Amount;
            foreach (IngredientsModel item in IngredientsBS)
            {
                item.KalaAmount *= ratio;
                item.SecUnitQuantity *= ratio;
            }
            grdIngredients.Refetch();

            ratio = new_Amount / old_Amount;
            foreach (FormulaToCenterBaseModel item in FormulaToCenterBaseBS)
            {
                // Each time string is turned into seconds by FuntionZaman.CTtoS, scaled, and
                // turned back into a time string by CStoT before being stored on the model.
                decimal PersonelSec =  FuntionZaman.CTtoS(item.PersonelFunction);
                decimal MachineSec = FuntionZaman.CTtoS(item.MachineFunction);
                PersonelSec *= ratio;
                MachineSec *= ratio;
                string PersonelCT = FuntionZaman.CStoT(PersonelSec);
                string MachineCT = FuntionZaman.CStoT(MachineSec);
                item.PersonelFunction = PersonelCT;
                item.MachineFunction = MachineCT;
            }
        }

        /// <summary>
        /// Links a sale request: its number and name are shown and GSaleRequestMasterID is kept in
        /// the Tag.
        /// </summary>
        private void btnSaleReq_Click(object sender, EventArgs e)
        {
            BuyAndSale.frmSelectSaleRequest frm = new BuyAndSale.frmSelectSaleRequest(false);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtSaleReqNo.Text = frm.SaleRequestMaster.SaleRequestNo;
                txtSaleReqNo.Tag = frm.SaleRequestMaster.GSaleRequestMasterID;
                txtSaleReqName.Text = frm.SaleRequestMaster.CustomerName;
            }
        }

        /// <summary>
        /// Clears the sale request; the Tag becomes an empty Guid rather than null, matching how no
        /// selection is stored elsewhere on this form.
        /// </summary>
        private void btnDelSaleReq_Click(object sender, EventArgs e)
        {
            txtSaleReqNo.Text = "";
            txtSaleReqNo.Tag = default(System.Guid);
            txtSaleReqName.Text = "";
        }

        /// <summary>
        /// Picks the first center or project; its GID goes to the Tag and its sub-detail code and
        /// name are shown.
        /// </summary>
        private void btnVcp1_Click(object sender, EventArgs e)
        {
            ArgessAccWin.FormLovCenterProject frm = new ArgessAccWin.FormLovCenterProject();
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtVcpCode1.Tag = frm.CurrentCenterProject.GID;
                txtVcpCode1.Text = frm.CurrentCenterProject.SubDetailCode;
                txtVcpName1.Text = frm.CurrentCenterProject.SubDetailName;
            }
        }

        /// <summary>
        /// Same picker as btnVcp1_Click, filling the second center or project fields.
        /// </summary>
        private void btnVcp2_Click(object sender, EventArgs e)
        {
            ArgessAccWin.FormLovCenterProject frm = new ArgessAccWin.FormLovCenterProject();
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtVcpCode2.Tag = frm.CurrentCenterProject.GID;
                txtVcpCode2.Text = frm.CurrentCenterProject.SubDetailCode;
                txtVcpName2.Text = frm.CurrentCenterProject.SubDetailName;
            }
        }

        /// <summary>
        /// Picks a consumption unit using the system type from AHelper and keeps its MasrafUnitId
        /// in the Tag.
        /// </summary>
        private void btnMasrafUnit_Click(object sender, EventArgs e)
        {
            FormMasrafUnitMain frm = new FormMasrafUnitMain(DORSANEX.CommonLibrary.AHelper.SystemType, InventoryWin.FormMode.FormMoshakhasatKala);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtMasrafUnitCode.Tag = frm.MasrafUnit.MasrafUnitId;
                txtMasrafUnitCode.Text = frm.MasrafUnit.MasrafUnitCode;
                txtMasrafUnitName.Text = frm.MasrafUnit.MasrafUnitName;
            }
        }

        /// <summary>
        /// Clears the first center or project and resets its Tag to an empty Guid.
        /// </summary>
        private void btnDelVcp1_Click(object sender, EventArgs e)
        {
            txtVcpCode1.Tag = default(System.Guid);
            txtVcpCode1.Text = "";
            txtVcpName1.Text = "";
        }

        /// <summary>
        /// Clears the second center or project and resets its Tag to an empty Guid.
        /// </summary>
        private void btnDelVcp2_Click(object sender, EventArgs e)
        {
            txtVcpCode2.Tag = default(System.Guid);
            txtVcpCode2.Text = "";
            txtVcpName2.Text = "";
        }

        /// <summary>
        /// Clears the consumption unit and resets its Tag to an empty Guid.
        /// </summary>
        private void btnDelMasrafUnit_Click(object sender, EventArgs e)
        {
            txtMasrafUnitCode.Tag = default(System.Guid);
            txtMasrafUnitName.Text = "";
            txtMasrafUnitCode.Text = "";
        }

        /// <summary>
        /// Clears the production order together with its customer, since btnProductionOrder_Click
        /// fills both.
        /// </summary>
        private void btnDelProductionOrder_Click(object sender, EventArgs e)
        {
            txtProductionOrder.Text = "";
            txtProductionOrder.Tag = default(System.Guid);
            txtCustName.Text = "";
            txtCustName.Tag = default(System.Guid);
        }

        #region -------------------------------------- WorkStation ------------------------------- //

        /// <summary>
        /// Handles the picker buttons of the workstation grid for the workstation, machine, service
        /// and time columns, then recomputes the row's standard service amount.
        /// </summary>
        private void GrdWorkStation_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            //---------- WorkStationCode ---------//
            if (GrdWorkStation.CurrentColumn.DataMember == "WorkStationCode")
            {
                // The workstation list opens in View mode; on OK its id, code and name go to the
                // row.
                FormWorkStationMain frm = new FormWorkStationMain(FormMode.View);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GWorkStationId", frm.CurrentWorkStation.GWorkStationId);
                    GrdWorkStation.SetValue("WorkStationCode", frm.CurrentWorkStation.WorkStationCode);
                    GrdWorkStation.SetValue("WorkStationName", frm.CurrentWorkStation.WorkStationName);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).GWorkStationId = frm.CurrentWorkStation.GWorkStationId;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).WorkStationCode = frm.CurrentWorkStation.WorkStationCode;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).WorkStationName = frm.CurrentWorkStation.WorkStationName;
                        GrdWorkStation.Refetch();
                    }
                }
            }


            //---------- Machinecode ---------//
            if (GrdWorkStation.CurrentColumn.DataMember == "MachineCode")
            {
                // The machine list opens in View mode; on OK its id, code and name go to the row.
                FormMachineMain frm = new FormMachineMain(FormMode.View);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GMachineId", frm.CurrentMachine.GMachineId);
                    GrdWorkStation.SetValue("MachineCode", frm.CurrentMachine.MachineCode);
                    GrdWorkStation.SetValue("MachineName", frm.CurrentMachine.MachineName);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).GMachineId = frm.CurrentMachine.GMachineId;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).MachineCode = frm.CurrentMachine.MachineCode;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).MachineName = frm.CurrentMachine.MachineName;
                        GrdWorkStation.Refetch();
                    }
                }
            }


            //---------- ServiceCode ---------//
            if (GrdWorkStation.CurrentColumn.DataMember == "ServiceCode")
            {
                // The service list opens in Lov mode; on OK its id, code, name and first unit go
                // to the row.
                FormServiceInfoMain frm = new FormServiceInfoMain(BuyAndSale.FormMode.Lov, "");
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GServiceID", frm.CurrentServiceInfo.GServiceID);
                    GrdWorkStation.SetValue("ServiceCode", frm.CurrentServiceInfo.ServiceCode);
                    GrdWorkStation.SetValue("ServiceName", frm.CurrentServiceInfo.ServiceName);
                    GrdWorkStation.SetValue("vahed1", frm.CurrentServiceInfo.vahed1);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).GServiceID = frm.CurrentServiceInfo.GServiceID;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).ServiceCode = frm.CurrentServiceInfo.ServiceCode;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).ServiceName = frm.CurrentServiceInfo.ServiceName;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).vahed1 = frm.CurrentServiceInfo.vahed1;
                        GrdWorkStation.Refetch();
                    }
                }

            }

            //---------- WorkStationTime ---------//
            if (GrdWorkStation.CurrentColumn.DataMember == "wFunction"
                || GrdWorkStation.CurrentColumn.DataMember == "SetupTime"
                || GrdWorkStation.CurrentColumn.DataMember == "FromTime"
                || GrdWorkStation.CurrentColumn.DataMember == "ToTime")
            {
                //ایستگاه کار جدید ثبت نشده
                if (GrdWorkStation.GetValue("GWorkStationId") == null || new System.Guid(GrdWorkStation.GetValue("GWorkStationId").ToString()) == default(System.Guid))
                    return;
                //ماشین الات جدید ثبت نشده
                if (GrdWorkStation.GetValue("GMachineId") == null || new System.Guid(GrdWorkStation.GetValue("GMachineId").ToString()) == default(System.Guid))
                    return;
                // The time dialog needs the workstation and machine only for their codes and
                // names, so just those are copied.
                WorkStationModel wks = new WorkStationModel();
                wks.WorkStationCode = GrdWorkStation.GetValue("WorkStationCode").ToString();
                wks.WorkStationName = GrdWorkStation.GetValue("WorkStationName").ToString();

                MachineModel mch = new MachineModel();
                mch.MachineCode = GrdWorkStation.GetValue("MachineCode").ToString();
                mch.MachineName = GrdWorkStation.GetValue("MachineName").ToString();
                string wFunction = "0000:00:00";
                // SetupTime defaults to a shorter pattern than the other three time columns.
                string SetupTime = "0000:00";
                string FromTime = "0000:00:00";
                string ToTime = "0000:00:00";

                if (GrdWorkStation.GetValue("wFunction") != null)
                    wFunction = GrdWorkStation.GetValue("wFunction").ToString();
                if (GrdWorkStation.GetValue("SetupTime") != null)
                    SetupTime = GrdWorkStation.GetValue("SetupTime").ToString();
                if (GrdWorkStation.GetValue("FromTime") != null)
                    FromTime = GrdWorkStation.GetValue("FromTime").ToString();
                if (GrdWorkStation.GetValue("ToTime") != null)
                    ToTime = GrdWorkStation.GetValue("ToTime").ToString();

                // The dialog returns all four times on OK, and they are written to the cells and,
                // for an existing record, to the bound model.
                FormWorkStationTime frm = new FormWorkStationTime(wks, mch, wFunction, SetupTime, FromTime, ToTime);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdWorkStation.SetValue("wFunction", frm.wFunction);
                    GrdWorkStation.SetValue("SetupTime", frm.SetupTime);
                    GrdWorkStation.SetValue("FromTime", frm.FromTime);
                    GrdWorkStation.SetValue("ToTime", frm.ToTime);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).wFunction = frm.wFunction;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).SetupTime = frm.SetupTime;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).FromTime = frm.FromTime;
                        ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).ToTime = frm.ToTime;
                        GrdWorkStation.Refetch();
                    }
                }
            }

            //محاسبه مبلغ خدمات استاندارد
            if (GrdWorkStation.GetValue("GServiceID") != null)
            {
                // This step runs after a click in any column, not only the time columns, but the
                // early returns above skip it when the time columns are clicked without a
                // workstation or machine.
                System.Guid GServiceID = new System.Guid(GrdWorkStation.GetValue("GServiceID").ToString());
                ServiceStandardModel ssm = ServiceStandardDAL.SelectByGServiceId(GServiceID);
                // A service with no standard entry leaves StandardAmount unchanged.
                if (ssm == null)
                    return;
                // A missing FromTime or ToTime on the row is read as an empty string, which
                // GetHours treats as zero hours.
                decimal Hours = GetHours(Convert.ToString(GrdWorkStation.GetValue("FromTime")),
                    Convert.ToString(GrdWorkStation.GetValue("ToTime")));
                // Going from 08:00:00 to 10:30:00 gives 2.5 hours, and at 400 per hour
                // StandardAmount is 1000.
                decimal StandardAmount = Hours * ssm.AmountPerHour;
                GrdWorkStation.SetValue("StandardAmount", StandardAmount);
                if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    ((FormulaToWorkStationModel)FormulaToWorkStationBS.Current).StandardAmount = StandardAmount;

            }
        }
        /// <summary>
        /// Returns the hours from FromTime to ToTime as a decimal; a ToTime earlier than FromTime
        /// gives a negative result.
        /// </summary>
        private decimal GetHours(string FromTime, string ToTime)
        {
            decimal Hours;
            Hours = 0;
            try
            {
                // Each string is read as two-digit fields at offsets 0, 3 and 6, so "08:30:15"
                // gives 8*3600 + 30*60 + 15 = 30615 seconds.
                decimal TotalSeconds1 = decimal.Parse(FromTime.Substring(0, 2)) * 60 * 60 + decimal.Parse(FromTime.Substring(3, 2)) * 60 + decimal.Parse(FromTime.Substring(6, 2));
                decimal TotalSeconds2 = decimal.Parse(ToTime.Substring(0, 2)) * 60 * 60 + decimal.Parse(ToTime.Substring(3, 2)) * 60 + decimal.Parse(ToTime.Substring(6, 2));
                // Dividing by 3600 keeps fractions, so a 5400-second span is 1.5 hours.
                Hours = (TotalSeconds2 - TotalSeconds1) / 3600;
            }
            catch { }

            // A string too short or with non-numeric fields throws inside the try, and the empty
            // catch leaves the result at 0.
            return Hours;

        }
        #endregion

    }
}
