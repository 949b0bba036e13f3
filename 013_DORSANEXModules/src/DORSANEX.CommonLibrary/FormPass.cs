/*
 * Asks again for the password of the user code it is given and closes with OK only when Check
 * finds a TUA_User row whose uID and uPW both match. A wrong password shows a message but leaves
 * DialogResult unset, so the dialog stays open for another try. Cancel closes it without any
 * check.
 */
using System;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Asks the current user's password again before a guarded action (its title names the action);
    /// OK only when it matches TUA_User.uPW of that user.</summary>
    public class FormPass : Form
    {
        readonly string userCode;
        readonly TextBox txtPass = new TextBox { UseSystemPasswordChar = true, Width = 200 };

        public FormPass(string User_Code, string title)
        {
            userCode = User_Code;
            Text = title;
            RightToLeft = RightToLeft.Yes;
            var ok = new Button { Text = "تایید" };
            ok.Click += (s, e) => { if (Check(txtPass.Text)) DialogResult = DialogResult.OK; else FMessageBox.Show("کلمه عبور اشتباه است"); };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "کلمه عبور", AutoSize = true }, txtPass, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok; CancelButton = cancel;
            ClientSize = new System.Drawing.Size(320, 70);
        }

        /// <summary>
        /// Counts the matching rows instead of reading the stored password, and any count above
        /// zero passes. The connection is closed in finally, so a failing query still releases it.
        /// </summary>
        public bool Check(string password)
        {
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
            try
            {
                cmd.CommandText = "SELECT COUNT(*) FROM TUA_User WHERE uID = @uID AND uPW = @uPW";
                cmd.Parameters.AddWithValue("@uID", userCode ?? "");
                cmd.Parameters.AddWithValue("@uPW", password);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
            finally { ModuleConnection.Close(cmd, null); }
        }
    }
}
