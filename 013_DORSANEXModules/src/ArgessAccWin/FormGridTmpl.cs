/*
 * Builds a small right-to-left dialog in code that ends with TemplateID naming a grid-settings
 * template of this form for the current user. The combo box is filled on Load from
 * FormGridPropertiesDAL.SelectAllTemplate for AHelper.GuCode. On OK, a typed name creates a new
 * template through InsertTemplate; otherwise the selected template is used. TemplateID is set only
 * on that OK path.
 */
using System;
using System.Windows.Forms;
using ArgessAccData;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Choice of the template a form's grid settings are saved under: one of the user's templates of the form,
    /// or a new one by name (optionally the default); TemplateID is the chosen or new template.</summary>
    public class FormGridTmpl : Form
    {
        public Guid TemplateID { get; private set; }

        public FormGridTmpl(string NameSpace, string FormName)
        {
            Text = "قالب تنظیمات";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            var cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "TemplateName" };
            var txtNew = new TextBox { Width = 220 };
            var chkDefault = new CheckBox { Text = "پیش فرض", AutoSize = true };
            // The list is read when the form loads, not when it is built, so constructing the
            // dialog reads no database.
            Load += (s, e) => cmb.DataSource = FormGridPropertiesDAL.SelectAllTemplate(NameSpace, FormName, AHelper.GuCode);
            var ok = new Button { Text = "تایید", AutoSize = true };
            ok.Click += (s, e) =>
            {
                // A typed name wins over any selected template, and chkDefault is stored only with
                // a new one.
                if (txtNew.Text.Trim() != "")
                    TemplateID = FormGridPropertiesDAL.InsertTemplate(new FormPropertyTemplatesModel { TemplateName = txtNew.Text.Trim(), GuCode = AHelper.GuCode,
                        NameSpaceName = NameSpace, FormName = FormName, IsDefualt = chkDefault.Checked });
                else if (cmb.SelectedItem is FormPropertyTemplatesModel t) TemplateID = t.TemplateID;
                else return;
                // Reached only after TemplateID is set; with no name and no selection the click
                // returns early and the dialog stays open.
                DialogResult = DialogResult.OK;
            };
            // Cancel closes the dialog through its DialogResult without touching TemplateID, which
            // stays Guid.Empty.
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            // With two columns the controls fill row by row as label and field pairs; the empty
            // Label puts chkDefault under the new-name box, and the last row holds the two
            // buttons.
            panel.Controls.AddRange(new Control[] { new Label { Text = "قالب موجود", AutoSize = true }, cmb, new Label { Text = "قالب جدید", AutoSize = true }, txtNew,
                new Label(), chkDefault, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
