/*
 * Shows a small right-to-left dialog whose buttons close it through their DialogResult, so the
 * caller reads the choice from the value ShowDialog returns.
 */
using System.Windows.Forms;

namespace DORSANEX.FastReports
{
    /// <summary>Asks whether this opening is a real print (OK, counted) or a preview only (Cancel).</summary>
    public class FormQuestion : Form
    {
        public FormQuestion()
        {
            Text = "چاپ";
            RightToLeft = RightToLeft.Yes;
            var print = new Button { Text = "چاپ", DialogResult = DialogResult.OK };
            var preview = new Button { Text = "پیش نمایش", DialogResult = DialogResult.Cancel };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "برای چاپ یا فقط پیش نمایش؟", AutoSize = true }, print, preview });
            Controls.Add(panel);
            // Enter picks print and Escape picks preview, and closing the window from its title
            // bar also gives Cancel.
            AcceptButton = print; CancelButton = preview;
            ClientSize = new System.Drawing.Size(320, 70);
        }
    }
}
