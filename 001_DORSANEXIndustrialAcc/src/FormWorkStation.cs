/*
 * Edits a work station in a dialog. Inputs are filled from the model, and the type and unit lists
 * load when the form opens. The machine is chosen in a separate machine dialog and written into
 * the model straight away. On OK, fields are checked unless deleting, copied into the model, and
 * sent to the BLL according to the mode. The caller reads the result through
 * CurrentWorkStationModel.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>A work station to add, edit or delete (by FormMode); OK saves it and gives back CurrentWorkStationModel.</summary>
    public class FormWorkStation : Form
    {
        /// <summary>
        /// This is the same object that was passed in and then edited in place, so the caller sees
        /// the changes through either reference.
        /// </summary>
        public WorkStationModel CurrentWorkStationModel { get; private set; }

        public FormWorkStation(FormMode Mode, WorkStationModel Model)
        {
            CurrentWorkStationModel = Model;
            Text = "ایستگاه کاری";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            bool view = Mode == FormMode.Delete || Mode == FormMode.View;
            var txtCode = new TextBox { Text = Model.WorkStationCode, ReadOnly = view, Width = 200 };
            var txtName = new TextBox { Text = Model.WorkStationName, ReadOnly = view, Width = 200 };
            var cmbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Enabled = !view, Width = 200, DisplayMember = "WorkStationTypeTitle", ValueMember = "WorkStationTypeCode" };
            var cmbUnit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Enabled = !view, Width = 200, DisplayMember = "ProductionUnitTitle", ValueMember = "GProductionUnitID" };
            var numPersons = new NumericUpDown { Value = Model.PersonCount, Enabled = !view, Maximum = 10000 };
            // When there is no machine code the button shows a placeholder; otherwise it shows the
            // code and name.
            var btnMachine = new Button { Text = string.IsNullOrEmpty(Model.MachineCode) ? "ماشین..." : Model.MachineCode + " " + Model.MachineName, Enabled = !view, AutoSize = true };
            // A confirmed machine choice changes the model at once, so it stays on the model even
            // if this dialog is then cancelled.
            btnMachine.Click += (s, e) =>
            {
                var f = new FormMachineMain(FormMode.View);
                if (f.ShowDialog() != DialogResult.OK) return;
                Model.GMachineId = f.CurrentMachine.GMachineId;
                Model.MachineCode = f.CurrentMachine.MachineCode;
                Model.MachineName = f.CurrentMachine.MachineName;
                btnMachine.Text = Model.MachineCode + " " + Model.MachineName;
            };
            // The lists are bound on Load, and SelectedValue is set after each DataSource so the
            // stored type code and unit key can be matched.
            Load += (s, e) =>
            {
                cmbType.DataSource = WorkStationTypeDAL.SelectAll();
                cmbType.SelectedValue = Model.WorkStationTypeCode;
                cmbUnit.DataSource = ProductionUnitDAL.SelectAll();
                cmbUnit.SelectedValue = Model.GProductionUnitID;
            };
            var ok = new Button { Text = Mode == FormMode.Delete ? "حذف" : "تایید", AutoSize = true };
            ok.Click += (s, e) =>
            {
                // Code, name and type are required, and the trimmed text must be non-empty. The
                // production unit is optional, and Delete skips the check.
                if (Mode != FormMode.Delete && (txtCode.Text.Trim() == "" || txtName.Text.Trim() == "" || cmbType.SelectedItem == null))
                {
                    FMessageBox.Show("کد، نام و نوع ایستگاه را وارد نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // These fields are copied in every mode, including Delete and View, where the
                // read-only controls still hold the original values.
                Model.WorkStationCode = txtCode.Text.Trim();
                Model.WorkStationName = txtName.Text.Trim();
                Model.PersonCount = (int)numPersons.Value;
                // The pattern checks copy the type and unit only when an item is selected. With no
                // unit selected, the model keeps its earlier unit.
                if (cmbType.SelectedItem is WorkStationTypeModel t) { Model.WorkStationTypeCode = t.WorkStationTypeCode; Model.WorkStationTypeTitle = t.WorkStationTypeTitle; }
                if (cmbUnit.SelectedItem is ProductionUnitModel u) { Model.GProductionUnitID = u.GProductionUnitID; Model.ProductionUnitTitle = u.ProductionUnitTitle; }
                var bll = new WorkStationBLL();
                // Insert stores the new key on the model. View matches none of the branches, saves
                // nothing, and still returns OK.
                if (Mode == FormMode.Insert) Model.GWorkStationId = bll.Insert(Model);
                else if (Mode == FormMode.Update) bll.Update(Model);
                else if (Mode == FormMode.Delete) bll.Delete(Model);
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { new Label { Text = "کد", AutoSize = true }, txtCode, new Label { Text = "نام", AutoSize = true }, txtName,
                new Label { Text = "نوع", AutoSize = true }, cmbType, new Label { Text = "واحد تولید", AutoSize = true }, cmbUnit,
                new Label { Text = "تعداد نفرات", AutoSize = true }, numPersons, new Label { Text = "ماشین", AutoSize = true }, btnMachine, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
