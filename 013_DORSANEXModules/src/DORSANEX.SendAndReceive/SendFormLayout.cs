/*
 * Builds the controls of the send dialogs: a two-column table of label and text-box pairs, then OK
 * and Cancel, and sizes the form by row count.
 */
using System;
using System.Windows.Forms;

namespace DORSANEX.SendAndReceive
{
    /// <summary>Lays out the send dialogs: a label and box per field, then OK (runs send) and Cancel.</summary>
    static class SendFormLayout
    {
        /// <summary>
        /// The arguments must alternate a string and a TextBox; any other type throws
        /// InvalidCastException, and an odd count throws IndexOutOfRangeException.
        /// </summary>
        public static void Build(Form form, Action send, params object[] labelsAndBoxes)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            for (int i = 0; i < labelsAndBoxes.Length; i += 2)
            {
                table.Controls.Add(new Label { Text = (string)labelsAndBoxes[i], AutoSize = true });
                var box = (TextBox)labelsAndBoxes[i + 1];
                box.Width = 250;
                table.Controls.Add(box);
            }
            var ok = new Button { Text = "تایید" };
            // OK sets no DialogResult, so send decides whether the dialog closes, while Cancel
            // always closes it.
            ok.Click += (s, e) => send();
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel };
            table.Controls.Add(ok); table.Controls.Add(cancel);
            form.Controls.Add(table);
            form.AcceptButton = ok; form.CancelButton = cancel;
            // One 30-pixel row per pair plus the button row: four pairs give 40 + 30 × 5 = 190.
            form.ClientSize = new System.Drawing.Size(400, 40 + 30 * (labelsAndBoxes.Length / 2 + 1));
        }
    }
}
