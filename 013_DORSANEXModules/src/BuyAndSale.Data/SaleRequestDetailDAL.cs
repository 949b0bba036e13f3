/*
 * Works on the lines of sale requests. UpdateStatusByKala hands a status change for the lines of
 * one goods item to the stored procedure usp_SaleRequestDetailUpdateStatusByKala.
 * SelectBySaleRequestMasterID reads a request's lines with the number, name and unit of both their
 * goods and their award goods from dbo.tblKala.
 */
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
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The server decides what the procedure does with @Quantity, and this method only
            // binds the four values and runs it.
            cmd.CommandText = "usp_SaleRequestDetailUpdateStatusByKala";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GSaleRequestMasterID", GSaleRequestMasterID);
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            cmd.Parameters.AddWithValue("@SaleRequestDetailStatusCode", SaleRequestDetailStatusCode);
            cmd.Parameters.AddWithValue("@Quantity", Quantity);
            ModuleConnection.Execute(cmd, sqlTran);
        }
        /// <summary>The lines of sale request GSaleRequestMasterID with their goods and award goods.</summary>
        public static System.Collections.Generic.List<BuyAndSale.Entity.SaleRequestDetailModel> SelectBySaleRequestMasterID(Guid GSaleRequestMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Both goods lookups are LEFT OUTER JOINs, so a line is kept even when its GKalaID or
            // GAwardKalaID has no goods record. GroupId and AwGroupId are 0 in that case and 1
            // when the record is found, so a line without award goods has AwGroupId 0 and NULL
            // award columns.
            cmd.CommandText = @"SELECT D.GKalaID, K.KalaNo, K.KalaName, K.vahed1, D.Quantity, D.Descript, D.SaleRequestDetailStatusCode, CASE WHEN K.GKalaID IS NULL THEN 0 ELSE 1 END AS GroupId,
    D.GAwardKalaID, A.KalaNo AS AwardKalaNo, A.KalaName AS AwardKalaName, A.vahed1 AS AwardVahed1, D.AwardAmount, CASE WHEN A.GKalaID IS NULL THEN 0 ELSE 1 END AS AwGroupId
FROM dbo.SaleRequestDetail AS D LEFT OUTER JOIN dbo.tblKala AS K ON D.GKalaID = K.GKalaID LEFT OUTER JOIN dbo.tblKala AS A ON D.GAwardKalaID = A.GKalaID
WHERE D.GSaleRequestMasterID = @GSaleRequestMasterID";
            cmd.Parameters.AddWithValue("@GSaleRequestMasterID", GSaleRequestMasterID);
            return ModuleRows.Read<BuyAndSale.Entity.SaleRequestDetailModel>(cmd, sqlTran);
        }
    }
}
