/*
 * Shows a formula's ingredients and cost centers in two grids and merges saved estimate prices
 * into the ingredients. After every cell edit it recomputes the standard totals onto the Formula
 * object, and saving recomputes them once more before FormulaDAL.UpdateEstimate.
 */
using System.Linq;
using System.Windows.Forms;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Cost estimate of a formula: the average and standard unit prices of its ingredients and the wage and
    /// overhead prices of its cost centers, editable; the totals (materials at standard price, wages, overhead) are saved
    /// on the formula with the prices (FormulaDAL.UpdateEstimate).</summary>
    public class FormCostEstimate : Form
    {
        public FormCostEstimate(FormulaModel Formula, SoftwareType SoftwareType)
        {
            Text = "برآورد بهای تمام شده " + Formula.FormulaCode + " " + Formula.FormulaName;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(760, 520);
            var grdIng = Grid("KalaNo", "کد کالا", "KalaName", "نام کالا", "Amount", "مقدار", "AvgUnitPrice", "نرخ میانگین", "StdUnitPrice", "نرخ استاندارد");
            var grdCb = Grid("CbCode", "کد مرکز", "Avgprice", "دستمزد میانگین", "Standardprice", "دستمزد استاندارد", "SarbarAvgPrice", "سربار میانگین", "SarbarStandardPrice", "سربار استاندارد");
            grdIng.Dock = DockStyle.Top; grdIng.Height = 250;
            var lblTotal = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 24 };
            // Only the standard columns feed the totals, so the average prices are shown and
            // editable but never summed. The sums are stored on Formula as well as displayed.
            System.Action total = () =>
            {
                Formula.EstMavadCost = Formula.LstIngredients.Sum(i => i.StdTotalPrice);
                Formula.EstDastmozd = Formula.LstFormulaToCenterBase.Sum(c => c.Standardprice);
                Formula.EstSarbar = Formula.LstFormulaToCenterBase.Sum(c => c.SarbarStandardPrice);
                lblTotal.Text = "مواد: " + Formula.EstMavadCost.ToString("N0") + "   دستمزد: " + Formula.EstDastmozd.ToString("N0") + "   سربار: " + Formula.EstSarbar.ToString("N0");
            };
            Load += (s, e) =>
            {
                Formula.LstIngredients = IngredientsDAL.SelectAllByFormulaId(Formula.GFormulaId);
                // Saved estimate prices are copied onto the loaded ingredients matched by
                // GIngredientsId. An ingredient with no match keeps the prices it was loaded with.
                foreach (IngredientsModel p in FormulaDAL.SelectEstimateIngradiant(Formula.GFormulaId))
                    foreach (IngredientsModel i in Formula.LstIngredients.Where(i => i.GIngredientsId == p.GIngredientsId))
                    { i.AvgUnitPrice = p.AvgUnitPrice; i.StdUnitPrice = p.StdUnitPrice; }
                Formula.LstFormulaToCenterBase = FormulaToCenterBaseDAL.SelectAllByFormulaId(Formula.GFormulaId);
                grdIng.DataSource = Formula.LstIngredients;
                grdCb.DataSource = Formula.LstFormulaToCenterBase;
                total();
            };
            grdIng.CellEndEdit += (s, e) => total();
            grdCb.CellEndEdit += (s, e) => total();
            var save = new Button { Text = "ثبت", Dock = DockStyle.Bottom };
            // Totals are recomputed first so the saved values reflect the grids' current prices.
            // Setting DialogResult closes the form when it was opened with ShowDialog.
            save.Click += (s, e) => { total(); FormulaDAL.UpdateEstimate(Formula); DialogResult = DialogResult.OK; };
            // grdCb is added first so it is docked last and fills the space left by the Top grid
            // and the Bottom label and button.
            Controls.Add(grdCb);
            Controls.Add(grdIng);
            Controls.Add(lblTotal);
            Controls.Add(save);
        }

        static DataGridView Grid(params string[] columns)
        {
            var g = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            // Arguments are read as name and header pairs, and an odd trailing name is skipped.
            // Only the first three columns can be read-only, and not when the name holds "price"
            // or "Price", so in the cost-center grid only CbCode is read-only.
            for (int i = 0; i + 1 < columns.Length; i += 2)
                g.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = columns[i], HeaderText = columns[i + 1], ReadOnly = i < 6 && !columns[i].Contains("price") && !columns[i].Contains("Price") });
            return g;
        }
    }
}
