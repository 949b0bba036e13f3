/*
 * Edits a grid bound to a BindingList copy of the given operators. The add button fills rows from
 * the employee lookup, and LstOperator hands back a fresh list built from those rows. The OK and
 * Cancel buttons close a modal form through their DialogResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The operators of a production or waste line with the quantity each made: add (chosen from the employees),
    /// change the quantity, remove; OK gives back LstOperator.</summary>
    public class FormLovOperator : Form
    {
        readonly BindingList<ProductionToOperatorEntity> rows;
        public List<ProductionToOperatorEntity> LstOperator { get { return new List<ProductionToOperatorEntity>(rows); } }

        public FormLovOperator(List<ProductionToOperatorEntity> Operators)
        {
            // Only the list is copied, so adding or removing rows leaves the caller's list alone.
            // The entities are shared, though, so a quantity edited in the grid reaches the
            // caller's objects even if the dialog is cancelled.
            rows = new BindingList<ProductionToOperatorEntity>(new List<ProductionToOperatorEntity>(Operators));
            Text = "اپراتورها";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 320);
            // With AllowUserToAddRows off, new rows come only from the add button. With
            // AutoGenerateColumns off, only the three columns below are shown.
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AutoGenerateColumns = false, DataSource = rows };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EmpCode", HeaderText = "کد پرسنلی", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EmpName", HeaderText = "نام", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // Quantity is the only editable column. The code and name come from the chosen
            // employee.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ProductQuantity", HeaderText = "مقدار" });
            var add = new Button { Text = "افزودن", AutoSize = true };
            add.Click += (s, e) =>
            {
                var f = new FormEmployee();
                if (f.ShowDialog() != DialogResult.OK) return;
                EmployeeModel emp = f.CurrentEmployeeModel;
                // The row gets the employee id, code and full name, and ProductQuantity stays at
                // the entity's default until it is typed in. Picking the same employee twice adds
                // a second row.
                rows.Add(new ProductionToOperatorEntity { GEmployID = emp.GempID, EmpCode = emp.empCode, EmpName = emp.empName + " " + emp.empFamily });
            };
            var remove = new Button { Text = "حذف", AutoSize = true };
            // The grid row index is used directly as the list index because the grid is bound
            // straight to rows.
            remove.Click += (s, e) => { if (grid.CurrentRow != null) rows.RemoveAt(grid.CurrentRow.Index); };
            var ok = new Button { Text = "تایید", DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel, AutoSize = true };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bar.Controls.AddRange(new Control[] { add, remove, ok, cancel });
            Controls.Add(grid);
            Controls.Add(bar);
            // Escape acts as the cancel button.
            CancelButton = cancel;
        }
    }
}
