/*
 * Reads and writes rows of the CrmService table through stored procedures, plus one inline query
 * that proposes the next service code. Every public method builds its command with
 * DorsanexConnectionManager.ConfigureCommand, runs it, and in a finally block passes the command's
 * connection and the caller's transaction to CloseConnection, so cleanup happens whether the call
 * succeeds or throws. The read methods share ConvertDataRowToObject to turn the current reader row
 * into a CrmServiceModel. Insert returns the new row's Guid, which is the key that Select, Update
 * and Delete take.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for the service catalogue. Every method takes an optional connection and
    /// transaction; when a transaction is passed, the connection handling is left to
    /// DorsanexConnectionManager, so callers can group several calls into one unit of work.
    /// </summary>
    public sealed class CrmServiceDAL
    {
        //===========================================================================
        private static CrmServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Each column is converted through ToString and parsed back, so a NULL column, which
            // prints as an empty string, makes the Guid, int or decimal parse throw, while NULL
            // text columns come back as empty strings.
            var results = new CrmServiceModel
            {
                GCrmServiceID = new System.Guid(iDataReader["GCrmServiceID"].ToString()),
                CrmServiceID = int.Parse(iDataReader["CrmServiceID"].ToString()),
                ServiceCode = iDataReader["ServiceCode"].ToString(),
                ServiceName = iDataReader["ServiceName"].ToString(),
                DoTime = iDataReader["DoTime"].ToString(),
                Price = decimal.Parse(iDataReader["Price"].ToString()),
            };

            return results;
        }

        //===========================================================================
        public static System.Guid Insert(string serviceCode, string serviceName, string doTime,
            decimal price, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The optional connection, transaction and database name go straight to
            // ConfigureCommand, so a call joins the caller's unit of work only when sqlTran is
            // passed to it.
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_CrmServiceInsert";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@ServiceCode", serviceCode);
            com.Parameters.AddWithValue("@ServiceName", serviceName);
            com.Parameters.AddWithValue("@DoTime", doTime);
            com.Parameters.AddWithValue("@Price", price);
            // The procedure must return the new row's Guid as its first scalar; a null result
            // throws here.
            System.Guid guid;
            try
            {
                guid = new System.Guid(com.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs in finally so cleanup also happens when ExecuteScalar or the Guid parse
                // throws.
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return guid;

        }

        //===========================================================================
        public static CrmServiceModel Select(System.Guid GcrmServiceID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_CrmServiceSelect";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@GCrmServiceID", GcrmServiceID);
            IDataReader iDataReader = null;
            CrmServiceModel results = null;

            try
            {
                iDataReader = com.ExecuteReader();
                // Only the first row is read; if the procedure returns none, results stays null
                // and the caller gets null rather than an exception.
                if (iDataReader.Read())
                    results = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is null when ExecuteReader itself threw; it is closed before the
                // connection because an open SqlDataReader keeps its connection busy.
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            // results is returned after the finally block, so the connection has already been
            // handed to CloseConnection when the caller receives the model.
            return results;

        }

        //===========================================================================
        public static List<CrmServiceModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_CrmServiceSelectAll";
            com.CommandType = CommandType.StoredProcedure;
            var results = new List<CrmServiceModel>();
            IDataReader iDataReader = null;

            try
            {
                iDataReader = com.ExecuteReader();
                // Reads until the result set is exhausted, so no rows yield an empty list, never
                // null.
                while (iDataReader.Read())
                    results.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return results;

        }

        //===========================================================================
        public static void Update(System.Guid GcrmServiceID, string serviceCode, string serviceName,
            string doTime, decimal price, SqlConnection SqlCon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_CrmServiceUpdate";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@GCrmServiceID", GcrmServiceID);
            com.Parameters.AddWithValue("@ServiceCode", serviceCode);
            com.Parameters.AddWithValue("@ServiceName", serviceName);
            com.Parameters.AddWithValue("@DoTime", doTime);
            com.Parameters.AddWithValue("@Price", price);
            try
            {
                // The affected-row count is discarded, so an ID that matches no row passes without
                // error.
                com.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }

        }

        //===========================================================================
        public static void Delete(System.Guid GcrmServiceID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_CrmServiceDelete";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@GCrmServiceID", GcrmServiceID);
            try
            {
                // As in Update, a Guid with no matching row is not reported.
                com.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
        }
        //-------------------------------------------------------------------------
        public static string SelectNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null,
           string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // Plain text query, since CommandType stays at its Text default. ISNULL turns an empty
            // table's NULL maximum into 0, so the first code is 1; for example a highest code of
            // 000042 casts to 42 and yields 43. Every stored ServiceCode must cast to BIGINT or
            // the query fails.
            com.CommandText = @"SELECT ISNULL(MAX(CAST(ServiceCode AS BIGINT)), 0) + 1 FROM CrmService";
            string serviceCode;
            try
            {
                // Pads to six digits, so 43 becomes 000043; PadLeft never truncates, so 1234567
                // stays seven digits.
                serviceCode = com.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return serviceCode;

        }
    }

}
