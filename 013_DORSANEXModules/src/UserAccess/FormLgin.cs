using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;

namespace UserAccess
{
    /// <summary>Login: checks the user name and password against dbo.TUA_User of the configuration database
    /// (the connection string given); on success uID holds the login name and the dialog returns OK.</summary>
    public class FormLgin : Form
    {
        readonly string conStr;
        readonly TextBox txtUser = new TextBox { Width = 180 };
        readonly TextBox txtPass = new TextBox { Width = 180, UseSystemPasswordChar = true };

        /// <summary>The login name of the user who logged in.</summary>
        public string uID;

        /// <param name="SqlConfig">connection string of the configuration database</param>
        /// <param name="flag">passed false by both programs; not read</param>
        /// <param name="title">window title</param>
        public FormLgin(string SqlConfig, bool flag, string title)
        {
            conStr = SqlConfig;
            Text = title;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Text = "ورود" };
            ok.Click += (s, e) =>
            {
                if (CheckUser(txtUser.Text.Trim(), txtPass.Text)) DialogResult = DialogResult.OK;
                else FMessageBox.Show("نام کاربری یا کلمه عبور اشتباه است.");
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel };
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { new Label { Text = "نام کاربری", AutoSize = true }, txtUser,
                new Label { Text = "کلمه عبور", AutoSize = true }, txtPass, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(320, 120);
        }

        /// <summary>True (and uID set) when an active user has this name and password.</summary>
        public bool CheckUser(string user, string password)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, conStr);
            try
            {
                cmd.CommandText = "SELECT COUNT(*) FROM dbo.TUA_User WHERE uID = @uID AND uPW = @uPW AND uActive = 1";
                cmd.Parameters.AddWithValue("@uID", user);
                cmd.Parameters.AddWithValue("@uPW", password);
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0) return false;
            }
            finally { ModuleConnection.Close(cmd, null); }
            uID = user;
            return true;
        }
    }
}
