/*
 * Lets the user attach serial numbers to the goods of a document in a grid, then hands the rows
 * back to the caller. The grid is bound to a BindingList built from the caller's goods, so rows
 * the buttons insert or remove show at once. On OK, each row that has a serial but no id is given
 * a new id before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>The goods of a document with their quantities, where serials are entered: a row per serial (a row can be
    /// copied to give the same good another serial). OK gives back LstKalaInOut; IsSerial tells whether serials were entered.</summary>
    public class FormKalaInOut : Form
    {
        readonly BindingList<KalaInOutModel> rows;

        /// <summary>
        /// Copies the list on every read, so the caller gets a snapshot taken after OK.
        /// </summary>
        public List<KalaInOutModel> LstKalaInOut { get { return rows.ToList(); } }
        public bool IsSerial { get { return rows.Any(r => !string.IsNullOrWhiteSpace(r.SerialNo)); } }

        public FormKalaInOut(List<KalaInOutModel> Goods, Guid GInvID, string CustName, byte OperKind, string OperNo, Guid GOperID, string OperDate,
            string Description, string Atf, string Text1, string Text2, bool Inward)
        {
            // ToList copies the list but not the models, so serials typed in the grid land in the
            // caller's own KalaInOutModel objects, while added or removed rows leave the caller's
            // list alone.
            rows = new BindingList<KalaInOutModel>(Goods.ToList());
            Text = "ورود سریال - " + OperNo + " " + OperDate + " " + CustName;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 360);
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, DataSource = rows };
            // Only quantity and serial can be edited; code, name and unit belong to the good.
            foreach (var c in new[] { new[] { "KalaNo", "کد کالا" }, new[] { "KalaName", "نام کالا" }, new[] { "Vahed1", "واحد" }, new[] { "Quantityv1", "مقدار" }, new[] { "SerialNo", "شماره سریال" } })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = c[0], HeaderText = c[1], ReadOnly = c[0] != "Quantityv1" && c[0] != "SerialNo" });
            var copy = new Button { Text = "سریال دیگر", AutoSize = true };
            copy.Click += (s, e) =>
            {
                if (grid.CurrentRow == null) return;
                var r = (KalaInOutModel)grid.CurrentRow.DataBoundItem;
                // The new row repeats the good and leaves quantity, serial and serial id empty for
                // the user to fill.
                rows.Insert(grid.CurrentRow.Index + 1, new KalaInOutModel { GKalaID = r.GKalaID, KalaNo = r.KalaNo, KalaName = r.KalaName, Vahed1 = r.Vahed1 });
            };
            var remove = new Button { Text = "حذف", AutoSize = true };
            remove.Click += (s, e) => { if (grid.CurrentRow != null) rows.RemoveAt(grid.CurrentRow.Index); };
            var ok = new Button { Text = "تایید", AutoSize = true };
            ok.Click += (s, e) =>
            {
                // Commits a cell still being edited so the loop sees its value.
                grid.EndEdit();
                // Only rows with a serial but no id get a new id, so earlier rows passed in again
                // keep theirs.
                foreach (KalaInOutModel r in rows.Where(r => !string.IsNullOrWhiteSpace(r.SerialNo) && r.GKalaSerialID == Guid.Empty))
                    r.GKalaSerialID = Guid.NewGuid();
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bar.Controls.AddRange(new Control[] { copy, remove, ok, cancel });
            Controls.Add(grid);
            Controls.Add(bar);
            CancelButton = cancel;
        }
    }
}
