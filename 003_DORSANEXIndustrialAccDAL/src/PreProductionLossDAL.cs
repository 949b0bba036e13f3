/*
 * Stores and loads PreProductionLoss rows. Each row records a lost Amount of an item (GKalaId) at
 * a UnitPrice, with a loss kind id, for one pre-production record. Commands come from
 * DorsanexConnectionManager.ConfigureCommand with the caller's optional connection, transaction
 * and database name. Insert and Select swallow errors and return defaults, while Delete,
 * DeleteByGPreProductionId, SelectByGPreProductionId and Update rethrow them. Both select methods
 * join tblKala and ProductionLossKind, so rows come back with the item name, item number and loss
 * kind name before ConvertRowToObject maps them.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// توابع و متدهای مربوط به ضایعات تولید  به صورت استاتیک
    /// نام فایل    :  PreProductionLossDAL.cs
    /// نام کلاس    :  public sealed class PreProductionLossDAL  
    /// </summary>
    public sealed class PreProductionLossDAL
    {
       
        #region insert


        /// <summary>
        /// Creates one loss row keyed by a server-side NEWID() and returns that key, read from the
        /// trailing SELECT. Any exception is swallowed and Guid.Empty is returned instead.
        /// ProductionLossKindId is stored as given, and both select methods inner-join it with
        /// ProductionLossKind, so a row whose kind id has no match there is stored but never read
        /// back.
        /// </summary>
        public static Guid Insert(Guid GInvID, Guid GKalaId, Guid GPreProductionId, decimal UnitPrice, decimal Amount
          , int ProductionLossKindId
          , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Keeps Guid.Empty unless the scalar below comes back non-null.
            Guid guid = new Guid();
            string query = @"
                                DECLARE @GPreProductionLossId uniqueidentifier = newid()
                                INSERT INTO PreProductionLoss (
                                    GPreProductionLossId,   
                                    GInvID,
                                    GKalaId,
                                    GPreProductionId,
                                    UnitPrice,
                                    ProductionLossKindId,
                                    Amount
                                   )
                                VALUES 
                                  ( @GPreProductionLossId,
                                    @GInvID,
                                    @GKalaId,
                                    @GPreProductionId,
                                    @UnitPrice,
                                    @ProductionLossKindId,
                                    @Amount ) SELECT @GPreProductionLossId AS Id";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            // Parameters are bound by name, so their order need not follow the column list, where
            // ProductionLossKindId comes before Amount.
            sqlcmd.Parameters.AddWithValue("@GInvID", GInvID);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", UnitPrice);
            sqlcmd.Parameters.AddWithValue("@ProductionLossKindId", ProductionLossKindId);
            sqlcmd.Parameters.AddWithValue("@Amount", Amount);


            try
            {
                // The INSERT yields no result set, so the first column of the first result set is
                // the new key from the trailing SELECT.
                object result = sqlcmd.ExecuteScalar();
                if (result != null)
                    guid = new Guid(result.ToString());
            }
            catch
            {

            }

            return guid;
        }

        #endregion

        #region Delete
        /// <summary>
        /// Removes one loss row by its key and returns an int built from a scalar result.
        /// </summary>
        public static int Delete(Guid GPreProductionLossId
                            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            int result = 0;
            string query = @"  DELETE FROM  PreProductionLoss 	                
                                WHERE GPreProductionLossId = @GPreProductionLossId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionLossId", GPreProductionLossId);

            // Errors are passed on to the caller.
            try
            {
                // ExecuteScalar reads the first result set, and a DELETE on its own produces none,
                // so the scalar comes back null and result stays 0 whether or not a row was
                // removed.
                object scalarResult = sqlcmd.ExecuteScalar();
                if (scalarResult != null)
                    result = int.Parse(scalarResult.ToString());
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// حدف لیست ضایعات مربوط به یک فاکتور تولید
        /// </summary>
        public static int DeleteByGPreProductionId(Guid GPreProductionId
                            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Starts at 0 and is set to the count of removed rows only if the command completes.
            int result = 0;
            string query = @"  DELETE FROM  PreProductionLoss 	                
                                WHERE GPreProductionId = @GPreProductionId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

            try
            {
                // ExecuteNonQuery returns the number of rows removed; for example, a record with
                // two loss rows gives 2. Unlike the ingredient version of this method, errors
                // reach the caller.
                result = sqlcmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion

        #region Select
        /// <summary>
        /// Looks up one loss row with its item and loss kind names. The model created on the first
        /// line is returned unfilled when no row matches, when either inner join drops the row, or
        /// when any error occurs, since the catch is empty.
        /// </summary>
        public static PreProductionLossModel Select(Guid GPreProductionLossId
                            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            PreProductionLossModel preProductionLoss = new PreProductionLossModel();
            // Both joins are inner, so a loss row is found only if its GKalaID exists in tblKala
            // and its ProductionLossKindId exists in ProductionLossKind. The alias pi here stands
            // for PreProductionLoss.
            string query = @"  SELECT pi.*,k.KalaName, pk.ProductionLossKindName, k.KalaNo  FROM  PreProductionLoss pi	INNER JOIN  tblKala k ON pi.GKalaID = k.GKalaID	         
                                    inner join ProductionLossKind pk on pi.ProductionLossKindId = pk.ProductionLossKindId             
                                WHERE GPreProductionLossId = @GPreProductionLossId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionLossId", GPreProductionLossId);

            try
            {
                // Only the first row is mapped, and the using block disposes the reader whether or
                // not mapping succeeds.
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                    if (iDataReader.Read())
                        preProductionLoss = ConvertRowToObject(iDataReader);

            }
            catch
            {

            }

            return preProductionLoss;
        }

        /// <summary>
        /// بدست آوردن لیست ضایعات تولید یک فاکتور تولید
        /// </summary>
        public static List<PreProductionLossModel> SelectByGPreProductionId(Guid GPreProductionId, SqlConnection sqlcon = null
            , SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The list starts empty and stays empty when the record has no loss rows. A failure is
            // rethrown, so no partial list is returned.
            List<PreProductionLossModel> preProductionLossList = new List<PreProductionLossModel>();
            string query = @"SELECT pi.*,k.KalaName, pk.ProductionLossKindName, k.KalaNo  FROM  PreProductionLoss pi	INNER JOIN  tblKala k ON pi.GKalaID = k.GKalaID       
                                    inner join ProductionLossKind pk on pi.ProductionLossKindId = pk.ProductionLossKindId
                                WHERE GPreProductionId = @GPreProductionId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

            try
            {
                // Rows are appended in server order, since the query has no ORDER BY.
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                    while (iDataReader.Read())
                        preProductionLossList.Add(ConvertRowToObject(iDataReader));
            }
            catch
            {
                throw;
            }

            return preProductionLossList;
        }

        /// <summary>
        /// Column names here must match the SELECT lists above, including the joined KalaName,
        /// KalaNo and ProductionLossKindName. A missing column throws, and Select's empty catch
        /// then absorbs it.
        /// </summary>
        private static PreProductionLossModel ConvertRowToObject(IDataReader dr)
        {
            PreProductionLossModel preProductionLoss = new PreProductionLossModel();

            preProductionLoss.KalaNo = dr["KalaNo"].ToString();
            preProductionLoss.GPreProductionLossId = new Guid(dr["GPreProductionLossId"].ToString());
            preProductionLoss.GInvID = new Guid(dr["GInvID"].ToString());
            preProductionLoss.GKalaId = new Guid(dr["GKalaId"].ToString());
            preProductionLoss.KalaName = dr["KalaName"].ToString();
            preProductionLoss.GPreProductionId = new Guid(dr["GPreProductionId"].ToString());
            // UnitPrice, Amount and ProductionLossKindId are parsed from their string form, so a
            // NULL in any of them, or in one of the Guid columns above, throws.
            preProductionLoss.UnitPrice = decimal.Parse(dr["UnitPrice"].ToString());
            preProductionLoss.Amount = decimal.Parse(dr["Amount"].ToString());
            preProductionLoss.ProductionLossKindId = int.Parse(dr["ProductionLossKindId"].ToString());
            preProductionLoss.ProductionLossKindName = dr["ProductionLossKindName"].ToString();


            return preProductionLoss;
        }
        #endregion

        #region Update
        /// <summary>
        /// Overwrites all non-key columns at once, so every argument must carry the intended final
        /// value, not only the ones being changed.
        /// </summary>
        public static int Update(Guid GPreProductionLossId
            , Guid GInvID, Guid GKalaId, Guid GPreProductionId, decimal UnitPrice, decimal Amount
          , int ProductionLossKindId
          , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            int result = 0;
            string query = @"
                                UPDATE  PreProductionLoss SET
                                   
                                    GInvID	= @GInvID,
                                    GKalaId	= @GKalaId,
                                    GPreProductionId = @GPreProductionId,
                                    UnitPrice	= @UnitPrice,
                                    ProductionLossKindId	= @ProductionLossKindId,
                                    Amount	= @Amount	                
                                WHERE GPreProductionLossId = @GPreProductionLossId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            // The key parameter is used only in the WHERE clause. The rest map one-to-one to the
            // SET list and are bound by name.
            sqlcmd.Parameters.AddWithValue("@GPreProductionLossId", GPreProductionLossId);

            sqlcmd.Parameters.AddWithValue("@GInvID", GInvID);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", UnitPrice);
            sqlcmd.Parameters.AddWithValue("@ProductionLossKindId", ProductionLossKindId);
            sqlcmd.Parameters.AddWithValue("@Amount", Amount);

            // An UPDATE returns no result set, so the result stays 0 even when the row changed.
            // Errors are passed on to the caller.
            try
            {
                object scalarResult = sqlcmd.ExecuteScalar();
                if (scalarResult != null)
                    result = int.Parse(scalarResult.ToString());
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion
    }
}
