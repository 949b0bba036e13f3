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

        /// <summary>Reads the user's key from the company database (App.config's SQLCON before sqlconectionString
        /// is set); GuCode stays notFound when there is no such user.</summary>
        public static void getUCodeByID(string uID, Guid notFound)
        {
            string name;
            GuCode = DORSANEX.CommonLibrary.CGolobalValue.ReadUser(sqlconectionString, uID, notFound, out name);
        }
    }
}
