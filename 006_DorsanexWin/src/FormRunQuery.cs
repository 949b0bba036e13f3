/*
 * Runs the SQL typed in the editor box against the database and reports the outcome. The run
 * button builds a command from the editor text, as a stored procedure when that option is chosen.
 * It then either loads the result into the grid or runs it as a non-query and appends the affected
 * row count to the log box. The check box picks both the path the run takes and which of the grid
 * or log box is shown. Failures from setting up or running the command are appended to the log
 * with a Shamsi timestamp.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using System.Data;
using Dorsanex.Data;

namespace Dorsanex.Win
{
    public partial class FormRunQuery : FormBase
    {
        public FormRunQuery()
        {
            InitializeComponent();
        }


        private void FormRunQuery_Load(object sender, EventArgs e)
        {
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Re-applies highlighting on every text change, so it runs once per keystroke or
            // paste.
            richTextBox1.SqlHighlighter();
        }
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void FormRunQuery_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 13 is Enter; focus moves to the previous control in tab order and the key
            // is marked handled.
            if (e.KeyChar == 13)
            {
                ProcessTabKey(false);
                e.Handled = true;
            }
        }

        private void btnRunCommand_Click(object sender, EventArgs e)
        {
            string commandText = richTextBox1.Text;
            // Lowercasing makes the check case-insensitive, but the match needs a space on each
            // side: "delete from t where id=1" runs without asking, while a where placed right
            // after a line break still brings up the confirmation.
            if (!commandText.ToLower().Contains(" where "))
            {
                if (FMessageBox.Show("در دستور زیر از شرطی استفاده نشده است آیا ادامه میدهید؟",
                "اخطار", MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                System.Windows.Forms.DialogResult.Yes) return;
            }
            try
            {
                // Failures while setting up the command go to the outer catch; failures while
                // running it go to the inner one, whose finally closes the command's connection.
                SqlCommand command = DorsanexConnectionManager.ConfigureCommand(null, null, "");
                command.CommandText = commandText;
                if (rbStore.Checked)
                    command.CommandType = CommandType.StoredProcedure;
                try
                {
                    if (ChkSelect.Checked)
                    {
                        DataSet rslt = DorsanexConnectionManager.ExecuteDataset(command);
                        // The grid is rebound only when at least one table came back, and then
                        // shows the first table; otherwise it keeps its earlier data.
                        if (rslt != null && rslt.Tables.Count > 0)
                        {
                            GrdWorkflow.DataSource = rslt;
                            GrdWorkflow.DataMember = rslt.Tables[0].TableName;
                            GrdWorkflow.RetrieveStructure();
                        }
                        AHelper.FarsiBuilts(GrdWorkflow);
                    }
                    else
                    {
                        int i = command.ExecuteNonQuery();
                        txtResult.Text += AHelper.ToShamsiDateTime(DateTime.Now) +
                            "\tSUCCEED: (" + i.ToString() +
                            ") Row(s) affected" + Environment.NewLine + Environment.NewLine;
                    }
                }
                catch (Exception ex)
                {
                    txtResult.Text += AHelper.ToShamsiDateTime(DateTime.Now) +
                        "\tERROR: " + Environment.NewLine + ex.Message +
                        Environment.NewLine + Environment.NewLine;
                }
                finally { DorsanexConnectionManager.CloseConnection(command.Connection, null); }
            }
            catch (Exception ex)
            {
                txtResult.Text += AHelper.ToShamsiDateTime(DateTime.Now) +
                    "\tERROR: " + Environment.NewLine + ex.Message +
                    Environment.NewLine + Environment.NewLine;
            }
        }

        private void ChkSelect_CheckedChanged(object sender, EventArgs e)
        {
            // The two panes are docked at the top with equal height, and one is shown at a time.
            txtResult.Visible = !ChkSelect.Checked;
            GrdWorkflow.Visible = ChkSelect.Checked;
        }
    }
}
