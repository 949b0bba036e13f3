/*
 * Handles the production form's ingredients grid and the validation of its loss-product grid. Each
 * column button on the ingredients grid opens a lookup dialog: GInvId, Kala, secondary unit or
 * serials. The choice is written into the grid's current row with SetValue and, for a committed
 * row, into the bound ProductionIngredientsModel in ProductionIngredientsBS, which is then
 * refetched. Choosing a GInvId for a row with no Kala leads straight into AutoOpenKalaListIng.
 * Adding a row is cancelled unless its Kala, GInvId and Amount are set, and adding or deleting
 * rows ends with CalcStandardByScale.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using System.Transactions;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : DORSANEX.IndustrialAcc.frmBase
    {
        /// <summary>
        /// Picks the action from the current column's DataMember and reads only grid and form
        /// state, never sender or e, which is why the F3 key handler can call it with two nulls. A
        /// column with none of the four listed members does nothing.
        /// </summary>
        private void GrdProductionIngredients_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            string KalaName;
            if (GrdProductionIngredients.CurrentColumn.DataMember == "KalaNo")
            {
                // A Kala can only be chosen once the row has a non-empty GInvId, because that id
                // is passed to the Kala list; a missing or all-zero id shows a warning and stops.
                if (GrdProductionIngredients.GetValue("GInvId") == null || new Guid(GrdProductionIngredients.GetValue("GInvId").ToString()) == new Guid())
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                KalaName = "";
                // Any KalaName already in the row is passed to the list as its starting text.
                if (GrdProductionIngredients.GetValue("KalaName") != null) KalaName = GrdProductionIngredients.GetValue("KalaName").ToString();
                // The row's GInvId goes in as the second argument and 1 as the fifth, where
                // AutoOpenKalaListIng passes 0.
                BuyAndSale.FormKalaList K = new BuyAndSale.FormKalaList(new Guid(), new Guid(GrdProductionIngredients.GetValue("GInvId").ToString()), false, KalaName, 1, new Guid(), new Guid(), "");
                if (K.ShowDialog() == DialogResult.OK)
                {
                    // A picked Kala whose InvKalaTypeID is 1 is refused with a warning, and the
                    // row is left unchanged.
                    if (K.KalaSelect.InvKalaTypeID == 1)
                    {
                        FMessageBox.Show("شما مجاز به انتخاب محصول نیستید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    txtKalaIng.Text = K.KalaSelect.KalaNo;
                    GrdProductionIngredients.SetValue("GKalaId", K.KalaSelect.GKalaID);
                    GrdProductionIngredients.SetValue("KalaName", K.KalaSelect.KalaName);
                    GrdProductionIngredients.SetValue("SCALE", K.KalaSelect.SCALE);
                    GrdProductionIngredients.SetValue("Effective", K.KalaSelect.Effective);
                    GrdProductionIngredients.SetValue("KalaUnitName", K.KalaSelect.vahed1);
                    GrdProductionIngredients.SetValue("FaniNo", K.KalaSelect.FaniNo);
                    // UsingUnit is always reset to empty when a new Kala is chosen.
                    GrdProductionIngredients.SetValue("UsingUnit", "");
                    GrdProductionIngredients.SetValue("SefareshNo", K.KalaSelect.SefareshNo);
                    GrdProductionIngredients.SetValue("RadyabiNo", K.KalaSelect.RadyabiNo);
                    // Amount and Charge1 are filled from the Kala only when ExitMojodi is set;
                    // otherwise whatever amount the row already had is kept.
                    if (K.KalaSelect.ExitMojodi)
                    {
                        GrdProductionIngredients.SetValue("Amount", K.KalaSelect.Amount);
                        GrdProductionIngredients.SetValue("Charge1", K.KalaSelect.Amount);
                    }
                    // For a committed row (RowType.Record) the same values are also copied into
                    // the bound model, because Refetch redraws the row from that model. A new row
                    // keeps the values only in its grid cells until it is added.
                    if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).GKalaId = K.KalaSelect.GKalaID;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaName = K.KalaSelect.KalaName;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Effective = K.KalaSelect.Effective;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Scale = K.KalaSelect.SCALE;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaUnitName = K.KalaSelect.vahed1;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaNo = K.KalaSelect.KalaNo;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).FaniNo = K.KalaSelect.FaniNo;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).UsingUnit = "";
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).SefareshNo = K.KalaSelect.SefareshNo;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).RadyabiNo = K.KalaSelect.RadyabiNo;
                        if (K.KalaSelect.ExitMojodi)
                        {
                            ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Amount = K.KalaSelect.Amount;
                            ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge1 = K.KalaSelect.Amount;
                        }

                        GrdProductionIngredients.Refetch();
                    }
                }
            }
            else if (GrdProductionIngredients.CurrentColumn.DataMember == "InvName")
            {
                // With ChkPeymankar checked, an empty txtPeymankarCode shows a warning and stops
                // before the lookup.
                if (ChkPeymankar.Checked && txtPeymankarCode.Text == string.Empty)
                {
                    FMessageBox.Show("پیمانکار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The lookup is opened with the Guid held in txtPeymankarCode.Tag.
                Guid InvID = new Guid(txtPeymankarCode.Tag.ToString());
                FormInvLookup FLookup = new FormInvLookup(InvID);
                if (FLookup.ShowDialog() == DialogResult.OK)
                {
                    // The name is written straight into the cell and the id through SetValue, so
                    // both reach new rows as well as committed ones.
                    GrdProductionIngredients.CurrentRow.Cells["InvName"].Value = FLookup.CurrentInv.InvName;
                    GrdProductionIngredients.SetValue("GInvId", FLookup.CurrentInv.GInvID);
                    if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).GInvID = FLookup.CurrentInv.GInvID;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).InvName = FLookup.CurrentInv.InvName;
                        GrdProductionIngredients.Refetch();
                    }
                    // If the row has no Kala yet, the Kala list opens at once for the id just
                    // chosen. For example, picking a GInvId on an empty new row moves straight on
                    // to picking its Kala.
                    if (GrdProductionIngredients.GetValue("GKalaId") == null || new Guid(GrdProductionIngredients.GetValue("GKalaId").ToString()) == new Guid())
                        AutoOpenKalaListIng(FLookup.CurrentInv.GInvID);
                }
            }
            else if (GrdProductionIngredients.CurrentColumn.DataMember == "SecUnitName")
            {
                // A secondary unit belongs to a Kala, so without a GKalaID in the row there is
                // nothing to look up and the button does nothing.
                if (GrdProductionIngredients.GetValue("GKalaID") == null || GrdProductionIngredients.GetValue("GKalaID").ToString() == new Guid().ToString())
                    return;
                BuyAndSale.FormkalaUnit F = new BuyAndSale.FormkalaUnit(new Guid(GrdProductionIngredients.GetValue("GKalaID").ToString()));
                if (F.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // This branch tests for NewRecord rather than Record. A new row gets the unit
                    // only in its cells. Any other row type gets it only in the bound model, which
                    // Refetch then shows.
                    if (GrdProductionIngredients.CurrentRow.RowType == RowType.NewRecord)
                    {
                        GrdProductionIngredients.SetValue("SecUnitName", F.SecondaryUnit.SecUnitName);
                        GrdProductionIngredients.SetValue("GKalaSecUnitID", F.SecondaryUnit.GSecUnitID);
                    }
                    else
                    {
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).SecUnitName = F.SecondaryUnit.SecUnitName;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).GKalaSecUnitID = F.SecondaryUnit.GSecUnitID;
                        GrdProductionIngredients.Refetch();
                    }
                }
            }
            else if (GrdProductionIngredients.CurrentColumn.DataMember == "KalaSerialCount")
            {
                // Serials need both a Kala and a GInvId. Either one missing, or equal to the
                // all-zero Guid text, ends the action silently.
                if ((GrdProductionIngredients.GetValue("GKalaID") == null) || (GrdProductionIngredients.GetValue("GKalaID").ToString() == "00000000-0000-0000-0000-000000000000")) return;
                if ((GrdProductionIngredients.GetValue("GInvID") == null) || (GrdProductionIngredients.GetValue("GInvID").ToString() == "00000000-0000-0000-0000-000000000000")) return;
                Guid InvID = new Guid(GrdProductionIngredients.GetValue("GInvID").ToString());
                // A KalaModel is built from the row's cells to describe the Kala to the serials
                // dialog.
                Inventory.Entity.KalaModel K = new Inventory.Entity.KalaModel();
                K.GKalaID = new Guid(GrdProductionIngredients.GetValue("GKalaID").ToString());
                K.KalaNo = GrdProductionIngredients.GetValue("KalaNo").ToString();
                K.KalaName = GrdProductionIngredients.GetValue("KalaName").ToString();
                K.vahed1 = GrdProductionIngredients.GetValue("KalaUnitName").ToString();
                // The row's serial list lives in ProductionIngredients. On a new row the pending
                // object is reused, so repeated edits before the row is added share one list. A
                // fresh one is made only when none exists or the existing one already belongs to
                // ProductionIngredientsBS, meaning it is some committed row. On a committed row it
                // is simply the current model.
                if (GrdProductionIngredients.CurrentRow.RowType == RowType.NewRecord)
                {
                    if (ProductionIngredients == null || ProductionIngredientsBS.Contains(ProductionIngredients)) ProductionIngredients = new ProductionIngredientsModel();
                }
                else ProductionIngredients = (ProductionIngredientsModel)ProductionIngredientsBS.Current;
                List<Inventory.Entity.KalaSerialModel> lstKalaSerial = new List<Inventory.Entity.KalaSerialModel>();

                foreach (ProductionIngredientsModel p in ProductionIngredientsBS)
                {
                    if (ProductionIngredients == p) continue;
                    lstKalaSerial.AddRange(p.LstKalaSerials);
                }
                // In View mode the serials dialog opens with InventoryWin.FormMode.View; in every
                // other mode it gets FormMode.All.
                InventoryWin.FormMode Mde = InventoryWin.FormMode.All;
                if (FMode == FormMode.View) Mde = InventoryWin.FormMode.View;

                // The dialog gets the Kala, the GInvId record loaded by InvDAL.Select, the row's
                // current serial list, the mode, the number 134, the form's date text and an empty
                // Guid.
                InventoryWin.FormSerialsList FSerielList = new InventoryWin.FormSerialsList(K, Inventory.Data.InvDAL.Select(InvID)
                    , ProductionIngredients.LstKalaSerials, Mde, 134, txtDate.Text, new Guid());

                if (FSerielList.ShowDialog() == DialogResult.OK)
                {
                    // On OK the row's list is replaced, not merged, with fresh copies of what the
                    // dialog returned. Each copy takes its FinancialYear from CGolobalValue.year,
                    // its GInvID from the row and its SerialDate from txtDate; the other fields
                    // are copied from the dialog's item.
                    ProductionIngredients.LstKalaSerials = new List<Inventory.Entity.KalaSerialModel>();
                    decimal SumAmount = 0;
                    decimal SumSecUnitAmount = 0;
                    foreach (Inventory.Entity.KalaSerialModel it in FSerielList.LstSerial)
                    {
                        Inventory.Entity.KalaSerialModel M = new Inventory.Entity.KalaSerialModel();
                        M.Description = it.Description;
                        M.FinancialYear = CGolobalValue.year;
                        M.GInvID = InvID;
                        M.GKalaID = it.GKalaID;
                        M.GOperID = it.GOperID;
                        M.GSecUnitID = it.GSecUnitID;
                        M.SecUnitQuantity = it.SecUnitQuantity;
                        M.GKalaSerialID = it.GKalaSerialID;

                        M.SerialDate = txtDate.Text;
                        M.Sadere = it.Sadere;
                        M.Varede = it.Varede;
                        M.SerialNo = it.SerialNo;
                        M.vahed1 = it.vahed1;
                        M.CreatedByName = it.CreatedByName;
                        M.CreatedDate = it.CreatedDate;
                        M.ExpDate = it.ExpDate;
                        M.GCreatedBy = it.GCreatedBy;
                        M.WarrantyDate = it.WarrantyDate;
                        // The row amount is the sum of Sadere over the returned serials. For
                        // example, three serials with Sadere 2, 3 and 5 give KalaSerialCount 3 and
                        // both Amount and Charge1 10.
                        SumAmount += it.Sadere;
                        SumSecUnitAmount += it.SecUnitQuantity;
                        ProductionIngredients.LstKalaSerials.Add(M);
                    }
                    // The cells are set for every row type, so a new row shows the count and
                    // amount before it is added.
                    GrdProductionIngredients.SetValue("KalaSerialCount", ProductionIngredients.LstKalaSerials.Count);
                    GrdProductionIngredients.SetValue("Amount", SumAmount);
                    GrdProductionIngredients.SetValue("Charge1", SumAmount);
                    // A committed row also gets the list, count and amounts in its bound model. No
                    // Refetch follows here, unlike the other branches.
                    if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).LstKalaSerials = ProductionIngredients.LstKalaSerials;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaSerialCount = ProductionIngredients.LstKalaSerials.Count;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge1 = SumAmount;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Amount = SumAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the current row's Kala, then opens the Kala list filtered by the given GInvId. It
        /// is called when a GInvId is chosen for a row with no Kala.
        /// </summary>
        private void AutoOpenKalaListIng(Guid GInvID)
        {
            // The old KalaName is read before the clear below so it can still serve as the list's
            // starting text.
            string KalaName = "";
            if (GrdProductionIngredients.GetValue("KalaName") != null) KalaName = GrdProductionIngredients.GetValue("KalaName").ToString();
            // The clearing happens before the dialog, so cancelling it, or picking a refused Kala,
            // leaves the row with no Kala. Committed rows are cleared in their bound model too.
            txtKalaIng.Text = "";
            GrdProductionIngredients.SetValue("KalaNo", "");
            GrdProductionIngredients.SetValue("GKalaId", new Guid());
            GrdProductionIngredients.SetValue("KalaName", "");
            GrdProductionIngredients.SetValue("KalaUnitName", "");
            if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
            {
                ((ProductionIngredientsModel)ProductionIngredientsBS.Current).GKalaId = new Guid();
                ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaName = "";
                ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaUnitName = "";
                ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaNo = "";
            }
            // Same Kala list as the KalaNo button, but with the GInvId passed in and 0 as the
            // fifth argument.
            BuyAndSale.FormKalaList K = new BuyAndSale.FormKalaList(new Guid(), GInvID, false, KalaName, 0, new Guid(), new Guid(), "");
            if (K.ShowDialog() == DialogResult.OK)
            {
                // Same refusal of InvKalaTypeID 1 as the column button. Here it also leaves the
                // Kala fields empty, because they were cleared above.
                if (K.KalaSelect.InvKalaTypeID == 1)
                {
                    FMessageBox.Show("شما مجاز به انتخاب محصول نیستید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                txtKalaIng.Text = K.KalaSelect.KalaNo;
                // Unlike the KalaNo button branch, this path also writes the KalaNo cell itself,
                // since it emptied that cell above.
                GrdProductionIngredients.SetValue("KalaNo", K.KalaSelect.KalaNo);
                GrdProductionIngredients.SetValue("FaniNo", K.KalaSelect.FaniNo);
                GrdProductionIngredients.SetValue("GKalaId", K.KalaSelect.GKalaID);
                GrdProductionIngredients.SetValue("KalaName", K.KalaSelect.KalaName);
                GrdProductionIngredients.SetValue("Effective", K.KalaSelect.Effective);
                GrdProductionIngredients.SetValue("Scale", K.KalaSelect.SCALE);
                GrdProductionIngredients.SetValue("KalaUnitName", K.KalaSelect.vahed1);
                GrdProductionIngredients.SetValue("UsingUnit", "");
                GrdProductionIngredients.SetValue("SefareshNo", K.KalaSelect.SefareshNo);
                GrdProductionIngredients.SetValue("RadyabiNo", K.KalaSelect.RadyabiNo);
                // As in the button branch, Amount and Charge1 come from the Kala only when
                // ExitMojodi is set.
                if (K.KalaSelect.ExitMojodi)
                {
                    GrdProductionIngredients.SetValue("Amount", K.KalaSelect.Amount);
                    GrdProductionIngredients.SetValue("Charge1", K.KalaSelect.Amount);
                }
                // A committed row gets the same values in its bound model and is refetched so the
                // grid shows them.
                if (GrdProductionIngredients.CurrentRow.RowType == RowType.Record)
                {
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).GKalaId = K.KalaSelect.GKalaID;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaName = K.KalaSelect.KalaName;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Effective = K.KalaSelect.Effective;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Scale = K.KalaSelect.SCALE;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaUnitName = K.KalaSelect.vahed1;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).KalaNo = K.KalaSelect.KalaNo;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).FaniNo = K.KalaSelect.FaniNo;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).UsingUnit = "";
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).SefareshNo = K.KalaSelect.SefareshNo;
                    ((ProductionIngredientsModel)ProductionIngredientsBS.Current).RadyabiNo = K.KalaSelect.RadyabiNo;
                    if (K.KalaSelect.ExitMojodi)
                    {
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Charge1 = K.KalaSelect.Amount;
                        ((ProductionIngredientsModel)ProductionIngredientsBS.Current).Amount = K.KalaSelect.Amount;
                    }
                    GrdProductionIngredients.Refetch();
                }
            }
        }

        /// <summary>
        /// Cancelling keeps the grid from adding the new row, so the user stays on it until it
        /// passes IsProductionIngredients_DataValid.
        /// </summary>
        private void GrdProductionIngredients_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsProductionIngredients_DataValid()) e.Cancel = true;
        }

        /// <summary>
        /// A row is valid only with a non-zero GKalaId, a non-null, non-zero GInvId and an Amount
        /// that is neither null, empty nor zero. Returns false at the first check that fails.
        /// </summary>
        private bool IsProductionIngredients_DataValid()
        {
            if (GrdProductionIngredients.GetValue("GKalaId") == null || new Guid(GrdProductionIngredients.GetValue("GKalaId").ToString()) == new Guid())
                return false;
            if (GrdProductionIngredients.GetValue("GInvId") != null)
            {
                if (new Guid(GrdProductionIngredients.GetValue("GInvId").ToString()) == new Guid())
                    return false;
            }
            else return false;
            // Amount is checked as text, so only a value whose text is exactly "0" counts as zero
            // here.
            if (GrdProductionIngredients.GetValue("Amount") == null || GrdProductionIngredients.GetValue("Amount").ToString() == string.Empty || GrdProductionIngredients.GetValue("Amount").ToString() == "0") return false;
            return true;
        }

        private void GrdProductionIngredients_DeletingRecords(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any answer other than Yes cancels the delete.
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) e.Cancel = true;
        }

        private void GrdProductionIngredients_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 runs the column button action for whichever column is current, just like clicking
            // its button.
            if (e.KeyCode == Keys.F3)
            {
                GrdProductionIngredients_ColumnButtonClick(null, null);
            }
        }

        private void GrdProductionIngredients_RecordsDeleted(object sender, EventArgs e)
        {
            // The grid is reloaded first, so CalcStandardByScale runs with the deleted rows gone.
            GrdProductionIngredients.Refetch();
            CalcStandardByScale();
        }

        private void GrdProductionIngredients_RecordAdded(object sender, EventArgs e)
        {
            // After an add, ProductionIngredientsBS.Current is the row just added. Its model gets
            // IngListKalaSerials as its serial list, and the totals are recalculated.
            m_ProductionIngredients = (ProductionIngredientsModel)ProductionIngredientsBS.Current;
            m_ProductionIngredients.LstKalaSerials = IngListKalaSerials;
            CalcStandardByScale();
        }

        /// <summary>
        /// Cancels adding a loss-product row that fails IsProductionLossProduct_DataValid.
        /// </summary>
        private void grdProductionLossProduct_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsProductionLossProduct_DataValid()) e.Cancel = true;
        }

        /// <summary>
        /// Applies the same Kala and GInvId rules as the ingredients grid, then fills in defaults
        /// and requires an Amount. It can change cell values even when it goes on to return false.
        /// </summary>
        private bool IsProductionLossProduct_DataValid()
        {
            if (grdProductionLossProduct.GetValue("GKalaId") == null || new Guid(grdProductionLossProduct.GetValue("GKalaId").ToString()) == new Guid())
                return false;
            if (grdProductionLossProduct.GetValue("GInvId") != null)
            {
                if (new Guid(grdProductionLossProduct.GetValue("GInvId").ToString()) == new Guid())
                    return false;
            }
            else return false;

            // A missing or zero loss kind defaults to Lost instead of blocking the row.
            if (grdProductionLossProduct.GetValue("ProductionLossKindId") == null || grdProductionLossProduct.GetValue("ProductionLossKindId").ToString() == string.Empty || grdProductionLossProduct.GetValue("ProductionLossKindId").ToString() == "0")
                grdProductionLossProduct.SetValue("ProductionLossKindId", (int)ProductionLossKind.Lost);

            // The zero test is again done on text, so only an Amount whose text is exactly "0" is
            // rejected as zero.
            if (grdProductionLossProduct.GetValue("Amount") == null || grdProductionLossProduct.GetValue("Amount").ToString() == string.Empty || grdProductionLossProduct.GetValue("Amount").ToString() == "0")
                return false;

            // An empty Cost becomes 0 instead of blocking the row. This runs only once all
            // rejecting checks have passed.
            if (grdProductionLossProduct.GetValue("Cost").ToString() == string.Empty)
                grdProductionLossProduct.SetValue("Cost", 0);

            // Reaching this point means the Kala, GInvId and Amount are all set.
            return true;
        }

    }
}
