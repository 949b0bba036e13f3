/*
 * Lets the user list the serials of one good on one document line, then returns the edited list.
 * Rows is a BindingList copied from the caller's Current list and bound to the grid. An AddingNew
 * handler builds each new row and stamps it with the good, store, date, year and user. On OK the
 * rows are checked against Others, the serials on other lines, and the dialog closes only if none
 * clash. The view modes lock the list, the grid and the OK button.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>The serials of a good on a line of a document in a store: a grid of serial number, in and out quantity and
    /// secondary-unit quantity, editable unless the form is opened to view; OK gives back LstSerial, each serial of the good
    /// and store of the line. A serial already on another line (Others) can't be put on this one.</summary>
    public class FormSerialGrid : Form
    {
        protected readonly BindingList<KalaSerialModel> Rows;
        protected readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };

        public List<KalaSerialModel> LstSerial { get { return new List<KalaSerialModel>(Rows); } }

        protected FormSerialGrid(KalaModel Kala, InvModel Inv, List<KalaSerialModel> Current, List<KalaSerialModel> Others, FormMode Mode, string Date)
        {
            // A new list over the same models: edits to a serial reach the caller's objects, but
            // added or removed rows show only in LstSerial.
            Rows = new BindingList<KalaSerialModel>(new List<KalaSerialModel>(Current ?? new List<KalaSerialModel>()));
            bool view = Mode == FormMode.View || Mode == FormMode.ViewMode;
            Text = "سریال کالا: " + Kala.KalaNo + " " + Kala.KalaName + (Inv == null ? "" : " - " + Inv.InvName);
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 360);
            Rows.AllowNew = !view;
            Rows.AllowRemove = !view;
            // Supplies the new object with a fresh id; handlers added later, such as the one in
            // FormSerial, find NewObject already set and can amend it.
            Rows.AddingNew += (s, e) => e.NewObject = new KalaSerialModel
            {
                GKalaSerialID = System.Guid.NewGuid(), GKalaID = Kala.GKalaID, GInvID = Inv == null ? System.Guid.Empty : Inv.GInvID,
                SerialDate = Date ?? "", FinancialYear = CGolobalValue.year, GCreatedBy = CGolobalValue.GuCode
            };
            Grid.DataSource = Rows;
            Grid.ReadOnly = view;
            foreach (var c in new[] { new[] { "SerialNo", "شماره سریال" }, new[] { "Varede", "وارده" }, new[] { "Sadere", "صادره" },
                new[] { "SecUnitQuantity", "مقدار واحد فرعی" }, new[] { "ExpDate", "تاریخ انقضا" }, new[] { "Description", "توضیحات" } })
                Grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = c[0], HeaderText = c[1] });
            var ok = new Button { Text = "تایید", AutoSize = true, Enabled = !view };
            ok.Click += (s, e) =>
            {
                Grid.EndEdit();
                foreach (KalaSerialModel r in Rows)
                    if (Others != null && Others.Exists(o => o.SerialNo == r.SerialNo && o.GKalaID == r.GKalaID))
                    {
                        DORSANEX.CommonLibrary.FMessageBox.Show("سریال " + r.SerialNo + " در ردیف دیگری ثبت شده است", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returns without setting DialogResult, so the form stays open for a
                        // correction.
                        return;
                    }
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bar.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(Grid);
            // Added after the grid, so the bar docks first along the bottom and the grid fills the
            // rest.
            Controls.Add(bar);
            CancelButton = cancel;
        }
    }
}
