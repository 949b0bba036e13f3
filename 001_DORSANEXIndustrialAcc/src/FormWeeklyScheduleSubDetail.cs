/*
 * Edits one pause row of a weekly schedule day. The pause list loads when the form opens. On OK
 * the form deletes the row, or copies the chosen pause and the from/to hours into the model, works
 * out their difference as TimeCount, and inserts or updates through the BLL. The form closes only
 * after that save.
 */
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>A pause (from hour, to hour) of a day of the weekly schedule to add, edit or delete (by FormMode); OK saves it.</summary>
    public class FormWeeklyScheduleSubDetail : Form
    {
        public FormWeeklyScheduleSubDetail(FormMode Mode, WeeklyScheduleDetailModel Detail, WeeklyScheduleSubDetailModel Model)
        {
            Text = "توقف های برنامه هفتگی";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            // In Delete and View modes every input is locked, so OK acts on the model as it was
            // passed in.
            bool view = Mode == FormMode.Delete || Mode == FormMode.View;
            var cmbPause = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Enabled = !view, Width = 200, DisplayMember = "PauseTitle", ValueMember = "GPauseId" };
            var txtFrom = new MaskedTextBox("00:00") { Text = Model.FromHour ?? "", ReadOnly = view };
            var txtTo = new MaskedTextBox("00:00") { Text = Model.ToHour ?? "", ReadOnly = view };
            // SelectedValue is set after DataSource so the list can match Model.GPauseId against
            // the loaded pauses.
            Load += (s, e) => { cmbPause.DataSource = PauseDAL.SelectAll(); cmbPause.SelectedValue = Model.GPauseId; };
            var ok = new Button { Text = Mode == FormMode.Delete ? "حذف" : "تایید", AutoSize = true };
            ok.Click += (s, e) =>
            {
                var bll = new WeeklyScheduleSubDetailBLL();
                // Delete never reads the controls and removes the model as given.
                if (Mode == FormMode.Delete) bll.Delete(Model);
                else
                {
                    // If no pause is selected, OK does nothing and the dialog stays open.
                    if (!(cmbPause.SelectedItem is PauseModel p)) return;
                    Model.GWeeklyScheduleDetailId = Detail.GWeeklyScheduleDetailId;
                    Model.GPauseId = p.GPauseId;
                    Model.PauseCode = p.PauseCode;
                    Model.PauseTitle = p.PauseTitle;
                    Model.FromHour = txtFrom.Text;
                    Model.ToHour = txtTo.Text;
                    System.TimeSpan from, to;
                    // For example, 08:30 to 10:15 gives 01:45. A to-hour earlier than the
                    // from-hour, or text that will not parse, gives 00:00.
                    Model.TimeCount = System.TimeSpan.TryParse(Model.FromHour, out from) && System.TimeSpan.TryParse(Model.ToHour, out to) && to >= from
                        ? (to - from).ToString(@"hh\:mm") : "00:00";
                    // Insert writes the returned key back into the model. Every other non-delete
                    // mode, View included, goes through Update.
                    if (Mode == FormMode.Insert) Model.GWeeklyScheduleSubDetailId = bll.Insert(Model);
                    else bll.Update(Model);
                }
                // OK has no DialogResult of its own, so the dialog closes only here, after the
                // save step has run.
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            // Controls are added in label and input pairs so each caption sits beside its field,
            // with the buttons in the last row.
            panel.Controls.AddRange(new Control[] { new Label { Text = "نوع توقف", AutoSize = true }, cmbPause, new Label { Text = "از ساعت", AutoSize = true }, txtFrom,
                new Label { Text = "تا ساعت", AutoSize = true }, txtTo, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
