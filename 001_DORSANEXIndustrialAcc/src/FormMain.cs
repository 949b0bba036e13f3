using System;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Main window of production accounting: brings the company database up to date (FixTables) and opens
    /// the screens from its menu.</summary>
    public class FormMain : Form
    {
        readonly MenuStrip menu = new MenuStrip();

        public FormMain()
        {
            Text = "حسابداری صنعتی - " + CGolobalValue.CompName + " - " + CGolobalValue.year;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            WindowState = FormWindowState.Maximized;
            const SoftwareType st = SoftwareType.Namadpa;
            Add("فرمول تولید", () => new FormFormulaMain(st));
            Add("فرمول تکمیل محصول", () => new FormPinpFormulaMain());
            Add("تکمیل محصول", () => new FormPinpProduct(FormMode.Insert, new PinpProductModel(), st, false), true);
            Add("سفارش تولید", () => new FormProductionOrderMain());
            Add("گزارش تولید", () => new FormProductionMain(st, false, false, false));
            Add("پیش تولید", () => new FormPreProductionMain(st));
            Add("ایستگاه های کاری", () => new FormWorkStationMain());
            Add("برنامه هفتگی", () => new FormWeeklyScheduleSubDetailMain(DORSANEX.IndustrialAccDAL.WeeklyScheduleMasterDAL.SelectAll().FirstOrDefault() ?? new WeeklyScheduleMasterModel()));
            Add("تولید تجمیعی", () => new FormIndAggregateProduction(FormMode.Insert, new IndAggregateProductionMasterModel()), true);
            // The cost report is of one good: the good is chosen first.
            Add("بهای تمام شده تولید", () => { var k = new BuyAndSale.FormKalaList(); return k.ShowDialog(this) == DialogResult.OK ? new FormProductionCostReportRiz(CGolobalValue.FromDate, CGolobalValue.ToDate, Guid.Empty, k.KalaSelect.KalaNo) : null; });
            Add("دریافت کالا از پیمانکار", () => new FormGetKalaFromPymankar(FormMode.Insert, new GetKalaFromPymankarModel()), true);
            menu.LayoutStyle = ToolStripLayoutStyle.Flow; // the items wrap onto more lines when the window is narrow
            MainMenuStrip = menu;
            Controls.Add(menu);
            Load += (s, e) => new FixTables(CGolobalValue.sqlconectionString).SetNewDataChange();
        }

        // A screen opened on a new record (dialog) ends by setting its DialogResult after the save, which closes only a modal form.
        void Add(string text, Func<Form> open, bool dialog = false)
        {
            menu.Items.Add(text, null, (s, e) => { var f = open(); if (f != null && dialog) f.ShowDialog(this); else f?.Show(this); });
        }
    }
}
