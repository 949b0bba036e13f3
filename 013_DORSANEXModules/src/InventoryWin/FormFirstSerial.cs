using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>The serials of the year's opening stock (dbo.Serial rows of operation kind 132, the opening stock of a store).</summary>
    public class FormFirstSerial : Form
    {
        public FormFirstSerial()
        {
            Text = "سریال های اول دوره";
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(700, 400);
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.Serial WHERE OperKind = 132 AND FinancialYear = @FinancialYear ORDER BY SerialNo";
            cmd.Parameters.AddWithValue("@FinancialYear", DORSANEX.CommonLibrary.CGolobalValue.year);
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = ModuleRows.Read<KalaSerialModel>(cmd, null) });
        }
    }
}
