/*
 * Reads and writes rows of the PreProductionIngredients table. Each row ties an item (GKalaId) and
 * a GInvID to one pre-production record (GPreProductionId), with a unit price and three charge
 * amounts. Every method gets its SqlCommand from DorsanexConnectionManager.ConfigureCommand,
 * passing on the optional connection, transaction and database name it was given. Insert, Delete,
 * DeleteByGPreProductionId, Select and Update swallow database errors and return a default value,
 * while SelectByGPreProductionId rethrows. Both select methods join tblKala for the item name and
 * number and build their models through ConvertRowToObject.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// توابع و متدهای مربوط به درصد های تولید  به صورت استاتیک
    /// نام فایل    :  PreProductionIngredientsDAL.cs
    /// نام کلاس    :  public sealed class PreProductionIngredientsDAL  
    /// </summary>
    public sealed class PreProductionIngredientsDAL
    {
        #region insert
        

        /// <summary>
        /// Creates one ingredient row and returns its new key. The key is generated on the server
        /// by NEWID() inside the batch and read back through the trailing SELECT, so the caller
        /// supplies no id. Any exception is absorbed by the empty catch, and the method then
        /// returns Guid.Empty.
        /// </summary>
        public static Guid Insert(Guid GInvID, Guid GKalaId , Guid GPreProductionId , decimal UnitPrice 
            , decimal Charge1 , decimal Charge2 , decimal Charge3
            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Starts as Guid.Empty and is replaced only when the scalar comes back non-null.
            Guid guid = new Guid();
            string query = @"
                                DECLARE @GPreProductionIngredientsId uniqueidentifier = newid()
                                INSERT INTO PreProductionIngredients (
                                    GPreProductionIngredientsId,   
                                    GInvID,
                                    GKalaId,
                                    GPreProductionId,
                                    UnitPrice,
                                    Charge1,
                                    Charge2,
                                    Charge3
                                   )
                                VALUES 
                                  ( @GPreProductionIngredientsId,
                                    @GInvID,
                                    @GKalaId,
                                    @GPreProductionId,
                                    @UnitPrice,
                                    @Charge1,
                                    @Charge2,
                                    @Charge3) SELECT @GPreProductionIngredientsId AS Id";

            // Connection, transaction and database choice are all left to ConfigureCommand; this
            // method only sets the text and the parameters.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            // AddWithValue infers the SQL type from the CLR value: Guid is sent as
            // uniqueidentifier and decimal as decimal, so the price and the three charges are not
            // passed through text.
            sqlcmd.Parameters.AddWithValue("@GInvID", GInvID);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", UnitPrice);
            sqlcmd.Parameters.AddWithValue("@Charge1", Charge1);
            sqlcmd.Parameters.AddWithValue("@Charge2", Charge2);
            sqlcmd.Parameters.AddWithValue("@Charge3", Charge3);


            try
            {
                // The INSERT produces no result set, so the first result set is the one from the
                // trailing SELECT, and ExecuteScalar returns its single Id value.
                object result = sqlcmd.ExecuteScalar();
                // A null scalar leaves the default key in place instead of reaching the Guid
                // constructor.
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
        /// Deletes one ingredient row by key. The result is the number of rows removed, or 0 when
        /// nothing matched or an error was swallowed.
        /// </summary>
        public static int Delete(Guid GPreProductionIngredientsId
                            ,  SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            int result = 0;
            string query = @"  DELETE FROM  PreProductionIngredients 	                
                                WHERE GPreProductionIngredientsId = @GPreProductionIngredientsId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionIngredientsId", GPreProductionIngredientsId);

            try
            {
                // ExecuteNonQuery gives the number of rows affected, so this is 1 for a matched
                // key when the key column holds unique values, and 0 when nothing matched.
                result = sqlcmd.ExecuteNonQuery();
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// حدف لیست درصدهای مربوط به یک فاکتور تولید
        /// </summary>
        public static int DeleteByGPreProductionId(Guid GPreProductionId
                            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Counts the ingredient rows removed for the record; for example, a record with three
            // ingredient rows gives 3. Errors are swallowed, so 0 comes both from a record with no
            // ingredient rows and from a failed command.
            int result = 0;
            string query = @"  DELETE FROM  PreProductionIngredients 	                
                                WHERE GPreProductionId = @GPreProductionId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

            try
            {
                result = sqlcmd.ExecuteNonQuery();
            }
            catch
            {

            }

            return result;
        }

        #endregion

        #region Select
        /// <summary>
        /// Looks up one ingredient row with its item name and number. When no row matches, when the
        /// join finds no tblKala row for its GKalaID, or when any error occurs, the model created
        /// on the first line is returned unfilled rather than null.
        /// </summary>
        public static PreProductionIngredientsModel Select(Guid GPreProductionIngredientsId
                            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            PreProductionIngredientsModel preProductionIngredients = new PreProductionIngredientsModel();
            // The INNER JOIN drops an ingredient whose GKalaID has no tblKala row, so such a row
            // reads as not found.
            string query = @"  SELECT pi.*,k.KalaName, k.KalaNo  FROM  PreProductionIngredients pi	INNER JOIN  tblKala k ON pi.GKalaID = k.GKalaID	                
                                WHERE GPreProductionIngredientsId = @GPreProductionIngredientsId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionIngredientsId", GPreProductionIngredientsId);

            try
            {
                // Only the first row is mapped. The using block disposes the reader even when
                // ConvertRowToObject throws, and that exception then falls into the empty catch.
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                    if (iDataReader.Read())
                        preProductionIngredients = ConvertRowToObject(iDataReader);

            }
            catch
            {

            }

            return preProductionIngredients;
        }

        /// <summary>
        /// بدست آوردن لیست درصدهای تولید یک فاکتور تولید
        /// </summary>
        public static List<PreProductionIngredientsModel> SelectByGPreProductionId(Guid GPreProductionId, SqlConnection sqlcon = null
            , SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The list starts empty and stays empty when the record has no ingredients. Unlike
            // Select, a failure here is rethrown, so a partly filled list is never returned.
            List<PreProductionIngredientsModel> preProductionIngredientsList = new List<PreProductionIngredientsModel>();
            string query = @"SELECT pi.*,k.KalaName, k.KalaNo  FROM  PreProductionIngredients pi	INNER JOIN  tblKala k ON pi.GKalaID = k.GKalaID           
                                WHERE GPreProductionId = @GPreProductionId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

            try
            {
                // Each row read adds one model, in whatever order the server returns them, since
                // the query has no ORDER BY.
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                    while (iDataReader.Read())
                        preProductionIngredientsList.Add(ConvertRowToObject(iDataReader));
            }
            catch
            {
                // The bare throw keeps the original stack trace, so the try block changes nothing
                // about how errors reach the caller.
                throw;
            }

            return preProductionIngredientsList;
        }

        /// <summary>
        /// Maps the current reader row by column name. It reads the joined KalaName and KalaNo
        /// columns, so it fits only readers produced by the two SELECT queries above.
        /// </summary>
        private static PreProductionIngredientsModel ConvertRowToObject(IDataReader dr)
        {
            PreProductionIngredientsModel preProductionIngredients = new PreProductionIngredientsModel();

            preProductionIngredients.KalaNo = dr["KalaNo"].ToString();
            // Guid columns are rebuilt from their string form, so a NULL in any of them makes the
            // Guid constructor throw, just as the decimal columns below do.
            preProductionIngredients.GPreProductionIngredientsId = new Guid(dr["GPreProductionIngredientsId"].ToString());
            preProductionIngredients.GInvID = new Guid(dr["GInvID"].ToString());
            preProductionIngredients.GKalaId = new Guid(dr["GKalaId"].ToString());
            preProductionIngredients.KalaName = dr["KalaName"].ToString();
            preProductionIngredients.GPreProductionId = new Guid(dr["GPreProductionId"].ToString());
            // NULL in UnitPrice or any Charge column turns into an empty string and makes
            // decimal.Parse throw, which Select swallows and SelectByGPreProductionId passes on.
            preProductionIngredients.UnitPrice = decimal.Parse(dr["UnitPrice"].ToString());
            preProductionIngredients.Charge1 = decimal.Parse(dr["Charge1"].ToString());
            preProductionIngredients.Charge2 = decimal.Parse(dr["Charge2"].ToString());
            preProductionIngredients.Charge3 = decimal.Parse(dr["Charge3"].ToString());
           
           
            return preProductionIngredients;
        }
        #endregion

        #region Update
        /// <summary>
        /// Overwrites every column except the key with the given values. There is no partial
        /// update, so a caller changing only UnitPrice must still pass the current GInvID, GKalaId,
        /// GPreProductionId and all three charges. Otherwise those columns are overwritten with
        /// whatever was passed.
        /// </summary>
        public static int Update(Guid GPreProductionIngredientsId
            , Guid GInvID, Guid GKalaId, Guid GPreProductionId, decimal UnitPrice
            , decimal Charge1 , decimal Charge2 , decimal Charge3
            , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            int result = 0;
            string query = @"
                                UPDATE  PreProductionIngredients SET
                                   
                                    GInvID	= @GInvID,
                                    GKalaId	= @GKalaId,
                                    GPreProductionId = @GPreProductionId,
                                    UnitPrice	= @UnitPrice,
                                    Charge1	= @Charge1,
                                    Charge2	= @Charge2,
                                    Charge3	= @Charge3			                
                                WHERE GPreProductionIngredientsId = @GPreProductionIngredientsId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
            // SqlClient binds parameters by name, so their order does not matter, but each @name
            // must match the query text exactly.
            sqlcmd.Parameters.AddWithValue("@GPreProductionIngredientsId", GPreProductionIngredientsId);

            sqlcmd.Parameters.AddWithValue("@GInvID", GInvID);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", UnitPrice);
            sqlcmd.Parameters.AddWithValue("@Charge1", Charge1);
            sqlcmd.Parameters.AddWithValue("@Charge2", Charge2);
            sqlcmd.Parameters.AddWithValue("@Charge3", Charge3);

            // The returned value is the number of rows updated, or 0 when nothing matched or an
            // error was swallowed.
            try
            {
                result = sqlcmd.ExecuteNonQuery();
            }
            catch
            {

            }

            return result;
        }

        #endregion

    }
}
