using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UserAccessDAL;
using UserAccessModel;

namespace UserAccess
{
    /// <summary>Pick users from dbo.TUA_User; OK gives the checked ones (or the selected one) in LstUser.</summary>
    public class FormLovUsers : Form
    {
        readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, DisplayMember = "uName", CheckOnClick = true };

        public List<TUA_UserModel> LstUser = new List<TUA_UserModel>();

        /// <param name="MultiSelect">users are checked (true) or one is selected</param>
        /// <param name="kind">passed 0; not read</param>
        public FormLovUsers(bool MultiSelect, int kind)
        {
            Text = "انتخاب کاربر";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            foreach (var u in TUA_UserDAL.SelectAll()) list.Items.Add(u);
            var ok = new Button { Text = "تایید", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                LstUser = (MultiSelect ? list.CheckedItems.Cast<TUA_UserModel>() : list.SelectedItems.Cast<TUA_UserModel>()).ToList();
                DialogResult = DialogResult.OK;
            };
            Controls.Add(list);
            Controls.Add(ok);
            ClientSize = new System.Drawing.Size(300, 360);
        }
    }
}
