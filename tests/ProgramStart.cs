using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>What the programs' start hands the modules once the company and year are chosen: the company connection,
    /// SqlCon of App.config decoded by the program's own Decript (008's and 001's Program.Main).</summary>
    static class ProgramStart
    {
        static string SqlCon { get { return ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString; } }

        /// <summary>008: the common module values, and the sales, payroll data and payroll modules' own.</summary>
        internal static void Crm()
        {
            string con = DORSANEX.CRMDAL.DorsanexConnectionManager.Decript(SqlCon);
            Modules(con);
            BuyAndSale.Data.Config.sqlconstr = ArgessPayroll.CGolobalValue.sqlconectionString = ArgessPayrollData.Config.sqlconstr = con;
        }

        /// <summary>001: the common module values only (it does not set BuyAndSale.Data.Config).</summary>
        internal static void IndustrialAcc()
        {
            Modules(DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.Decript(SqlCon));
            BuyAndSale.Data.Config.sqlconstr = null;
        }

        /// <summary>Program.Main of the program whose main window is T, as the user starts it: login admin / 1234, the company and
        /// year (each dialog's OK), then the main window, closed once shown. Gives back its title.</summary>
        internal static string Run<T>() where T : Form
        {
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            string title = null;
            EventHandler idle = (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f is UserAccess.FormLgin)
                        foreach (var box in new[] { "txtUser", "txtPass" })
                            ((TextBox)typeof(UserAccess.FormLgin).GetField(box, Own).GetValue(f)).Text = box == "txtUser" ? "admin" : "1234";
                    if (f is T) { title = f.Text; f.Close(); }
                    else f.AcceptButton?.PerformClick();
                }
            };
            Application.Idle += idle;
            try { typeof(T).Assembly.EntryPoint.Invoke(null, null); }
            finally { Application.Idle -= idle; }
            return title;
        }

        static void Modules(string con)
        {
            DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString = ArgessAccWin.CGolobalValue.sqlconectionString = BuyAndSale.CGolobalValue.sqlconectionString =
                InventoryWin.CGolobalValue.sqlconectionString = Inventory.Data.Config.sqlconstr = con;
        }
    }
}
