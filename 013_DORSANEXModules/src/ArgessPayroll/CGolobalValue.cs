using System;

namespace ArgessPayroll
{
    /// <summary>Session values of the ArgessPayroll module, set at start.</summary>
    public class CGolobalValue
    {
        public static string sqlconectionString, CompName, CompStaf, CompTel, CompFax, CompAddress, User_ID;
        public static int year;
        /// <summary>The user's key (TUA_User.GuCode), read by getUCodeByID.</summary>
        public static Guid GuCode;

        /// <summary>Reads the user's key from TUA_User of the company database (sqlconectionString).</summary>
        public static void getUCodeByID(string uID)
        {
            string name;
            GuCode = DORSANEX.CommonLibrary.CGolobalValue.ReadUser(sqlconectionString, uID, GuCode, out name);
        }
    }
}
