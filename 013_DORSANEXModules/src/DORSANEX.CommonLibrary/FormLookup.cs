using System.Collections;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    /// <summary>A choice from a list: the rows in a grid (right to left); OK or a double click gives back the chosen row.</summary>
    public class FormLookup : Form
    {
        protected readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        /// <summary>The chosen row (null until OK).</summary>
        public object Selected { get; private set; }

        public FormLookup(string title)
        {
            Text = title;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(520, 360);
            var ok = new Button { Text = "تایید", Dock = DockStyle.Right };
            var cancel = new Button { Text = "انصراف", Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Choose();
            Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Choose(); };
            var bar = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(Grid);
            Controls.Add(bar);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the rows; names the columns from caption pairs (property, caption) and hides the others.</summary>
        protected void Show(IList rows, params string[] columns)
        {
            Grid.DataSource = rows;
            foreach (DataGridViewColumn c in Grid.Columns) c.Visible = false;
            for (int i = 0; i + 1 < columns.Length; i += 2)
            {
                DataGridViewColumn c = Grid.Columns[columns[i]];
                c.Visible = true;
                c.HeaderText = columns[i + 1];
                c.DisplayIndex = i / 2;
            }
        }

        void Choose()
        {
            if (Grid.CurrentRow == null) return;
            Selected = Grid.CurrentRow.DataBoundItem;
            DialogResult = DialogResult.OK;
        }
    }
}
