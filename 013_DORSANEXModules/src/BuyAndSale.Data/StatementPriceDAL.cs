/*
 * Finds a goods item's price in the price statements by joining each dbo.StatementPrice row to its
 * dbo.StatementPriceMain header, and returns the result in a DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class StatementPriceDAL
    {
        /// <summary>The good's price (column Price) of the latest price statement (dbo.StatementPriceMain) started by Date.</summary>
        public static DataSet SelectSpecial(Guid GKalaID, Guid GCustomerID, Guid GBranchID, string Date, decimal Quantity, bool IsArz, Guid GCurrencyTypeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Of the statements that start on or before Date, TOP 1 with StartDate DESC keeps the
            // latest. For example, with two statements starting at S1 < S2 and Date between them,
            // S1's price is returned. When nothing matches, the table is empty.
            cmd.CommandText = "SELECT TOP 1 SP.Price FROM dbo.StatementPrice AS SP INNER JOIN dbo.StatementPriceMain AS SPM ON SP.GStatementPriceMainID = SPM.GStatementPriceMainID " +
                "WHERE SP.GKalaID = @GKalaID AND SPM.StartDate <= @Date ORDER BY SPM.StartDate DESC";
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            // A null Date is sent as an empty string.
            cmd.Parameters.AddWithValue("@Date", Date ?? "");
            var ds = new DataSet();
            new SqlDataAdapter(cmd).Fill(ds);
            ModuleConnection.Close(cmd, sqlTran);
            return ds;
        }
    }
}
