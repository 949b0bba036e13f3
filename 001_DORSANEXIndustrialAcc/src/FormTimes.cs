/*
 * A reusable dialog that shows one label and one text box per value, in a two-column grid with OK
 * and Cancel underneath. It does no checking or parsing, so subclasses read the typed text back
 * from Boxes after the dialog closes.
 */
using System.Windows.Forms;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Entry of durations (hours:minutes[:seconds] text, as the formula and production lines keep them) under a
    /// caption; OK gives back the values as typed.</summary>
    public class FormTimes : Form
    {
        /// <summary>
        /// Boxes are stored in the same order as the values passed in, so subclasses can read each
        /// one by its index.
        /// </summary>
        protected readonly TextBox[] Boxes;

        protected FormTimes(string caption, string[] labels, string[] values)
        {
            Text = caption;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10), AutoSize = true };
            Boxes = new TextBox[values.Length];
            // The number of rows comes from values. labels needs at least that many entries, and
            // any extra labels are ignored.
            for (int i = 0; i < values.Length; i++)
            {
                Boxes[i] = new TextBox { Text = values[i], Width = 120 };
                panel.Controls.Add(new Label { Text = labels[i], AutoSize = true });
                panel.Controls.Add(Boxes[i]);
            }
            // The grid fills left to right, so OK and Cancel share the last row. Their
            // DialogResult closes the modal dialog, and Enter and Escape trigger them.
            var ok = new Button { Text = "تایید", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
