/*
 * Saves and reads the SMS gateway settings in the SmsSettings table, mapping them to
 * SmsSettingsModel. InsertUpdate sends every field to usp_SmsSettingsInsertUpdate, turning null
 * strings into empty strings. Select reads the table back with inline SQL and maps only the first
 * row. Both methods get their command from DorsanexConnectionManager.ConfigureCommand.
 */
using DORSANEX.CRMModel;
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRMDAL
{
    public sealed class SmsSettingsDAL
    {
        /// <summary>
        /// Maps a settings row. Only SMSSettingId has a NULL check; the string columns fall back to
        /// "" because DBNull.ToString() is empty. SmsCompany is read as text, turned into a number
        /// by the ToInt extension and cast to the SMSCompany enum. A stored 2 becomes (SMSCompany)2
        /// whether or not the enum defines a name for that value.
        /// </summary>
        private static SmsSettingsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SmsSettingsModel obj = new SmsSettingsModel();
            if (iDataReader["SMSSettingId"] != DBNull.Value)
                obj.SMSSettingId = new Guid(iDataReader["SMSSettingId"].ToString());

            obj.Method = iDataReader["Method"].ToString();

            obj.APIKey = iDataReader["APIKey"].ToString();

            obj.UserName = iDataReader["UserName"].ToString();

            obj.Password = iDataReader["Password"].ToString();

            obj.VerifyUrl = iDataReader["VerifyUrl"].ToString();
            
            obj.BulkUrl = iDataReader["BulkUrl"].ToString();

            obj.LineNumber = iDataReader["LineNumber"].ToString();

            obj.SmsCompany = (SMSCompany)iDataReader["SmsCompany"].ToString().ToInt();

            return obj;
        }



        /// <summary>
        /// Sends the whole settings record to one procedure that handles both insert and update.
        /// SMSSettingId is sent as given, with none of the empty-Guid-to-DBNull conversion the
        /// template methods use.
        /// </summary>
        public static void InsertUpdate(SmsSettingsModel SmsSettings, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SmsSettingsInsertUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@SMSSettingId", SmsSettings.SMSSettingId);

            if (SmsSettings.Method == null)
            {
                command.Parameters.AddWithValue("@Method", "");
            }
            else
            {
                command.Parameters.AddWithValue("@Method", SmsSettings.Method);
            }

            if (SmsSettings.APIKey == null)
            {
                command.Parameters.AddWithValue("@APIKey", "");
            }
            else
            {
                command.Parameters.AddWithValue("@APIKey", SmsSettings.APIKey);
            }

            // The enum is stored as its int value, which is the reverse of the cast in
            // ConvertDataRowToObject.
            command.Parameters.AddWithValue("@SmsCompany", (int)SmsSettings.SmsCompany);
            if (SmsSettings.UserName == null)
            {
                command.Parameters.AddWithValue("@UserName", "");
            }
            else
            {
                command.Parameters.AddWithValue("@UserName", SmsSettings.UserName);
            }

            if (SmsSettings.Password == null)
            {
                command.Parameters.AddWithValue("@Password", "");
            }
            else
            {
                command.Parameters.AddWithValue("@Password", SmsSettings.Password);
            }

            if (SmsSettings.VerifyUrl == null)
            {
                command.Parameters.AddWithValue("@VerifyUrl", "");
            }
            else
            {
                command.Parameters.AddWithValue("@VerifyUrl", SmsSettings.VerifyUrl);
            }

            if (SmsSettings.BulkUrl == null)
            {
                command.Parameters.AddWithValue("@BulkUrl", "");
            }
            else
            {
                command.Parameters.AddWithValue("@BulkUrl", SmsSettings.BulkUrl);
            }

            if (SmsSettings.LineNumber == null)
            {
                command.Parameters.AddWithValue("@LineNumber", "");
            }
            else
            {
                command.Parameters.AddWithValue("@LineNumber", SmsSettings.LineNumber);
            }

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                // CloseConnection is passed the transaction, so a caller's transaction can keep its
                // connection open. It runs even if ExecuteNonQuery throws.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the first row of SmsSettings, or null when the table is empty. The query has no
        /// WHERE or ORDER BY, so with several rows the one returned is whichever the server yields
        /// first. As with the inline SQL elsewhere, the command must be left as Text.
        /// </summary>
        public static SmsSettingsModel Select(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM SmsSettings";
            IDataReader dr = null;
            SmsSettingsModel o = null;
            try
            {
                dr = command.ExecuteReader();
                if (dr.Read())
                {
                    o = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return o;
        }
    }
}
