/*
 * Reads users from dbo.TUA_User with the same five columns, either one user by login name or all
 * users ordered by login name, on the caller's connection and transaction when given.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DORSANEX.CommonLibrary;
using UserAccessModel;

namespace UserAccessDAL
{
    public static class TUA_UserDAL
    {
        /// <summary>
        /// The trailing space lets the WHERE or ORDER BY clause be appended directly.
        /// </summary>
        const string SelectSql = "SELECT uID, uName, uTitle, GuCode, isAdmin FROM dbo.TUA_User ";

        /// <summary>The user with login name uID, or null.</summary>
        public static TUA_UserModel SelectByUID(string uID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = SelectSql + "WHERE uID = @uID";
            cmd.Parameters.AddWithValue("@uID", uID);
            // FirstOrDefault gives null when no user has this login name.
            return ModuleRows.Read<TUA_UserModel>(cmd, sqlTran).FirstOrDefault();
        }

        public static List<TUA_UserModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = SelectSql + "ORDER BY uID";
            return ModuleRows.Read<TUA_UserModel>(cmd, sqlTran);
        }
    }
}
