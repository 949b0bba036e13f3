/*
 * Shows one voucher read-only. The header read through SanadData.Select gives the window title.
 * Every column of the voucher's tblSanadrad rows is loaded into a DataTable that a grid fills the
 * window with. All reading happens in the constructor.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>An accounting voucher (dbo.tblSanad) with its rows (dbo.tblSanadrad), shown read-only.</summary>
    public class FormSanad : Form
    {
        public FormSanad(FormMode mode, Guid GSanadID)
        {
            var sanad = ArgessAccData.SanadData.Select(GSanadID);
            // Without a header the title is the plain label; otherwise it is the number, date and
            // description joined by " - ".
            Text = sanad == null ? "سند حسابداری" : "سند حسابداری " + sanad.SanadNo + " - " + sanad.SanadDate + " - " + sanad.SanadDesc;
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(760, 420);
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID";
            cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            var rows = new System.Data.DataTable();
            // The rows are loaded and the reader disposed before Close, so the grid gets a
            // complete table.
            using (var reader = cmd.ExecuteReader()) rows.Load(reader);
            ModuleConnection.Close(cmd, null);
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = rows });
        }
    }
}
