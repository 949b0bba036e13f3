/*
 * Saves and reads the SMS settings. InsertUpdate runs the data layer's combined insert-or-update
 * in one transaction on a connection for DatabaseName. It commits and closes on success, or rolls
 * back, closes and rethrows on failure. Select takes no key and returns the model the data layer
 * produces.
 */
using System.ComponentModel;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using System.Data;
namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class SmsSettingsBLL
    {
        public SmsSettingsBLL()
        {
            //Constructor(Kurucu.)
        }
        /// <summary>
        /// Whether a row is inserted or updated is decided inside SmsSettingsDAL.InsertUpdate, not
        /// here.
        /// </summary>
        public void InsertUpdate(SmsSettingsModel SmsSettings, string DatabaseName = "")
        {
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                SmsSettingsDAL.InsertUpdate(SmsSettings, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // Rollback leaves the settings as they were before the call, and the exception is
                // rethrown after the connection closes.
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
        public SmsSettingsModel Select(string DatabaseName = "")
        {
            return SmsSettingsDAL.Select(null, null, DatabaseName);
        }
    }
}
