/*
 * Drives the cancel-reason screens as a user would: tests set private text boxes and invoke
 * private click handlers through reflection, then read the results back through EbtalReasonData.
 * Run executes raw SQL to add rows the screens do not create, such as a pre-factor that uses a
 * reason. FormRunQuery and the FormRoles lookups are checked the same way.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Dorsanex.Core;
using Dorsanex.Data;
using Dorsanex.Win;
using Dorsanex.Win.Workflow;
using Xunit;

namespace Tests.DorsanexWin
{
    /// <summary>Cancel reasons saved and read back through the SQL Server stand-in, and the run-query screen.</summary>
    public class EbtalReasonTests
    {
        /// <summary>
        /// nameValues alternate parameter name and value, so an odd count throws IndexOutOfRange.
        /// The connection from ConfigureCommand is closed in finally even when the statement fails.
        /// </summary>
        static void Run(string sql, params object[] nameValues)
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(null, null);
            cmd.CommandText = sql;
            for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
            try { cmd.ExecuteNonQuery(); }
            finally { DorsanexConnectionManager.CloseConnection(cmd.Connection, null); }
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelled field surfaces as a
        /// NullReferenceException here.
        /// </summary>
        static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// The handler receives null sender and null event args, so it must use neither.
        /// </summary>
        static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        /// <summary>
        /// Opens the screen in the given mode, types code and title, and presses OK. The form is
        /// returned so callers can read DialogResult and CurrentEbtalReason.
        /// </summary>
        static FormEbtalReason Save(FormMode mode, EbtalReasonModel model, string code, string title)
        {
            var form = new FormEbtalReason(mode, model);
            Field<TextBox>(form, "txtEbtalReasonCode").Text = code;
            Field<TextBox>(form, "txtEbtalReasonTitle").Text = title;
            Click(form, "btnOk_Click");
            return form;
        }

        [Fact]
        public void InsertSavesTheReasonWithItsCreatorAndDate()
        {
            AHelper.GuCode = Guid.NewGuid();
            FormEbtalReason form = Save(FormMode.Insert, new EbtalReasonModel(), "11", "Customer cancelled");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            EbtalReasonModel stored = EbtalReasonData.Select(form.CurrentEbtalReason.GEbtalReasonID);
            Assert.Equal("11", stored.EbtalReasonCode);
            Assert.Equal("Customer cancelled", stored.EbtalReasonTitle);
            Assert.Equal(AHelper.GuCode, stored.GCreatedBy);
            Assert.Equal(AHelper.ToShamsi(DateTime.Now), stored.CreatedDate.Trim());
        }

        [Fact]
        public void UpdateShowsTheStoredReasonAndSavesTheEdit()
        {
            Guid id = Save(FormMode.Insert, new EbtalReasonModel(), "12", "Wrong price").CurrentEbtalReason.GEbtalReasonID;
            var form = new FormEbtalReason(FormMode.Update, new EbtalReasonModel { GEbtalReasonID = id });
            Assert.Equal("Wrong price", Field<TextBox>(form, "txtEbtalReasonTitle").Text);
            Field<TextBox>(form, "txtEbtalReasonTitle").Text = "Wrong discount";
            Click(form, "btnOk_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Wrong discount", EbtalReasonData.Select(id).EbtalReasonTitle);
        }

        [Fact]
        public void DeleteIsRefusedWhileAPreFactorUsesTheReason()
        {
            Guid used = Save(FormMode.Insert, new EbtalReasonModel(), "13", "Out of stock").CurrentEbtalReason.GEbtalReasonID;
            Guid free = Save(FormMode.Insert, new EbtalReasonModel(), "14", "Duplicate").CurrentEbtalReason.GEbtalReasonID;
            // This row makes used referenced by a pre-factor, while free stays unreferenced.
            Run("INSERT INTO PreFactorMaster (GPreFactorMasterID, GEbtalReasonID) VALUES (@m, @r)", "@m", Guid.NewGuid(), "@r", used);

            var refused = new FormEbtalReason(FormMode.Delete, new EbtalReasonModel { GEbtalReasonID = used });
            Click(refused, "btnOk_Click");
            Assert.NotEqual(DialogResult.OK, refused.DialogResult);
            Assert.Equal(used, EbtalReasonData.Select(used).GEbtalReasonID);

            var deleted = new FormEbtalReason(FormMode.Delete, new EbtalReasonModel { GEbtalReasonID = free });
            Click(deleted, "btnOk_Click");
            Assert.Equal(DialogResult.OK, deleted.DialogResult);
            // Select of a deleted id returns a model with an empty id, not null.
            Assert.Equal(Guid.Empty, EbtalReasonData.Select(free).GEbtalReasonID);
        }

        [Fact]
        public void ListShowsEveryStoredReason()
        {
            Guid id = Save(FormMode.Insert, new EbtalReasonModel(), "15", "Late delivery").CurrentEbtalReason.GEbtalReasonID;
            var list = new FormEbtalReasonMain();
            // The list form fills EbtalReasonBS during construction, before it is shown.
            var rows = Field<BindingSource>(list, "EbtalReasonBS").Cast<EbtalReasonModel>();
            Assert.Contains(rows, r => r.GEbtalReasonID == id && r.EbtalReasonTitle == "Late delivery");
        }

        [Fact]
        public void RunQueryLogsTheRowsItChanged()
        {
            Guid id = Save(FormMode.Insert, new EbtalReasonModel(), "16", "Old").CurrentEbtalReason.GEbtalReasonID;
            var form = new FormRunQuery();
            Field<RichTextBox>(form, "richTextBox1").Text = "UPDATE EbtalReason SET EbtalReasonTitle = 'New' where GEbtalReasonID = '" + id + "'";
            Click(form, "btnRunCommand_Click");
            // The result box reports the affected row count of the typed statement.
            Assert.Contains("SUCCEED: (1) Row(s) affected", Field<RichTextBox>(form, "txtResult").Text);
            Assert.Equal("New", EbtalReasonData.Select(id).EbtalReasonTitle);
        }

        [Fact]
        public void FormRolesFindTheWorkflowFormByCodeAndId()
        {
            FormRole customer = FormRoles.GetRole((int)WfForms.Customer);
            Assert.Equal("Customer", customer.FormName);
            Assert.Equal(customer.FormCode, FormRoles.GetRole(customer.Uuid).FormCode);
            // An unknown code yields a role with an empty Uuid rather than null.
            Assert.Equal(Guid.Empty, FormRoles.GetRole(99).Uuid);
        }
    }
}
