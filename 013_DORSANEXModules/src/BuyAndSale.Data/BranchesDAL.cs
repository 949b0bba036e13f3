using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class BranchesDAL
    {
        /// <summary>All branches by code.</summary>
        public static List<BranchesModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT GBranchId, BranchCode, BranchName FROM dbo.Branches ORDER BY BranchCode";
            return ModuleRows.Read<BranchesModel>(cmd, sqlTran);
        }
    }
}
