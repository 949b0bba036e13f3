/*
 * Runs the loss-product grid of the production form. Column buttons and F3 open modal dialogs that
 * fill the current row: the item, GInvId, secondary unit, serials and operators. A typed item
 * number is resolved through KalaBLL when the custom edit ends. Edits to Amount or SecUnitQuantity
 * are converted into the other unit. Most changes are written to the grid cells, and when the
 * current row is already a record they are also written to the model behind
 * ProductionLossProductBS.Current. The ProductionLossProduct field is used for the new-row line,
 * and txtKalaLoss serves as the editor of the KalaNo column. A GInvId must be set before an item
 * can be chosen, and choosing a GInvId clears the item and reopens the item list.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using Inventory.Business;
using Inventory.Data;
using Inventory.Entity;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using InventoryWin;
using BuyAndSale;
using BuyAndSale.Data;
using BuyAndSale.Entity;




#endregion

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : frmBase
    {
        #region "LOSS/ZAYEAT"

        #region "SelectSearch"

        /// <summary>
        /// Dispatches on the DataMember of the grid's current column, not on e, so it still works
        /// when called with null arguments from the F3 key handler; each branch opens one modal
        /// dialog and disposes it afterwards.
        /// </summary>
        private void grdProductionLossProduct_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            // Item branch: the item list is opened for the row's GInvId, so without a GInvId only
            // a warning is shown and the row is left as it is.
            if (grdProductionLossProduct.CurrentColumn.DataMember == "KalaNo")
            {
                // The null test comes first so the Guid constructor is only reached with a value.
                if ((grdProductionLossProduct.GetValue("GInvId") == null) ||
                    new Guid((grdProductionLossProduct.GetValue("GInvId")).ToString()) == Guid.Empty)
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The row's GInvId is the only non-empty Guid passed to the item list; the
                    // other arguments stay at empty, zero or false values.
                    var openFormkala =
                        new FormKalaList(Guid.Empty,
                                         new Guid((grdProductionLossProduct.GetValue("GInvId")).ToString()),
                                         false, "", 0, Guid.Empty, Guid.Empty, "", false);
                    if (openFormkala.ShowDialog() == DialogResult.OK)
                    {
                        // Items whose InvKalaTypeID is 2 are refused with a stop message, and
                        // nothing on the row changes.
                        if (openFormkala.KalaSelect.InvKalaTypeID == 2)
                        {
                            FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار",
                                             MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else
                        {
                            // txtKalaLoss is the custom editor of KalaNo (see InitCustomEdit), so
                            // its text carries the chosen number for the editor; the KalaNo value
                            // of a record is written through the model below.
                            txtKalaLoss.Text = openFormkala.KalaSelect.KalaNo;
                            grdProductionLossProduct.SetValue("GKalaId", openFormkala.KalaSelect.GKalaID);
                            grdProductionLossProduct.SetValue("KalaName", openFormkala.KalaSelect.KalaName);
                            grdProductionLossProduct.SetValue("Effective", openFormkala.KalaSelect.Effective);
                            grdProductionLossProduct.SetValue("Scale", openFormkala.KalaSelect.SCALE);
                            grdProductionLossProduct.SetValue("KalaUnitName", openFormkala.KalaSelect.vahed1);

                            grdProductionLossProduct.SetValue("FaniNo", openFormkala.KalaSelect.FaniNo);

                            // SetValue only touches the grid row; for an existing record the same
                            // values are also written into the bound model, and Refetch redraws
                            // the row from it. On the new-row line this block is skipped.
                            if (grdProductionLossProduct.CurrentRow.RowType ==
                                RowType.Record)
                            {
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).GKalaId =
                                    openFormkala.KalaSelect.GKalaID;
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaName =
                                    openFormkala.KalaSelect.KalaName;
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).Scale =
                                    openFormkala.KalaSelect.SCALE;
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).Effective =
                                    openFormkala.KalaSelect.Effective;
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaUnitName =
                                    openFormkala.KalaSelect.vahed1;
                                ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaNo =
                                    openFormkala.KalaSelect.KalaNo;

                                ((ProductionLossProductModel)ProductionLossProductBS.Current).FaniNo =
                                    openFormkala.KalaSelect.FaniNo;

                                grdProductionLossProduct.Refetch();
                            }


                            // The ProductionLossProduct field gets the same values whether or not
                            // the row is a record, so the chosen item is kept for a row that is
                            // not yet added.
                            ProductionLossProduct.GKalaId = openFormkala.KalaSelect.GKalaID;
                            ProductionLossProduct.KalaName = openFormkala.KalaSelect.KalaName;
                            ProductionLossProduct.Scale = openFormkala.KalaSelect.SCALE;
                            ProductionLossProduct.Effective = openFormkala.KalaSelect.Effective;
                            ProductionLossProduct.KalaUnitName = openFormkala.KalaSelect.vahed1;
                            ProductionLossProduct.KalaNo = openFormkala.KalaSelect.KalaNo;

                            ProductionLossProduct.FaniNo = openFormkala.KalaSelect.FaniNo;
                        }
                    }
                    // Disposed whether or not the dialog returned OK.
                    openFormkala.Dispose();
                }
            }
                #region انبار

            else if (grdProductionLossProduct.CurrentColumn.DataMember == "InvName")
            {
                // GInvId branch: a newly chosen GInvId is written to the row, then the item is
                // cleared and the item list is reopened for that GInvId.
                var lookup = new FormInvLookup();
                if (lookup.ShowDialog() == DialogResult.OK)
                {
                    grdProductionLossProduct.CurrentRow.Cells["InvName"].Value = lookup.CurrentInv.InvName;
                    grdProductionLossProduct.SetValue("GInvId", lookup.CurrentInv.GInvID);

                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).GInvID = lookup.CurrentInv.GInvID;
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).InvName = lookup.CurrentInv.InvName;

                        grdProductionLossProduct.Refetch();
                    }

                    // When the row has no item yet, the field gets a fresh model so values left
                    // from an earlier row are not carried over; when an item is present, the
                    // existing field object is reused.
                    if ((grdProductionLossProduct.GetValue("GKalaId") == null) ||
                        new Guid((grdProductionLossProduct.GetValue("GKalaId")).ToString()) == Guid.Empty)
                        ProductionLossProduct = new ProductionLossProductModel();

                    ProductionLossProduct.GInvID = lookup.CurrentInv.GInvID;
                    ProductionLossProduct.InvName = lookup.CurrentInv.InvName;
                    // AutoOpenKalaListLoss clears the item columns before showing the list, so the
                    // item is reset even if the list is cancelled.
                    AutoOpenKalaListLoss(lookup.CurrentInv.GInvID);
                }
                lookup.Dispose();
            }

                #endregion

                #region واحد جنسی

            else if (grdProductionLossProduct.CurrentColumn.DataMember == "SecUnitName")
            {
                // Secondary units are listed per item, so nothing happens until the row has a
                // non-empty GKalaID.
                if (
                    (grdProductionLossProduct.GetValue("GKalaID") == null) ||
                    (grdProductionLossProduct.GetValue("GKalaID") == null) ||
                    (grdProductionLossProduct.GetValue("GKalaID")).ToString() == Guid.Empty.ToString())
                {
                    return;
                }
                // On OK, SecondaryUnit supplies both the shown name and the GKalaSecUnitID that
                // Calculate_Quantity2 later reads for the unit ratio.
                var frm = new FormkalaUnit(new Guid((grdProductionLossProduct.GetValue("GKalaID")).ToString()));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    grdProductionLossProduct.SetValue("SecUnitName", frm.SecondaryUnit.SecUnitName);
                    grdProductionLossProduct.SetValue("GKalaSecUnitID", frm.SecondaryUnit.GSecUnitID);

                    // Only the cells and, for a record, the bound model are updated here; the
                    // ProductionLossProduct field is not touched in this branch.
                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).SecUnitName =
                            frm.SecondaryUnit.SecUnitName;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).GKalaSecUnitID =
                            frm.SecondaryUnit.GSecUnitID;

                        grdProductionLossProduct.Refetch();
                    }
                }
                frm.Dispose();
            }

                #endregion

                #region Losss Serial

            else if (grdProductionLossProduct.CurrentColumn.DataMember == "KalaSerialCount")
            {
                // Serials need both the item and the GInvId; if either is missing or empty, the
                // click ends silently.
                if ((grdProductionLossProduct.GetValue("GKalaID") == null) ||
                    (grdProductionLossProduct.GetValue("GKalaID")).ToString() ==
                    Guid.Empty.ToString() ||
                    (grdProductionLossProduct.GetValue("GInvID") == null) ||
                    (grdProductionLossProduct.GetValue("GInvID")).ToString() == Guid.Empty.ToString())
                {
                    return;
                }

                var gInvId = new Guid(grdProductionLossProduct.GetValue("GInvID").ToString());

                // A KalaModel for the serial dialog is built from the row's cells; KalaNo,
                // KalaName and KalaUnitName must not be null here, because ToString is called on
                // them directly.
                var kala = new KalaModel();
                kala.GKalaID = new Guid(grdProductionLossProduct.GetValue("GKalaID").ToString());
                kala.KalaNo = grdProductionLossProduct.GetValue("KalaNo").ToString();
                kala.KalaName = grdProductionLossProduct.GetValue("KalaName").ToString();
                kala.vahed1 = grdProductionLossProduct.GetValue("KalaUnitName").ToString();
                // The serial dialog is given an empty receipt id and an empty sign.
                Guid receiptId;
                receiptId = Guid.Empty;
                var kalaSign = "";

                var fromNo = txtSefareshNo.Text;
                var toNo = txtRadyabiNo.Text;

                // For an existing record the field is pointed at the bound model itself, so later
                // changes through the field change that row's model. On the new-row line the field
                // is kept and only created when it is null.
                if (grdProductionLossProduct.CurrentRow.RowType != RowType.Record)
                {
                    if (ProductionLossProduct == null)
                        ProductionLossProduct = new ProductionLossProductModel();
                }
                else
                {
                    ProductionLossProduct = (ProductionLossProductModel)ProductionLossProductBS.Current;
                }

                // Serials already used on the other rows are collected so the dialog gets them
                // separately from this row's list. The row being edited is skipped by reference
                // equality with the field, and every other model's LstKalaSerials must be
                // non-null, because AddRange throws on null.
                var lstOtherKalaSerial = new List<KalaSerialModel>();

                foreach (ProductionLossProductModel loosModel in ProductionLossProductBS)
                {
                    if (ProductionLossProduct == loosModel)
                        continue;
                    lstOtherKalaSerial.AddRange(loosModel.LstKalaSerials);
                }

                // When the form is in View mode, the serial dialog opens in ViewMode; otherwise it
                // opens in RunTime mode.
                var mode = InventoryWin.FormMode.RunTime;
                if (FMode == FormMode.View)
                    mode = InventoryWin.FormMode.ViewMode;

                // InvDAL.Select loads the record for the row's GInvId, which is passed to the
                // dialog together with the item.
                var inv = InvDAL.Select(gInvId, null, null, "");

                var frmSerial = new FormSerials(kala, inv, receiptId, kalaSign,
                                                    ProductionLossProduct.LstKalaSerials,
                                                    lstOtherKalaSerial,
                                                    mode, 134);

                if (frmSerial.ShowDialog() == DialogResult.OK)
                {
                    // On OK the row's list is replaced by new KalaSerialModel copies of the
                    // dialog's result; on cancel the old list stays untouched.
                    ProductionLossProduct.LstKalaSerials = new List<KalaSerialModel>();

                    decimal amount = 0;
                    decimal secUnitQuantity = 0;

                    foreach (var kalaSerial in frmSerial.LstSerial)
                    {
                        var kalaSerialModel = new KalaSerialModel();

                        kalaSerialModel.Description = kalaSerial.Description;
                        // FinancialYear, GInvID and SerialDate come from the form and the row, not
                        // from the dialog's serial, so each stored serial carries the year in
                        // CGolobalValue, the row's GInvId and the date in txtDate.
                        kalaSerialModel.FinancialYear = CGolobalValue.year;
                        kalaSerialModel.GInvID = gInvId;
                        kalaSerialModel.GKalaID = kalaSerial.GKalaID;
                        kalaSerialModel.GOperID = kalaSerial.GOperID;
                        kalaSerialModel.GSecUnitID = kalaSerial.GSecUnitID;
                        kalaSerialModel.SecUnitQuantity = kalaSerial.SecUnitQuantity;
                        kalaSerialModel.GKalaSerialID = kalaSerial.GKalaSerialID;
                        kalaSerialModel.SerialDate = txtDate.Text;
                        kalaSerialModel.Sadere = kalaSerial.Sadere;
                        kalaSerialModel.Varede = kalaSerial.Varede;
                        kalaSerialModel.SerialNo = kalaSerial.SerialNo;

                        kalaSerialModel.vahed1 = kalaSerial.vahed1;
                        kalaSerialModel.CreatedByName = kalaSerial.CreatedByName;
                        kalaSerialModel.CreatedDate = kalaSerial.CreatedDate;
                        kalaSerialModel.ExpDate = kalaSerial.ExpDate;

                        kalaSerialModel.GCreatedBy = kalaSerial.GCreatedBy;
                        kalaSerialModel.WarrantyDate = kalaSerial.WarrantyDate;

                        // Amount is the sum of Varede over the returned serials: with Varede
                        // values of 2, 1 and 1.5, the row's Amount becomes 4.5 and KalaSerialCount
                        // becomes 3.
                        amount += kalaSerial.Varede;
                        secUnitQuantity += kalaSerial.SecUnitQuantity;

                        ProductionLossProduct.LstKalaSerials.Add(kalaSerialModel);
                    }

                    // The count and the total go to the cells first; for a record the bound model
                    // then gets the same list object, the count and the amount. This branch calls
                    // no Refetch.
                    grdProductionLossProduct.SetValue("KalaSerialCount", ProductionLossProduct.LstKalaSerials.Count);
                    grdProductionLossProduct.SetValue("Amount", amount);

                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).LstKalaSerials =
                            ProductionLossProduct.LstKalaSerials;

                        ((ProductionLossProductModel)ProductionLossProductBS.Current).KalaSerialCount =
                            ProductionLossProduct.LstKalaSerials.Count;
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).Amount = amount;
                    }
                }
                frmSerial.Dispose();
            }

            else if (grdProductionLossProduct.CurrentColumn.DataMember == "OperatorCount")
            {
                // Same guard as the serial branch: both the item and the GInvId are required.
                if ((grdProductionLossProduct.GetValue("GKalaID") == null) ||
                    (grdProductionLossProduct.GetValue("GKalaID")).ToString() ==
                    Guid.Empty.ToString() ||
                    (grdProductionLossProduct.GetValue("GInvID") == null) ||
                    (grdProductionLossProduct.GetValue("GInvID")).ToString() == Guid.Empty.ToString())
                {
                    return;
                }


                // Same field handling as in the serial branch: the bound model for a record, and
                // the kept or newly created field otherwise.
                if (grdProductionLossProduct.CurrentRow.RowType != RowType.Record)
                {
                    if (ProductionLossProduct == null)
                    {
                        ProductionLossProduct = new ProductionLossProductModel();
                    }
                }
                else
                {
                    ProductionLossProduct = (ProductionLossProductModel)ProductionLossProductBS.Current;
                }

                // FormLovOperator works on ProductionToOperatorEntity, so each
                // LossToOperatorEntity is mapped to one, with LossQuantity carried as
                // ProductQuantity; LstLossToOperator must be non-null to be enumerated.
                var lstProductionToOperatorEntity = new List<ProductionToOperatorEntity>();
                foreach (var lossToOperatorEntity in ProductionLossProduct.LstLossToOperator)
                {
                    var productionToOperatorEntity = new ProductionToOperatorEntity();
                    productionToOperatorEntity.EmpCode = lossToOperatorEntity.EmpCode;
                    productionToOperatorEntity.EmpName = lossToOperatorEntity.EmpName;
                    productionToOperatorEntity.GEmployID = lossToOperatorEntity.GEmployId;
                    productionToOperatorEntity.ProductQuantity = lossToOperatorEntity.LossQuantity;

                    lstProductionToOperatorEntity.Add(productionToOperatorEntity);
                }

                var frmOprator = new FormLovOperator(lstProductionToOperatorEntity);

                if (frmOprator.ShowDialog() == DialogResult.OK)
                {
                    // On OK the list is rebuilt from LstOperator with the reverse mapping,
                    // ProductQuantity going back into LossQuantity; a cancel leaves the old list
                    // as it was.
                    ProductionLossProduct.LstLossToOperator = new List<LossToOperatorEntity>();

                    foreach (var productionToOperatorEntity in frmOprator.LstOperator)
                    {
                        var lossToOperatorEntity = new LossToOperatorEntity();
                        lossToOperatorEntity.EmpCode = productionToOperatorEntity.EmpCode;
                        lossToOperatorEntity.EmpName = productionToOperatorEntity.EmpName;
                        lossToOperatorEntity.GEmployId = productionToOperatorEntity.GEmployID;
                        lossToOperatorEntity.LossQuantity = productionToOperatorEntity.ProductQuantity;


                        ProductionLossProduct.LstLossToOperator.Add(lossToOperatorEntity);
                    }

                    // OperatorCount shows how many operators are on the row; for example, two
                    // chosen employees give 2.
                    grdProductionLossProduct.SetValue("OperatorCount", ProductionLossProduct.LstLossToOperator.Count);

                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).LstLossToOperator =
                            ProductionLossProduct.LstLossToOperator;
                        ((ProductionLossProductModel)ProductionLossProductBS.Current).OperatorCount = ProductionLossProduct.LstLossToOperator.Count;
                    }
                }
                // Disposed after either outcome.
                frmOprator.Dispose();

            }

            #endregion
        }

        #endregion

        #region "SelectByCode"

        /// <summary>
        /// Runs when editing in txtKalaLoss ends for the KalaNo column; the typed number is
        /// compared with e.Value, and the lookup happens only when the two differ.
        /// </summary>
        private void grdProductionLossProduct_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            // A null cell with a non-empty editor is treated as an empty string, so the comparison
            // below sees a change; a null cell with an empty editor means nothing was entered, and
            // nothing is done.
            if (e.Value == null)
            {
                if (txtKalaLoss.Text != String.Empty)
                    e.Value = String.Empty;
                else
                    return;
            }


            // CompareTo returns 0 for equal text; for example, a cell holding A10 and an editor
            // holding A10 skip the lookup entirely.
            if (txtKalaLoss.Text.CompareTo(e.Value.ToString()) != 0)
            {
                // Without a GInvId the number cannot be resolved, so a warning is shown and
                // e.Value is not replaced.
                if ((grdProductionLossProduct.GetValue("GInvId") == null) ||
                    new Guid((grdProductionLossProduct.GetValue("GInvId")).ToString()) == Guid.Empty)
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    Guid gInvId = new Guid((grdProductionLossProduct.GetValue("GInvId")).ToString());

                    // DataChanged together with the new e.Value makes the grid take the typed
                    // number into KalaNo before the lookup result is known.
                    e.DataChanged = true;
                    e.Value = txtKalaLoss.Text;


                    var blSKala = new KalaBLL();
                    // The lookup is by number within the row's GInvId and the year in
                    // CGolobalValue; a null result or an empty GKalaID counts as not found.
                    KalaModel kala = blSKala.SelectByKalaNoAndInv(txtKalaLoss.Text, gInvId, CGolobalValue.year,
                                                                  AHelper.GuCode, "");
                    if (kala != null && kala.GKalaID != Guid.Empty)
                    {
                        if (kala.InvKalaTypeID == 2)
                        {
                            FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار",
                                             MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            // Setting DataChanged back to false drops the typed number, so the
                            // cell keeps its earlier value and the other item cells are not
                            // touched.
                            e.DataChanged = false;
                            return;
                        }
                        // The found item fills the related cells of the row being edited, through
                        // e.Row rather than the current row.
                        e.Row.Cells["GKalaId"].Value = kala.GKalaID;
                        e.Row.Cells["KalaName"].Value = kala.KalaName;
                        e.Row.Cells["KalaUnitName"].Value = kala.vahed1;
                        e.Row.Cells["Effective"].Value = kala.Effective;
                        e.Row.Cells["Scale"].Value = kala.SCALE;

                        e.Row.Cells["FaniNo"].Value = kala.FaniNo;
                    }
                    else
                    {
                        // An unknown code clears the number and puts a message in the name cell.
                        // GKalaId is reset to the empty Guid.
                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaLoss.Text = String.Empty;
                        e.Row.Cells["KalaNo"].Value = String.Empty;

                        e.Row.Cells["FaniNo"].Value = String.Empty;
                    }
                }
            }
        }

        #endregion

        #region "GridKeyDown"

        /// <summary>
        /// Hands txtKalaLoss to the grid as the editor of the KalaNo column and seeds its text
        /// before editing starts; other columns are left as they are.
        /// </summary>
        private void grdProductionLossProduct_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                // When editing was started by typing a character, the editor starts with just that
                // character and the caret after it, so the keystroke is kept; a read-only editor
                // skips this branch.
                if (e.EditChar != default(char) && !txtKalaLoss.ReadOnly)
                {
                    txtKalaLoss.Text = e.EditChar.ToString();
                    txtKalaLoss.SelectionStart = txtKalaLoss.Text.Length;
                }
                else
                {
                    // Otherwise the editor shows the current cell value, with the selection length
                    // set to the whole text.
                    if (e.Value == null)
                        txtKalaLoss.Text = String.Empty;
                    else
                        txtKalaLoss.Text = e.Value.ToString();
                    txtKalaLoss.SelectionLength = txtKalaLoss.Text.Length;
                } 

                e.EditControl = txtKalaLoss;
            }
        }

        /// <summary>
        /// F3 reuses the column button handler for whatever column is current, giving keyboard
        /// access to the same dialogs.
        /// </summary>
        private void grdProductionLossProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                grdProductionLossProduct_ColumnButtonClick(null, null);
            }
        }

        #endregion

        /// <summary>
        /// After rows are deleted the grid is refetched and CalcStandardByScale is run again.
        /// </summary>
        private void grdProductionLossProduct_RecordsDeleted(object sender, EventArgs e)
        {
            grdProductionLossProduct.Refetch();
            CalcStandardByScale();
        }

        #region AutoOpenKalaList

        /// <summary>
        /// Called after a new GInvId is chosen. The row's item is cleared before the list opens, so
        /// a cancelled list leaves the row with no item instead of one from the old GInvId.
        /// </summary>
        private void AutoOpenKalaListLoss(Guid GInvID)
        {
            // This clears txtKalaLoss, the editor of the item column.
            txtKalaLoss.Text = "";
            grdProductionLossProduct.SetValue("KalaNo", "");
            grdProductionLossProduct.SetValue("GKalaId", Guid.Empty);
            grdProductionLossProduct.SetValue("KalaName", "");
            grdProductionLossProduct.SetValue("KalaUnitName", "");

            if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
            {
                ((ProductionLossProductModel)ProductionLossProductBS.Current).GKalaId = Guid.Empty;
                ((ProductionLossProductModel)ProductionLossProductBS.Current).KalaName = "";
                ((ProductionLossProductModel)ProductionLossProductBS.Current).KalaUnitName = "";
                ((ProductionLossProductModel)ProductionLossProductBS.Current).KalaNo = "";
            }

            // Same item list call as in the column button branch, opened for the GInvId passed in.
            var openFormkala = new FormKalaList(Guid.Empty, GInvID, false, "", 0, Guid.Empty, Guid.Empty, "", false);
            if (openFormkala.ShowDialog() == DialogResult.OK)
            {
                // The same InvKalaTypeID 2 rule applies here; a refused item leaves the cleared
                // row empty.
                if (openFormkala.KalaSelect.InvKalaTypeID == 2)
                {
                    FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار",
                                     MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    txtKalaLoss.Text = openFormkala.KalaSelect.KalaNo;
                    // Here KalaNo is written with SetValue as well as into txtKalaLoss.
                    grdProductionLossProduct.SetValue("KalaNo", openFormkala.KalaSelect.KalaNo);
                    grdProductionLossProduct.SetValue("GKalaId", openFormkala.KalaSelect.GKalaID);
                    grdProductionLossProduct.SetValue("KalaName", openFormkala.KalaSelect.KalaName);
                    grdProductionLossProduct.SetValue("Scale", openFormkala.KalaSelect.SCALE);
                    grdProductionLossProduct.SetValue("Effective", openFormkala.KalaSelect.Effective);
                    grdProductionLossProduct.SetValue("KalaUnitName", openFormkala.KalaSelect.vahed1);

                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).GKalaId =
                            openFormkala.KalaSelect.GKalaID;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaName =
                            openFormkala.KalaSelect.KalaName;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).Effective =
                            openFormkala.KalaSelect.Effective;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).Scale =
                            openFormkala.KalaSelect.SCALE;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaUnitName =
                            openFormkala.KalaSelect.vahed1;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).KalaNo =
                            openFormkala.KalaSelect.KalaNo;

                        grdProductionLossProduct.Refetch();
                    }
                }
            }
            openFormkala.Dispose();
        }

        #endregion

        #region recordsadded

        /// <summary>
        /// When the new-row line becomes a record, its bound model exists; it is kept in
        /// m_ProductionLossProduct and given the lists LossListKalaSerials and ListLossToOperator,
        /// and then CalcStandardByScale is run again.
        /// </summary>
        private void grdProductionLossProduct_RecordAdded(object sender, EventArgs e)
        {
            m_ProductionLossProduct = (ProductionLossProductModel)ProductionLossProductBS.Current;
            m_ProductionLossProduct.LstKalaSerials = LossListKalaSerials;
            m_ProductionLossProduct.LstLossToOperator = ListLossToOperator;

            CalcStandardByScale();
        }

        #endregion

        /// <summary>
        /// Only edits to Amount and SecUnitQuantity trigger conversion: kind 1 converts Amount into
        /// SecUnitQuantity, and kind 2 converts the other way.
        /// </summary>
        private void grdProductionLossProduct_CellEdited(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.DataMember == "Amount")
                Calculate_Quantity2(1);

            if (e.Column.DataMember == "SecUnitQuantity")
                Calculate_Quantity2(2);
        }

        /// <summary>
        /// Converts between the main amount and the secondary-unit quantity using the two amounts
        /// stored on the secondary-unit record; the result goes to the cell and, for a record, to
        /// the bound model.
        /// </summary>
        private void Calculate_Quantity2(int kind)
        {
            // Without an item there is nothing to convert, so the method ends; the null and
            // empty-text checks short-circuit before the Guid constructor runs.
            if (!(grdProductionLossProduct.GetValue("GkalaID") != null &&
                  grdProductionLossProduct.GetValue("GkalaID").ToString() != "") ||
                new Guid(grdProductionLossProduct.GetValue("GkalaID").ToString()) == Guid.Empty)
            {
                return;
            }

            // A row with an item but no secondary unit gets SecUnitQuantity 0 and no conversion.
            if (!(grdProductionLossProduct.GetValue("GKalaSecUnitID") != null &&
                  grdProductionLossProduct.GetValue("GKalaSecUnitID").ToString() != "") ||
                new Guid(grdProductionLossProduct.GetValue("GKalaSecUnitID").ToString()) == Guid.Empty)
            {
                grdProductionLossProduct.SetValue("SecUnitQuantity", 0);
            }
            else
            {
                var secunitid = new Guid(grdProductionLossProduct.GetValue("GkalaSecUnitID").ToString());
                // TblSecondaryUnitsDAL.Select loads the unit record whose SecUnitAmt and
                // MainUnitAmt give the ratio between the two quantities.
                var model = TblSecondaryUnitsDAL.Select(secunitid, null, null, "");

                if (kind == 1)
                {
                    if (!(grdProductionLossProduct.GetValue("Amount") != null &&
                          grdProductionLossProduct.GetValue("Amount").ToString() != ""))
                    {
                        return;
                    }

                    // Only the exact text 0 ends the method early; in that case, and for an empty
                    // cell, SecUnitQuantity keeps its previous value.
                    if (grdProductionLossProduct.GetValue("Amount").ToString() == "0")
                        return;

                    // decimal.Parse uses the current culture, so the cell text must be in that
                    // culture's number format.
                    var quantity = decimal.Parse(grdProductionLossProduct.GetValue("Amount").ToString());

                    // Example: SecUnitAmt 12, MainUnitAmt 1 and Amount 3 give SecUnitQuantity 12 ×
                    // 3 / 1 = 36.
                    var val = (model.SecUnitAmt*quantity)/model.MainUnitAmt;

                    grdProductionLossProduct.SetValue("SecUnitQuantity", val);

                    // Both values are written to the bound model of a record, the parsed Amount
                    // included, so the model matches the cells.
                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).SecUnitQuantity = val;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).Amount = quantity;
                    }
                }

                if (kind == 2)
                {
                    if (!(grdProductionLossProduct.GetValue("SecUnitQuantity") != null &&
                          grdProductionLossProduct.GetValue("SecUnitQuantity").ToString() != ""))
                    {
                        return;
                    }

                    // As with Amount, the exact text 0 or an empty cell leaves Amount unchanged.
                    if (grdProductionLossProduct.GetValue("SecUnitQuantity").ToString() == "0")
                        return;

                    var secquantity = decimal.Parse(
                        grdProductionLossProduct.GetValue("SecUnitQuantity").ToString());

                    // This is the inverse of kind 1: MainUnitAmt 1, SecUnitAmt 12 and
                    // SecUnitQuantity 24 give Amount 1 × 24 / 12 = 2.
                    var val = (model.MainUnitAmt*secquantity)/model.SecUnitAmt;

                    grdProductionLossProduct.SetValue("Amount", val);

                    if (grdProductionLossProduct.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).Amount = val;
                        ((ProductionLossProductModel) ProductionLossProductBS.Current).SecUnitQuantity =
                            secquantity;
                    }
                }
            }
        }

        #endregion
    }
}
