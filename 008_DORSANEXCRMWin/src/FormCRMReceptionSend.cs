/*
 * Two small forms about one reception. FormCRMReceptionSend loads the send record of an invoice's
 * reception, or starts a new one dated today, shows its date, receiver, description and SMS flag,
 * and on OK writes the edited values back through CRMReceptionDAL.InsertCRMReceptionSend.
 * FormCrmReceptionStatus titles itself with the reception's number and status and lists its lines
 * in a read-only grid.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRM.Win
{
    /// <summary>The sending back of the invoice's reception (dbo.CRMReceptionSend): date, receiver and description.</summary>
    public class FormCRMReceptionSend : Form
    {
        readonly TextBox txtDate = new TextBox(), txtReciever = new TextBox { Width = 250 }, txtDesc = new TextBox { Width = 400 };
        readonly CheckBox chkSms = new CheckBox { Text = "پیامک", AutoSize = true };

        public CRMReceptionSendModel Send { get; private set; }

        public FormCRMReceptionSend(CRMFactorServiceModel factor)
        {
            Text = "ارسال پذیرش " + factor.CRMReceptionNo;
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            // An existing send row is shown for editing; otherwise a new model is tied to the
            // invoice's reception and dated today in Shamsi.
            Send = CRMReceptionDAL.SelectCRMReceptionSend(factor.GCRMReceptionID) ?? new CRMReceptionSendModel { GCRMReceptionID = factor.GCRMReceptionID, PSDate = AHelper.ToShamsi(DateTime.Now) };
            txtDate.Text = Send.PSDate;
            txtReciever.Text = Send.PSReciever;
            txtDesc.Text = Send.PSDescription;
            chkSms.Checked = Send.SendSMSCheck;
            var ok = new Button { Text = "ثبت" };
            ok.Click += (s, e) =>
            {
                Send.PSDate = txtDate.Text;
                Send.PSReciever = txtReciever.Text;
                Send.PSDescription = txtDesc.Text;
                Send.SendSMSCheck = chkSms.Checked;
                // DialogResult is set only after the insert returns, so if it throws the form
                // stays open.
                CRMReceptionDAL.InsertCRMReceptionSend(Send);
                DialogResult = DialogResult.OK;
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "تاریخ", AutoSize = true }, txtDate, new Label { Text = "گیرنده", AutoSize = true }, txtReciever,
                new Label { Text = "شرح", AutoSize = true }, txtDesc, chkSms, ok });
            Controls.Add(panel);
            ClientSize = new System.Drawing.Size(520, 110);
        }
    }

    /// <summary>The status of a reception and its items (read-only).</summary>
    public class FormCrmReceptionStatus : Form
    {
        public FormCrmReceptionStatus(Guid GCRMReceptionID)
        {
            CRMReceptionModel reception = CRMReceptionDAL.Select(GCRMReceptionID);
            // When no reception is found the title falls back to a generic text, and the grid is
            // still filled for the same id.
            Text = reception == null ? "وضعیت پذیرش" : "پذیرش " + reception.CRMReceptionNo + " - " + reception.CRMReceptionStatusName;
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(700, 360);
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                DataSource = CRMReceptionDAL.SelectAllWithDetail(0, GCRMReceptionID) });
        }
    }
}
