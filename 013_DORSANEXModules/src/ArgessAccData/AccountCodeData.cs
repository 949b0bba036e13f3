/*
 * Static reads of the account table: one account by code, the detail levels linked to an account,
 * and the full list as a DataTable. Each method takes an optional connection and transaction and
 * passes them, with the global connection string, to ModuleConnection.Command. This lets a caller
 * run these reads inside its own transaction. The two list-style reads map rows through
 * ModuleRows.Read, while SelectAll loads a DataTable directly and hands the command to
 * ModuleConnection.Close.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    public static class AccountCodeData
    {
        /// <summary>The account with code AccCode; null when there is none.</summary>
        public static AccountCodeModel SelectByCode(string AccCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT GAccID, AccCode, AccName FROM dbo.tblCoding WHERE AccCode = @AccCode";
            // A null code is sent as an empty string instead of NULL.
            cmd.Parameters.AddWithValue("@AccCode", AccCode ?? "");
            // ModuleRows.Read maps the three selected columns into AccountCodeModel objects, and
            // the transaction is passed along.
            List<AccountCodeModel> list = ModuleRows.Read<AccountCodeModel>(cmd, sqlTran);
            // Null when no account has that code; if several rows match, the first one read is
            // returned.
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The sub-detail levels that account GAccID carries (dbo.Coding2DetailGroup).</summary>
        public static List<Coding2DetailGroupModel> SelectCoding2DetailGroup(System.Guid GAccID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // Only GAccID and LevelCode are selected, so any other fields of
            // Coding2DetailGroupModel are not filled from the database.
            cmd.CommandText = "SELECT GAccID, LevelCode FROM dbo.Coding2DetailGroup WHERE GAccID = @GAccID";
            cmd.Parameters.AddWithValue("@GAccID", GAccID);
            return ModuleRows.Read<Coding2DetailGroupModel>(cmd, sqlTran);
        }

        /// <summary>All accounts, by code.</summary>
        public static System.Data.DataTable SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT GAccID, AccCode, AccName FROM dbo.tblCoding ORDER BY AccCode";
            var table = new System.Data.DataTable();
            // The reader is disposed as soon as Load has consumed it, before the command is passed
            // to ModuleConnection.Close with the transaction.
            using (var reader = cmd.ExecuteReader()) table.Load(reader);
            ModuleConnection.Close(cmd, sqlTran);
            return table;
        }
    }
}
