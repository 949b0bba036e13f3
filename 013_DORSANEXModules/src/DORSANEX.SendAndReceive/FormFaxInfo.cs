/*
 * Dialog that asks for a fax number, recipient, subject and description, then stores the
 * document's bytes as one new SendFax row with FaxStatusCode 0 and logs it as queued. The
 * constructor fills number and subject from the caller's entity, and SendFormLayout.Build wires OK
 * to Send, which opens and closes its own connection around the single insert.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.SendAndReceive.Entity;

namespace DORSANEX.SendAndReceive
{
    /// <summary>Asks the fax number and recipient of a document and queues it as a SendFax row (status 0) for sending.</summary>
    public class FormFaxInfo : Form
    {
        /// <summary>
        /// The caller's entity; Send writes the trimmed number into it before checking it, so a
        /// blank entry also overwrites it.
        /// </summary>
        readonly SendFaxEntity fax;
        readonly TextBox txtNumber = new TextBox(), txtName = new TextBox(), txtSubject = new TextBox(), txtDesc = new TextBox();

        public FormFaxInfo(SendFaxEntity entity)
        {
            fax = entity;
            Text = "ارسال فكس";
            RightToLeft = RightToLeft.Yes;
            txtNumber.Text = entity.FaxNumber;
            txtSubject.Text = entity.FaxSubject;
            SendFormLayout.Build(this, Send, "شماره فكس", txtNumber, "گیرنده", txtName, "موضوع", txtSubject, "توضیحات", txtDesc);
        }

        public void Send()
        {
            fax.FaxNumber = txtNumber.Text.Trim();
            // A blank or whitespace-only number shows a message and returns, so nothing is saved
            // and the dialog stays open.
            if (fax.FaxNumber == "") { FMessageBox.Show("شماره فكس را وارد نمایید"); return; }
            // A null connection makes ModuleConnection.Command open a new one from the global
            // connection string, with no transaction.
            var cmd = ModuleConnection.Command(null, null, CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = @"INSERT INTO SendFax (GSendFaxID, GCustomerID, FaxNumber, FaxSubject, RecieverName, FDescription, FaxFileName, FaxFileDoc,
 FinancialYear, RegisterDateTime, OperKind, GOperID, GuCode, FaxStatusCode)
VALUES (@GSendFaxID, @GCustomerID, @FaxNumber, @FaxSubject, @RecieverName, @FDescription, @FaxFileName, @FaxFileDoc,
 @FinancialYear, @RegisterDateTime, @OperKind, @GOperID, @GuCode, 0)";
            cmd.Parameters.AddWithValue("@GSendFaxID", Guid.NewGuid());
            cmd.Parameters.AddWithValue("@GCustomerID", fax.GCustomerID);
            cmd.Parameters.AddWithValue("@FaxNumber", fax.FaxNumber);
            cmd.Parameters.AddWithValue("@FaxSubject", txtSubject.Text);
            cmd.Parameters.AddWithValue("@RecieverName", txtName.Text);
            cmd.Parameters.AddWithValue("@FDescription", txtDesc.Text);
            // Only the name goes into FaxFileName (for "out\r1.tif" it is "r1.tif"), while the
            // bytes are read from the full path.
            cmd.Parameters.AddWithValue("@FaxFileName", Path.GetFileName(fax.FaxFileName));
            cmd.Parameters.AddWithValue("@FaxFileDoc", File.ReadAllBytes(fax.FaxFileName));
            cmd.Parameters.AddWithValue("@FinancialYear", fax.FinancialYear);
            cmd.Parameters.AddWithValue("@RegisterDateTime", DateTime.Now);
            cmd.Parameters.AddWithValue("@OperKind", fax.OperKind);
            cmd.Parameters.AddWithValue("@GOperID", fax.GOperID);
            cmd.Parameters.AddWithValue("@GuCode", fax.GuCode);
            // The finally closes the connection even when the insert throws; the exception then
            // goes on, so no log line is written and the dialog stays open.
            try { cmd.ExecuteNonQuery(); }
            finally { ModuleConnection.Close(cmd, null); }
            Logger.SaveReportLog(SendType.Fax, txtName.Text + "--" + fax.FaxNumber, txtSubject.Text, ExecutiveResult.Succeed, DateTime.Now, "queued");
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
