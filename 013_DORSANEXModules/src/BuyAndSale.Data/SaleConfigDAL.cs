/*
 * Fetches one user's saved settings for one screen from dbo.SaleConfig, keyed by form name and
 * user GuCode, and adds the code and name of the branch in the settings' GBranchID.
 */
using System;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleConfigDAL
    {
        /// <summary>The settings user GuCode keeps for screen FormName; null when there are none.</summary>
        public static ConfigEntity Select(string FormName, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The LEFT OUTER JOIN keeps a settings row whose GBranchID matches no branch, and
            // BranchCode and BranchName then come back as NULL.
            cmd.CommandText = "SELECT SC.*, B.BranchCode, B.BranchName FROM dbo.SaleConfig AS SC LEFT OUTER JOIN dbo.Branches AS B ON SC.GBranchID = B.GBranchId WHERE SC.FormName = @FormName AND SC.GuCode = @GuCode";
            cmd.Parameters.AddWithValue("@FormName", FormName);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            var list = ModuleRows.Read<ConfigEntity>(cmd, sqlTran);
            // Only the first matching row is returned.
            return list.Count == 0 ? null : list[0];
        }
    }
}
