using System;

namespace BuyAndSale
{
    /// <summary>Session values of the BuyAndSale module, set at start.</summary>
    public class CGolobalValue
    {
        public static string sqlconectionString, CompName, CompStaf, CompTel, CompFax, CompAddress, User_ID;
        public static string FromDate, ToDate;
        public static int year;
        /// <summary>The user's key (TUA_User.GuCode), read by getUCodeByID.</summary>
        public static Guid GuCode;

        /// <summary>The year's sale settings, read by getGlobalValue.</summary>
        public static BuyAndSale.Entity.SaleGlobalValue globalValue = new BuyAndSale.Entity.SaleGlobalValue();

        /// <summary>Reads the settings row of the year (dbo.tblGlobalValue, AccYear = year) through Data.Config.ConStr.</summary>
        public static void getGlobalValue()
        {
            var cmd = DORSANEX.CommonLibrary.ModuleConnection.Command(null, null, Data.Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.tblGlobalValue WHERE AccYear = @AccYear";
            cmd.Parameters.AddWithValue("@AccYear", year);
            foreach (var v in DORSANEX.CommonLibrary.ModuleRows.Read<BuyAndSale.Entity.SaleGlobalValue>(cmd, null)) globalValue = v;
        }

        /// <summary>The titles of the extra fields (dbo.Takmil) for reports: one parameter per field, named by its column (TakEng).</summary>
        public static System.Collections.Generic.List<DORSANEX.CommonLibrary.DORSANEXParameter> GetTakmilReportHeader()
        {
            var cmd = DORSANEX.CommonLibrary.ModuleConnection.Command(null, null, Data.Config.ConStr);
            cmd.CommandText = "SELECT TakEng, TakmilTitle FROM dbo.Takmil ORDER BY TakOrder";
            return DORSANEX.CommonLibrary.ModuleConnection.Read(cmd, null, r => new DORSANEX.CommonLibrary.DORSANEXParameter { ParameterName = r["TakEng"].ToString(), ParameterValue = r["TakmilTitle"] });
        }

        /// <summary>Whether a Shamsi date (yyyy/MM/dd) lies in the financial year (FromDate to ToDate); says so when not.</summary>
        public static bool CheckYearDate(string date)
        {
            if (string.CompareOrdinal(date, FromDate) >= 0 && string.CompareOrdinal(date, ToDate) <= 0) return true;
            DORSANEX.CommonLibrary.FMessageBox.Show("تاریخ باید در محدوده سال مالی " + FromDate + " تا " + ToDate + " باشد", "خطا", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }

        /// <summary>Reads the user's key from TUA_User of the company database (sqlconectionString).</summary>
        public static void getUCodeByID(string uID)
        {
            string name;
            GuCode = DORSANEX.CommonLibrary.CGolobalValue.ReadUser(sqlconectionString, uID, GuCode, out name);
        }
    }
}
