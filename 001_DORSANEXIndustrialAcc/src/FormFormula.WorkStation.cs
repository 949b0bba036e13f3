/*
 * Guards a Janus GridEX of workstation rows on the formula form. Adding and updating a row both
 * pass through one check. That check refuses rows whose workstation, service or machine id is
 * missing or the empty Guid, and fills empty time cells with zero defaults before the row is
 * saved. A delete asks the user to confirm first, and every completed add, update or delete
 * reloads the grid with Refetch.
 */
using Janus.Windows.GridEX;
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Commponet.MRM;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormula : frmBase
    {
        private void GrdWorkStation_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!FormulaToWorkStation_DataValid()) e.Cancel = true;
        }

        /// <summary>
        /// Returns false at the first of the three id columns that fails, so the time defaults
        /// below are written only for rows that pass all three checks.
        /// </summary>
        private bool FormulaToWorkStation_DataValid()
        {
            // new Guid throws if the cell text is not a Guid; a null cell counts as empty.
            if (GrdWorkStation.GetValue("GWorkStationId") == null || new Guid(GrdWorkStation.GetValue("GWorkStationId").ToString()) == new Guid())
                return false;

            if (GrdWorkStation.GetValue("GServiceId") == null || new Guid(GrdWorkStation.GetValue("GServiceId").ToString()) == new Guid())
                return false;

            if (GrdWorkStation.GetValue("GMachineId") == null || new Guid(GrdWorkStation.GetValue("GMachineId").ToString()) == new Guid())
                return false;

            // Only null cells are filled and existing values are left unchanged; SetupTime gets a
            // shorter pattern than the other three time columns.
            if (GrdWorkStation.GetValue("WFunction") == null)
                GrdWorkStation.SetValue("WFunction", "0000:00:00");

            if (GrdWorkStation.GetValue("SetupTime") == null)
                GrdWorkStation.SetValue("SetupTime", "0000:00");

            if (GrdWorkStation.GetValue("FromTime") == null)
                GrdWorkStation.SetValue("FromTime", "0000:00:00");

            if (GrdWorkStation.GetValue("ToTime") == null)
                GrdWorkStation.SetValue("ToTime", "0000:00:00");

            return true;
        }

        private void GrdWorkStation_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            // Any answer other than Yes cancels the delete.
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }

        private void GrdWorkStation_RecordsDeleted(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        private void GrdWorkStation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                // Reuses the column button handler with a null sender and null arguments, so that
                // handler must not rely on either.
                GrdWorkStation_ColumnButtonClick(null, null);
            }
        }

        private void GrdWorkStation_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!FormulaToWorkStation_DataValid()) e.Cancel = true;
        }

        private void GrdWorkStation_RecordAdded(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        private void GrdWorkStation_RecordUpdated(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        private void txtFormulaDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering for the date box is left to CFormTools.ChekDate, which receives the
            // sender and the event by reference.
            CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
