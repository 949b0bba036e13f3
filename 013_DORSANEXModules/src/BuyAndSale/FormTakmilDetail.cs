/*
 * Lists the 26 extra fields of a TakmilDetailModel as name and value rows in a grid, reading the
 * model's public fields by reflection. On OK it writes each value back to the same model object
 * and sets the operation kind. View mode makes the grid read-only and disables OK.
 */
using System.Windows.Forms;
using BuyAndSale.Entity;

namespace BuyAndSale
{
    /// <summary>The extra fields (C0001..C0026) of a document or line, editable unless opened to view; OK gives back
    /// m_TakmilDetails.</summary>
    public class FormTakmilDetail : Form
    {
        public TakmilDetailModel m_TakmilDetails { get; private set; }

        public FormTakmilDetail(string No, string Name, TakmilDetailModel Model, FormMode Mode, int OperKindCode)
        {
            // A null model is replaced by a new one, so m_TakmilDetails is never null; otherwise
            // edits land on the caller's own object.
            m_TakmilDetails = Model ?? new TakmilDetailModel();
            Text = "اطلاعات تکمیلی " + No + " " + Name;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 520);
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, ReadOnly = Mode == FormMode.View };
            grid.Columns.Add("Field", "فیلد");
            grid.Columns.Add("Value", "مقدار");
            grid.Columns[0].ReadOnly = true;
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            for (int i = 1; i <= 26; i++)
            {
                // Builds the names C0001 to C0026 with four-digit padding, so i = 7 gives C0007,
                // which matches the field names.
                string c = "C" + i.ToString("0000");
                grid.Rows.Add(c, typeof(TakmilDetailModel).GetField(c).GetValue(m_TakmilDetails));
            }
            var ok = new Button { Text = "تایید", AutoSize = true, Enabled = Mode != FormMode.View };
            ok.Click += (s, e) =>
            {
                // Commits the cell being edited first, so a value still being typed is included.
                grid.EndEdit();
                // An empty cell is written as an empty string, so after OK no field is null even
                // if it was null before.
                foreach (DataGridViewRow r in grid.Rows)
                    typeof(TakmilDetailModel).GetField((string)r.Cells[0].Value).SetValue(m_TakmilDetails, r.Cells[1].Value == null ? "" : r.Cells[1].Value.ToString());
                // OperKindCode is taken from the caller, replacing the model's value.
                // MasterDetailKind and GOperID are left as given.
                m_TakmilDetails.OperKindCode = OperKindCode;
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bar.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(grid);
            Controls.Add(bar);
            // Cancel or Esc closes without touching the model, because values are copied back only
            // in the OK handler.
            CancelButton = cancel;
        }
    }
}
