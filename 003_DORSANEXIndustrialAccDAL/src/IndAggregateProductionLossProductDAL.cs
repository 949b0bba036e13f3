/*
 * Stores and reads the loss-product rows of one aggregate production master, each holding an item,
 * an inventory, an amount and a cost. Insert, DeleteByIndAggregateProductionId and
 * SelectAllByIndAggregateProductionId each build their command through
 * DorsanexConnectionManager.ConfigureCommand from the caller's optional connection, transaction
 * and database name. Each runs one parameterised statement and then calls
 * DorsanexConnectionManager.CloseConnection. Selected rows, joined to tblKala and tblInv, are
 * turned into models by ConvertDataRowToObject. Nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndAggregateProductionLossProductDAL
    {
        /// <summary>
        /// The private constructor blocks instantiation; every member of the class is static.
        /// </summary>
        private IndAggregateProductionLossProductDAL() { }

        #region Select
        /// <summary>
        /// Reads columns by name and parses their text. NULL values read as an empty string and
        /// make int.Parse, new Guid or decimal.Parse throw FormatException, so Cost, Amount and
        /// every id column must be non-null.
        /// </summary>
        private static IndAggregateProductionLossProductModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndAggregateProductionLossProductModel obj = new IndAggregateProductionLossProductModel();

            obj.IndAggregateProductionLossProductId = int.Parse(iDataReader["IndAggregateProductionLossProductId"].ToString());
            obj.GIndAggregateProductionLossProductId = new Guid(iDataReader["GIndAggregateProductionLossProductId"].ToString());
            obj.GIndAggregateProductionMasterId = new Guid(iDataReader["GIndAggregateProductionMasterId"].ToString());
            obj.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            obj.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            // "GInvId" and, below, "Vahed1" differ in case from the query's GInvID and vahed1.
            // They rely on the SQL Server reader falling back to a case-insensitive name match.
            obj.GInvID = new Guid(iDataReader["GInvId"].ToString());
            obj.Cost = decimal.Parse(iDataReader["Cost"].ToString());
            obj.InvName = iDataReader["InvName"].ToString();
            obj.KalaName = iDataReader["KalaName"].ToString();
            obj.KalaNo = iDataReader["KalaNo"].ToString();
            obj.KalaUnitName = iDataReader["Vahed1"].ToString();

            return obj;
        }
        #endregion

        #region Insert

        public static Guid Insert(IndAggregateProductionLossProductModel IndAggregateProductionLossProduct, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Cost is written alongside Amount. The two id columns mapped on reading are not in
            // this list, so this statement does not set them.
            string sql = @"INSERT INTO IndAggregateProductionLossProduct
                                (
                                    GIndAggregateProductionMasterId,
                                    GKalaId,
                                    Amount,
                                    GInvID,
                                    Cost
                                )
                                VALUES
                                (
                                    @GIndAggregateProductionMasterId,
                                    @GKalaId,
                                    @Amount,
                                    @GInvID,
                                    @Cost
                                )";
            cmd.CommandText = sql;

            // AddWithValue infers the SQL type from each value, so the Guid fields are sent as
            // uniqueidentifier and Amount and Cost as decimal.
            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", IndAggregateProductionLossProduct.GIndAggregateProductionMasterId);
            cmd.Parameters.AddWithValue("@GKalaId", IndAggregateProductionLossProduct.GKalaId);
            cmd.Parameters.AddWithValue("@Amount", IndAggregateProductionLossProduct.Amount);
            cmd.Parameters.AddWithValue("@GInvID", IndAggregateProductionLossProduct.GInvID);
            cmd.Parameters.AddWithValue("@Cost", IndAggregateProductionLossProduct.Cost);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // This runs whether the insert succeeds or throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return new Guid();
        }
        #endregion
        #region Delete

        public static void DeleteByIndAggregateProductionId(Guid GIndAggregateProductionMasterId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            string sql = @"DELETE FROM dbo.IndAggregateProductionLossProduct WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            cmd.CommandText = sql;

            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", GIndAggregateProductionMasterId);

            // Deletes all loss rows of the master at once, and no match is not an error.
            // CloseConnection here is reached only after ExecuteNonQuery returns normally, since
            // it is not in a finally block.
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
        #endregion

        #region SelectAll

        public static List<IndAggregateProductionLossProductModel> SelectAllByIndAggregateProductionId(Guid GIndAggregateProductionMasterId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Lss aliases the loss table. With INNER JOINs, a row whose item or inventory has no
            // match is dropped; for example, two loss rows where one GInvID has no tblInv row
            // return one model.
            string sql = @"SELECT     Lss.Amount, Lss.GIndAggregateProductionMasterId, Lss.GKalaId, Lss.GInvID, Lss.IndAggregateProductionLossProductId, Lss.Cost, 
                                                  Lss.GIndAggregateProductionLossProductId, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvName
                            FROM         dbo.IndAggregateProductionLossProduct AS Lss INNER JOIN
                                                  dbo.tblKala ON Lss.GKalaId = dbo.tblKala.GKalaID INNER JOIN
                                                  dbo.tblInv ON Lss.GInvID = dbo.tblInv.GInvID
                            WHERE     (Lss.GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId)";
            cmd.CommandText = sql;

            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", GIndAggregateProductionMasterId);

            // An unknown master id gives an empty list rather than null.
            List<IndAggregateProductionLossProductModel> list = new List<IndAggregateProductionLossProductModel>();
            try
            {
                // The using block disposes the reader before the finally block releases the
                // connection.
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(ConvertDataRowToObject(reader));
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return list;
        }
        #endregion
    }
}
