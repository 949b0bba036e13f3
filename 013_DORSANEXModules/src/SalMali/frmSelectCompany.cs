using System.Windows.Forms;
using SalMaliDAL;
using SalMaliModel;

namespace SalMali
{
    /// <summary>Company and financial year choice: lists the companies and years that the user may open from the
    /// configuration database; OK gives back the chosen company's values and the year's database and dates.</summary>
    public class frmSelectCompany : Form
    {
        readonly ComboBox cmbCompany = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "CompName" };
        readonly ComboBox cmbYear = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "yYear" };

        public string CompanyID, CompanyName, CompStaf, CompTel, CompFax, CompAdress, yyear, DataBaseName, FromDate, ToDate;

        /// <param name="SystemType">the program asking ("0")</param>
        /// <param name="uID">login name of the user</param>
        /// <param name="SqlConfig">connection string of the configuration database</param>
        public frmSelectCompany(string SystemType, string uID, string SqlConfig)
        {
            Text = "انتخاب شرکت و سال مالی";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            cmbCompany.SelectedIndexChanged += (s, e) =>
            {
                var c = cmbCompany.SelectedItem as CompanyModel;
                cmbYear.DataSource = c == null ? null : SalMaliData.SelectAllYear(SqlConfig, c.CompanyID.ToString(), uID, SystemType);
            };
            Load += (s, e) => cmbCompany.DataSource = SalMaliData.SelectAllCompany(SqlConfig, SystemType, uID);
            var ok = new Button { Text = "تایید" };
            ok.Click += (s, e) =>
            {
                if (cmbYear.SelectedItem == null) return;
                Choose((CompanyModel)cmbCompany.SelectedItem, (YearModel)cmbYear.SelectedItem);
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "انصراف", DialogResult = DialogResult.Cancel };
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { new Label { Text = "شرکت", AutoSize = true }, cmbCompany,
                new Label { Text = "سال مالی", AutoSize = true }, cmbYear, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(360, 120);
        }

        /// <summary>Gives back the values of company c and year y.</summary>
        public void Choose(CompanyModel c, YearModel y)
        {
            CompanyID = c.CompanyID.ToString();
            CompanyName = c.CompName;
            CompStaf = c.CompStaf;
            CompTel = c.CompTel;
            CompFax = c.CompFax;
            CompAdress = c.CompAdress;
            yyear = y.yYear;
            DataBaseName = y.DBName;
            FromDate = y.FromDate;
            ToDate = y.ToDate;
        }
    }
}
