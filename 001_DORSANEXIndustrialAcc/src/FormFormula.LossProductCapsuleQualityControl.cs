/*
 * Runs three grids on the formula form: loss products, capsules and quality-control rows. Each
 * grid validates a row when it is added or updated, and asks for confirmation before deleting.
 * Item entry works in two ways. The user can type an item number into a shared edit box that is
 * looked up against the row's warehouse, or use column-button dialogs. Picking a warehouse clears
 * the row's item and opens the item list for that warehouse. Values picked for a new-record row
 * are written to the grid cells and also to the current item of the bound list, then the grid is
 * refetched. On load, the form sizes itself and applies decimal formats to quantity columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.CommonLibrary;
using BuyAndSale;
using System.Data.SqlClient;
using Inventory.Entity;
using Inventory.Business;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormula : frmBase
    {

        /// <summary>
        /// Returns true as soon as GKalaID is found. TopBottom 1 searches the loss-product list;
        /// any other value searches the ingredients list. The only call here passes 2, so a loss
        /// product may not also appear among the ingredients.
        /// </summary>
        private bool CheckKala(Guid GKalaID, int TopBottom)
        {
            bool IsRepeated = false;
            // An empty list in either branch leaves IsRepeated false, so the item counts as not
            // repeated.
            if (TopBottom == 1)
            {
                foreach (LossProductModel lModel in LossProductBS)
                {
                    if (lModel.GKalaId == GKalaID)
                    {
                        IsRepeated = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (IngredientsModel iModel in IngredientsBS)
                {
                    if (iModel.GKalaId == GKalaID)
                    {
                        IsRepeated = true;
                        break;
                    }
                }
            }
            return IsRepeated;
        }

        #region LossProduct

        /// <summary>
        /// A false validation cancels the add, so the new row stays in edit until it passes.
        /// </summary>
        private void grdLossProduct_AddingRecord(object sender, CancelEventArgs e)
        {
            if (IsLossProduct_DataValid() == false)
                e.Cancel = true;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure. The item must be set, must not
        /// already be an ingredient, and needs a warehouse and a non-zero Amount. A blank Cost is
        /// set to 0 before the row is accepted.
        /// </summary>
        private bool IsLossProduct_DataValid()
        {
            // An empty Guid means no item has been picked or looked up yet. The not-found branch
            // of the custom edit also leaves it empty.
            if (new Guid(grdLossProduct.GetValue("GKalaId").ToString()) == new Guid())
                return false;
            else
            {
                // Only this check shows a message; the other failures reject the row silently.
                if (CheckKala(new Guid(grdLossProduct.GetValue("GKalaId").ToString()), 2))
                {
                    FMessageBox.Show("کالا در جدول مواد مصرفی موجود می باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    // GInvId is stored as a string by the warehouse lookup, so it is parsed back
                    // to a Guid here.
                    if (grdLossProduct.GetValue("GInvId") == null || new Guid(grdLossProduct.GetValue("GInvId").ToString()) == new Guid())
                        return false;
                    else if (grdLossProduct.GetValue("Amount").ToString() == string.Empty || grdLossProduct.GetValue("Amount").ToString() == "0")
                        return false;
                    else
                    {
                        // Cost is optional: an empty cell is stored as 0, so the row is saved with
                        // a number rather than a blank.
                        if (grdLossProduct.GetValue("Cost").ToString() == string.Empty)
                            grdLossProduct.SetValue("Cost", 0);
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the current column, not on sender or e, which is why the F3 handler can call
        /// this with nulls. Columns other than KalaNo, InvName and SecUnitName do nothing.
        /// </summary>
        private void grdLossProduct_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (grdLossProduct.CurrentColumn.DataMember == "KalaNo")
            {
                // A warehouse must be chosen first, because the item list is opened for that
                // warehouse. The test is textual: null, an empty string or "0" all count as
                // missing.
                if (grdLossProduct.GetValue("GInvId") == null || grdLossProduct.GetValue("GInvId").ToString() == string.Empty || grdLossProduct.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    Guid GKalaID = new Guid();
                    Guid GinvId = new Guid(grdLossProduct.GetValue("GInvId").ToString());
                    bool IsPerformanceOper = false;
                    string PerfvoucherNo = "";
                    int PerfinvOperTypeID = 0;
                    Guid PerfGInvId = new Guid();
                    Guid PerfGInvItemsID = new Guid();
                    string FilterKala = "";
                    bool GetPackageKala = false;

                    // Only the warehouse is taken from the row; every other argument is an empty
                    // Guid, an empty string, 0 or false.
                    FormKalaList frmKala = new FormKalaList(GKalaID, GinvId, IsPerformanceOper, PerfvoucherNo, PerfinvOperTypeID, PerfGInvId, PerfGInvItemsID, FilterKala, GetPackageKala);
                    if (frmKala.ShowDialog() == DialogResult.OK)
                    {
                        // Items whose InvKalaTypeID is 2 are refused with an error, and the row
                        // keeps its previous item.
                        if (frmKala.KalaSelect.InvKalaTypeID == 2)
                        {
                            FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            // The edit box is set as well, so it matches the KalaNo cell if the
                            // user later types in that column.
                            txtKalaLoss.Text = frmKala.KalaSelect.KalaNo;
                            grdLossProduct.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                            grdLossProduct.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                            grdLossProduct.SetValue("KalaUnitName", frmKala.KalaSelect.vahed1);
                            grdLossProduct.SetValue("KalaNo", frmKala.KalaSelect.KalaNo);
                            // For the new-record row, the picked values are also written to the
                            // current LossProductModel. Refetch then redraws the grid from that
                            // model.
                            if (grdLossProduct.CurrentRow.RowType == RowType.NewRecord)
                            {
                                ((LossProductModel)LossProductBS.Current).GKalaId = frmKala.KalaSelect.GKalaID;
                                ((LossProductModel)LossProductBS.Current).KalaName = frmKala.KalaSelect.KalaName;
                                ((LossProductModel)LossProductBS.Current).KalaUnitName = frmKala.KalaSelect.vahed1;
                                ((LossProductModel)LossProductBS.Current).KalaNo = frmKala.KalaSelect.KalaNo;
                                grdLossProduct.Refetch();
                            }
                        }
                    }
                }

            }
            else if (grdLossProduct.CurrentColumn.DataMember == "InvName")
            {
                // GInvId is written as text, and the validation and lookup code parse it back with
                // new Guid(...).
                FormInvLookup frm = new FormInvLookup();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    grdLossProduct.CurrentRow.Cells["InvName"].Value = frm.CurrentInv.InvName;
                    grdLossProduct.SetValue("GInvId", frm.CurrentInv.GInvID.ToString());

                    if (grdLossProduct.CurrentRow.RowType == RowType.NewRecord)
                    {
                        ((LossProductModel)LossProductBS.Current).GInvID = frm.CurrentInv.GInvID;
                        ((LossProductModel)LossProductBS.Current).InvName = frm.CurrentInv.InvName;
                        grdLossProduct.Refetch();
                    }
                    // Choosing a warehouse always resets the item. The item list opens at once so
                    // the row gets an item from the new warehouse.
                    AutoOpenKalaListLoss(frm.CurrentInv.GInvID);
                }
            }
            else if (grdLossProduct.CurrentColumn.DataMember == "SecUnitName")
            {
                // A secondary unit can only be picked once the row has an item; with no item or an
                // empty Guid, the click is ignored.
                if (grdLossProduct.GetValue("GKalaID") == null || grdLossProduct.GetValue("GKalaID").ToString() == new Guid().ToString())
                    return;
                // The unit dialog is opened for the row's item. Its chosen unit supplies both the
                // display name and the GKalaSecUnitID stored on the row.
                FormkalaUnit Formtmp = new FormkalaUnit(new Guid(grdLossProduct.GetValue("GKalaID").ToString()));
                if (Formtmp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    grdLossProduct.SetValue("SecUnitName", Formtmp.SecondaryUnit.SecUnitName);
                    grdLossProduct.SetValue("GKalaSecUnitID", Formtmp.SecondaryUnit.GSecUnitID);
                    if (grdLossProduct.CurrentRow.RowType == RowType.NewRecord)
                    {
                        ((LossProductModel)this.LossProductBS.Current).SecUnitName = Formtmp.SecondaryUnit.SecUnitName;
                        ((LossProductModel)this.LossProductBS.Current).GKalaSecUnitID = Formtmp.SecondaryUnit.GSecUnitID;
                        grdLossProduct.Refetch();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the row's item before showing the list. If the dialog is cancelled or a refused
        /// item is chosen, the row is left with no item and fails validation until one is picked.
        /// </summary>
        private void AutoOpenKalaListLoss(Guid GInvID)
        {
            // The clearing mirrors the filling below: the edit box, grid cells and, for a new row,
            // the bound model.
            txtKalaLoss.Text = "";
            grdLossProduct.SetValue("KalaNo", "");
            grdLossProduct.SetValue("GKalaId", new Guid());
            grdLossProduct.SetValue("KalaName", "");
            grdLossProduct.SetValue("KalaUnitName", "");
            if (grdLossProduct.CurrentRow.RowType == RowType.NewRecord)
            {
                ((LossProductModel)LossProductBS.Current).GKalaId = new Guid();
                ((LossProductModel)LossProductBS.Current).KalaName = "";
                ((LossProductModel)LossProductBS.Current).KalaUnitName = "";
                ((LossProductModel)LossProductBS.Current).KalaNo = "";
            }
            // Unlike the KalaNo button path, these arguments are given inline. Only the warehouse
            // differs from the empty defaults.
            FormKalaList frmKala = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);
            if (frmKala.ShowDialog() == DialogResult.OK)
            {
                // The same InvKalaTypeID 2 rule as the button path, so an item from either route
                // is checked the same way.
                if (frmKala.KalaSelect.InvKalaTypeID == 2)
                {
                    FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    txtKalaLoss.Text = frmKala.KalaSelect.KalaNo;
                    grdLossProduct.SetValue("KalaNo", frmKala.KalaSelect.KalaNo);
                    grdLossProduct.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                    grdLossProduct.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                    grdLossProduct.SetValue("KalaUnitName", frmKala.KalaSelect.vahed1);
                    if (grdLossProduct.CurrentRow.RowType == RowType.NewRecord)
                    {
                        ((LossProductModel)LossProductBS.Current).GKalaId = frmKala.KalaSelect.GKalaID;
                        ((LossProductModel)LossProductBS.Current).KalaName = frmKala.KalaSelect.KalaName;
                        ((LossProductModel)LossProductBS.Current).KalaUnitName = frmKala.KalaSelect.vahed1;
                        ((LossProductModel)LossProductBS.Current).KalaNo = frmKala.KalaSelect.KalaNo;
                        grdLossProduct.Refetch();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the KalaNo edit box closes. The typed number is resolved to an item in the
        /// row's warehouse, and the item cells are filled or marked as not found.
        /// </summary>
        private void grdLossProduct_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            // A null previous value with text typed is treated as an empty string, so the
            // comparison below sees a change. With no text either, nothing changed and the method
            // returns.
            if (e.Value == null)
            {
                if (txtKalaLoss.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }
            // Unchanged text skips the lookup, so leaving the cell without editing does not query
            // again or reset the row.
            if (txtKalaLoss.Text.CompareTo(e.Value.ToString()) != 0)
            {
                if (e.Column.DataMember == "KalaNo")
                {
                    // Without a warehouse the typed number cannot be resolved. The method returns
                    // before e.DataChanged is set, so the typed text is not taken into the cell.
                    if (grdLossProduct.GetValue("GInvId") == null || new Guid(grdLossProduct.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The change is marked and the cell value taken from the edit box before the
                    // lookup, so the typed number is kept even if no item matches.
                    e.DataChanged = true;
                    e.Value = txtKalaLoss.Text;
                    KalaBLL kBLL = new KalaBLL();
                    KalaModel kModel = new KalaModel();
                    // The lookup is scoped by the typed number, the row's warehouse,
                    // CGolobalValue.year and AHelper.GuCode.
                    kModel = kBLL.SelectByKalaNoAndInv(txtKalaLoss.Text, new Guid(grdLossProduct.GetValue("GInvId").ToString()), CGolobalValue.year, AHelper.GuCode, "");
                    if (kModel != new KalaModel())
                    {
                        // The same InvKalaTypeID 2 rule as the dialogs. On refusal, the typed
                        // number stays in the cell, but GKalaId is not updated from this lookup.
                        if (kModel.InvKalaTypeID == 2)
                        {
                            FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            e.Row.Cells["GKalaId"].Value = kModel.GKalaID;
                            e.Row.Cells["KalaName"].Value = kModel.KalaName;
                            e.Row.Cells["KalaUnitName"].Value = kModel.vahed1;
                        }
                    }
                    else
                    {
                        // Not found: GKalaId becomes Guid.Empty, so IsLossProduct_DataValid
                        // rejects the row. KalaName shows a not-found message, and the number is
                        // cleared from both the box and the cell.
                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaLoss.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;

                    }
                }
            }
        }

        /// <summary>
        /// Gives txtKalaLoss to the grid as the editor for KalaNo. One text box serves every row,
        /// so its text is reset each time editing begins.
        /// </summary>
        private void grdLossProduct_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                // EditChar is non-zero when editing starts from a typed key. The box then starts
                // with that character and the caret after it, so the keystroke is not lost.
                if (e.EditChar != 0 && !txtKalaLoss.ReadOnly)
                {
                    txtKalaLoss.Text = e.EditChar.ToString();
                    txtKalaLoss.SelectionStart = txtKalaLoss.Text.Length;
                }
                else
                {
                    // When editing starts any other way, the box shows the cell's current value,
                    // or is empty for null, and selects its full length.
                    if (e.Value == null)
                        txtKalaLoss.Text = string.Empty;
                    else
                        txtKalaLoss.Text = e.Value.ToString();
                    txtKalaLoss.SelectionLength = txtKalaLoss.Text.Length;
                }
                e.EditControl = txtKalaLoss;
            }
        }

        /// <summary>
        /// Any answer other than Yes cancels the delete.
        /// </summary>
        private void grdLossProduct_DeletingRecords(object sender, CancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                e.Cancel = true;
        }

        private void grdLossProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 acts like clicking the button of whichever column is current.
            if (e.KeyCode == Keys.F3)
            {
                grdLossProduct_ColumnButtonClick(null, null);
            }
        }

        /// <summary>
        /// Refetch redraws the grid from its data after rows are removed.
        /// </summary>
        private void grdLossProduct_RecordsDeleted(object sender, EventArgs e)
        {
            grdLossProduct.Refetch();
        }

        /// <summary>
        /// Edits to an existing row pass the same checks as a new row, including the ingredient
        /// duplicate check and the Cost default.
        /// </summary>
        private void grdLossProduct_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (IsLossProduct_DataValid() == false)
                e.Cancel = true;
        }
        #endregion

        #region  Capsule

        /// <summary>
        /// Same scheme as the loss grid's custom edit, but with txtKalaIng as the shared editor for
        /// the capsule KalaNo column.
        /// </summary>
        private void GrdCapsule_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != 0 && txtKalaIng.ReadOnly == false)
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

        /// <summary>
        /// Resolves a typed item number for a capsule row. Unlike the loss grid, a found item is
        /// accepted without an InvKalaTypeID check.
        /// </summary>
        private void GrdCapsule_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            // Null with text typed becomes an empty string so a change is detected. Null with no
            // text returns without doing anything.
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }
            // Here the column is tested before the text comparison. The outcome matches the loss
            // grid, since the edit box is only given to the KalaNo column.
            if (e.Column.DataMember == "KalaNo")
            {
                if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    // Returns before e.DataChanged is set, so the typed number is dropped when the
                    // row has no warehouse.
                    if (GrdCapsule.GetValue("GInvId") == null || new Guid(GrdCapsule.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The warehouse is parsed once and reused for the lookup.
                    Guid GInvId = new Guid(GrdCapsule.GetValue("GInvId").ToString());
                    e.DataChanged = true;
                    e.Value = txtKalaIng.Text;
                    KalaBLL kBLL = new KalaBLL();
                    // Same lookup scope as the loss grid: number, warehouse, year and GuCode.
                    KalaModel kModel = kBLL.SelectByKalaNoAndInv(txtKalaIng.Text, GInvId, CGolobalValue.year, AHelper.GuCode, "");
                    if (kModel != new KalaModel())
                    {
                        e.Row.Cells["GKalaId"].Value = kModel.GKalaID;
                        e.Row.Cells["KalaName"].Value = kModel.KalaName;
                        e.Row.Cells["KalaUnitName"].Value = kModel.vahed1;
                    }
                    else
                    {
                        // Not found: the empty GKalaId makes IsCapsule_DataValid reject the row,
                        // and the typed number is cleared.
                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaIng.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;

                    }
                }
            }
        }

        /// <summary>
        /// Button handler for the capsule grid. Warehouse, item and secondary-unit columns open
        /// their dialogs, and the F3 handler calls it with nulls.
        /// </summary>
        private void GrdCapsule_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (GrdCapsule.CurrentColumn.DataMember == "InvName")
            {
                FormInvLookup frm = new FormInvLookup();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    GrdCapsule.CurrentRow.Cells["InvName"].Value = frm.CurrentInv.InvName;
                    // Stored as text, to be parsed back by validation and the item lookup.
                    GrdCapsule.SetValue("GInvId", frm.CurrentInv.GInvID.ToString());

                    if (GrdCapsule.CurrentRow.RowType == RowType.NewRecord)
                    {
                        ((CapsuleModel)CapsuleBS.Current).GInvID = frm.CurrentInv.GInvID;
                        ((CapsuleModel)CapsuleBS.Current).InvName = frm.CurrentInv.InvName;
                        GrdCapsule.Refetch();
                    }
                    // Changing the warehouse clears the item and opens the item list for the new
                    // warehouse.
                    AutoOpenKalaListCaps(frm.CurrentInv.GInvID);
                }
            }
            else if (GrdCapsule.CurrentColumn.DataMember == "KalaNo")
            {
                // The same textual warehouse test as the loss grid: null, empty or "0" means none
                // chosen.
                if (GrdCapsule.GetValue("GInvId") == null || GrdCapsule.GetValue("GInvId").ToString() == string.Empty || GrdCapsule.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    Guid GKalaID = new Guid();
                    Guid GinvId = new Guid(GrdCapsule.GetValue("GInvId").ToString());
                    bool IsPerformanceOper = false;
                    string PerfvoucherNo = "";
                    int PerfinvOperTypeID = 0;
                    Guid PerfGInvId = new Guid();
                    Guid PerfGInvItemsID = new Guid();
                    string FilterKala = "";
                    bool GetPackageKala = false;

                    FormKalaList frmKala = new FormKalaList(GKalaID, GinvId, IsPerformanceOper, PerfvoucherNo, PerfinvOperTypeID, PerfGInvId, PerfGInvItemsID, FilterKala, GetPackageKala);
                    if (frmKala.ShowDialog() == DialogResult.OK)
                    {
                        // Any item type is accepted here; unlike the loss grid, there is no
                        // InvKalaTypeID check.
                        txtKalaIng.Text = frmKala.KalaSelect.KalaNo;
                        GrdCapsule.SetValue("KalaNo", frmKala.KalaSelect.KalaNo);
                        GrdCapsule.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                        GrdCapsule.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                        GrdCapsule.SetValue("KalaUnitName", frmKala.KalaSelect.vahed1);
                        if (GrdCapsule.CurrentRow.RowType == RowType.NewRecord)
                        {
                            ((CapsuleModel)CapsuleBS.Current).GKalaId = frmKala.KalaSelect.GKalaID;
                            ((CapsuleModel)CapsuleBS.Current).KalaName = frmKala.KalaSelect.KalaName;
                            ((CapsuleModel)CapsuleBS.Current).KalaUnitName = frmKala.KalaSelect.vahed1;
                            ((CapsuleModel)CapsuleBS.Current).KalaNo = frmKala.KalaSelect.KalaNo;
                            GrdCapsule.Refetch();
                        }
                    }
                }

            }
            else if (GrdCapsule.CurrentColumn.DataMember == "SecUnitName")
            {
                // Reads GKalaID with this casing. An empty Guid in its string form means no item,
                // and the click is ignored.
                if (GrdCapsule.GetValue("GKalaID") == null || GrdCapsule.GetValue("GKalaID").ToString() == new Guid().ToString())
                    return;
                FormkalaUnit Formtmp = new FormkalaUnit(new Guid(GrdCapsule.GetValue("GKalaID").ToString()));
                if (Formtmp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrdCapsule.SetValue("SecUnitName", Formtmp.SecondaryUnit.SecUnitName);
                    GrdCapsule.SetValue("GKalaSecUnitID", Formtmp.SecondaryUnit.GSecUnitID);
                    if (GrdCapsule.CurrentRow.RowType == RowType.NewRecord)
                    {
                        ((CapsuleModel)CapsuleBS.Current).SecUnitName = Formtmp.SecondaryUnit.SecUnitName;
                        ((CapsuleModel)CapsuleBS.Current).GKalaSecUnitID = Formtmp.SecondaryUnit.GSecUnitID;
                        GrdCapsule.Refetch();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the capsule row's item and opens the item list for the given warehouse. A
        /// cancelled dialog leaves the row without an item.
        /// </summary>
        private void AutoOpenKalaListCaps(Guid GInvID)
        {
            txtKalaIng.Text = "";
            GrdCapsule.SetValue("KalaNo", "");
            GrdCapsule.SetValue("GKalaId", new Guid());
            GrdCapsule.SetValue("KalaName", "");
            GrdCapsule.SetValue("KalaUnitName", "");
            if (GrdCapsule.CurrentRow.RowType == RowType.NewRecord)
            {
                ((CapsuleModel)CapsuleBS.Current).GKalaId = new Guid();
                ((CapsuleModel)CapsuleBS.Current).KalaName = "";
                ((CapsuleModel)CapsuleBS.Current).KalaUnitName = "";
                ((CapsuleModel)CapsuleBS.Current).KalaNo = "";
            }
            // Only the warehouse differs from the empty defaults passed to the list.
            FormKalaList frmKala = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);
            if (frmKala.ShowDialog() == DialogResult.OK)
            {
                txtKalaIng.Text = frmKala.KalaSelect.KalaNo;
                GrdCapsule.SetValue("KalaNo", frmKala.KalaSelect.KalaNo);
                GrdCapsule.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                GrdCapsule.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                GrdCapsule.SetValue("KalaUnitName", frmKala.KalaSelect.vahed1);
                if (GrdCapsule.CurrentRow.RowType == RowType.NewRecord)
                {
                    ((CapsuleModel)CapsuleBS.Current).GKalaId = frmKala.KalaSelect.GKalaID;
                    ((CapsuleModel)CapsuleBS.Current).KalaName = frmKala.KalaSelect.KalaName;
                    ((CapsuleModel)CapsuleBS.Current).KalaUnitName = frmKala.KalaSelect.vahed1;
                    ((CapsuleModel)CapsuleBS.Current).KalaNo = frmKala.KalaSelect.KalaNo;
                    GrdCapsule.Refetch();
                }
            }
        }

        /// <summary>
        /// A row failing IsCapsule_DataValid cannot be added.
        /// </summary>
        private void GrdCapsule_AddingRecord(object sender, CancelEventArgs e)
        {
            if (IsCapsule_DataValid() == false)
                e.Cancel = true;
        }

        /// <summary>
        /// Any answer but Yes keeps the row.
        /// </summary>
        private void GrdCapsule_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                e.Cancel = true;
        }

        /// <summary>
        /// F3 runs the button action of the current column.
        /// </summary>
        private void GrdCapsule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdCapsule_ColumnButtonClick(null, null);
            }
        }

        /// <summary>
        /// Redraws the grid from its data after deletion.
        /// </summary>
        private void GrdCapsule_RecordsDeleted(object sender, EventArgs e)
        {
            GrdCapsule.Refetch();
        }

        /// <summary>
        /// Updates are held to the same rules as new rows.
        /// </summary>
        private void GrdCapsule_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (IsCapsule_DataValid() == false)
                e.Cancel = true;
        }

        /// <summary>
        /// Needs an item, a warehouse and an Amount that is neither empty nor the text "0". There
        /// is no duplicate check and no Cost default here, unlike the loss grid.
        /// </summary>
        private bool IsCapsule_DataValid()
        {
            // An empty Guid means no item is set on the row.
            if (new Guid(GrdCapsule.GetValue("GKalaId").ToString()) == new Guid())
                return false;
            else
            {
                // A null GInvId is tested before parsing, so a missing warehouse returns false
                // instead of reaching new Guid.
                if (GrdCapsule.GetValue("GInvId") == null || new Guid(GrdCapsule.GetValue("GInvId").ToString()) == new Guid())
                    return false;
                else if (GrdCapsule.GetValue("Amount").ToString() == string.Empty || GrdCapsule.GetValue("Amount").ToString() == "0")
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region QualityControl

        /// <summary>
        /// A row failing IsQualityControl_DataValid cannot be added.
        /// </summary>
        private void GrdQualityControl_AddingRecord(object sender, CancelEventArgs e)
        {
            if (IsQualityControl_DataValid() == false)
                e.Cancel = true;
        }

        private void GrdQualityControl_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                e.Cancel = true;
        }

        /// <summary>
        /// After a delete, the grid is refetched before SetTestMethod and SetQCIndex run. The same
        /// two calls follow every add and update too.
        /// </summary>
        private void GrdQualityControl_RecordsDeleted(object sender, EventArgs e)
        {
            GrdQualityControl.Refetch();
            SetTestMethod();
            SetQCIndex();
        }

        /// <summary>
        /// Updates must pass the same checks as additions.
        /// </summary>
        private void GrdQualityControl_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (IsQualityControl_DataValid() == false)
                e.Cancel = true;        
        }

        /// <summary>
        /// Rejects the row if QCIndexID or TestMethodID is missing or an empty Guid, or if
        /// StandardRange or TestResources is null or empty.
        /// </summary>
        private bool IsQualityControl_DataValid()
        {
            // Null is tested first in each clause, so new Guid is only called on a present value.
            if (GrdQualityControl.GetValue("QCIndexID") == null || new Guid(GrdQualityControl.GetValue("QCIndexID").ToString()) == new Guid())
                return false;
            else if (GrdQualityControl.GetValue("TestMethodID") == null || new Guid(GrdQualityControl.GetValue("TestMethodID").ToString()) == new Guid())
                return false;
            else if (GrdQualityControl.GetValue("StandardRange") == null || GrdQualityControl.GetValue("StandardRange").ToString() == string.Empty || GrdQualityControl.GetValue("TestResources") == null || GrdQualityControl.GetValue("TestResources").ToString() == "")
                return false;
            // Reached only when all four fields are filled.
            return true;
        }
        /// <summary>
        /// Runs after the row is committed, so the calls see the added row.
        /// </summary>
        private void GrdQualityControl_RecordAdded(object sender, EventArgs e)
        {
            SetTestMethod();
            SetQCIndex();
        }

        private void GrdQualityControl_RecordUpdated(object sender, EventArgs e)
        {
            SetTestMethod();
            SetQCIndex();
        }
        #endregion

        /// <summary>
        /// Prepares the form on load: QC setup, print-only mode, full-screen sizing and decimal
        /// formats for quantity columns.
        /// </summary>
        private void FormFormula_Load(object sender, EventArgs e)
        {
            // Load calls SetQCIndex before SetTestMethod; the grid event handlers call them in the
            // opposite order.
            SetQCIndex();
            SetTestMethod();
            // In print mode the formula is printed and Close is called. Close does not end this
            // method, so the sizing and format steps below still execute.
            if (FMode == FormMode.Print)
            {
                PrintFormula();
                Close();
            }
            // Fills the primary screen's working area, which excludes the taskbar, from its
            // top-left corner.
            Location = new Point(0, 0);
            Size = Screen.PrimaryScreen.WorkingArea.Size;
            // Reads the "SaleFactor" config for the current GUCode. Its Vahed1Decimal and
            // Vahed2Decimal set how many decimals quantities show.
            BuyAndSale.Entity.ConfigEntity tmpdata = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode, null, null, "");
           
            // Without config, every column keeps the format it was designed with.
            if (tmpdata != null)
            {
                // The "N" format with a digit count shows group separators and that many decimals.
                // For example, Vahed1Decimal 3 gives "N3", so 1234.5 shows as 1,234.500;
                // Vahed2Decimal applies to secondary-unit quantities.
                txtAmount.FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                txtSecUnitQuantity.FormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                // FormatString applies to each cell and TotalFormatString to the column's total,
                // so totals show the same number of decimals as their rows.
                grdIngredients.RootTable.Columns["KalaStandard"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["KalaStandard"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["KalaLoss"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["KalaLoss"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["Amount"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                grdIngredients.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                grdIngredients.RootTable.Columns["KalaAmount"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdIngredients.RootTable.Columns["KalaAmount"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                // The loss grid formats only Amount and SecUnitQuantity: Amount with Vahed1Decimal
                // and SecUnitQuantity with Vahed2Decimal.
                grdLossProduct.RootTable.Columns["Amount"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdLossProduct.RootTable.Columns["Amount"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                grdLossProduct.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                grdLossProduct.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                // The capsule grid uses the same two-column pattern as the loss grid.
                GrdCapsule.RootTable.Columns["Amount"].FormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                GrdCapsule.RootTable.Columns["Amount"].TotalFormatString = "N" + tmpdata.Vahed1Decimal.ToString();
                GrdCapsule.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + tmpdata.Vahed2Decimal.ToString();
                GrdCapsule.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + tmpdata.Vahed2Decimal.ToString();
            }
        }

    }
}
