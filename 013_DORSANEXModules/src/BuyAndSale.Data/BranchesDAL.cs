/*
 * Reads branches from dbo.Branches as BranchesModel, either one by key or all of them sorted by
 * code. The connection comes from Config.ConStr, which is sqlconstr or else the module's global
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class BranchesDAL
    {
        public static BranchesModel Select(Guid GBranchID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT GBranchId, BranchCode, BranchName, GSubDetailID FROM dbo.Branches WHERE GBranchID = @GBranchID";
            cmd.Parameters.AddWithValue("@GBranchID", GBranchID);
            var list = ModuleRows.Read<BranchesModel>(cmd, sqlTran);
            // null when no branch has that key.
            return list.Count != 0 ? list[0] : null;
        }

        /// <summary>All branches by code.</summary>
        public static List<BranchesModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // GSubDetailID is not selected here, so the models from this list do not carry the
            // branch's sub-detail.
            cmd.CommandText = "SELECT GBranchId, BranchCode, BranchName FROM dbo.Branches ORDER BY BranchCode";
            return ModuleRows.Read<BranchesModel>(cmd, sqlTran);
        }
    }
}
