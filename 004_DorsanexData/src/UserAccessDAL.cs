/*
 * Looks up the access string that a user's groups have on one menu, by joining TUA_GroupMenuAccess
 * to TUA_GroupUser on the group code. The single method runs the query through ConfigureCommand
 * and CloseConnection like the other data classes. It returns a default string when the user's
 * groups have no row for that menu.
 */
using System.Data;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public static class UserAccessDAL
    {
        /// <summary>
        /// دسترسی نهایی کاربر - دسترسی گروه
        /// </summary>
        ///<param name="mCode">شماره منو</param> 
        ///<param name="User_Code">کد کاربر</param> 
        /// <returns>دسترسی نهایی کاربر</returns> 
        public static string SetUserAccess(string mCode , string User_Code , SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
           
            // Unlike the other data classes, no database name is passed to ConfigureCommand.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
            
            cmd.CommandText = @"SELECT dbo.TUA_GroupMenuAccess.aType FROM dbo.TUA_GroupMenuAccess INNER JOIN dbo.TUA_GroupUser 
    ON dbo.TUA_GroupMenuAccess.gCode = dbo.TUA_GroupUser.gCode  
WHERE  dbo.TUA_GroupMenuAccess.mCode = @mCode AND 
    dbo.TUA_GroupUser.uID = @uID";

            // A null menu code or user code is sent as an empty string rather than as a null
            // parameter value.
            cmd.Parameters.AddWithValue("@mCode", mCode ?? string.Empty);
            cmd.Parameters.AddWithValue("@uID", User_Code ?? string.Empty);


            // Returned unchanged when the join yields no row, for example when none of the user's
            // groups has a row for this menu.
            string strAccess = "00000000";
            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Only the first row is read. If several of the user's groups have rows for the
                // menu, one group's aType is returned, and with no ORDER BY which one is not
                // fixed.
                if (idateReader.Read())
                    strAccess = idateReader["aType"].ToString();
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return strAccess;
        }

    }
}
