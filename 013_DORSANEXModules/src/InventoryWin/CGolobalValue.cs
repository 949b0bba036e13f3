using System;

namespace InventoryWin
{
    /// <summary>Session values of the InventoryWin module, set at start.</summary>
    public class CGolobalValue
    {
        public static string sqlconectionString, CompName, CompStaf, CompTel, CompFax, CompAddress, User_ID;
        public static string FromDate, ToDate;
        public static int year;
        /// <summary>The user's key (TUA_User.GuCode), read by getUCodeByID.</summary>
        public static Guid GuCode;

        /// <summary>True (and the user is told) when Date falls on or before a store's close date (dbo.tblInv.CloseInvDate).</summary>
        public static bool CheckInvCloseDate(string Date)
        {
            var cmd = DORSANEX.CommonLibrary.ModuleConnection.Command(null, null, sqlconectionString);
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.tblInv WHERE CloseInvDate IS NOT NULL AND CloseInvDate <> '' AND CloseInvDate >= @Date";
            cmd.Parameters.AddWithValue("@Date", Date ?? "");
            bool closed = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            DORSANEX.CommonLibrary.ModuleConnection.Close(cmd, null);
            if (closed) DORSANEX.CommonLibrary.FMessageBox.Show("این تاریخ در دوره بسته شده انبار است.");
            return closed;
        }

        /// <summary>Reads the user's key from TUA_User of the company database (sqlconectionString).</summary>
        public static void getUCodeByID(string uID)
        {
            string name;
            GuCode = DORSANEX.CommonLibrary.CGolobalValue.ReadUser(sqlconectionString, uID, GuCode, out name);
        }
    }
}
