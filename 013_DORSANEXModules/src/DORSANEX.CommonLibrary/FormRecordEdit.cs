/*
 * Builds an entry form by reflection from (property, caption) pairs: a check box for each bool
 * property and a text box for any other type, filled from the model's current values. On OK, every
 * box is written back into the same model object and the subclass's Save runs. Conversion and Save
 * exceptions are caught and shown, and the form stays open. DialogResult becomes OK only when Save
 * returns normally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Entry of one record: a box per field (property, caption pairs) of the model; OK copies the boxes into the
    /// model and runs Save, whose errors are shown and keep the form open. Read-only boxes where the record is only shown
    /// or deleted.</summary>
    public abstract class FormRecordEdit : Form
    {
        readonly object model;
        readonly Dictionary<string, Control> boxes = new Dictionary<string, Control>();

        protected FormRecordEdit(string title, object model, bool readOnly, string okText, params string[] fields)
        {
            this.model = model;
            Text = title;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                // GetProperty gives null for a name the model lacks, so a field name that is not a
                // public property fails right here, on the next line.
                var p = model.GetType().GetProperty(fields[i]);
                object v = p.GetValue(model);
                Control box = p.PropertyType == typeof(bool)
                    ? (Control)new CheckBox { Checked = (bool)v, Enabled = !readOnly }
                    : new TextBox { Text = Convert.ToString(v), ReadOnly = readOnly, Width = 260, Name = fields[i] };
                boxes[fields[i]] = box;
                table.Controls.Add(new Label { Text = fields[i + 1], AutoSize = true, Anchor = AnchorStyles.Right });
                table.Controls.Add(box);
            }
            var ok = new Button { Text = okText, AutoSize = true };
            ok.Click += (s, e) => Ok();
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bar.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(table);
            Controls.Add(bar);
            // The height is 70 plus 30 per field pair, capped at 600. For example, 6 pairs (12
            // strings) give 70 + 6 × 30 = 250.
            ClientSize = new System.Drawing.Size(440, Math.Min(600, 70 + fields.Length / 2 * 30));
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Stores the record as the form's mode says.</summary>
        protected abstract void Save();

        void Ok()
        {
            try
            {
                foreach (var kv in boxes)
                {
                    var p = model.GetType().GetProperty(kv.Key);
                    var check = kv.Value as CheckBox;
                    string text = kv.Value.Text.Trim();
                    // For non-string types, blank text becomes "0" before Convert.ChangeType, so
                    // an empty numeric box stores zero. Text that does not convert throws into the
                    // catch below, and properties already written before that failure stay changed
                    // in the model.
                    p.SetValue(model, check != null ? check.Checked : p.PropertyType == typeof(string) ? text
                        : Convert.ChangeType(text == "" ? "0" : text, p.PropertyType));
                }
                // Save runs only after all boxes have been copied, so it sees the edited values.
                Save();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                FMessageBox.Show("خطا در عملیات\r\n" + exc.Message, "خطا در عملیات", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
