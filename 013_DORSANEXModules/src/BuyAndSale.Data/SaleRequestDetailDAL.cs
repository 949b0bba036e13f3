using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleRequestDetailDAL
    {
        /// <summary>Sets the status of the lines of request GSaleRequestMasterID that carry item GKalaID (usp_SaleRequestDetailUpdateStatusByKala).</summary>
        public static void UpdateStatusByKala(Guid GSaleRequestMasterID, Guid GKalaID, byte SaleRequestDetailStatusCode, decimal Quantity, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_SaleRequestDetailUpdateStatusByKala";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GSaleRequestMasterID", GSaleRequestMasterID);
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            cmd.Parameters.AddWithValue("@SaleRequestDetailStatusCode", SaleRequestDetailStatusCode);
            cmd.Parameters.AddWithValue("@Quantity", Quantity);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
