/*
 * Maps rows of the SMS action table store to SMSActionTableModel objects and back. Insert, select,
 * update and delete each go through their own stored procedure. Each public method obtains its
 * command from DorsanexConnectionManager.ConfigureCommand with the optional connection,
 * transaction and database name, and passes the command's connection and transaction to
 * CloseConnection when done. Unlike the field DAL, Insert reads the new row's ID back from the
 * procedure's scalar result.
 */
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace DORSANEX.CRMDAL
{
    public sealed class SMSActionTableDAL
    {
        #region Requried Methods
        /// <summary>
        /// Maps the reader's current row, so Read() must already have returned true. A NULL
        /// ActionTableID stays Guid.Empty, and NULL ActionName, TableName or Query become ""
        /// through DBNull.ToString().
        /// </summary>
        private static SMSActionTableModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SMSActionTableModel SMSActionTable = new SMSActionTableModel();
            if (iDataReader["ActionTableID"] != DBNull.Value) SMSActionTable.ActionTableID = new Guid(iDataReader["ActionTableID"].ToString());
            SMSActionTable.ActionName = iDataReader["ActionName"].ToString();
            SMSActionTable.TableName = iDataReader["TableName"].ToString();
            SMSActionTable.Query = iDataReader["Query"].ToString();
            return SMSActionTable;
        }
        #endregion
        #region Stored Procedure Call Methods

        /// <summary>
        /// Inserts an action table without sending an ID. The ID is taken from the first column of
        /// the first row the procedure returns.
        /// </summary>
        public static Guid Insert(SMSActionTableModel SMSActionTable, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Starts as Guid.Empty, which is what the caller gets when the procedure returns no
            // row.
            Guid tableID = new Guid();
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (SMSActionTable.ActionName == null) sqlCmd.Parameters.AddWithValue("@ActionName", ""); else sqlCmd.Parameters.AddWithValue("@ActionName", SMSActionTable.ActionName);
            if (SMSActionTable.TableName == null) sqlCmd.Parameters.AddWithValue("@TableName", ""); else sqlCmd.Parameters.AddWithValue("@TableName", SMSActionTable.TableName);
            if (SMSActionTable.Query == null) sqlCmd.Parameters.AddWithValue("@Query", ""); else sqlCmd.Parameters.AddWithValue("@Query", SMSActionTable.Query);
            try
            {
                var result = sqlCmd.ExecuteScalar();
                // A non-null scalar is converted through the ToGuid extension with Guid.Empty
                // passed as its fallback value. DBNull is not null, so it also goes through this
                // conversion.
                if (result != null) tableID = result.ToString().ToGuid(default(Guid));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return tableID;
        }

        /// <summary>
        /// Looks up one action table by ID and maps only the first row. Returns null when none is
        /// found.
        /// </summary>
        public static SMSActionTableModel Select(Guid actionTableID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@ActionTableID", actionTableID);
            IDataReader iDataReader = null;
            SMSActionTableModel SMSActionTable = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) SMSActionTable = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionTable;
        }

        /// <summary>
        /// Loads all action tables as models. The result is an empty list, not null, when there are
        /// none.
        /// </summary>
        public static List<SMSActionTableModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<SMSActionTableModel> SMSActionTableCollection = new List<SMSActionTableModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) SMSActionTableCollection.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionTableCollection;
        }

        /// <summary>
        /// Same procedure as SelectAll, returned as an unmapped DataSet. The connection hand-off
        /// follows ExecuteDataset directly, outside a try/finally.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            DataSet DstSMSActionTable = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return DstSMSActionTable;
        }

        /// <summary>
        /// Sends all columns to usp_SMSActionTableUpdate. Null strings go as "", so an unset
        /// property blanks the stored value rather than leaving it unchanged.
        /// </summary>
        public static void Update(SMSActionTableModel SMSActionTable, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty is sent as DBNull, so a model without an ID passes NULL as the key to the
            // procedure.
            if (SMSActionTable.ActionTableID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionTableID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionTableID", SMSActionTable.ActionTableID);
            if (SMSActionTable.ActionName == null) sqlCmd.Parameters.AddWithValue("@ActionName", ""); else sqlCmd.Parameters.AddWithValue("@ActionName", SMSActionTable.ActionName);
            if (SMSActionTable.TableName == null) sqlCmd.Parameters.AddWithValue("@TableName", ""); else sqlCmd.Parameters.AddWithValue("@TableName", SMSActionTable.TableName);
            if (SMSActionTable.Query == null) sqlCmd.Parameters.AddWithValue("@Query", ""); else sqlCmd.Parameters.AddWithValue("@Query", SMSActionTable.Query);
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
        /// Deletes one action table by ID via usp_SMSActionTableDelete. Field rows tied to it are
        /// not touched here; SMSActionFieldDAL.DeleteByActionTableID removes those.
        /// </summary>
        public static void Delete(Guid actionTableID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionTableDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@ActionTableID", actionTableID);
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
