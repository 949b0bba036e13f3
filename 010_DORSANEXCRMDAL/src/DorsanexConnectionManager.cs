/*
 * Creates and releases the SqlConnection and SqlCommand objects that every DAL class uses. The
 * connection string is the SQLCON entry passed through Decript. When that entry is absent it is
 * instead the SQLCOM entry with its catalog set to the given database name, though the overload
 * ConfigureCommand calls also requires a name. ConfigureCommand opens a connection when none is
 * passed and attaches any transaction, and CloseConnection later closes only connections used
 * without one.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System;

namespace DORSANEX.CRMDAL
{
    public class DorsanexConnectionManager
    {

        public static SqlConnection GetConnection(SqlConnection sqlcon,string DatabaseName="")
        {
            if(ConfigurationManager.ConnectionStrings["SQLCON"] == null && (!string.IsNullOrEmpty(DatabaseName)))
            {
                var SqlComCS = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString) { InitialCatalog = DatabaseName };
                sqlcon = new SqlConnection(SqlComCS.ConnectionString);
            }
            else
            sqlcon = new SqlConnection(Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));
            // A failure to open reaches the caller with its own error.
            if (sqlcon.State == ConnectionState.Closed)
                sqlcon.Open();
            return sqlcon;
        }

        /// <summary>
        /// Returns a newly opened connection that the caller owns and must close. This overload
        /// picks SQLCOM whenever SQLCON is absent, with or without a database name.
        /// </summary>
        public static SqlConnection GetConnection(string DatabaseName="")
        {
            SqlConnection sqlcon; 
            if (ConfigurationManager.ConnectionStrings["SQLCON"] == null)
            {
                var SqlComCS = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString) { InitialCatalog = DatabaseName };
                sqlcon = new SqlConnection(SqlComCS.ConnectionString);
            }
            else
                 sqlcon = new SqlConnection(Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));

            sqlcon.Open();
            return sqlcon;
        }
        internal static SqlCommand ConfigureCommand(SqlConnection sqlcon, SqlTransaction sqlTran ,string DatabaseName ="")
        {
            if (sqlcon==null)
                sqlcon = GetConnection(sqlcon, DatabaseName);
            if (sqlcon.State != ConnectionState.Open) sqlcon.Open();
            SqlCommand cmd = sqlcon.CreateCommand();
            if(sqlTran != null) cmd.Transaction = sqlTran;
            // int.MaxValue seconds is about 68 years, so in practice the client never times a
            // command out.
            cmd.CommandTimeout = int.MaxValue;
            return cmd;
        }

        public static void CloseConnection(SqlConnection sqlcon, SqlTransaction sqlTran)
        {
            // With a transaction the connection is left open because the transaction still needs
            // it, so committing, rolling back and closing fall to the caller.
            if (sqlTran == null && sqlcon != null) sqlcon.Close();
        }

     

        /// <summary>
        /// SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, but leaves
        /// an open one open.
        /// </summary>
        internal static DataSet ExecuteDataset(SqlCommand cmd)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }
        /// <summary>
        /// Replaces each character with the one whose code is its own code minus 12,
        /// integer-divided by its one-based position in tekrar, and joins the results.
        /// </summary>
        public static string Decript(string Pass)
        {
            String str = "";
            var tekrar = 1;
            var main = Pass;
            for (var i = 0; i < main.Length; i++)
            {
                var c = main[i];
                str += ((char)((c - 12) / tekrar)).ToString();
                tekrar += 1;
            }

            return str;
        }
    }
}
