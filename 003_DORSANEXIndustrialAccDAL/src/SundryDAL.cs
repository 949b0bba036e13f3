/*
 * Reads and writes Sundry rows as SundryModel objects, using stored procedures for insert, select,
 * select-all, update and delete, plus an inline query by code. Each public method gets a command
 * from DorsanexConnectionManager.ConfigureCommand, passing on the caller's optional connection,
 * transaction and database name. It then fills the parameters and runs the command. Afterwards it
 * hands the command's connection and the same transaction to CloseConnection. Reading methods pass
 * each current row to ConvertDataRowToObject, which picks columns by name, so a result set needs
 * only those four columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class SundryDAL
    {
        /// <summary>
        /// Private so no instance can be made; every member is static.
        /// </summary>
        private SundryDAL() { }

        /// <summary>
        /// Expects a reader already positioned on a row by Read. Values pass through ToString, so a
        /// NULL GSundryId or SundryId becomes an empty string and makes the Guid constructor or
        /// int.Parse throw FormatException, while a NULL code or title simply becomes an empty
        /// string.
        /// </summary>
        private static SundryModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var Sundry = new SundryModel
                       {
                           GSundryId = new Guid(iDataReader["GSundryId"].ToString()),
                           SundryId = int.Parse(iDataReader["SundryId"].ToString()),
                           SundryCode = iDataReader["SundryCode"].ToString(),
                           SundryTitle = iDataReader["SundryTitle"].ToString(),
                       };
            return Sundry;
        }

        public static Guid Insert(SundryModel Sundry, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            DBCmd.CommandText = "usp_SundryInsert";
            DBCmd.CommandType = CommandType.StoredProcedure;

            // GSundryId and SundryId on the model are not sent; the key the caller gets back is
            // whatever the procedure selects.
            DBCmd.Parameters.AddWithValue("@SundryCode", Sundry.SundryCode);
            DBCmd.Parameters.AddWithValue("@SundryTitle", Sundry.SundryTitle);

            // ExecuteScalar must return the new row's key; a null result (no row selected) throws
            // NullReferenceException, and text that is not a GUID throws FormatException; the
            // connection is still handed back to CloseConnection.
            Guid newId;
            try
            {
                newId = new Guid(DBCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
            }
            return newId;
         }

        public static SundryModel Select(Guid GSundryId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            DBCmd.CommandText = "usp_SundrySelect";
            DBCmd.CommandType = CommandType.StoredProcedure;

            DBCmd.Parameters.AddWithValue("@GSundryId", GSundryId);

            IDataReader dr = DBCmd.ExecuteReader();
            SundryModel model = null;
            // Only the first row is mapped; when the procedure returns no row the method returns
            // null instead of throwing.
            if (dr.Read())
                model = ConvertDataRowToObject(dr);
            // The reader is closed here; the connection is handed back to CloseConnection
            // along with the transaction, which decides whether it may close.
            dr.Close();
            DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
            return model;
        }

        public static List<SundryModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            DBCmd.CommandText = "usp_SundrySelectAll";
            DBCmd.CommandType = CommandType.StoredProcedure;

            var itemList = new List<SundryModel>();
            IDataReader dr = DBCmd.ExecuteReader();
            // With no rows the loop never runs and an empty list, not null, is returned.
            while (dr.Read())
            {
                itemList.Add(ConvertDataRowToObject(dr));
            }
            dr.Close();
            DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
            return itemList;
        }

        public static void Update(SundryModel Sundry, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            DBCmd.CommandText = "usp_SundryUpdate";
            DBCmd.CommandType = CommandType.StoredProcedure;

            DBCmd.Parameters.AddWithValue("@GSundryId", Sundry.GSundryId);
            DBCmd.Parameters.AddWithValue("@SundryCode", Sundry.SundryCode);
            DBCmd.Parameters.AddWithValue("@SundryTitle", Sundry.SundryTitle);

            // The finally hands the connection back even when the procedure raises a SqlException,
            // which still propagates to the caller.
            try
            {
                // The affected-row count is ignored, so an id that matches no row finishes without
                // any error.
                DBCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid GSundryId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            DBCmd.CommandText = "usp_SundryDelete";
            DBCmd.CommandType = CommandType.StoredProcedure;

            DBCmd.Parameters.AddWithValue("@GSundryId", GSundryId);

            // As in Update, the affected-row count is not read; deleting an unknown id completes
            // silently.
            DBCmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
        }

        public static SundryModel SelectByCode(string SundryCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var DBCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // CommandType stays at its Text default here, and the code is bound as a parameter
            // rather than joined into the SQL. SELECT * works because the mapper reads only the
            // columns it names.
            DBCmd.CommandText = "SELECT * FROM dbo.Sundry WHERE [SundryCode] = @SundryCode";
            DBCmd.Parameters.AddWithValue("@SundryCode", SundryCode);

            IDataReader dr = DBCmd.ExecuteReader();
            SundryModel model = null;
            // If several rows share the code, only the first one the server returns is used; no
            // match gives null.
            if (dr.Read())
                model = ConvertDataRowToObject(dr);
            dr.Close();
            DorsanexConnectionManager.CloseConnection(DBCmd.Connection, sqlTran);
            return model;
        }
    }
}
