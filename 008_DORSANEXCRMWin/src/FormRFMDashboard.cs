/*
 * Shows the customers of one RFM segment in a grid, with summary figures beside it. Each of the
 * ten segment pictures has a click handler that passes that segment's ID to LoadData and then puts
 * the segment's name in the summary title. LoadData replaces the grid's binding source with the
 * query result. It then recomputes the customer count, the average R, F and M scores and the total
 * price from those same rows, so the grid and the summary describe the same segment. The Excel
 * button exports the rows currently bound to the grid.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using BuyAndSale;
using BuyAndSale.Entity;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using System.Globalization;


namespace DORSANEX.CRM.Win
{
    public partial class FormRFMDashboard : frmBase
    {
        /// <summary>
        /// Each ID is passed unchanged to RFMReportDAL.SelectByCustKind as CustKind. Each picture
        /// handler uses exactly one of these IDs, so changing a value changes which rows that
        /// picture shows.
        /// </summary>
        int HeroID = 1;
        int VafadarID = 2;
        int ToVafadarID = 3;
        int TazeVaredID = 4;
        int NiazTavajohID = 5;
        int KhabAlodID = 6;
        int KhabZemestanID = 7;
        int AzDastNadahidID = 8;
        int DarMarazKhatarID = 9;
        int OmidvarID = 10;

        public FormRFMDashboard()
        {
            InitializeComponent();
        }

        private void picDarKhatar_Click(object sender, EventArgs e)
        {
            LoadData(DarMarazKhatarID);
            // The title is set only after LoadData returns, so if the query throws, the title
            // still names the previous segment.
            lblTitle.Text = "در معرض خطر";
        }

        private void picToVafadar_Click(object sender, EventArgs e)
        {
            LoadData(ToVafadarID);
            lblTitle.Text = "در مسیر وفاداری";
        }

        private void picNeedAttention_Click(object sender, EventArgs e)
        {
            LoadData(NiazTavajohID);
            lblTitle.Text = "نیاز به توجه";
        }

        private void picTazeVared_Click(object sender, EventArgs e)
        {
            LoadData(TazeVaredID);
            lblTitle.Text = "تازه وارد";
        }

        private void picKhabZemestani_Click(object sender, EventArgs e)
        {
            LoadData(KhabZemestanID);
            lblTitle.Text = "خواب زمستانی";
        }

        private void picKhabAlod_Click(object sender, EventArgs e)
        {
            LoadData(KhabAlodID);
            lblTitle.Text = "خواب آلود";
        }

        private void picOmidvar_Click(object sender, EventArgs e)
        {
            LoadData(OmidvarID);
            lblTitle.Text = "امیدوار";
        }

        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(this.Tag);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Exports the segment that was last loaded. Before any picture is clicked, the binding
            // source is bound only to the model type and holds no rows.
            CreateXLSFile("RFMCustomer.xls", this.GrdDashboard, Janus.Windows.GridEX.ExportMode.AllRows);
        }

        private void btnPrintAll_Click(object sender, EventArgs e)
        {
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtRFM_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekInteger(ref sender, ref e);
        }

        private void picGhahreman_Click(object sender, EventArgs e)
        {
            LoadData(HeroID);
            lblTitle.Text = "قهرمان";
        }

        private void LoadData(int CustKind)
        {
            // Only the customer kind narrows the query; the other three arguments are null, null
            // and an empty string. Refetch makes the grid reload from the new list.
            CustomerBS.DataSource = RFMReportDAL.SelectByCustKind(CustKind, null, null, "");
            GrdDashboard.Refetch();
            // Clearing the boxes first stops a previous segment's figures from lingering when the
            // new segment has no rows.
            txtCustCount.Text = "";
            txtAvgFScore.Text = "";
            txtAvgMScore.Text = "";
            txtAvgRScore.Text = "";
            txtMPrice.Text = "";
            // Returning on an empty result also avoids dividing the sums by zero below.
            if (CustomerBS.Count == 0)
                return;
            decimal R = 0;
            decimal F = 0;
            decimal M = 0;
            decimal Price = 0;
            // The sums are decimal. For example, three rows with RScore 4, 5 and 3 give R = 12,
            // shown below as 12 / 3 = "4.0000".
            foreach (RFMReportModel o in CustomerBS)
            {
                R += o.RScore;
                F += o.FScore;
                M += o.MScore;
                Price += o.MPrice;
            }
            // Invariant culture with N0 and N4 keeps the same separators whatever the user's
            // locale, so a total price of 1500000 shows as "1,500,000".
            txtCustCount.Text = CustomerBS.Count.ToString("N0", CultureInfo.InvariantCulture);
            txtAvgFScore.Text = (F / CustomerBS.Count).ToString("N4", CultureInfo.InvariantCulture);
            txtAvgMScore.Text = (M / CustomerBS.Count).ToString("N4", CultureInfo.InvariantCulture);
            txtAvgRScore.Text = (R / CustomerBS.Count).ToString("N4", CultureInfo.InvariantCulture);
            txtMPrice.Text = Price.ToString("N0", CultureInfo.InvariantCulture);
        }

        private void picVafadar_Click(object sender, EventArgs e)
        {
            LoadData(VafadarID);
            lblTitle.Text = "وفادار";
        }

        private void picAzDastNadeh_Click(object sender, EventArgs e)
        {
            LoadData(AzDastNadahidID);
            lblTitle.Text = "از دست ندهید";
        }
    }
}
