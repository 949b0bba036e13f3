/*
 * Builds a campaign-response report from optional filters, shows it in the grid and prints it
 * through FastReport. Each lookup filter (campaign, response type, activity kind) is chosen in a
 * picker dialog and stored in the matching read-only text box, with the name in Text and the key
 * in Tag. The remove buttons clear both Text and Tag. btnReport_Click reads the Tags, runs the
 * query and rebinds CRMActivityBS, and printing uses whatever data that binding last received.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMBLL;
using DORSANEX.FastReports;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
    public partial class FormReportCampainResponse : frmBase
    {
        public FormReportCampainResponse()
        {
            InitializeComponent();
        }

        private void FormReportCampainResponse_Load(object sender, EventArgs e)
        {
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdCRMActivity);

            // BtnAccess is set from the form's Tag value, which the designer assigns to the form.
            this.BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());

        }

        #region "Event Handling"
        private void FormReportCampainResponse_KeyDown(object sender, KeyEventArgs e)
        {
            // The handlers are called with null arguments; neither handler reads sender or e.
            if (e.KeyCode == Keys.Escape) btnExit_Click(null, null);
            if (e.KeyCode == Keys.F7) btnPrint_Click(null, null);
        }
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;
            // Nothing is printed when the grid has no rows, which includes the case where no
            // report has been run yet.
            if (this.CRMActivityBS.Count == 0) return;
            // This is the list most recently assigned by btnReport_Click, passed unchanged to the
            // report as its data.
            object OB = this.CRMActivityBS.DataSource;

            string AppPath = System.Windows.Forms.Application.StartupPath;
            // The report layout and logo are loaded from paths under the application's startup
            // folder, so both files must sit beside the executable.
            FormFastReport frm = new FormFastReport(OB, AppPath + @"\ReportFiles\ReportCampainResponse.frx",
                GetReportParameter(),
                AppPath + @"\Logo.Jpg"
                , string.Empty);
            frm.ShowDialog();
            frm.Dispose();
        }
        #endregion
        
        private void btnReport_Click(object sender, EventArgs e)
        {
            // A filter left unselected is passed as Guid.Empty or 0; a non-empty Tag is parsed,
            // and new Guid throws if the text is not in GUID form.
            Guid CampainID = Guid.Empty;
            Guid ResponseTypeID = Guid.Empty;
            int  ActivityKindType =0;

            if (this.txtCampain.Tag ==null  || this.txtCampain.Tag.ToString().Trim()=="" )
                CampainID = Guid.Empty;
            else
                CampainID =new Guid( this.txtCampain.Tag.ToString());
            if (this.txtResponseType.Tag == null || this.txtResponseType.Tag.ToString().Trim() == "")
                ResponseTypeID = Guid.Empty;
            else
                ResponseTypeID = new Guid(this.txtResponseType.Tag.ToString());
            if (this.txtActivityKind.Tag == null || this.txtActivityKind.Tag.ToString().Trim() == "")
                ActivityKindType = 0;
            else
                ActivityKindType = Convert.ToInt32(this.txtActivityKind.Tag.ToString());




            // The date boxes are passed as raw text, unparsed, and are an empty string when left
            // blank.
            this.CRMActivityBS.DataSource = new CRMActivityBLL().ReportCampainResponse(CampainID, ResponseTypeID ,  ActivityKindType,this.txtfromDate.Text,this.txtToDate.Text,"");

            // Refetch makes the grid reload its rows from the newly assigned data source.
            this.grdCRMActivity.Refetch();

        }

        private void btnSelectCampain_Click(object sender, EventArgs e)
        {
            FormCampainMain frmNew = new FormCampainMain(true);
           
            if (frmNew.ShowDialog() == DialogResult.OK)
            {
                // The campaign key goes in Tag and its name in Text; btnReport_Click later parses
                // the Tag as a Guid.
                this.txtCampain.Tag = frmNew.CurrentCampainM.GCampainID;
                this.txtCampain.Text = frmNew.CurrentCampainM.Name;

            }
            // The dialog is disposed only after its selected campaign has been read.
            frmNew.Dispose();

        }

        private void btnRemoveCampain_Click(object sender, EventArgs e)
        {
            this.txtCampain.Text = "";
            this.txtCampain.Tag = null;

        }

        private void txtCampain_KeyDown(object sender, KeyEventArgs e)
        {
            // The box is read-only, so F3 or Space opens the picker in place of typing.
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space) btnSelectCampain_Click(null, null);
        }
        
        private void txtActivityKind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space) btnSelectActivityKind_Click(null, null);
        }

        private void btnSelectActivityKind_Click(object sender, EventArgs e)
        {

            FormActivityKindMain frm = new FormActivityKindMain();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.txtActivityKind.Text = frm.CurrentActivityKind.CRMActivityKindName;
                // The activity kind ID kept in Tag is later converted with Convert.ToInt32 in
                // btnReport_Click.
                this.txtActivityKind.Tag = frm.CurrentActivityKind.CRMActivityKindID;
            }
        }

        private void btnRemoveActivityKind_Click(object sender, EventArgs e)
        {
            this.txtActivityKind.Text = "";
            this.txtActivityKind.Tag = null;

        }

        private void btnSelectResposeType_Click(object sender, EventArgs e)
        {

            FormResponseTypeMain   frmNew = new FormResponseTypeMain(true);
           
           if (frmNew.ShowDialog() == DialogResult.OK)
            {
                this.txtResponseType.Text = frmNew.CurrentResponseType.ResponseTypeName;
                // The response type key stored here is parsed as a Guid when the report runs.
                this.txtResponseType.Tag = frmNew.CurrentResponseType.GResponseTypeID;

            }
        }

        private void btnRemoveResponseType_Click(object sender, EventArgs e)
        {
            this.txtResponseType.Text = "";
            this.txtResponseType.Tag = null;
        }

        private void txtResponseType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space) btnSelectResposeType_Click(null, null);
        }

        private void txtfromDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both date boxes share this key filter, and the designer limits each to 10
            // characters.
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);

        }

        private void txtToDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);

        }
    }
}
