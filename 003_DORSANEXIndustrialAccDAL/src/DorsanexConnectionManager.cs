/*
 * Opens SQL Server connections from the application's configuration and hands out commands that
 * run on them. The string-based GetConnection overloads pick the connection string: a SQLCON entry
 * is passed through Decript, and otherwise SQLCOM is used with its catalog replaced. Under Mono,
 * enlistment is switched off in either case. ConfigureCommand creates a connection only when it is
 * given none. CloseConnection closes the connection only when no transaction is passed, so a
 * caller holding a transaction keeps one connection open across several data-access calls.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
	public static class DorsanexConnectionManager
	{
		/// <summary>
		/// Always builds and opens a new connection, ignoring the connection passed in. The
		/// DatabaseName override applies only when there is no SQLCON entry.
		/// </summary>
		public static System.Data.SqlClient.SqlConnection GetConnection(System.Data.SqlClient.SqlConnection sqlcon, string DatabaseName = "")
		{
			if (ConfigurationManager.ConnectionStrings["SQLCON"] == null && !string.IsNullOrEmpty(DatabaseName))
			{
				// Going through the builder changes only InitialCatalog and keeps every other
				// setting of the SQLCOM string.
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString);
				builder.InitialCatalog = DatabaseName;
				sqlcon = new SqlConnection(builder.ConnectionString);
			}
			else
				sqlcon = new SqlConnection(DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));
			// Under Mono a connection enlisted in a TransactionScope fails when the scope commits (mono/mono#16440).
			if (System.Type.GetType("Mono.Runtime") != null) sqlcon.ConnectionString += ";Enlist=false";

			// A failure to open reaches the caller with its own error.
			if (sqlcon.State == System.Data.ConnectionState.Closed)
				sqlcon.Open();

			return sqlcon;
		}

		public static System.Data.SqlClient.SqlConnection GetConnection(string DatabaseName = "")
		{
			SqlConnection sqlcon;
			if (ConfigurationManager.ConnectionStrings["SQLCON"] == null && !string.IsNullOrEmpty(DatabaseName))
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SQLCOM"].ConnectionString);
				builder.InitialCatalog = DatabaseName;
				sqlcon = new SqlConnection(builder.ConnectionString);
			}
			else
				sqlcon = new SqlConnection(DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString));
			// Under Mono a connection enlisted in a TransactionScope fails when the scope commits (mono/mono#16440).
			if (System.Type.GetType("Mono.Runtime") != null) sqlcon.ConnectionString += ";Enlist=false";

			sqlcon.Open();

			return sqlcon;
		}

		public static System.Data.SqlClient.SqlCommand ConfigureCommand(this System.Data.SqlClient.SqlConnection sqlcon, System.Data.SqlClient.SqlTransaction sqlTran, string DatabaseName = "")
		{
			if (sqlcon == null)
				sqlcon = GetConnection(sqlcon, DatabaseName);
			if (sqlcon.State != System.Data.ConnectionState.Open)
				sqlcon.Open();
			SqlCommand com = sqlcon.CreateCommand();
			if (sqlTran != null)
			{
				com.Transaction = sqlTran;
			}
			// Every command gets a timeout of int.MaxValue seconds, so long statements effectively
			// never time out.
			com.CommandTimeout = int.MaxValue;
			return com;
		}

		public static void CloseConnection(this SqlConnection sqlcon, SqlTransaction sqlTran)
		{
			// A connection carrying a transaction is left open, because closing it would roll the
			// transaction back before the caller commits.
			if (sqlTran == null)
				if (sqlcon != null)
					sqlcon.Close();
		}

		internal static DataSet ExecuteDataset(this SqlCommand cmd)
		{
			SqlDataAdapter adaperer = new SqlDataAdapter();
			adaperer.SelectCommand = cmd;
			DataSet dataset = new DataSet();
			adaperer.Fill(dataset);
			return dataset;
		}


		#region Mobile
		/// <summary>
		/// Returns null instead of throwing when Open fails, so callers must test the result before
		/// use.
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
		#endregion Mobile

		#region Helper Methods

		public static string Decript(string Pass)
		{
			string Tmp = "";
			int Fix = 1;

			foreach (char c in Pass)
			{
				// The character code minus 12 is divided by the character's 1-based position with
				// integer division. For example, code 142 at position 2 gives (142-12)/2 = 65.
				Tmp += ((char)((c - 12) / Fix)).ToString();
				Fix++;
			}
			return Tmp;
		}

		#endregion
	}
	
}
