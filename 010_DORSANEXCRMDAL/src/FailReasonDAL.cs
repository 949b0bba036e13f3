/*
 * Maps the fail-reason table to FailReasonModel through five stored procedures: insert, select by
 * Guid, select all, update and delete. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, sets the procedure name and parameters, and runs it.
 * It then passes the command's connection and the caller's transaction to CloseConnection in a
 * finally block, so that call happens whether the procedure succeeds or throws. Select and
 * SelectAll share ConvertDataRowToObject to turn the reader's current row into a model.
 */
#region

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System;
using DORSANEX.CRMModel;

#endregion

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Static data-access methods for the fail-reason list, one stored procedure per operation;
    /// each method takes an optional connection, transaction and database name that are passed on
    /// to DorsanexConnectionManager.
    /// </summary>
    public sealed class FailReasonDAL
    {
        #region Convert object方法

        /// <summary>
        /// Maps the reader's current row, so Read must already have returned true. Every value goes
        /// through its string form. A DBNull in GFailReasonID or FailReasonID becomes an empty
        /// string, which the Guid constructor and int.Parse reject with a FormatException. A DBNull
        /// name simply becomes an empty string.
        /// </summary>
        private static FailReasonModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var failReasonModel = new FailReasonModel();
            failReasonModel.GFailReasonID = new Guid(iDataReader["GFailReasonID"].ToString());
            failReasonModel.FailReasonID = int.Parse(iDataReader["FailReasonID"].ToString());
            failReasonModel.FailReasonName = iDataReader["FailReasonName"].ToString();
            return failReasonModel;
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Returns the new row's Guid, read from the first column of the first row the procedure
        /// yields; a null result makes ToString throw, and the connection is closed all the same.
        /// </summary>
        public static Guid Insert(string failReasonName, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_FailReasonInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The name is passed as given, and AddWithValue infers the SQL parameter type from the
            // .NET value.
            sqlCmd.Parameters.AddWithValue("@FailReasonName", failReasonName);
            Guid id;
            try
            {
                id = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return id;
        }

        /// <summary>
        /// Looks up one row by its Guid key and maps only the first row read; the result is null
        /// when the procedure yields no row.
        /// </summary>
        public static FailReasonModel Select(Guid GfailReasonID, SqlConnection SqlCon =
            null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_FailReasonSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GFailReasonID", GfailReasonID);
            IDataReader iDataReader = null;
            FailReasonModel failReasonModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) failReasonModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is still null only if ExecuteReader threw. Otherwise it is closed
                // before the connection is handed to CloseConnection, even when mapping the row
                // failed.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return failReasonModel;
        }

        /// <summary>
        /// Returns one model per row, in the order the reader yields them; an empty result gives an
        /// empty list, not null.
        /// </summary>
        public static List<FailReasonModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction
            sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_FailReasonSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            var failReasonModelList = new List<FailReasonModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) failReasonModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return failReasonModelList;
        }

        /// <summary>
        /// Sends the Guid key and the new name. The affected-row count from ExecuteNonQuery is
        /// discarded, so the caller learns nothing about how many rows changed.
        /// </summary>
        public static void Update(Guid GfailReasonID, string failReasonName, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_FailReasonUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GFailReasonID", GfailReasonID);
            sqlCmd.Parameters.AddWithValue("@FailReasonName", failReasonName);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes by Guid key. As with Update, the affected-row count is not returned, and the
        /// caller sees only whether an exception was thrown.
        /// </summary>
        public static void Delete(Guid GfailReasonID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_FailReasonDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GFailReasonID", GfailReasonID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
