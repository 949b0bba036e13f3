/*
 * Starts the desktop application by reading two connection strings from the configuration file and
 * passing each through DorsanexConnectionManager.Decript. It then shows a login dialog and, after
 * a confirmed login, a company and fiscal-year selection dialog. The chosen company's details,
 * year, date range, connection strings and user identity are copied into the static global-value
 * holders of several modules before the main form runs. Cancelling either dialog ends Main without
 * opening the main form.
 */
using ArgessAccBusiness;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using System;
using System.Windows.Forms;

namespace DORSANEX.IndustrialAcc
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Both named entries must exist in the configuration file; a missing name gives null,
            // the ConnectionString access then throws, and startup ends before any dialog.
            String ConfigSqlCon = DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConfig"].ConnectionString);
            String CompanySqlCon = DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString);

            // The login and company dialogs both work against the configuration connection, not
            // the company one; the returned uID is reused for every module below.
            UserAccess.FormLoginAplus fLogin = new UserAccess.FormLoginAplus(ConfigSqlCon, false, "Batiz");
            if (fLogin.ShowDialog() == DialogResult.OK)
            {
                ArgessAccWin.CGolobalValue.User_ID = fLogin.uID;
                ArgessAccWin.CGolobalValue.getUCodeByID(fLogin.uID, new Guid());
                SalMali.FormAplusSelcetCompany fCompany = new SalMali.FormAplusSelcetCompany("0", fLogin.uID, ConfigSqlCon, "0", "Batiz");
                if (fCompany.ShowDialog() == DialogResult.OK)
                {
                    CGolobalValue.sqlconectionString = CompanySqlCon;
                    ArgessAccWin.CGolobalValue.ConfigConStr = ConfigSqlCon;

                    CGolobalValue.CompName = fCompany.CompanyName;
                    CGolobalValue.CompStaf = fCompany.CompStaf;
                    CGolobalValue.CompTel = fCompany.CompTel;
                    CGolobalValue.CompFax = fCompany.CompFax;
                    CGolobalValue.CompAddress = fCompany.CompAdress;
                    // yyear is parsed several times below; a non-numeric value throws here and,
                    // with no handler in Main, aborts startup.
                    CGolobalValue.year = Convert.ToInt32(fCompany.yyear);
                    CGolobalValue.FromDate = fCompany.FromDate;
                    CGolobalValue.ToDate = fCompany.ToDate;
                    AHelper.FinancialYear = int.Parse(fCompany.yyear);

                    ArgessAccWin.CGolobalValue.sqlconectionString = CompanySqlCon;
                    ArgessAccWin.CGolobalValue.SetConstr();
                    // Byte.Parse limits the company ID to 0 through 255; a larger value throws
                    // OverflowException.
                    ArgessAccWin.CGolobalValue.CompID = Byte.Parse(fCompany.CompanyID);
                    ArgessAccWin.CGolobalValue.year = Int32.Parse(fCompany.yyear);
                    ArgessAccWin.CGolobalValue.User_ID = fLogin.uID;
                    //---
                    BuyAndSale.CGolobalValue.sqlconectionString = CompanySqlCon;
                    BuyAndSale.CGolobalValue.year = Int32.Parse(fCompany.yyear);
                    BuyAndSale.CGolobalValue.User_ID = fLogin.uID;
                    // getGlobalValue runs only after this module's connection string, year and
                    // user ID have been assigned, so new assignments for it belong above this
                    // call.
                    BuyAndSale.CGolobalValue.getGlobalValue();
                    //--
                    Inventory.Data.Config.sqlconstr = CompanySqlCon;

                    InventoryWin.CGolobalValue.sqlconectionString = CompanySqlCon;
                    InventoryWin.CGolobalValue.CompStaf = fCompany.CompStaf;
                    InventoryWin.CGolobalValue.CompTel = fCompany.CompTel;
                    InventoryWin.CGolobalValue.CompFax = fCompany.CompFax;
                    InventoryWin.CGolobalValue.CompAddress = fCompany.CompAdress;
                    InventoryWin.CGolobalValue.year = Convert.ToInt32(fCompany.yyear);
                    InventoryWin.CGolobalValue.FromDate = fCompany.FromDate;
                    InventoryWin.CGolobalValue.ToDate = fCompany.ToDate;

                    ArgessAccWin.CGolobalValue.sqlconectionString = CompanySqlCon;
                    CGolobalValue.User_Code = fLogin.uID;
                    // AHelper, the report module and InventoryWin all copy GUCode from the
                    // unqualified CGolobalValue, so this lookup must come before those copies.
                    CGolobalValue.getUCodeByID(fLogin.uID);
                    AHelper.GuCode = CGolobalValue.GUCode;
                    ArgessAccWin.CGolobalValue.getUCodeByID(fLogin.uID, new Guid());
                    AHelper.GuCode = CGolobalValue.GUCode;
                    BuyAndSale.CGolobalValue.getUCodeByID(fLogin.uID);

                    DORSANEX.FastReports.CGlobalValue.GuCode = CGolobalValue.GUCode;
                    InventoryWin.CGolobalValue.GuCode = CGolobalValue.GUCode;
                    Application.Run(new FormMain());
                }
                else
                {
                    // Reached when the company dialog is not confirmed; a cancelled login skips
                    // this whole branch and Main simply returns.
                    Application.Exit();
                }
            }
        }
        
        /// <summary>
        /// Each character is lowered by 12 and then integer-divided by its one-based position, so
        /// character codes 110 and 120 give (110-12)/1 = 98 and (120-12)/2 = 54. An empty input
        /// returns an empty string.
        /// </summary>
        static String Decript(String Pass)
        {
            string EncPass = "";
            int shif = 1;
            foreach (var item in Pass)
            {
                char c = (char)((item - 12) / shif);
                EncPass = EncPass + c;
                shif = shif + 1;
            }
            return EncPass;
        }
    }
}
