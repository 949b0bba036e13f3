/*
 * Builds and opens SQL Server connections from the application's configuration, creates commands
 * bound to a connection and an optional transaction, and closes connections only when no
 * transaction is involved. When the "SQLCON" entry is missing and a database name is given, the
 * "SQLCOM" string is used with its catalog replaced by that name. Otherwise the "SQLCON" string is
 * passed through Decript first. Data-access classes call ConfigureCommand, execute the command,
 * and then call CloseConnection.
 */
using DORSANEX.CommonLibrary;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public class DorsanexConnectionManager
    {
        /// <summary>
        /// The incoming connection is always replaced. If reading the configuration or building the
        /// connection throws, the method falls back to AHelper.SqlCon.
        /// </summary>
        public static SqlConnection GetConnection(SqlConnection sqlcon, string DatabaseName = "")
        {
            try
            {
                // For example, with no SQLCON entry and DatabaseName "Sales", the SQLCOM string is
                // used with Initial Catalog=Sales. With no SQLCON entry and an empty name, the
                // else branch throws and the catch is taken.
                if (ConfigurationManager.ConnectionStrings["SQLCON"] == null && !string.IsNullOrEmpty(DatabaseName))
                {
                    var sb = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString)
                    {
                        InitialCatalog = DatabaseName
                    };
                    sqlcon = new SqlConnection(sb.ConnectionString);
                }
                else sqlcon = new SqlConnection(Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));
            }
            catch
            {
                sqlcon = AHelper.SqlCon;
            }
            // A failure to open reaches the caller with its own error.
            if (sqlcon.State == ConnectionState.Closed)
                sqlcon.Open();
            return sqlcon;
        }

        /// <summary>
        /// Chooses the connection string the same way as the first overload, but has no catch, so
        /// configuration and open errors reach the caller.
        /// </summary>
        public static SqlConnection GetConnection(string DatabaseName = "")
        {
            SqlConnection sqlcon;
            if (ConfigurationManager.ConnectionStrings["SQLCON"] == null && !string.IsNullOrEmpty(DatabaseName))
            {
                var sb = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString)
                {
                    InitialCatalog = DatabaseName
                };
                sqlcon = new SqlConnection(sb.ConnectionString);
            }
            else
                sqlcon = new SqlConnection(Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));

            sqlcon.Open();
            return sqlcon;
        }

        public static SqlCommand ConfigureCommand(SqlConnection sqlcon, SqlTransaction sqlTran, string DatabaseName = "")
        {
            if (sqlcon == null) sqlcon = GetConnection(sqlcon, DatabaseName);
            if (sqlcon.State != ConnectionState.Open) sqlcon.Open();
            var cmd = sqlcon.CreateCommand();
            if (sqlTran != null) cmd.Transaction = sqlTran;
            cmd.CommandTimeout = int.MaxValue;
            return cmd;
        }

        /// <summary>
        /// With a transaction, the connection stays open for later commands in that transaction,
        /// and its owner must close it.
        /// </summary>
        public static void CloseConnection(SqlConnection sqlcon, SqlTransaction sqlTran)
        {
            if (sqlTran == null) if (sqlcon != null) sqlcon.Close();
        }

        public static DataSet ExecuteDataset(SqlCommand cmd)
        {
            var da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            var ds = new DataSet();
            da.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Open failures are swallowed and null is returned, so callers must check for null. The
        /// bool argument is never read.
        /// </summary>
        public static SqlConnection GetConnection(string DestinationSqlConnectionString, bool p)
        {
            SqlConnection sqlcon = new SqlConnection(DestinationSqlConnectionString);

            try
            {
                sqlcon.Open();
            }
            catch
            {
                sqlcon = null;
            }
            return sqlcon;
        }

        /// <summary>
        /// Subtracts 12 from each character code and integer-divides the result by the character's
        /// 1-based position. For example, code 42 in third place gives (42-12)/3 = 10. An empty
        /// input returns "".
        /// </summary>
        public static string Decript(string Pass)
        {
            string ret = "";
            int i = 1;
            foreach (char c in Pass)
            {
                ret += (char)(((int)c - 12) / i);
                i++;
            }
            return ret;
        }
    }
}
