/*
 * Shows five text boxes filled from the given descriptions and an OK button, and reads the boxes
 * back through Description1..5 after the dialog closes.
 */
using System.Windows.Forms;

namespace BuyAndSale
{
    /// <summary>The five extra descriptions of a document: shown for editing, given back in Description1..5 on OK.</summary>
    public class FormDescriptions : Form
    {
        /// <summary>
        /// Index 0 backs Description1. The properties read the boxes live, so they give whatever
        /// the boxes hold at that moment.
        /// </summary>
        readonly TextBox[] txt = new TextBox[5];
        public string Description1 { get { return txt[0].Text; } }
        public string Description2 { get { return txt[1].Text; } }
        public string Description3 { get { return txt[2].Text; } }
        public string Description4 { get { return txt[3].Text; } }
        public string Description5 { get { return txt[4].Text; } }

        public FormDescriptions(string Desc1, string Desc2, string Desc3, string Desc4, string Desc5)
        {
            Text = "توضیحات";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 200);
            // Clicking the button closes the dialog with OK because its DialogResult is set, and
            // AcceptButton lets Enter press it too.
            var ok = new Button { Text = "تایید", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(ok);
            string[] d = { Desc1, Desc2, Desc3, Desc4, Desc5 };
            // The boxes are created and added from the fifth down to the first.
            for (int i = 4; i >= 0; i--)
                Controls.Add(txt[i] = new TextBox { Dock = DockStyle.Top, Text = d[i] ?? "" });
            AcceptButton = ok;
        }
    }
}
