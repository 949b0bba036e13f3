/*
 * Maps rows of the View_PeymanContractTazmin view to PeymanContractTazminModel objects, and writes
 * models to the PeymanContractTazmin table. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, which opens a new connection when none is passed.
 * The method then binds parameters, executes, and in a finally block calls CloseConnection, which
 * closes the connection only when no transaction was supplied. To run several calls in one
 * transaction, pass both the connection and the transaction to each call. Reads use the view,
 * which adds descriptive columns such as TazminNo and TazminTypeTitle. Writes touch only the key,
 * reference and audit columns.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public sealed class PeymanContractTazminDAL
    {
        #region ConvertDataRowToObject

        /// <summary>
        /// Converts the reader's current row, so the caller must already have called Read and got
        /// true. Every listed column must be present in the result, or the indexer throws. Values
        /// are rebuilt from their text form. A NULL Guid column becomes Guid.Empty, and a NULL
        /// numeric column becomes 0. Plain string columns turn NULL into "" through
        /// DBNull.ToString.
        /// </summary>
        private static PeymanContractTazminModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var PeymanContractTazmin = new PeymanContractTazminModel
            {
                GPeymanContractTazminID = (iDataReader["GPeymanContractTazminID"] != DBNull.Value) ? new Guid(iDataReader["GPeymanContractTazminID"].ToString()) : default(Guid),
                GPeymanContractID = (iDataReader["GPeymanContractID"] != DBNull.Value) ? new Guid(iDataReader["GPeymanContractID"].ToString()) : default(Guid),
                GTazminID = (iDataReader["GTazminID"] != DBNull.Value) ? new Guid(iDataReader["GTazminID"].ToString()) : default(Guid),
                GTazminBabatID = (iDataReader["GTazminBabatID"] != DBNull.Value) ? new Guid(iDataReader["GTazminBabatID"].ToString()) : default(Guid),
                TazminNo = iDataReader["TazminNo"].ToString(),
                AtfNo = iDataReader["AtfNo"].ToString(),
                TazminTypeCode = (iDataReader["TazminTypeCode"] != DBNull.Value) ? int.Parse(iDataReader["TazminTypeCode"].ToString()) : default(int),
                TazminTypeTitle = iDataReader["TazminTypeTitle"].ToString(),
                TazminPrice = (iDataReader["TazminPrice"] != DBNull.Value) ? decimal.Parse(iDataReader["TazminPrice"].ToString()) : default(int),
                TazminDarParDate = iDataReader["TazminDarParDate"].ToString(),
                TazminSarDate = iDataReader["TazminSarDate"].ToString(),
                TazminDesc = iDataReader["TazminDesc"].ToString(),
            };

            // When an audit column is NULL, the matching Guid property is left at the model's own
            // default.
            if (iDataReader["GCreatedBy"] != DBNull.Value) PeymanContractTazmin.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            PeymanContractTazmin.CreatedDate = iDataReader["CreatedDate"].ToString();

            if (iDataReader["GLastUpdatedBy"] != DBNull.Value) PeymanContractTazmin.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            PeymanContractTazmin.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return PeymanContractTazmin;
        }

        #endregion ConvertDataRowToObject

        #region Insert

        /// <summary>
        /// The new key comes from newid() on the server, so any GPeymanContractTazminID on the
        /// model is ignored and the model is not updated with the generated value. If you pass a
        /// connection without a transaction, that connection is closed when the method returns.
        /// </summary>
        public static void Insert(PeymanContractTazminModel PeymanContractTazmin , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"INSERT INTO [dbo].[PeymanContractTazmin]
								   ([GPeymanContractTazminID],[GPeymanContractID],[GTazminID]
								   ,[GTazminBabatID],[GCreatedBy],[CreatedDate]
								   ,[GLastUpdatedBy],[LastUpdatedDate]) 
									Values (newid(), @GPeymanContractID,@GTazminID
								   ,@GTazminBabatID,@GCreatedBy,@CreatedDate
								   ,@GLastUpdatedBy,@LastUpdatedDate) ";
            // Guid.Empty means "not set" in the model, so it is sent as database NULL.
            // ConvertDataRowToObject maps NULL back to Guid.Empty, so a value survives a save and
            // a reload.
            if (PeymanContractTazmin.GPeymanContractID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GPeymanContractID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GPeymanContractID", PeymanContractTazmin.GPeymanContractID);
            if (PeymanContractTazmin.GTazminID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GTazminID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GTazminID", PeymanContractTazmin.GTazminID);
            if (PeymanContractTazmin.GTazminBabatID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GTazminBabatID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GTazminBabatID", PeymanContractTazmin.GTazminBabatID);
            if (PeymanContractTazmin.GCreatedBy == default(Guid)) sqlCommand.Parameters.AddWithValue("@GCreatedBy", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GCreatedBy", PeymanContractTazmin.GCreatedBy);
            // Null date strings are stored as "" rather than NULL. After a reload, a null date and
            // an empty date are indistinguishable.
            if (PeymanContractTazmin.CreatedDate == null) sqlCommand.Parameters.AddWithValue("@CreatedDate", ""); else sqlCommand.Parameters.AddWithValue("@CreatedDate", PeymanContractTazmin.CreatedDate);
            if (PeymanContractTazmin.GLastUpdatedBy == default(Guid)) sqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractTazmin.GLastUpdatedBy);
            if (PeymanContractTazmin.LastUpdatedDate == null) sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractTazmin.LastUpdatedDate);
            
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                // Runs even when the insert throws. When a transaction is passed, the connection
                // is left open for the rest of that transaction.
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        #endregion Insert

        #region SelectByPrimaryKey

        /// <summary>
        /// Returns null when no row in the view has this key. If several rows match, only the first
        /// is converted.
        /// </summary>
        public static PeymanContractTazminModel Select(Guid gPeymanContractTazminID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "Select * From View_PeymanContractTazmin Where GPeymanContractTazminID = @GPeymanContractTazminID";
            sqlCommand.Parameters.AddWithValue("@GPeymanContractTazminID", gPeymanContractTazminID);
            // Declared outside the try block so the finally block can close a reader that
            // ExecuteReader or the conversion left open. The reader is closed before the
            // connection.
            SqlDataReader reader = null;
            PeymanContractTazminModel PeymanContractTazmin = null;
            try
            {
                reader = sqlCommand.ExecuteReader();
                if (reader.Read()) PeymanContractTazmin = ConvertDataRowToObject(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return PeymanContractTazmin;
        }

        #endregion SelectByPrimaryKey

        #region SelectAll

        /// <summary>
        /// Returns an empty list, never null, when the contract has no rows. There is no ORDER BY,
        /// so the order is whatever the view yields.
        /// </summary>
        public static List<PeymanContractTazminModel> SelectAll(Guid GPeymanContractID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "Select * From View_PeymanContractTazmin Where GPeymanContractID = @GPeymanContractID";
            sqlCommand.Parameters.AddWithValue("@GPeymanContractID", GPeymanContractID);
            SqlDataReader reader = null;
            var lstPeymanContractTazminModels = new List<PeymanContractTazminModel>();
            try
            {
                reader = sqlCommand.ExecuteReader();
                while (reader.Read()) lstPeymanContractTazminModels.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return lstPeymanContractTazminModels;
        }

        #endregion SelectAll

        #region Update

        /// <summary>
        /// Only GTazminID, GTazminBabatID and the last-updated audit columns change.
        /// GPeymanContractID and the created audit columns keep their stored values. No
        /// affected-row count is returned, so an update that matches no row reports no error.
        /// </summary>
        public static void Update(PeymanContractTazminModel PeymanContractTazmin, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"Update PeymanContractTazmin Set GTazminID = @GTazminID , GTazminBabatID = @GTazminBabatID ,
									[GLastUpdatedBy] = @GLastUpdatedBy ,[LastUpdatedDate] = @LastUpdatedDate
									Where GPeymanContractTazminID = @GPeymanContractTazminID ";

            // A model with an empty key sends NULL. Under SQL Server's default null comparison, "=
            // NULL" matches no row, so nothing is updated and no error is raised.
            if (PeymanContractTazmin.GPeymanContractTazminID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GPeymanContractTazminID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GPeymanContractTazminID", PeymanContractTazmin.GPeymanContractTazminID);
            if (PeymanContractTazmin.GTazminID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GTazminID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GTazminID", PeymanContractTazmin.GTazminID);
            if (PeymanContractTazmin.GTazminBabatID == default(Guid)) sqlCommand.Parameters.AddWithValue("@GTazminBabatID", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GTazminBabatID", PeymanContractTazmin.GTazminBabatID);
            if (PeymanContractTazmin.GLastUpdatedBy == default(Guid)) sqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value); else sqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractTazmin.GLastUpdatedBy);
            if (PeymanContractTazmin.LastUpdatedDate == null) sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractTazmin.LastUpdatedDate);
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        #endregion Update

        #region Delete

        /// <summary>
        /// The key is sent as given, with no mapping from Guid.Empty to NULL. A key with no
        /// matching row deletes nothing and raises no error, because the affected-row count is
        /// discarded.
        /// </summary>
        public static void Delete(Guid gPeymanContractTazminID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "Delete From PeymanContractTazmin Where  GPeymanContractTazminID = @GPeymanContractTazminID ";
            sqlCommand.Parameters.AddWithValue("@GPeymanContractTazminID", gPeymanContractTazminID);
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        #endregion Delete
    }
}
