/*
 * Lets the user pick one structure from a grid that shows either a list the caller passes in or
 * every row from StructuresDAL. Pressing OK stores the current row and sets DialogResult, which
 * closes the form when it is shown modally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SecretariatModel;
using SecretariatDAL;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRM.Win
{
    public partial class oldFormLookUpStructure : frmBase
    {
        /// <summary>
        /// Stays null unless OK is pressed while the list has rows, so read it only after
        /// DialogResult.OK.
        /// </summary>
        public StructuresModel m_CurrentStructure;
        public oldFormLookUpStructure(List<StructuresModel> lst)
        {
            InitializeComponent();
            bsStructure.DataSource = lst;
        }
        public oldFormLookUpStructure()
        {
            InitializeComponent();

            bsStructure.DataSource = StructuresDAL.SelectAll(null, null, "");

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // If the list is empty, the dialog stays open and nothing is selected.
            if (bsStructure.Count == 0) return;
            m_CurrentStructure = (StructuresModel)bsStructure.Current;
            DialogResult = DialogResult.OK;
        }

        private void oldFormLookUpStructure_Load(object sender, EventArgs e)
        {
            AHelper.FarsiBuilt(grdPerson);
        }



    }
}
