/*
 * Manages the TakhminTime lookup rows, each keyed by a byte TakhminTimeCode and carrying a title,
 * through five stored procedures. Every method configures a command from the optional connection,
 * transaction and database name, executes it, and releases it in finally through CloseConnection
 * with the caller's transaction. Select and SelectAll map reader rows with ConvertDataRowToObject.
 * Insert parses the procedure's first scalar as a Guid and returns it, while the other methods
 * identify rows by the byte code.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class TakhminTimeDAL
    {
        //===========================================================================
        private static TakhminTimeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // The code column is parsed as a byte, so it must be 0 to 255: a value such as 300
            // throws OverflowException and a NULL, printed as an empty string, throws
            // FormatException; a NULL title becomes an empty string.
            var results = new TakhminTimeModel
            {
                TakhminTimeCode = byte.Parse(iDataReader["TakhminTimeCode"].ToString()),
                TakhminTimeTitle = iDataReader["TakhminTimeTitle"].ToString(),

            };

            return results;
        }

        //===========================================================================
        public static System.Guid Insert(string takhminTimeTitle,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_TakhminTimeInsert";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@TakhminTimeTitle", takhminTimeTitle);
            System.Guid guid;
            try
            {
                // If the procedure returns no rows, ExecuteScalar gives null and ToString throws;
                // a NULL value prints as empty and fails the Guid parse. The finally block still
                // releases the connection.
                guid = new System.Guid(com.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return guid;

        }

        //===========================================================================
        public static TakhminTimeModel Select(byte takhminTimeCode,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_TakhminTimeSelect";
            com.CommandType = CommandType.StoredProcedure;
            // A byte value makes AddWithValue send a tinyint parameter, matching the code's 0 to
            // 255 range.
            com.Parameters.AddWithValue("@TakhminTimeCode", takhminTimeCode);
            TakhminTimeModel results = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = com.ExecuteReader();

                // Only the first matching row is mapped; no row leaves results null.
                if (iDataReader.Read())
                    results = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // Null when ExecuteReader threw; closing the reader first frees the connection for
                // CloseConnection.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }

            return results;

        }

        //===========================================================================
        public static List<TakhminTimeModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_TakhminTimeSelectAll";
            com.CommandType = CommandType.StoredProcedure;
            var results = new List<TakhminTimeModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = com.ExecuteReader();

                // An empty lookup table yields an empty list.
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
        public static void Update(byte takhminTimeCode, string takhminTimeTitle,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_TakhminTimeUpdate";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@TakhminTimeCode", takhminTimeCode);
            com.Parameters.AddWithValue("@TakhminTimeTitle", takhminTimeTitle);
            try
            {
                // The row count is ignored, so an unknown code is updated silently as a no-op.
                com.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }

        }

        //===========================================================================
        public static void Delete(byte takhminTimeCode,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var com = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            com.CommandText = "usp_TakhminTimeDelete";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@TakhminTimeCode", takhminTimeCode);
            try
            {
                // Deleting a code that does not exist returns normally, since the affected-row
                // count is not checked.
                com.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
        }
    }

}
