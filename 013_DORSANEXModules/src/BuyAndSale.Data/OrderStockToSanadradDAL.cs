/*
 * Looks up the row of dbo.OrderStockToSanadrad for one stock issue, given by GOrderStockID. The
 * optional connection and transaction are handed to ModuleConnection.Command together with
 * Config.ConStr.
 */
using System;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class OrderStockToSanadradDAL
    {
        /// <summary>The voucher link of the stock issue, or null.</summary>
        public static OrderStockToSanadradModel SelectByGOrderStockID(Guid GOrderStockID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.OrderStockToSanadrad WHERE GOrderStockID = @GOrderStockID";
            cmd.Parameters.AddWithValue("@GOrderStockID", GOrderStockID);
            var list = ModuleConnection.Read(cmd, sqlTran, r => new OrderStockToSanadradModel());
            // A stock issue with no row gives null, and when several rows match only the first one
            // read is returned.
            return list.Count == 0 ? null : list[0];
        }
    }
}
