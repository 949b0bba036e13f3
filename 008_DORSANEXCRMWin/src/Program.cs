/*
 * Startup sequence for the desktop app: Main decrypts two configured connection strings, then runs
 * a login dialog and a company-selection dialog, exiting if either does not return OK. After both
 * succeed it copies the connection strings, company details, fiscal year, user ID and date range
 * into each referenced module's static CGolobalValue class. Only after those assignments does it
 * run the per-module user lookups and the FixTables call, and then it starts the main form's
 * message loop.
 */
using System;
using System.Windows.Forms;
using ArgessAccWin;
using DORSANEX.CRMDAL;
using BuyAndSale;
using InventoryWin;
using UserAccess;
using ArgessPayroll;
using ArgessPayrollData;
using System.Configuration;
using SalMali;

namespace DORSANEX.CRM.Win
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // SqlConfig goes to the login and company dialogs, while SqlCon becomes each module's
            // data connection. A missing config entry makes the indexer return null, so reading
            // ConnectionString throws before any form opens.
            string SqlConfig = DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SqlConfig"].ConnectionString);
            string SqlCon = DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString);

            FormLgin frmLogin = new FormLgin(SqlConfig, false, "ورود به برنامه - گروه نرم افزاری نمونه");
            // Returning here ends Main, so no global values are set and FormMain is never created.
            if (frmLogin.ShowDialog() != DialogResult.OK)
            {
                Application.Exit();
                return;
            }
            // The company list is requested with the user ID returned by the login dialog.
            frmSelectCompany frmSel = new frmSelectCompany("0", frmLogin.uID, SqlConfig);
            if (frmSel.ShowDialog() != DialogResult.OK)
            {
                Application.Exit();
                return;
            }

            // Each module has its own static CGolobalValue and Config classes, so the same values
            // are assigned once per module.
            CGolobalValue.sqlconectionString = SqlCon;
            ArgessAccWin.CGolobalValue.ConfigConStr = SqlConfig;
            CGolobalValue.sqlcatalog = frmSel.DataBaseName;
            BuyAndSale.CGolobalValue.sqlconectionString = CGolobalValue.sqlconectionString;
            //*****حسابداری*********
            ArgessAccWin.CGolobalValue.sqlconectionString = SqlCon;
            // byte.Parse accepts only whole numbers from 0 to 255, so "3" gives 3 while "256"
            // throws OverflowException. In the same way, Convert.ToInt32 on yyear throws for
            // non-numeric text.
            ArgessAccWin.CGolobalValue.CompID = byte.Parse(frmSel.CompanyID);
            ArgessAccWin.CGolobalValue.CompName = frmSel.CompanyName;
            ArgessAccWin.CGolobalValue.CompStaf = frmSel.CompStaf;
            ArgessAccWin.CGolobalValue.CompTel = frmSel.CompTel;
            ArgessAccWin.CGolobalValue.CompFax = frmSel.CompFax;
            ArgessAccWin.CGolobalValue.CompAddress = frmSel.CompAdress;
            ArgessAccWin.CGolobalValue.year = Convert.ToInt32(frmSel.yyear);
            CGolobalValue.CompID = byte.Parse(frmSel.CompanyID);
            CGolobalValue.CompName = frmSel.CompanyName;
            CGolobalValue.CompStaf = frmSel.CompStaf;
            CGolobalValue.CompTel = frmSel.CompTel;
            CGolobalValue.CompFax = frmSel.CompFax;
            CGolobalValue.CompAddress = frmSel.CompAdress;
            CGolobalValue.year = Convert.ToInt32(frmSel.yyear);
            CGolobalValue.User_ID = frmLogin.uID;
            BuyAndSale.CGolobalValue.CompName = frmSel.CompanyName;
            BuyAndSale.CGolobalValue.CompStaf = frmSel.CompStaf;
            BuyAndSale.CGolobalValue.CompTel = frmSel.CompTel;
            BuyAndSale.CGolobalValue.CompFax = frmSel.CompFax;
            BuyAndSale.CGolobalValue.CompAddress = frmSel.CompAdress;
            BuyAndSale.CGolobalValue.year = Convert.ToInt32(frmSel.yyear);
            BuyAndSale.Data.Config.sqlconstr= SqlCon;
            // This call comes after BuyAndSale's connection strings and company values have been
            // assigned.
            BuyAndSale.CGolobalValue.getGlobalValue();
            InventoryWin.CGolobalValue.CompName = frmSel.CompanyName;
            InventoryWin.CGolobalValue.CompStaf = frmSel.CompStaf;
            InventoryWin.CGolobalValue.CompTel = frmSel.CompTel;
            InventoryWin.CGolobalValue.CompFax = frmSel.CompFax;
            InventoryWin.CGolobalValue.CompAddress = frmSel.CompAdress;
            InventoryWin.CGolobalValue.year = Convert.ToInt32(frmSel.yyear);
            InventoryWin.CGolobalValue.sqlconectionString = SqlCon;
            Inventory.Data.Config.sqlconstr = SqlCon;
            ////**حقوق*************
            ArgessPayroll.CGolobalValue.User_ID = frmLogin.uID;
            ArgessPayroll.CGolobalValue.CompName = frmSel.CompanyName;
            ArgessPayroll.CGolobalValue.CompStaf = frmSel.CompStaf;
            ArgessPayroll.CGolobalValue.CompTel = frmSel.CompTel;
            ArgessPayroll.CGolobalValue.CompFax = frmSel.CompFax;
            ArgessPayroll.CGolobalValue.CompAddress = frmSel.CompAdress;
            ArgessPayroll.CGolobalValue.year = Convert.ToInt32(frmSel.yyear);
            ArgessPayroll.CGolobalValue.sqlconectionString = SqlCon;
            ArgessPayrollData.Config.sqlconstr = SqlCon;
            //*تاریخ انتخاب شده*
            BuyAndSale.CGolobalValue.FromDate = frmSel.FromDate;
            BuyAndSale.CGolobalValue.ToDate = frmSel.ToDate;
            CGolobalValue.FromDate = frmSel.FromDate;
            CGolobalValue.ToDate = frmSel.ToDate;

            // These lookups by user ID run only after every module's connection string is set.
            // GUCode is read on the next lines, after getUserNameByID has run.
            CGolobalValue.getUserNameByID(frmLogin.uID);
            BuyAndSale.CGolobalValue.User_ID = frmLogin.uID;
            BuyAndSale.CGolobalValue.getUCodeByID(frmLogin.uID);
            InventoryWin.CGolobalValue.getUCodeByID(frmLogin.uID);
            ArgessPayroll.CGolobalValue.getUCodeByID(frmLogin.uID);
            DORSANEX.FastReports.CGlobalValue.GuCode = CGolobalValue.GUCode;
            // FixTables is built with the data connection and SetNewDataChange runs before the
            // main form appears.
            FixTables objFixtbl = new FixTables(SqlCon);
            objFixtbl.SetNewDataChange();

            // Application.Run blocks until FormMain closes, which ends the process.
            Application.Run(new FormMain());
        }


        /// <summary>
        /// Each character is replaced by its code minus 12, divided by its 1-based position using
        /// integer division. For example, code 112 at position 2 gives 50, and 113 at position 2
        /// also gives 50 because the remainder is dropped. An empty input returns an empty string.
        /// </summary>
        private static string Decript(string Pass)
        {
            string Result = "";
            int i = 1;
            string PassWord = Pass;
            foreach (char c in PassWord)
            {
                Result = Result + ((char)(((c - 12) / i))).ToString();
                i = i + 1;
            }
            return Result;
        }
    }
}
