/*
 * Deletes the posting rows of one voucher from dbo.tblSanadrad. SqlCon and sqlTran go to both
 * Command and Execute, so the same connection and transaction serve the whole call. A GSanadID
 * with no rows deletes nothing.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    public static class SanadradData
    {
        /// <summary>Deletes every row of voucher GSanadID; the voucher header stays.</summary>
        public static void DeleteBySanadID(Guid GSanadID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID";
            cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
