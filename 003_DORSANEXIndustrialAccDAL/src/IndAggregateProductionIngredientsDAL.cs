/*
 * Reads, inserts and deletes the ingredient rows that belong to one aggregate production master,
 * keyed by GIndAggregateProductionMasterId. Each public method gets its SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand, passing the caller's optional connection,
 * transaction and database name. It then sets one parameterised SQL statement, runs it and hands
 * the connection and transaction to DorsanexConnectionManager.CloseConnection. The select path
 * joins each ingredient to tblKala and tblInv and maps every row through ConvertDataRowToObject.
 * No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndAggregateProductionIngredientsDAL
    {
        /// <summary>
        /// The private constructor blocks instantiation; every member of the class is static.
        /// </summary>
        private IndAggregateProductionIngredientsDAL() { }

        #region Select
        /// <summary>
        /// Maps the current reader row by column name, turning each value into text and parsing it.
        /// A NULL column reads as an empty string, which makes new Guid, int.Parse or decimal.Parse
        /// throw FormatException, so every id and Amount column read here must be non-null. The row
        /// must also carry the joined KalaNo, KalaName, vahed1 and InvName columns, which the
        /// SelectAll query supplies.
        /// </summary>
        private static IndAggregateProductionIngredientsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndAggregateProductionIngredientsModel obj = new IndAggregateProductionIngredientsModel();

            obj.GIndAggregateProductionIngredientsId = new Guid(iDataReader["GIndAggregateProductionIngredientsId"].ToString());
            obj.IndAggregateProductionIngredientsId = int.Parse(iDataReader["IndAggregateProductionIngredientsId"].ToString());
            obj.GIndAggregateProductionMasterId = new Guid(iDataReader["GIndAggregateProductionMasterId"].ToString());
            obj.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            // decimal.Parse reads text that ToString produced under the same current culture, so
            // the decimal separator matches on both sides.
            obj.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            // The query selects GInvID. The lookup by "GInvId" relies on the SQL Server reader
            // falling back to a case-insensitive name match when there is no exact match.
            obj.GInvID = new Guid(iDataReader["GInvId"].ToString());
            obj.InvName = iDataReader["InvName"].ToString();
            obj.KalaName = iDataReader["KalaName"].ToString();
            obj.KalaNo = iDataReader["KalaNo"].ToString();
            obj.KalaUnitName = iDataReader["vahed1"].ToString();

            return obj;
        }
        
        #endregion

        #region Insert

        public static Guid Insert(IndAggregateProductionIngredientsModel IndAggregateProductionIngredients, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The two id columns that ConvertDataRowToObject reads back are not in this column
            // list, so this statement does not set them.
            string sql = @"INSERT INTO IndAggregateProductionIngredients
                                (
                                    GIndAggregateProductionMasterId,
                                    GKalaId,
                                    Amount,
                                    GInvID
                                )
                                VALUES
                                (
                                    @GIndAggregateProductionMasterId,
                                    @GKalaId,
                                    @Amount,
                                    @GInvID
                                )";
            cmd.CommandText = sql;

            // AddWithValue infers the SQL type from the CLR value, so the Guid fields are sent as
            // uniqueidentifier and Amount as decimal.
            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", IndAggregateProductionIngredients.GIndAggregateProductionMasterId);
            cmd.Parameters.AddWithValue("@GKalaId", IndAggregateProductionIngredients.GKalaId);
            cmd.Parameters.AddWithValue("@Amount", IndAggregateProductionIngredients.Amount);
            cmd.Parameters.AddWithValue("@GInvID", IndAggregateProductionIngredients.GInvID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // This runs whether ExecuteNonQuery succeeds or throws, so a failed insert still
                // reaches the connection manager.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return new Guid();
        }
        #endregion


        #region SelectAll

        public static List<IndAggregateProductionIngredientsModel> SelectAllByIndAggregateProductionMasterId(Guid GIndAggregateProductionMasterId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Both joins are INNER, so an ingredient is left out if its GKalaId has no tblKala row
            // or its GInvID has no tblInv row. For example, three ingredients under one master,
            // with one pointing to a missing item, give a list of two.
            string sql = @"SELECT     dbo.IndAggregateProductionIngredients.IndAggregateProductionIngredientsId, dbo.IndAggregateProductionIngredients.Amount, 
                                          dbo.IndAggregateProductionIngredients.GIndAggregateProductionIngredientsId, dbo.IndAggregateProductionIngredients.GIndAggregateProductionMasterId, 
                                          dbo.IndAggregateProductionIngredients.GKalaId, dbo.IndAggregateProductionIngredients.GInvID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, 
                                          dbo.tblInv.InvName
                    FROM         dbo.IndAggregateProductionIngredients INNER JOIN
                                          dbo.tblKala ON dbo.IndAggregateProductionIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
                                          dbo.tblInv ON dbo.IndAggregateProductionIngredients.GInvID = dbo.tblInv.GInvID
                    WHERE     (dbo.IndAggregateProductionIngredients.GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId)";
            cmd.CommandText = sql;

            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", GIndAggregateProductionMasterId);

            // A master id with no matching rows yields an empty list, not null.
            List<IndAggregateProductionIngredientsModel> list = new List<IndAggregateProductionIngredientsModel>();
            try
            {
                // The using block disposes the reader before the finally block passes the
                // connection to CloseConnection.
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

        #region Delete

        public static void DeleteByIndAggregateProductionId(Guid GIndAggregateProductionMasterId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            string sql = @"DELETE FROM dbo.IndAggregateProductionIngredients WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            cmd.CommandText = sql;

            cmd.Parameters.AddWithValue("@GIndAggregateProductionMasterId", GIndAggregateProductionMasterId);

            // Removes every ingredient row of the master in one statement, and zero matching rows
            // is not an error. Unlike the other methods, CloseConnection here is reached only
            // after ExecuteNonQuery returns normally.
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
        #endregion
    }
}
