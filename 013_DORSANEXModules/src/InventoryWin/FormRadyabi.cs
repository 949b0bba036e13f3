/*
 * Searches dbo.Serial for serials that contain the typed text and lists each matching row, so all
 * movements of a serial appear together.
 */
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>Serial tracking: every in and out of the serials that hold the typed text (dbo.Serial).</summary>
    public class FormRadyabi : Form
    {
        readonly TextBox txtSerial = new TextBox { Dock = DockStyle.Top };
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public FormRadyabi()
        {
            Text = "ردیابی سریال";
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(700, 400);
            // The search runs only on Enter, using the trimmed text.
            txtSerial.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) grid.DataSource = Search(txtSerial.Text.Trim()); };
            Controls.Add(grid);
            // Added after the grid, so it is docked first and takes the top edge while the grid
            // fills the rest.
            Controls.Add(txtSerial);
        }

        public static System.Collections.Generic.List<KalaSerialModel> Search(string serial)
        {
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.Serial WHERE SerialNo LIKE @SerialNo ORDER BY SerialNo, SerialDate";
            // Wrapping the text in % matches it anywhere in the serial; empty text matches every
            // row that has a serial number.
            cmd.Parameters.AddWithValue("@SerialNo", "%" + serial + "%");
            return ModuleRows.Read<KalaSerialModel>(cmd, null);
        }
    }
}
