/*
 * Maps link rows between template parameters (GParameterID) and SMS action fields (ActionFieldID)
 * to SMSActionToParameterModel objects and back. Each public method builds its command through
 * DorsanexConnectionManager.ConfigureCommand with the optional connection, transaction and
 * database name, and returns the connection and transaction to CloseConnection in a finally block.
 * All reads share ConvertDataRowToObject, which fills only the three ID columns. The per-template
 * lookup additionally copies a ParameterName column that no other select reads.
 */
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace DORSANEX.CRMDAL
{
    public sealed class SMSActionToParameterDAL
    {
        #region Requried Methods
        /// <summary>
        /// Fills only the three Guid columns of the current row, each parsed from its string form
        /// and left as Guid.Empty when NULL. ParameterName is not set here.
        /// </summary>
        private static SMSActionToParameterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SMSActionToParameterModel SMSActionToParameter = new SMSActionToParameterModel();
            if (iDataReader["SMSActionToParameterID"] != DBNull.Value) SMSActionToParameter.SMSActionToParameterID = new Guid(iDataReader["SMSActionToParameterID"].ToString());
            if (iDataReader["GParameterID"] != DBNull.Value) SMSActionToParameter.GParameterID = new Guid(iDataReader["GParameterID"].ToString());
            if (iDataReader["ActionFieldID"] != DBNull.Value) SMSActionToParameter.ActionFieldID = new Guid(iDataReader["ActionFieldID"].ToString());
            return SMSActionToParameter;
        }
        #endregion
        #region Stored Procedure Call Methods

        /// <summary>
        /// Inserts one link row. Any ID equal to Guid.Empty is passed as NULL, so callers that
        /// leave the link's own ID empty send NULL for it.
        /// </summary>
        public static void Insert(SMSActionToParameterModel SMSActionToParameter, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The same Guid.Empty-to-DBNull rule is applied to each of the three IDs
            // independently.
            if (SMSActionToParameter.SMSActionToParameterID == default(Guid)) sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", SMSActionToParameter.SMSActionToParameterID);
            if (SMSActionToParameter.GParameterID == default(Guid)) sqlCmd.Parameters.AddWithValue("@GParameterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GParameterID", SMSActionToParameter.GParameterID);
            if (SMSActionToParameter.ActionFieldID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionFieldID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionFieldID", SMSActionToParameter.ActionFieldID);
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
        /// Returns all links for one template via usp_SMSActionToParameterSelectAllByGTemplateId.
        /// The list is empty when the template has none.
        /// </summary>
        public static List<SMSActionToParameterModel> SelectByGTemplateId(Guid GTemplateID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterSelectAllByGTemplateId";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GTemplateID", GTemplateID);
            IDataReader iDataReader = null;
            List<SMSActionToParameterModel> SMSActionToParameterCollection = new List<SMSActionToParameterModel>();
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    SMSActionToParameterModel SMSActionToParameter = ConvertDataRowToObject(iDataReader);
                    // This result set must also carry a ParameterName column; reading a column
                    // name the reader lacks throws, and a NULL value becomes "".
                    SMSActionToParameter.ParameterName = iDataReader["ParameterName"].ToString();
                    SMSActionToParameterCollection.Add(SMSActionToParameter);
                }
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionToParameterCollection;
        }
        /// <summary>
        /// Fetches one link by its own ID and maps only the first row. Returns null when no row
        /// comes back.
        /// </summary>
        public static SMSActionToParameterModel Select(Guid sMSActionToParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", sMSActionToParameterID);
            IDataReader iDataReader = null;
            SMSActionToParameterModel SMSActionToParameter = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) SMSActionToParameter = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionToParameter;
        }

        /// <summary>
        /// Finds the link for one template parameter. If the procedure returns several rows only
        /// the first is used, and null is returned when none match.
        /// </summary>
        public static SMSActionToParameterModel SelectByGParameterID(Guid gParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterSelectByGParameterID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GParameterID", gParameterID);
            IDataReader iDataReader = null;
            SMSActionToParameterModel SMSActionToParameter = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // ParameterName is left unset here, unlike in SelectByGTemplateId.
                if (iDataReader.Read()) SMSActionToParameter = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionToParameter;
        }

        /// <summary>
        /// Loads every link row as a model, with ParameterName unset on each. The result is an
        /// empty list when there are none.
        /// </summary>
        public static List<SMSActionToParameterModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            IDataReader iDataReader = null;
            List<SMSActionToParameterModel> SMSActionToParameterCollection = new List<SMSActionToParameterModel>();
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) SMSActionToParameterCollection.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return SMSActionToParameterCollection;
        }

        /// <summary>
        /// Same procedure as SelectAll, returned as a raw DataSet from ExecuteDataset.
        /// CloseConnection runs afterwards outside a try/finally.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            DataSet DstSMSActionToParameter = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return DstSMSActionToParameter;
        }

        /// <summary>
        /// Sends all three IDs to usp_SMSActionToParameterUpdate, each converted from Guid.Empty to
        /// NULL as in Insert.
        /// </summary>
        public static void Update(SMSActionToParameterModel SMSActionToParameter, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (SMSActionToParameter.SMSActionToParameterID == default(Guid)) sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", SMSActionToParameter.SMSActionToParameterID);
            if (SMSActionToParameter.GParameterID == default(Guid)) sqlCmd.Parameters.AddWithValue("@GParameterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GParameterID", SMSActionToParameter.GParameterID);
            if (SMSActionToParameter.ActionFieldID == default(Guid)) sqlCmd.Parameters.AddWithValue("@ActionFieldID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@ActionFieldID", SMSActionToParameter.ActionFieldID);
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
        /// Deletes one link by its own ID via usp_SMSActionToParameterDelete.
        /// </summary>
        public static void Delete(Guid sMSActionToParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_SMSActionToParameterDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@SMSActionToParameterID", sMSActionToParameterID);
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
