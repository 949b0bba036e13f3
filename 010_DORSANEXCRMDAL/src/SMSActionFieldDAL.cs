/*
 * Maps rows of the SMS action field store to SMSActionFieldModel objects and back, with insert,
 * read, update and delete calls mostly routed through stored procedures and a few inline SQL
 * statements. Every public method gets its SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. Each one then hands the command's connection and the transaction back to
 * CloseConnection. Reads go through the shared ConvertDataRowToObject mapper. Besides plain CRUD,
 * the class can delete all fields of one action table, rewrite only a field's stored query text,
 * and run such a query text as a scalar lookup keyed by a GID parameter.
 */
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace DORSANEX.CRMDAL
{
    public sealed class SMSActionFieldDAL
    {
        #region Requried Methods
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read() and got true. The ActionFieldID, ActionTableID, FieldName, FieldQuery and
        /// FieldCaption columns must all be present in the result set.
        /// </summary>
        private static SMSActionFieldModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SMSActionFieldModel SMSActionField = new SMSActionFieldModel();
            // Guid columns are parsed from their string form and only when not NULL, so a NULL ID
            // leaves the model's property at its default (Guid.Empty).
            if (iDataReader["ActionFieldID"] != DBNull.Value) SMSActionField.ActionFieldID = new Guid(iDataReader["ActionFieldID"].ToString());
            if (iDataReader["ActionTableID"] != DBNull.Value) SMSActionField.ActionTableID = new Guid(iDataReader["ActionTableID"].ToString());
            // String columns are not NULL-checked: DBNull.ToString() returns an empty string, so a
            // NULL FieldName, FieldQuery or FieldCaption comes back as "".
            SMSActionField.FieldName = iDataReader["FieldName"].ToString();
            SMSActionField.FieldQuery = iDataReader["FieldQuery"].ToString();
            SMSActionField.FieldCaption = iDataReader["FieldCaption"].ToString();
            return SMSActionField;
        }
        #endregion
        #region Stored Procedure Call Methods

        /// <summary>
        /// Inserts one field row via usp_SMSActionFieldInsert and returns an ID. The ID is not read
        /// back from the database.
        /// </summary>
        public static Guid Insert(SMSActionFieldModel SMSActionField, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The returned value is the caller's ActionFieldID unchanged, so a model with an empty
            // ID yields Guid.Empty even though NULL is what was sent.
            Guid output = SMSActionField.ActionFieldID;
            // Guid.Empty is treated as "no value" and sent as DBNull. A populated ID is sent
            // as-is.
            if (SMSActionField.ActionFieldID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionFieldID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionFieldID", SMSActionField.ActionFieldID);
            if (SMSActionField.ActionTableID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionTableID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionTableID", SMSActionField.ActionTableID);
            // Null strings are sent as "" rather than NULL, so these columns receive an empty
            // string when the model leaves them unset.
            if (SMSActionField.FieldName == null) sqlCmd.Parameters.AddWithValue("@FieldName", ""); else sqlCmd.Parameters.AddWithValue("@FieldName", SMSActionField.FieldName);
            if (SMSActionField.FieldQuery == null) sqlCmd.Parameters.AddWithValue("@FieldQuery", ""); else sqlCmd.Parameters.AddWithValue("@FieldQuery", SMSActionField.FieldQuery);
            if (SMSActionField.FieldCaption == null) sqlCmd.Parameters.AddWithValue("@FieldCaption", ""); else sqlCmd.Parameters.AddWithValue("@FieldCaption", SMSActionField.FieldCaption);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                // Runs in finally so the connection/transaction hand-off happens even when
                // ExecuteNonQuery throws. The exception still propagates to the caller.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return output;
        }

        /// <summary>
        /// Returns every field row belonging to one action table, in whatever order the procedure
        /// yields. The list is empty, never null, when nothing matches.
        /// </summary>
        public static List<SMSActionFieldModel> SelectByActionTableID(Guid ActionTableID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldSelectByActionTableID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@ActionTableID", ActionTableID);
            IDataReader iDataReader = null;
            List<SMSActionFieldModel> SMSActionFieldCollection = new List<SMSActionFieldModel>();
            try
            {
                // Each row read is mapped through ConvertDataRowToObject and appended in reader
                // order.
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) SMSActionFieldCollection.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed before the connection hand-off. The null check covers
                // ExecuteReader throwing before the reader is assigned.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionFieldCollection;
        }


        /// <summary>
        /// Looks up a single field by ActionFieldID. Returns null when the procedure yields no row.
        /// </summary>
        public static SMSActionFieldModel Select(Guid actionFieldID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@ActionFieldID", actionFieldID);
            IDataReader iDataReader = null;
            SMSActionFieldModel SMSActionField = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Only the first row is mapped; any further rows are ignored.
                if (iDataReader.Read()) SMSActionField = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionField;
        }

        /// <summary>
        /// Loads all field rows as models via usp_SMSActionFieldSelectAll. The result is an empty
        /// list when the table has no rows.
        /// </summary>
        public static List<SMSActionFieldModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<SMSActionFieldModel> SMSActionFieldCollection = new List<SMSActionFieldModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) SMSActionFieldCollection.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionFieldCollection;
        }

        /// <summary>
        /// Runs the same procedure as SelectAll but returns the raw DataSet from
        /// DorsanexConnectionManager.ExecuteDataset instead of mapped models. CloseConnection is
        /// called after ExecuteDataset returns, outside any try/finally.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            DataSet DstSMSActionField = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return DstSMSActionField;
        }

        /// <summary>
        /// Sends every column of the model to usp_SMSActionFieldUpdate, with the same
        /// Guid.Empty-to-DBNull and null-to-"" substitutions as Insert.
        /// </summary>
        public static void Update(SMSActionFieldModel SMSActionField, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (SMSActionField.ActionFieldID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionFieldID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionFieldID", SMSActionField.ActionFieldID);
            if (SMSActionField.ActionTableID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionTableID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionTableID", SMSActionField.ActionTableID);
            if (SMSActionField.FieldName == null) sqlCmd.Parameters.AddWithValue("@FieldName", ""); else sqlCmd.Parameters.AddWithValue("@FieldName", SMSActionField.FieldName);
            if (SMSActionField.FieldQuery == null) sqlCmd.Parameters.AddWithValue("@FieldQuery", ""); else sqlCmd.Parameters.AddWithValue("@FieldQuery", SMSActionField.FieldQuery);
            if (SMSActionField.FieldCaption == null) sqlCmd.Parameters.AddWithValue("@FieldCaption", ""); else sqlCmd.Parameters.AddWithValue("@FieldCaption", SMSActionField.FieldCaption);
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
        /// Removes all field rows for one action table in a single statement. A table ID with no
        /// fields simply affects zero rows.
        /// </summary>
        public static void DeleteByActionTableID(Guid actionTableID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Inline SQL rather than a stored procedure; CommandType is not set in this method.
            sqlCmd.CommandText = "DELETE FROM SMSActionField WHERE ActionTableID = @ActionTableID";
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

        /// <summary>
        /// Deletes one field row by ActionFieldID via usp_SMSActionFieldDelete.
        /// </summary>
        public static void Delete(Guid actionFieldID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionFieldDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@ActionFieldID", actionFieldID);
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



        /// <summary>
        /// Runs caller-supplied SQL text, such as a stored FieldQuery, with a GID parameter bound,
        /// and returns the first column of the first row as a string.
        /// </summary>
        public static string ExecuteQuery(string Query, Guid GID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = Query;
            // The query text must reference the GID parameter for this value to take part in the
            // lookup.
            sqlCmd.Parameters.AddWithValue("GID",GID);
            string output;
            try
            {
                // ExecuteScalar's result is converted with ToString(), so a DBNull value yields an
                // empty string.
                output = sqlCmd.ExecuteScalar().ToString();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return output;

        }
        /// <summary>
        /// Overwrites only the FieldQuery column of one field, leaving its name, caption and table
        /// link untouched.
        /// </summary>
        public static void UpdateQuery(SMSActionFieldModel SMSActionField, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "Update SMSActionField SET  FieldQuery = @FieldQuery WHERE ActionFieldID = @ActionFieldID";
          
            // With Guid.Empty the ID is sent as NULL, and under the usual ANSI_NULLS setting
            // "ActionFieldID = NULL" matches no row, so nothing is updated.
            if (SMSActionField.ActionFieldID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionFieldID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionFieldID", SMSActionField.ActionFieldID);
            if (SMSActionField.FieldQuery == null) sqlCmd.Parameters.AddWithValue("@FieldQuery", ""); else sqlCmd.Parameters.AddWithValue("@FieldQuery", SMSActionField.FieldQuery);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }




    }
}
