/*
 * Reads detail groups from dbo.tblDetailGroup, either all of them or one chosen by id, sorted by
 * DetailName, through ModuleRows.Read on an optional shared connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    /// <summary>Groups of detail accounts (dbo.tblDetailGroup).</summary>
    public static class DetailGroupData
    {
        /// <summary>Every group; GDetailID other than Guid.Empty keeps that group only.</summary>
        public static List<DetailGroupModel> SelectAll(Guid GDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // One query serves both cases. When @GDetailID equals @Empty, the first condition is
            // true for every row; otherwise only rows with that GDetailID pass. Example:
            // Guid.Empty returns every group, and a real id returns only that group's rows.
            cmd.CommandText = "SELECT * FROM dbo.tblDetailGroup WHERE @GDetailID = @Empty OR GDetailID = @GDetailID ORDER BY DetailName";
            cmd.Parameters.AddWithValue("@GDetailID", GDetailID);
            // Guid.Empty is sent as a parameter so the server compares two values of the same
            // type.
            cmd.Parameters.AddWithValue("@Empty", Guid.Empty);
            return ModuleRows.Read<DetailGroupModel>(cmd, sqlTran);
        }
    }
}
