/*
 * A picker dialog that fills its grid in the constructor from DetailGroupData.SelectAll and
 * returns the chosen row to its caller. Select stores the current row in the public field and
 * closes with OK; Cancel closes without setting it.
 */
using System;
using System.Windows.Forms;
using ArgessAccData;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRM.Win
{
    public partial class FormSelectDetailGroup : frmBase
    {
        public DetailGroupModel DetailGroup;
        public FormSelectDetailGroup()
        {
            InitializeComponent();
            DetailGroupBS.DataSource = DetailGroupData.SelectAll(Guid.Empty, null, null, "");
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Current is the row under the grid cursor, or null when the list is empty, so after
            // OK the field can still be null.
            DetailGroup = (DetailGroupModel)DetailGroupBS.Current;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

       

        private void FormSelectDetailGroup_Load(object sender, EventArgs e)
        {
            AHelper.FarsiBuilt(this.grdTblCustomer);
        }

       
    }
}
