/*
 * Dialog that asks for a mail address, recipient, subject and description, then stores a report
 * image as one new SendMail row with MailStatusCode 0 and logs it as queued. Before the insert it
 * looks up the sender's own address in TUA_User by the entity's GuCode, using the same command and
 * connection. The file it reads is MailFileName with ".jpg" appended.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.SendAndReceive.Entity;

namespace DORSANEX.SendAndReceive
{
    /// <summary>Asks the address and recipient of a report image (MailFileName + ".jpg") and queues it as a SendMail row
    /// (status 0), sent from the user's own address (TUA_User.EmailAddress).</summary>
    public class FormMailInfo : Form
    {
        /// <summary>
        /// The caller's entity, which Send reads but never changes.
        /// </summary>
        readonly SendMailEntity mail;
        readonly TextBox txtAddress = new TextBox(), txtName = new TextBox(), txtSubject = new TextBox(), txtDesc = new TextBox();

        public FormMailInfo(SendMailEntity entity)
        {
            mail = entity;
            Text = "ارسال ایمیل";
            RightToLeft = RightToLeft.Yes;
            txtSubject.Text = entity.MailSubject;
            SendFormLayout.Build(this, Send, "آدرس ایمیل", txtAddress, "گیرنده", txtName, "موضوع", txtSubject, "توضیحات", txtDesc);
        }

        public void Send()
        {
            // A blank address shows a message and returns without saving or closing the dialog.
            if (txtAddress.Text.Trim() == "") { FMessageBox.Show("آدرس ایمیل را وارد نمایید"); return; }
            var cmd = ModuleConnection.Command(null, null, CommonLibrary.CGolobalValue.sqlconectionString);
            // One try covers both the lookup and the insert, so the finally closes the connection
            // whichever of them throws, and the log line is skipped.
            try
            {
                // The GuCode parameter added here stays on the command and also serves the insert
                // below, so the parameter list must not be cleared between the two statements.
                cmd.CommandText = "SELECT EmailAddress FROM TUA_User WHERE GuCode = @GuCode";
                cmd.Parameters.AddWithValue("@GuCode", mail.GuCode);
                // Convert.ToString turns a missing user (null) or a NULL address into "", and that
                // empty string is then stored as OwnMailAddress.
                string own = Convert.ToString(cmd.ExecuteScalar());
                cmd.CommandText = @"INSERT INTO SendMail (GSendMailID, GCustomerID, OwnMailAddress, MailAddress, MailSubject, RecieverName, FDescription,
 MailFileName, MailFileDoc, FinancialYear, RegisterDateTime, OperKind, GOperID, GuCode, MailStatusCode)
VALUES (@GSendMailID, @GCustomerID, @OwnMailAddress, @MailAddress, @MailSubject, @RecieverName, @FDescription,
 @MailFileName, @MailFileDoc, @FinancialYear, @RegisterDateTime, @OperKind, @GOperID, @GuCode, 0)";
                cmd.Parameters.AddWithValue("@GSendMailID", Guid.NewGuid());
                cmd.Parameters.AddWithValue("@GCustomerID", mail.GCustomerID);
                cmd.Parameters.AddWithValue("@OwnMailAddress", own);
                cmd.Parameters.AddWithValue("@MailAddress", txtAddress.Text.Trim());
                cmd.Parameters.AddWithValue("@MailSubject", txtSubject.Text);
                cmd.Parameters.AddWithValue("@RecieverName", txtName.Text);
                cmd.Parameters.AddWithValue("@FDescription", txtDesc.Text);
                // For a MailFileName of "rep", the file "rep.jpg" is read and the stored name is
                // "rep.jpg"; any folder part is dropped from the stored name only.
                cmd.Parameters.AddWithValue("@MailFileName", Path.GetFileName(mail.MailFileName) + ".jpg");
                cmd.Parameters.AddWithValue("@MailFileDoc", File.ReadAllBytes(mail.MailFileName + ".jpg"));
                cmd.Parameters.AddWithValue("@FinancialYear", mail.FinancialYear);
                cmd.Parameters.AddWithValue("@RegisterDateTime", DateTime.Now);
                cmd.Parameters.AddWithValue("@OperKind", mail.OperKind);
                cmd.Parameters.AddWithValue("@GOperID", mail.GOperID);
                cmd.ExecuteNonQuery();
            }
            finally { ModuleConnection.Close(cmd, null); }
            // Unlike the fax log, the receiver field here is the mail address, not the recipient
            // name.
            Logger.SaveReportLog(SendType.Email, txtAddress.Text.Trim(), txtSubject.Text, ExecutiveResult.Succeed, DateTime.Now, "queued");
            DialogResult = DialogResult.OK;
        }
    }
}
