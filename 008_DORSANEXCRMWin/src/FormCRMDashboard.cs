/*
 * Fills a borderless dashboard form with sales-funnel figures when it loads. The load handler asks
 * FunnelDAL for one summary object over the global date range, writes its counts and rates into
 * the designer's labels, then rebuilds the funnel chart from the same object. Double-clicking the
 * message grid opens the message form as a modal dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using Janus.Windows.GridEX;
using DORSANEX.CRMDAL;

namespace DORSANEX.CRM.Win
{
    public partial class FormCRMDashboard : Form
    {
        public FormCRMDashboard()
        {
            InitializeComponent();
        }

        private void FormCRMDashboard_Load(object sender, EventArgs e)
        {
            LoadFunnelData();
        }



        private void LoadData()
        {


        }

        private void grdIncomeLetter_DoubleClick(object sender, EventArgs e)
        {
            // Guid.Empty is passed whatever row was double-clicked; the using block disposes the
            // dialog once ShowDialog returns.
            using (Secretariat.FormMessagesKartabl frm = new Secretariat.FormMessagesKartabl(Guid.Empty))
            {
                frm.ShowDialog();
            }

        }

        /// <summary>
        /// This handler is still subscribed in the designer, so deleting it means removing the
        /// FormClosing subscription there too.
        /// </summary>
        private void FrmWelcome_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        private void LoadFunnelData()
        {
            string fromDate = Secretariat.CGlobalValue.FromDate;
            string toDate = Secretariat.CGlobalValue.ToDate;

            // The same from/to pair is passed twice, with the last three arguments given as null,
            // null and an empty string.
            var funnelData = FunnelDAL.GetFunnelData(fromDate, toDate, fromDate, toDate, null, null, "");

            // نمایش آمار
            lblTotalLeads.Text = funnelData.TotalLeads.ToString("N0");
            // N0 drops decimals and adds the current culture's group separators.
            lblNewLeads.Text = funnelData.NewLeadsThisMonth.ToString("N0");
            lblOpportunities.Text = funnelData.ActiveOpportunities.ToString("N0");
            lblWonDeals.Text = funnelData.WonDeals.ToString("N0");
            lblLostDeals.Text = funnelData.LostDeals.ToString("N0");

            // نمایش نرخ تبدیل
            lblLeadToOppRate.Text = string.Format("{0:F1}%", funnelData.LeadToOpportunityRate);
            // F1 keeps one decimal, so a rate of 12.34 shows as "12.3%"; the value is shown as
            // returned, not multiplied by 100.
            lblOppToWinRate.Text = string.Format("{0:F1}%", funnelData.OpportunityToWinRate);
            lblOverallRate.Text = string.Format("{0:F1}%", funnelData.OverallConversionRate);

            // ایجاد نمودار
            CreateFunnelChart(funnelData);
        }

        /// <summary>
        /// Clears every series first, including the designer's Series1, so repeated calls never
        /// stack series.
        /// </summary>
        private void CreateFunnelChart(DORSANEX.CRMModel.FunnelModel data)
        {
            // پاک کردن سری‌های قبلی
            chartFunnel.Series.Clear();

            // ایجاد سری جدید برای قیف فروش
            var series = new System.Windows.Forms.DataVisualization.Charting.Series("SalesFunnel");
            series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Funnel;
            series.Color = Color.FromArgb(0, 112, 192);

            // داده‌های قیف
            string[] labels = { "مشتریان بالقوه", "پیش\u200Cفاکتورها", "فروش موفق", "فروش ناموفق" };
            // The three arrays are matched by index and the loop runs to labels.Length, so values
            // and colors must keep at least that many entries. The first stage uses
            // NewLeadsThisMonth, not TotalLeads.
            int[] values = {
                data.NewLeadsThisMonth,
                data.ActiveOpportunities,
                data.WonDeals,
                data.LostDeals
            };
            Color[] colors = { Color.LightBlue, Color.Orange, Color.Green, Color.Red };

            // افزودن داده‌ها به نمودار
            for (int i = 0; i < labels.Length; i++)
            {
                // Stages with zero or negative counts are skipped, so the funnel may show fewer
                // than four sections, or none if every count is zero.
                if (values[i] > 0)
                {
                    var point = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                    point.SetValueXY(labels[i], values[i]);
                    point.Color = colors[i];
                    point.Label = string.Format("{0}\n{1:N0}", labels[i], values[i]);
                    point.Font = new Font("Tahoma", 9, FontStyle.Bold);

                    series.Points.Add(point);
                }
            }

            // تنظیمات ظاهری قیف
            series["FunnelStyle"] = "YIsHeight";  // ارتفاع نمایانگر مقدار
            // YIsHeight makes each section's height follow its value rather than its width.
            series["FunnelLabelStyle"] = "Outside";  // برچسب‌ها در بیرون
            series["FunnelPointGap"] = "2";  // فاصله بین بخش‌ها
            series["FunnelNeckHeight"] = "10";  // ارتفاع گردنه
            series["FunnelNeckWidth"] = "5";  // عرض گردنه

            // اضافه کردن سری به نمودار
            chartFunnel.Series.Add(series);

            // تنظیم عنوان نمودار
            chartFunnel.Titles.Clear();
            chartFunnel.Titles.Add(string.Format("قیف فروش - {0:yyyy/MM} تا {1:yyyy/MM/dd}",
                data.FromDateShamsi, data.ToDateShamsi));
            // The titles were cleared just above, so the title added here is always Titles[0].
            chartFunnel.Titles[0].Font = new Font("Tahoma", 12, FontStyle.Bold);

            // تنظیمات ظاهری ناحیه نمودار
            chartFunnel.ChartAreas[0].Area3DStyle.Enable3D = true;
            // ChartAreas[0] is the ChartArea1 added by the designer; without it this index would
            // throw.
            chartFunnel.ChartAreas[0].Area3DStyle.PointDepth = 100;
            chartFunnel.ChartAreas[0].Area3DStyle.PointGapDepth = 100;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }
       }
}
