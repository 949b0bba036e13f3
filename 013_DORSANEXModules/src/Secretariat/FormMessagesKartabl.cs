using System;
using System.Windows.Forms;

namespace Secretariat
{
    /// <summary>The user's letters inbox, opened from the CRM dashboard. The secretariat's letter tables are not
    /// part of this back office, so it opens empty.</summary>
    public class FormMessagesKartabl : Form
    {
        /// <param name="GMessageID">the letter to show first (Guid.Empty: none)</param>
        public FormMessagesKartabl(Guid GMessageID)
        {
            Text = "کارتابل نامه ها";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = new System.Collections.Generic.List<SecretariatModel.MessagesModel>() });
        }
    }
}
