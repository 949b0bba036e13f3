/*
 * Reads and writes the WhatsApp sending settings (method, API key, URL, sender) stored in the
 * WhatsappSetting table. Writes go through a single insert-or-update stored procedure, and reads
 * take the first row of a plain SELECT. Both methods get their command from
 * DorsanexConnectionManager.ConfigureCommand and pass the connection and transaction to
 * CloseConnection in a finally block.
 */
using System;
using DORSANEX.CRMModel;
using System.Data;
using System.Data.SqlClient;
namespace DORSANEX.CRMDAL
{
    public sealed class WhatsappSettingDAL
    {
        #region Requried Methods
        /// <summary>
        /// Maps the current reader row. A NULL WhatsappSettingId stays Guid.Empty, and NULL text
        /// columns become "" through DBNull.ToString().
        /// </summary>
        private static WhatsappSettingModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            WhatsappSettingModel WhatsappSetting = new WhatsappSettingModel();
            if (iDataReader["WhatsappSettingId"] != DBNull.Value) WhatsappSetting.WhatsappSettingId = new Guid(iDataReader["WhatsappSettingId"].ToString());
            WhatsappSetting.Method = iDataReader["Method"].ToString();
            WhatsappSetting.APIKey = iDataReader["APIKey"].ToString();
            WhatsappSetting.Url = iDataReader["Url"].ToString();
            WhatsappSetting.Sender = iDataReader["Sender"].ToString();
            return WhatsappSetting;
        }
        #endregion

        /// <summary>
        /// Saves the settings through usp_WhatsappSettingInsertUpdate. Null strings are sent as "".
        /// </summary>
        public static void InsertUpdate(WhatsappSettingModel WhatsappSetting, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_WhatsappSettingInsertUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Unlike the other DALs, the ID is sent as-is even when it is Guid.Empty, not
            // converted to DBNull.
            sqlCmd.Parameters.AddWithValue("@WhatsappSettingId", WhatsappSetting.WhatsappSettingId);
            if (WhatsappSetting.Method == null) sqlCmd.Parameters.AddWithValue("@Method", ""); else sqlCmd.Parameters.AddWithValue("@Method", WhatsappSetting.Method);
            if (WhatsappSetting.APIKey == null) sqlCmd.Parameters.AddWithValue("@APIKey", ""); else sqlCmd.Parameters.AddWithValue("@APIKey", WhatsappSetting.APIKey);
            if (WhatsappSetting.Url == null) sqlCmd.Parameters.AddWithValue("@Url", ""); else sqlCmd.Parameters.AddWithValue("@Url", WhatsappSetting.Url);
            if (WhatsappSetting.Sender == null) sqlCmd.Parameters.AddWithValue("@Sender", ""); else sqlCmd.Parameters.AddWithValue("@Sender", WhatsappSetting.Sender);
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
        /// Returns the settings from the first row of the table, or null when the table is empty.
        /// </summary>
        public static WhatsappSettingModel Select(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "SELECT * FROM WhatsappSetting";
            IDataReader iDataReader = null;
            WhatsappSettingModel WhatsappSetting = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Any rows after the first are ignored, so the result depends on the order SQL
                // Server returns them in when several exist.
                if (iDataReader.Read()) WhatsappSetting = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return WhatsappSetting;
        }
    }
}
