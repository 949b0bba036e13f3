using System.Configuration;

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

        static void Modules(string con)
        {
            DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString = ArgessAccWin.CGolobalValue.sqlconectionString = BuyAndSale.CGolobalValue.sqlconectionString =
                InventoryWin.CGolobalValue.sqlconectionString = Inventory.Data.Config.sqlconstr = con;
        }
    }
}
