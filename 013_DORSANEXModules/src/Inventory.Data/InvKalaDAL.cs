using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Inventory.Data
{
    public static class InvKalaDAL
    {
        /// <summary>The good's stock in store GInvID by Date (dbo.SanadKala of the year, in less out), leaving out the rows
        /// of operation GOperID (the document being edited).</summary>
        public static decimal SelectByKalaIDForSale(Guid GKalaID, Guid GInvID, int FinancialYear, Guid GOperID, string Date, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT ISNULL(SUM(Varede - Sadere), 0) FROM dbo.SanadKala WHERE GKalaID = @GKalaID AND GInvID = @GInvID AND FinancialYear = @FinancialYear " +
                "AND GOperID <> @GOperID AND OperDate <= @Date";
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID); cmd.Parameters.AddWithValue("@GInvID", GInvID);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear); cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@Date", Date ?? "");
            object v = cmd.ExecuteScalar();
            ModuleConnection.Close(cmd, sqlTran);
            return v == null || v == DBNull.Value ? 0 : Convert.ToDecimal(v);
        }
    }
}
