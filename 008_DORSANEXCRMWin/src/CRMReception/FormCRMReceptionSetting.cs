/*
 * Reads the stored portal address when the form is built and lets the user edit it in one text
 * box. On OK it saves the trimmed text, keeps the public cRMReceptionSetting field in step with
 * what was saved, and closes with OK so the caller can read that field.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRM.Win.CRMReception
{
    /// <summary>The address of the B2B reception portal (dbo.CRMReceptionSetting); OK saves it and gives it back.</summary>
    public class FormCRMReceptionSetting : Form
    {
        readonly TextBox txtUrl = new TextBox { Width = 400 };

        public CRMReceptionSettingModel cRMReceptionSetting;

        public FormCRMReceptionSetting()
        {
            Text = "تنظیمات پذیرش اینترنتی";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            cRMReceptionSetting = CRMReceptionSettingDAL.SelectTop();
            if (cRMReceptionSetting != null) txtUrl.Text = cRMReceptionSetting.Url;
            var ok = new Button { Text = "تایید" };
            ok.Click += (s, e) =>
            {
                // A null setting means no row was loaded, so the first save inserts and keeps the
                // returned model. Later saves update, and the update is given only the trimmed
                // text, so an empty box stores an empty address.
                if (cRMReceptionSetting == null) cRMReceptionSetting = CRMReceptionSettingDAL.Insert(txtUrl.Text.Trim());
                else { CRMReceptionSettingDAL.Update(txtUrl.Text.Trim()); cRMReceptionSetting.Url = txtUrl.Text.Trim(); }
                DialogResult = DialogResult.OK;
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "آدرس سایت", AutoSize = true }, txtUrl, ok });
            Controls.Add(panel);
            ClientSize = new System.Drawing.Size(520, 70);
        }
    }
}
