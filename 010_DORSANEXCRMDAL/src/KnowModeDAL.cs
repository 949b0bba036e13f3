/*
 * Maps the know-mode table to KnowModeModel, which carries a title and a description beside its
 * Guid and int keys. Each public method builds its command through
 * DorsanexConnectionManager.ConfigureCommand from the optional connection, transaction and
 * database name, and runs one stored procedure. It then passes the command's connection and
 * transaction to CloseConnection inside a finally block. Select and SelectAll share
 * ConvertDataRowToObject to turn reader rows into models, and Insert hands back the Guid the
 * insert procedure returns.
 */
#region

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;

#endregion

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Static data-access methods for the know-mode list, built the same way as the other lookup
    /// classes: one stored procedure per call, with connection handling left to
    /// DorsanexConnectionManager.
    /// </summary>
    public sealed class KnowModeDAL
    {
        #region Convert object方法

        /// <summary>
        /// Reads the current row, so Read must have returned true first. Values are converted
        /// through their string form. A DBNull KnowModeID or GKnowModeID becomes an empty string
        /// and throws FormatException, while a DBNull title or description just becomes an empty
        /// string.
        /// </summary>
        private static KnowModeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var knowModeModel = new KnowModeModel();
            knowModeModel.KnowModeID = int.Parse(iDataReader["KnowModeID"].ToString());
            knowModeModel.GKnowModeID = new Guid(iDataReader["GKnowModeID"].ToString());
            knowModeModel.KnowModeTitle = iDataReader["KnowModeTitle"].ToString();
            knowModeModel.Description = iDataReader["Description"].ToString();
            return knowModeModel;
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Returns the Guid found in the first column of the first row the procedure yields. If
        /// nothing comes back, ExecuteScalar returns null and ToString throws before id is set,
        /// though CloseConnection still runs in the finally block.
        /// </summary>
        public static Guid Insert(string knowModeTitle, string description, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KnowModeInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@KnowModeTitle", knowModeTitle);
            sqlCmd.Parameters.AddWithValue("@Description", description);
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
        /// Returns the model for the first row only, or null when the procedure yields no row for
        /// that Guid.
        /// </summary>
        public static KnowModeModel Select(Guid GknowModeID, SqlConnection SqlCon =
            null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KnowModeSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GKnowModeID", GknowModeID);
            IDataReader iDataReader = null;
            KnowModeModel knowModeModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) knowModeModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // ExecuteReader can throw before the reader is assigned, hence the null check. The
                // reader is closed ahead of CloseConnection.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return knowModeModel;
        }

        /// <summary>
        /// Builds one model per row in reader order; no rows gives an empty list.
        /// </summary>
        public static List<KnowModeModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction
            sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KnowModeSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            var knowModeModelList = new List<KnowModeModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) knowModeModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return knowModeModelList;
        }

        /// <summary>
        /// Title and description are both sent on every update, so the caller must supply both even
        /// when only one of them changes.
        /// </summary>
        public static void Update(Guid GknowModeID, string knowModeTitle, string description,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KnowModeUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GKnowModeID", GknowModeID);
            sqlCmd.Parameters.AddWithValue("@KnowModeTitle", knowModeTitle);
            sqlCmd.Parameters.AddWithValue("@Description", description);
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
        /// Deletes by Guid key; the affected-row count from ExecuteNonQuery is not passed back to
        /// the caller.
        /// </summary>
        public static void Delete(Guid GknowModeID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KnowModeDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GKnowModeID", GknowModeID);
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
