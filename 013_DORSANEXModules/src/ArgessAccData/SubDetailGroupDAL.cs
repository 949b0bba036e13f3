/*
 * Reads sub-details (tafzili) from dbo.tblSubDetailGroup on the company connection. It gives
 * either one row by its code as a SubDetailGroupModel, or the whole table as a DataTable that the
 * lookup forms bind through DefaultView. Each method builds its command through ModuleConnection
 * with the caller's SqlCon and sqlTran.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    public static class SubDetailGroupDAL
    {
        /// <summary>The sub-detail with code SubDetailCode; null when there is none.</summary>
        public static SubDetailGroupModel SelectByCodeRecord(string SubDetailCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT GSubDetailID, SubDetailCode, SubDetailName FROM dbo.tblSubDetailGroup WHERE SubDetailCode = @SubDetailCode";
            // A null code is sent as "", so it matches only a row whose SubDetailCode is an empty
            // string.
            cmd.Parameters.AddWithValue("@SubDetailCode", SubDetailCode ?? "");
            List<SubDetailGroupModel> list = ModuleRows.Read<SubDetailGroupModel>(cmd, sqlTran);
            // When several rows share the code, the first row read is the one returned.
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The sub-detail with code SubDetailCode, asked for account GAccID by user GuCode.</summary>
        public static SubDetailGroupModel SelectByCodeRecord(string SubDetailCode, Guid GAccID, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Passes on only the code, connection and transaction, so the answer is whatever the
            // code-only lookup finds.
            return SelectByCodeRecord(SubDetailCode, SqlCon, sqlTran, DatabaseName);
        }

        /// <summary>All sub-details, by code.</summary>
        public static System.Data.DataTable SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT GSubDetailID, SubDetailCode, SubDetailName FROM dbo.tblSubDetailGroup ORDER BY SubDetailCode";
            var table = new System.Data.DataTable();
            // The reader is read to its end and disposed before Close runs, so the table is
            // complete before the command is closed.
            using (var reader = cmd.ExecuteReader()) table.Load(reader);
            ModuleConnection.Close(cmd, sqlTran);
            return table;
        }
    }
}
