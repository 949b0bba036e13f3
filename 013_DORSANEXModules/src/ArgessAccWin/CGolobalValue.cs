using System;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Session values of the accounting module, set at start.</summary>
    public class CGolobalValue
    {
        public static string ConfigConStr, sqlconectionString, CompName, CompStaf, CompTel, CompFax, CompAddress, User_ID;
        public static byte CompID;
        public static int year;
        /// <summary>The user's key (TUA_User.GuCode), read by getUCodeByID.</summary>
        public static Guid GuCode;

        /// <summary>Makes the company connection (sqlconectionString) the data classes' fallback connection.</summary>
        public static void SetConstr()
        {
            AHelper.SqlCon = new System.Data.SqlClient.SqlConnection(sqlconectionString);
        }

        /// <summary>"3" when the financial year is closed (a closing voucher of year is recorded in dbo.tblGlobalValue), else "1";
        /// ShowMessage tells the user when it is closed. Date and the third argument do not change the answer.</summary>
        public static string GetYearStatus(string Date = "", bool ShowMessage = false, string Kind = "")
        {
            var cmd = ModuleConnection.Command(null, null, sqlconectionString);
            cmd.CommandText = @"SELECT COUNT(*) FROM dbo.tblGlobalValue WHERE (FinancialYear = @year OR AccYear = @year)
  AND (GCloseTempSanadID IS NOT NULL OR GCloseYearSanadID IS NOT NULL)";
            cmd.Parameters.AddWithValue("@year", year);
            bool closed = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            ModuleConnection.Close(cmd, null);
            if (closed && ShowMessage) FMessageBox.Show("این سال مالی بسته شده است.");
            return closed ? "3" : "1";
        }

        /// <summary>Reads the user's key from the company database (sqlconectionString); GuCode is notFound when there
        /// is no such user or sqlconectionString is not set yet.</summary>
        public static void getUCodeByID(string uID, Guid notFound)
        {
            string name;
            GuCode = DORSANEX.CommonLibrary.CGolobalValue.ReadUser(sqlconectionString, uID, notFound, out name);
        }
    }
}
