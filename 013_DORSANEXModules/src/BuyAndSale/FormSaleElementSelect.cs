using System;
using System.Data;
using System.Windows.Forms;
using BuyAndSale.Data;

namespace BuyAndSale
{
    /// <summary>Choice of a line's additions or deductions (sale elements of calc kind CalcKindCode in the branch's period
    /// holding Date): the line's current elements start ticked with their percent; a percent gives the amount on Price.
    /// On OK dt holds the ticked rows (ElementName, Prcnt, Amount, GSaleElementsID).</summary>
    public class FormSaleElementSelect : Form
    {
        public DataTable dt;
        readonly DataTable all = new DataTable();
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        /// <param name="Price">the amount percents are taken on</param>
        /// <param name="QFPrice">the line's quantity times unit price; selects the price range of the periods</param>
        /// <param name="Current">the line's element models (GElementID, ElementPercent, ElementPrice)</param>
        /// <param name="Kind">passed 1; not read</param>
        public FormSaleElementSelect(Guid GBranchID, decimal Price, decimal QFPrice, string Date, int CalcKindCode, System.Collections.IEnumerable Current, int Kind)
        {
            Text = "عوامل";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(520, 320);
            all.Columns.Add("Selected", typeof(bool));
            all.Columns.Add("ElementName"); all.Columns.Add("Prcnt", typeof(decimal)); all.Columns.Add("Amount", typeof(decimal));
            all.Columns.Add("GSaleElementsID"); all.Columns.Add("OperativeCode");
            foreach (DataRow r in SaleElementDAL.SelectAllOtherCostDiscount(GBranchID, Date, CalcKindCode, CalcKindCode, QFPrice).Tables[0].Rows)
            {
                decimal value = decimal.Parse(r["ElementValue"].ToString());
                bool fixedAmount = r["OperativeCode"].ToString() == "1";
                DataRow n = all.Rows.Add(false, r["ElementName"], fixedAmount ? (Price == 0 ? 0 : value / Price * 100) : value, fixedAmount ? value : Price * value / 100, r["GSaleElementsID"].ToString(), r["OperativeCode"]);
                if (Current != null)
                    foreach (dynamic el in Current)
                        if (((Guid)el.GElementID).ToString() == n["GSaleElementsID"].ToString())
                        {
                            n["Selected"] = true; n["Prcnt"] = el.ElementPercent; n["Amount"] = Price * el.ElementPercent / 100;
                        }
            }
            grid.DataSource = all;
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn c in grid.Columns) c.ReadOnly = c.Name != "Selected" && c.Name != "Prcnt";
                grid.Columns["GSaleElementsID"].Visible = grid.Columns["OperativeCode"].Visible = false;
            };
            grid.CellEndEdit += (s, e) =>
            {
                DataRow r = ((DataRowView)grid.Rows[e.RowIndex].DataBoundItem).Row;
                if (grid.Columns[e.ColumnIndex].Name == "Prcnt") r["Amount"] = Price * (decimal)r["Prcnt"] / 100;
            };
            var ok = new Button { Text = "تایید", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                grid.EndEdit(); BindingContext[all].EndCurrentEdit();
                dt = all.Clone();
                foreach (DataRow r in all.Select("Selected = true")) dt.ImportRow(r);
                DialogResult = DialogResult.OK;
            };
            Controls.Add(grid);
            Controls.Add(ok);
        }
    }
}
