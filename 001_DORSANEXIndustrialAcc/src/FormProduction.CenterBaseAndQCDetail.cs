/*
 * Handles the editing side of the production form: the other-cost, center-base and quality-control
 * grids, the product serial list, product pickers, and the account and sub-detail code boxes. Most
 * handlers follow one pattern. A lookup dialog is opened, and on OK the chosen IDs, codes and
 * names are written both to grid cells (SetValue) and to the object behind the grid's
 * BindingSource (Current). Refetch then redraws the grid. Empty Guids (new Guid()) mark "nothing
 * chosen", and the validation methods reject grid rows that still hold them. Several handlers call
 * into one another, such as F3 reusing the column-button handler and the order-card picker
 * rerunning the recalculation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ArgessAccWin;
using ArgessAccModel;
using BuyAndSale;
using BuyAndSale.Entity;
using BuyAndSale.Data;
using global::Commponet.MRM;
using DORSANEX.CommonLibrary;
using Inventory.Entity;
using global::Inventory.Data;
using ArgessAccData;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Data.SqlClient;


namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : frmBase
    {
        #region Function
        /// <summary>
        /// Fills the current other-cost row's sub-detail levels 4, 5 and 6 in order. At each level,
        /// the account's coding must contain that level, and only then does a lookup dialog open. A
        /// missing level clears that level and every deeper one. Example: an account with levels 4
        /// and 5 only gets two dialogs, then level 6 is cleared and the method returns. Cancelling
        /// the level-4 dialog changes nothing, cancelling level 5 clears levels 5 and 6, and
        /// cancelling level 6 leaves level 6 as it was.
        /// </summary>
        private void AutomaticOpenWindows(Guid GAccID)
        {
            // No level 4 in the account's coding, so all three levels are blanked, first in the
            // grid and then on the bound model.
            if (CheckLevel(4, GAccID) == false)
            {
                GrdOtherCostStock.SetValue("SubDetailCode", "");
                GrdOtherCostStock.SetValue("SubDetailCode5", "");
                GrdOtherCostStock.SetValue("SubDetailCode6", "");
                // new Guid() is the all-empty Guid, used in this file as the "no selection" value.
                GrdOtherCostStock.SetValue("GSubDetailID", new Guid());
                GrdOtherCostStock.SetValue("GSubDetailID5", new Guid());
                GrdOtherCostStock.SetValue("GSubDetailID6", new Guid());
                // The bound ProductionServiceModel is only written when the grid's current row is
                // a data record; for any other row type, only the grid values are set.
                if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode5 = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName5 = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = "";
                    ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID = new Guid();
                    ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID5 = new Guid();
                    ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = new Guid();
                }
            }
            else
            {
                // The lookup is built from the account's Guid and the level number, here 4.
                FormLookupSubDetailGroup FLook = new FormLookupSubDetailGroup(GAccID, 4);
                if (FLook.ShowDialog() == DialogResult.OK)
                {


                    // The grid receives the ID and code only; the name is set on the model below
                    // and appears after Refetch.
                    GrdOtherCostStock.SetValue("GSubDetailID", FLook.SubDetailGroup.GSubDetailID);
                    GrdOtherCostStock.SetValue("SubDetailCode", FLook.SubDetailGroup.SubDetailCode);
                    if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID = FLook.SubDetailGroup.GSubDetailID;
                        ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode = FLook.SubDetailGroup.SubDetailCode;
                        ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName = FLook.SubDetailGroup.SubDetailName;
                        // Refetch reloads the grid from the bound data so the values just placed
                        // on the model become visible.
                        GrdOtherCostStock.Refetch();
                    }

                    // Level 5 is only considered after a level-4 choice was accepted.
                    if (CheckLevel(5, GAccID) == false)
                    {
                        GrdOtherCostStock.SetValue("SubDetailCode5", "");
                        GrdOtherCostStock.SetValue("SubDetailCode6", "");
                        GrdOtherCostStock.SetValue("GSubDetailID5", new Guid());
                        GrdOtherCostStock.SetValue("GSubDetailID6", new Guid());
                        if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode5 = "";
                            ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = "";
                            ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName5 = "";
                            ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = "";
                            ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID5 = new Guid();
                            ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = new Guid();
                        }
                    }
                    else
                    {
                        // Same pattern one level deeper: the level-5 dialog opens only because
                        // CheckLevel found level 5 for this account.
                        FormLookupSubDetailGroup FLook5 = new FormLookupSubDetailGroup(GAccID, 5);
                        if (FLook5.ShowDialog() == DialogResult.OK)
                        {
                            GrdOtherCostStock.SetValue("GSubDetailID5", FLook5.SubDetailGroup.GSubDetailID);
                            GrdOtherCostStock.SetValue("SubDetailCode5", FLook5.SubDetailGroup.SubDetailCode);
                            if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                            {
                                ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID5 = FLook5.SubDetailGroup.GSubDetailID;
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode5 = FLook5.SubDetailGroup.SubDetailCode;
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName5 = FLook5.SubDetailGroup.SubDetailName;
                                GrdOtherCostStock.Refetch();
                            }
                            // Level 6 is checked only after a level-5 choice was accepted; if the
                            // account lacks it, level 6 is blanked.
                            if (CheckLevel(6, GAccID) == false)
                            {
                                GrdOtherCostStock.SetValue("SubDetailCode6", "");
                                GrdOtherCostStock.SetValue("GSubDetailID6", new Guid());
                                if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                                {
                                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = "";
                                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = "";
                                    ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = new Guid();
                                }
                                // Leaves before the level-6 dialog below can open.
                                return;
                            }

                            // Reached only when the account has level 6; on cancel, the existing
                            // level-6 values stay untouched.
                            FormLookupSubDetailGroup FLook6 = new FormLookupSubDetailGroup(GAccID, 6);
                            if (FLook6.ShowDialog() == DialogResult.OK)
                            {
                                GrdOtherCostStock.SetValue("SubDetailCode6", FLook6.SubDetailGroup.SubDetailCode);
                                GrdOtherCostStock.SetValue("GSubDetailID6", FLook6.SubDetailGroup.GSubDetailID);
                                if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                                {
                                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = FLook6.SubDetailGroup.SubDetailCode;
                                    ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = FLook6.SubDetailGroup.SubDetailName;
                                    ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = FLook6.SubDetailGroup.GSubDetailID;
                                    GrdOtherCostStock.Refetch();
                                }
                            }

                        }
                        else
                        {
                            // Cancelling the level-5 dialog clears level 5 and level 6 together,
                            // so no level-6 value remains without a level-5 value.
                            GrdOtherCostStock.SetValue("SubDetailCode5", "");
                            GrdOtherCostStock.SetValue("SubDetailCode6", "");
                            GrdOtherCostStock.SetValue("GSubDetailID5", new Guid());
                            GrdOtherCostStock.SetValue("GSubDetailID6", new Guid());
                            if (GrdOtherCostStock.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                            {
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode5 = "";
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = "";
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName5 = "";
                                ((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = "";
                                ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID5 = new Guid();
                                ((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = new Guid();
                            }
                        }
                    }
                }
            }
        }
        
       
        /// <summary>
        /// Reports whether the account's detail coding includes the given level. The method reads
        /// the account's rows from AccountCodeData.SelectCoding2DetailGroup and returns true at the
        /// first row whose LevelCode equals level. An empty list gives false. Example: rows with
        /// LevelCode 4 and 5 give true for 5 and false for 6. Each call runs the query again, so
        /// AutomaticOpenWindows may query up to three times.
        /// </summary>
        private bool CheckLevel(int level, Guid GAccID)
        {
            List<Coding2DetailGroupModel> Coding = new List<Coding2DetailGroupModel>();
            Coding = AccountCodeData.SelectCoding2DetailGroup(GAccID, null, null, "");
           
            foreach (Coding2DetailGroupModel Code in Coding)
            {
                if (Code.LevelCode == level)
                    return true;
            }

            return false;
        }
        #endregion

        #region OtherCost

        /// <summary>
        /// Redraws the other-cost grid once rows are removed so it matches its data source.
        /// </summary>
        private void grdOtherCostStock_RecordsDeleted(object sender, EventArgs e)
        {
            GrdOtherCostStock.Refetch();
        }

        #endregion

        #region Kala

        /// <summary>
        /// Opens the serial-number form for the product in txtKalaNo and replaces the production's
        /// serial list with the result. Without a product number nothing happens. The Tags of
        /// txtKalaNo, txtSecUnitName and txtInv must hold Guid text, because each is passed to the
        /// Guid constructor. The serial form opens read-only when this form is in View mode and in
        /// insert mode otherwise.
        /// </summary>
        private void btnKalaSerial_Click(object sender, EventArgs e)
        {
            if (txtKalaNo.Text == string.Empty)
                return;
            
            KalaModel Kala = new KalaModel();
            Kala.GKalaID = new Guid(txtKalaNo.Tag.ToString());
            Kala.KalaNo = txtKalaNo.Text;
            Kala.KalaName = txtKalaName.Text;
            Kala.vahed1 = txtKalaUnitName.Text;
            Guid GSecUnitID = new Guid(txtSecUnitName.Tag.ToString());
            string SecUnitName = txtSecUnitName.Text;
            string SefareshNo = txtSefareshNo.Text;
            string RadyabiNo = txtRadyabiNo.Text;
            List<KalaSerialModel> lstResultForm = new List<KalaSerialModel>();
            ConfigEntity Conf = SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode, null, null, "");
            InventoryWin.FormMode FMod = InventoryWin.FormMode.Insert;
            if (FMode == FormMode.View)
                FMod = InventoryWin.FormMode.View;
            // The inventory record is loaded from the Guid kept in txtInv.Tag and handed to the
            // serial form together with the current serial list.
            InvModel Inv = InvDAL.Select(new Guid(txtInv.Tag.ToString()), null, null, "");
            InventoryWin.FormSerials FS = new InventoryWin.FormSerials(Kala, Inv, GSecUnitID, SecUnitName,
                CurrentProduction.LstKalaSerials, lstResultForm, FMod, (int)enumOperKind.Tolid);
            if (FS.ShowDialog() == DialogResult.OK)
            {
                #region CalcLstSerial

                // The old list is discarded rather than merged: only serials returned by the
                // dialog remain, each copied into a new model.
                CurrentProduction.LstKalaSerials = new List<KalaSerialModel>();
                decimal AmountSerial = 0;
                decimal SecAmountSerial = 0;
                KalaSerialModel NewProductSerial;

                foreach (KalaSerialModel ProductSerial in FS.LstSerial)
                {
                    NewProductSerial = new KalaSerialModel();
                    NewProductSerial.Description = ProductSerial.Description;
                    // The financial year, inventory and serial date come from this form, not from
                    // the returned serial: CGolobalValue.year, txtInv.Tag and txtDate.
                    NewProductSerial.FinancialYear = CGolobalValue.year;
                    NewProductSerial.GInvID = new Guid(txtInv.Tag.ToString());
                    NewProductSerial.GKalaID = ProductSerial.GKalaID;
                    NewProductSerial.GOperID = ProductSerial.GOperID;
                    NewProductSerial.GSecUnitID = ProductSerial.GSecUnitID;
                    NewProductSerial.SecUnitQuantity = ProductSerial.SecUnitQuantity;
                    NewProductSerial.GKalaSerialID = ProductSerial.GKalaSerialID;
                    NewProductSerial.SerialDate = txtDate.Text;
                    NewProductSerial.Varede = ProductSerial.Varede;
                    NewProductSerial.Sadere = ProductSerial.Sadere;
                    NewProductSerial.SerialNo = ProductSerial.SerialNo;
                    NewProductSerial.vahed1 = ProductSerial.vahed1;
                    NewProductSerial.CreatedByName = ProductSerial.CreatedByName;
                    NewProductSerial.CreatedDate = ProductSerial.CreatedDate;
                    NewProductSerial.ExpDate = ProductSerial.ExpDate;
                    NewProductSerial.GCreatedBy = ProductSerial.GCreatedBy;
                    NewProductSerial.WarrantyDate = ProductSerial.WarrantyDate;
                    // Totals use Varede (not Sadere) for the main amount and SecUnitQuantity for
                    // the secondary amount. Example: three serials with Varede 1, 1 and 2 and
                    // SecUnitQuantity 0.5 each give txtKalaSerial 3, txtAmount 4 and
                    // txtSecUnitQuantity 1.5.
                    AmountSerial += ProductSerial.Varede;
                    SecAmountSerial += ProductSerial.SecUnitQuantity;
                    CurrentProduction.LstKalaSerials.Add(NewProductSerial);
                }
                // The serial count, the main-unit total and the secondary total overwrite whatever
                // the boxes held before.
                txtKalaSerial.Text = CurrentProduction.LstKalaSerials.Count.ToString();
                txtAmount.Text = AmountSerial.ToString();
                txtSecUnitQuantity.Text = SecAmountSerial.ToString();


                #endregion


            }
        }
       
        #endregion
        
        #region ProductToCenterBase

        private void txtDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering for the date box is handed to CFormTools.ChekDate, which takes sender
            // and event args by ref.
            CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Makes txtCbCode the editor for the CbCode cell. If editing starts with a typed character
        /// and the box is editable, that character becomes the text and the caret goes to its end.
        /// Otherwise the box shows the cell's current value, or empty for null, with the whole text
        /// selected.
        /// </summary>
        private void GrdProductionToCenterBase_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {

            if (e.Column.DataMember == "CbCode")
            {
                if (e.EditChar != '\0' && txtCbCode.ReadOnly == false)
                {
                    txtCbCode.Text = e.EditChar.ToString();
                    txtCbCode.SelectionStart = txtCbCode.Text.Length;
                }
                else
                {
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
        /// Commits a typed center-base code. A changed code is looked up through
        /// CalcCenterBaseDAL.SelectCenterBaseByCbCode. A match fills GCbId, CbCode and CbName in
        /// the row. With no match, GCbId becomes the empty Guid, a fixed text goes into the code
        /// cell, and the box and name are cleared.
        /// </summary>
        private void GrdProductionToCenterBase_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            // A null old value with text in the box is turned into an empty string so the
            // comparison below can run; with both empty, nothing changed and the method returns.
            if (e.Value == null)
            {
                if (txtCbCode.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }
            if (e.Column.DataMember == "CbCode")
            {
                // CompareTo returning 0 means the code is unchanged, so no lookup is made and the
                // row keeps its values.
                if (txtCbCode.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtCbCode.Text;
                    CenterBaseModel CBM = DORSANEX.IndustrialAccDAL.CalcCenterBaseDAL.SelectCenterBaseByCbCode(txtCbCode.Text, null, null, "");
                    if (CBM != null)
                    {

                        e.Row.Cells["GCbId"].Value = CBM.GcbID;
                        e.Row.Cells["CbCode"].Value = CBM.cbCode;
                        e.Row.Cells["CbName"].Value = CBM.cbName;
                    }
                    else
                    {
                        // An empty GCbId makes ProductionToCenterBase_DataValid fail, so the row
                        // cannot be added or updated until a valid code is entered.
                        e.Row.Cells["GCbId"].Value = new Guid();
                        e.Row.Cells["CbCode"].Value = "این مرکز هزینه موجود نمیباشد";
                        txtCbCode.Text = string.Empty;
                        e.Row.Cells["CbName"].Value = string.Empty;
                    }
                }
            }
        }
        

        /// <summary>
        /// Column-button handler for the center-base grid, also called from F3 with null arguments,
        /// which is why it reads CurrentColumn instead of e. On the CbCode column it opens the
        /// center-base picker. On the two time columns it opens the time editor for the row's
        /// chosen center base.
        /// </summary>
        private void GrdProductionToCenterBase_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (GrdProductionToCenterBase.CurrentColumn.DataMember == "CbCode")
            {
                FormCenterBaseMain FLook = new FormCenterBaseMain(FormMode.View, 0);
                if (FLook.ShowDialog() == DialogResult.OK)
                {
                    // GCbId is written to the grid as Guid text, while the model below receives
                    // the Guid itself.
                    GrdProductionToCenterBase.SetValue("GCbId", FLook.CurrentCenterBaseModel.GcbID.ToString());
                    GrdProductionToCenterBase.SetValue("CbCode", FLook.CurrentCenterBaseModel.cbCode.ToString());
                    GrdProductionToCenterBase.SetValue("CbName", FLook.CurrentCenterBaseModel.cbName.ToString());
                    // Keeping txtCbCode equal to the new cell code means a later EndCustomEdit
                    // compares equal and skips a second lookup.
                    txtCbCode.Text = FLook.CurrentCenterBaseModel.cbCode;
                    if (GrdProductionToCenterBase.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((ProductionToCenterBaseModel)ProductionToCenterBaseBS.Current).GCbId = FLook.CurrentCenterBaseModel.GcbID;
                        ((ProductionToCenterBaseModel)ProductionToCenterBaseBS.Current).CbCode = FLook.CurrentCenterBaseModel.cbCode;
                        ((ProductionToCenterBaseModel)ProductionToCenterBaseBS.Current).CbName = FLook.CurrentCenterBaseModel.cbName;
                        GrdProductionToCenterBase.Refetch();
                    }

                }
            }
            if (GrdProductionToCenterBase.CurrentColumn.DataMember == "PersonelFunction" || GrdProductionToCenterBase.CurrentColumn.DataMember == "MachineFunction")
            {
                // Times can only be edited once a center base is chosen; a null or empty GCbId
                // stops here with no dialog.
                if (GrdProductionToCenterBase.GetValue("GCbId") == null || new Guid(GrdProductionToCenterBase.GetValue("GCbId").ToString()) == new Guid())
                    return;
                CenterBaseModel CenterBase = new CenterBaseModel();
                CenterBase.GcbID = new Guid(GrdProductionToCenterBase.GetValue("GCbId").ToString());
                CenterBase.cbCode = GrdProductionToCenterBase.GetValue("cbCode").ToString();
                CenterBase.cbName = GrdProductionToCenterBase.GetValue("cbName").ToString();
                // Defaults used when a time cell is still null, matching the default written by
                // ProductionToCenterBase_DataValid.
                string PersonelValue = "000000:00:00";
                string MachineValue = "000000:00:00";
                if (GrdProductionToCenterBase.GetValue("PersonelFunction") != null)
                    PersonelValue = GrdProductionToCenterBase.GetValue("PersonelFunction").ToString();
                if (GrdProductionToCenterBase.GetValue("MachineFunction") != null)
                    MachineValue = GrdProductionToCenterBase.GetValue("MachineFunction").ToString();
                // The time dialog receives the center base and both current time strings; on OK
                // its PersonelFunction and MachineFunction replace them in the grid and on the
                // model.
                FormCenterbaseTime FLook = new FormCenterbaseTime(CenterBase, PersonelValue, MachineValue, true);
                if (FLook.ShowDialog() == DialogResult.OK)
                {
                    GrdProductionToCenterBase.SetValue("PersonelFunction", FLook.PersonelFunction);
                    GrdProductionToCenterBase.SetValue("MachineFunction", FLook.MachineFunction);
                    if (GrdProductionToCenterBase.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((ProductionToCenterBaseModel)ProductionToCenterBaseBS.Current).PersonelFunction = FLook.PersonelFunction;
                        ((ProductionToCenterBaseModel)ProductionToCenterBaseBS.Current).MachineFunction = FLook.MachineFunction;
                        GrdProductionToCenterBase.Refetch();
                    }
                }
            }
        }
        /// <summary>
        /// A new center-base row is refused while ProductionToCenterBase_DataValid returns false.
        /// </summary>
        private void GrdProductionToCenterBase_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ProductionToCenterBase_DataValid() == false)
                e.Cancel = true;

        }

        /// <summary>
        /// Checks the current center-base row and fills in defaults. The row needs a non-empty
        /// GCbId, otherwise false is returned before anything is written. Any missing
        /// PersonelFunction or MachineFunction is then set to the zero time string. Because of this
        /// step, every row that passes validation carries both times.
        /// </summary>
        private bool ProductionToCenterBase_DataValid()
        {
            if (GrdProductionToCenterBase.GetValue("GCbId") == null || new Guid(GrdProductionToCenterBase.GetValue("GCbId").ToString()) == new Guid())
            {
                return false;
            }
            if (GrdProductionToCenterBase.GetValue("PersonelFunction") == null)
                GrdProductionToCenterBase.SetValue("PersonelFunction", "000000:00:00");
            if (GrdProductionToCenterBase.GetValue("MachineFunction") == null)
                GrdProductionToCenterBase.SetValue("MachineFunction", "000000:00:00");

            return true;
        }

        private void GrdProductionToCenterBase_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            // Only a Yes answer lets the delete go ahead; any other result cancels it.
            if (!(DORSANEX.CommonLibrary.FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                e.Cancel = true;
            }
        }

        private void GrdProductionToCenterBase_RecordsDeleted(object sender, EventArgs e)
        {
            // Redraws the grid after rows are deleted so it matches the bound list.
            GrdProductionToCenterBase.Refetch();
        }

        private void GrdProductionToCenterBase_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 opens the same dialog as the column button, chosen by the current column; the
            // handler never reads its sender or args, so nulls are passed.
            if (e.KeyCode == Keys.F3)
            {
                GrdProductionToCenterBase_ColumnButtonClick(null, null);
            }

        }

        private void GrdProductionToCenterBase_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edits to an existing row face the same check as new rows.
            if (ProductionToCenterBase_DataValid() == false)
                e.Cancel = true;

        }

        private void GrdProductionToCenterBase_RecordAdded(object sender, EventArgs e)
        {
            // Redraws the grid once the new row is stored.
            GrdProductionToCenterBase.Refetch();
        }

        private void GrdProductionToCenterBase_RecordUpdated(object sender, EventArgs e)
        {
            // Redraws the grid once the edited row is stored.
            GrdProductionToCenterBase.Refetch();
        }

        #endregion


        #region ProductionQc
        /// <summary>
        /// A new QC row is refused while IsQualityControl_DataValid returns false.
        /// </summary>
        private void GrdProductionQCDetail_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsQualityControl_DataValid() == false)
                e.Cancel = true;
        }

        private void GrdProductionQCDetail_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            // Only a Yes answer lets the QC row be deleted; any other result cancels it.
            if (!(DORSANEX.CommonLibrary.FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                e.Cancel = true;
            }
        }

        private void GrdProductionQCDetail_RecordsDeleted(object sender, EventArgs e)
        {
            // After a delete the grid is reloaded and both lookup columns are repopulated so their
            // IDs still show as names.
            GrdProductionQCDetail.Refetch();
            SetTestMethod();
            SetQCIndex();
        }

        private void GrdProductionQCDetail_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edits to an existing QC row face the same check as new rows.
            if (IsQualityControl_DataValid() == false)
                e.Cancel = true;
        }

        /// <summary>
        /// Checks the current QC row. QCIndexID and TestMethodID must be non-empty Guids, and
        /// StandardRange and TestResources must be non-empty text. The checks run in that order,
        /// and the first failure returns false.
        /// </summary>
        private bool IsQualityControl_DataValid()
        {
            if (GrdProductionQCDetail.GetValue("QCIndexID") == null || new Guid(GrdProductionQCDetail.GetValue("QCIndexID").ToString()) == new Guid())
                return false;
            else if (GrdProductionQCDetail.GetValue("TestMethodID") == null || new Guid(GrdProductionQCDetail.GetValue("TestMethodID").ToString()) == new Guid())
                return false;
            else if (GrdProductionQCDetail.GetValue("StandardRange") == null || GrdProductionQCDetail.GetValue("StandardRange").ToString() == string.Empty || GrdProductionQCDetail.GetValue("TestResources") == null || GrdProductionQCDetail.GetValue("TestResources").ToString() == "")
                return false;

            return true;
        }

        private void GrdProductionQCDetail_RecordAdded(object sender, EventArgs e)
        {
            // The QC index and test-method value lists are rebuilt after each added row.
            SetTestMethod();
            SetQCIndex();
        }

        private void GrdProductionQCDetail_RecordUpdated(object sender, EventArgs e)
        {
            // The QC index and test-method value lists are rebuilt after each updated row.
            SetTestMethod();
            SetQCIndex();
        }


        /// <summary>
        /// Turns the QCIndexID column into a drop-down showing QCIndexName for each stored
        /// QCIndexID, filled from every row QCIndexDAL.SelectAll returns; each call queries again.
        /// </summary>
        private void SetQCIndex()
        {
            Janus.Windows.GridEX.GridEXColumn Col = GrdProductionQCDetail.RootTable.Columns["QCIndexID"];
            Janus.Windows.GridEX.GridEXValueListItemCollection lst = Col.ValueList;
            Col.HasValueList = true;
            List<QCIndexModel> vl = QCIndexDAL.SelectAll(null, null, "");
            lst.PopulateValueList(vl, "QCIndexID", "QCIndexName");

        }

        /// <summary>
        /// Same as SetQCIndex for the TestMethodID column, showing TestMethodName from every row
        /// TestMethodDAL.SelectAll returns.
        /// </summary>
        private void SetTestMethod()
        {
            Janus.Windows.GridEX.GridEXColumn Col = GrdProductionQCDetail.RootTable.Columns["TestMethodID"];
            Janus.Windows.GridEX.GridEXValueListItemCollection lst = Col.ValueList;
            Col.HasValueList = true;
            List<TestMethodModel> vl = TestMethodDAL.SelectAll(null, null, "");
            lst.PopulateValueList(vl, "TestMethodID", "TestMethodName");


        }


        #endregion

        #region Lost kala

        /// <summary>
        /// Picks the lost product through the product list, built with the Guid from txtInv.Tag as
        /// its second argument. On OK, the product's number, Guid (in the Tag), name and unit fill
        /// the loss boxes, and focus moves to txtAmount.
        /// </summary>
        private void btnLossKala_Click(object sender, EventArgs e)
        {
            BuyAndSale.FormKalaList Search1 = new FormKalaList(new Guid(), new Guid(txtInv.Tag.ToString()), false, "", 0, new Guid(), new Guid(), "", false);
            if (Search1.ShowDialog() == DialogResult.OK)
            {
                txtLossKalaNo.Text = Search1.KalaSelect.KalaNo;
                txtLossKalaNo.Tag = Search1.KalaSelect.GKalaID;
                txtLossKalaName.Text = Search1.KalaSelect.KalaName;
                txtVahed.Text = Search1.KalaSelect.vahed1;
                txtAmount.Focus();
            }
        }

        #endregion
        
        #region OtherEvent

        /// <summary>
        /// Picks an order card and stores its Guid in txtKartSefareshNo.Tag and its number in the
        /// text, then reruns btnCalcAgain_Click so dependent values follow the new card.
        /// </summary>
        private void btnkartSefaresh_Click(object sender, EventArgs e)
        {
            FormKartSefareshMain F = new FormKartSefareshMain(FormMode.View);
            if (F.ShowDialog() == DialogResult.OK)
            {
                txtKartSefareshNo.Tag = F.CurrentKartSefaresh.GKartSefareshId;
                txtKartSefareshNo.Text = F.CurrentKartSefaresh.KartSefareshNo;
                btnCalcAgain_Click(null,null);
            }
        }

        /// <summary>
        /// Picks the final product; a product with InvKalaTypeID 2 is refused with a stop message
        /// and leaves the boxes unchanged.
        /// </summary>
        private void btnLastProduct_Click(object sender, EventArgs e)
        {
            FormKalaList Search1 = new FormKalaList(new Guid(), new Guid(), false, "", 0, new Guid(), new Guid(), "",false);
            if (Search1.ShowDialog() == DialogResult.OK)
            {
                if (Search1.KalaSelect.InvKalaTypeID == 2)
                {
                    FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    txtLastProductCode.Text = Search1.KalaSelect.KalaNo;
                    txtLastProductCode.Tag = Search1.KalaSelect.GKalaID;
                    txtLastProductName.Text = Search1.KalaSelect.KalaName;
                    //انتقال فوکوس به تعداد در استاندارد
                    txtAmount.Focus();
                }
            }
        }

        private void btnFormulaRemove_Click(object sender, EventArgs e)
        {
            // Clearing the formula sets its Tag to the empty Guid, the same "nothing chosen" value
            // used elsewhere in this file.
            txtFormulaCode.Tag = new Guid();
            txtFormulaCode.Text = "";
            txtFormulaName.Text = "";
        }

        /// <summary>
        /// Recalculates after the main amount changes. CalcStandardByScale runs first. Without a
        /// secondary unit, the secondary quantity becomes 0 and the method returns before
        /// CalculateKardex. Otherwise the quantity is SecUnitAmt × amount ÷ MainUnitAmt. Example:
        /// SecUnitAmt 12, MainUnitAmt 1 and amount 5 give 60.
        /// </summary>
        private void txtAmount_Leave(object sender, EventArgs e)
        {
            CalcStandardByScale();
            if (txtSecUnitName.Text == "")
            {
             txtSecUnitQuantity.Text = "0";
                return;
            }
            // txtSecUnitName.Tag must hold the secondary unit's Guid text, because it is parsed to
            // load the unit's ratio.
            TblSecondaryUnitsModel Tbls = TblSecondaryUnitsDAL.Select(new Guid(txtSecUnitName.Tag.ToString()), null, null, "");
            decimal MainAmount = decimal.Parse( txtAmount.Value.ToString());
            decimal SecAmt = Tbls.SecUnitAmt * MainAmount / Tbls.MainUnitAmt;
            txtSecUnitQuantity.Text = SecAmt.ToString();
            CalculateKardex();
        }


        private void btnAcc_Click(object sender, EventArgs e)
        {
            // Opens the account lookup; on OK the AccCode, AccName and GAccID columns of the
            // chosen row fill the account boxes.
            ArgessAccWin.FormLookUpAccountCode F = new ArgessAccWin.FormLookUpAccountCode(ArgessAccWin.SoftwareType.Acc, false);
            if (F.ShowDialog() == DialogResult.OK)
            {
                txtAccCode.Text = F.drvCoding["AccCode"].ToString();
                txtAccName.Text = F.drvCoding["AccName"].ToString();
                txtAccCode.Tag = new Guid(F.drvCoding["GAccID"].ToString());
            }
        }

        /// <summary>
        /// Resolves the typed account code, trimmed. If no account matches, the account and all
        /// three sub-detail levels are blanked, with "(NULL)" shown as each name. If one matches,
        /// only the account boxes change and the sub-detail boxes keep their values.
        /// </summary>
        private void txtAccCode_Leave(object sender, EventArgs e)
        {
            AccountCodeModel Acc = ArgessAccData.AccountCodeData.SelectByCode(txtAccCode.Text.Trim(), null, null, "");
            if (Acc == null)
            {
                txtAccCode.Tag = new Guid();
                txtAccCode.Text = "";
                txtAccName.Text = "(NULL)";
                txtTafzilCode.Tag = new Guid();
                txtTafzilCode.Text = "";
                txtTafzilName.Text = "(NULL)";
                txtTafzil5Code.Tag = new Guid();
                txtTafzil5Code.Text = "";
                txtTafzil5Name.Text = "(NULL)";
                txtTafzil6Code.Tag = new Guid();
                txtTafzil6Code.Text = "";
                txtTafzil6Name.Text = "(NULL)";
            }
            else
            {
                txtAccCode.Tag = Acc.GAccID;
                txtAccCode.Text = Acc.AccCode;
                txtAccName.Text = Acc.AccName;
            }
        }
        /// <summary>
        /// Resolves the first sub-detail code against the chosen account and CGolobalValue.GUCode.
        /// If no account code is entered, nothing happens. A miss clears this level together with
        /// levels 5 and 6. A match sets this level only.
        /// </summary>
        private void txtTafzilCode_Leave(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
                return;
            // txtAccCode.Tag must hold the account's Guid text here, as set by btnAcc_Click or
            // txtAccCode_Leave.
            Guid GAccID = new Guid(txtAccCode.Tag.ToString());
            SubDetailGroupModel SbGM = ArgessAccData.SubDetailGroupDAL.SelectByCodeRecord(txtTafzilCode.Text, GAccID, CGolobalValue.GUCode, null, null, "");
            if (SbGM == null)
            {
                txtTafzilCode.Tag = new Guid();
                txtTafzilCode.Text = "";
                txtTafzilName.Text = "(NULL)";
                txtTafzil5Code.Tag = new Guid();
                txtTafzil5Code.Text = "";
                txtTafzil5Name.Text = "(NULL)";
                txtTafzil6Code.Tag = new Guid();
                txtTafzil6Code.Text = "";
                txtTafzil6Name.Text = "(NULL)";
            }
            else
            {
                txtTafzilCode.Tag = SbGM.GSubDetailID;
                txtTafzilCode.Text = SbGM.SubDetailCode;
                txtTafzilName.Text = SbGM.SubDetailName;
            }
        }

        /// <summary>
        /// Resolves the level-5 sub-detail code in the same way. A miss clears levels 5 and 6 but
        /// leaves the first level as it is. A match sets level 5 only.
        /// </summary>
        private void txtTafzil5Code_Leave(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
                return;
            Guid GAccID = new Guid(txtAccCode.Tag.ToString());
            SubDetailGroupModel SbGM = ArgessAccData.SubDetailGroupDAL.SelectByCodeRecord(txtTafzil5Code.Text, GAccID, CGolobalValue.GUCode, null, null, "");
            if (SbGM == null)
            {
                txtTafzil5Code.Tag = new Guid();
                txtTafzil5Code.Text = "";
                txtTafzil5Name.Text = "(NULL)";
                txtTafzil6Code.Tag = new Guid();
                txtTafzil6Code.Text = "";
                txtTafzil6Name.Text = "(NULL)";
            }
            else
            {
                txtTafzil5Code.Tag = SbGM.GSubDetailID;
                txtTafzil5Code.Text = SbGM.SubDetailCode;
                txtTafzil5Name.Text = SbGM.SubDetailName;
            }
        }
        #endregion
    }
}
