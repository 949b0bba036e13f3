using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Commands of the module data classes: on the caller's connection and transaction, or on a new
    /// connection from conStr, the connection string that the program handed the calling module at start.</summary>
    public static class ModuleConnection
    {
        public static SqlCommand Command(SqlConnection con, SqlTransaction tran, string conStr)
        {
            if (con == null) con = new SqlConnection(conStr);
            if (con.State != ConnectionState.Open) con.Open();
            SqlCommand cmd = con.CreateCommand();
            cmd.Transaction = tran;
            return cmd;
        }

        /// <summary>Closes the command's connection unless it runs in the caller's transaction.</summary>
        public static void Close(SqlCommand cmd, SqlTransaction tran)
        {
            if (tran == null) cmd.Connection.Close();
        }

        /// <summary>Runs the command with its parameters and returns the rows read by map.</summary>
        public static System.Collections.Generic.List<T> Read<T>(SqlCommand cmd, SqlTransaction tran, System.Func<IDataRecord, T> map)
        {
            var list = new System.Collections.Generic.List<T>();
            using (SqlDataReader dr = cmd.ExecuteReader())
                while (dr.Read()) list.Add(map(dr));
            Close(cmd, tran);
            return list;
        }

        /// <summary>A column's value as T; NULL gives default(T), text is parsed into Guid.</summary>
        public static T Get<T>(IDataRecord r, string column)
        {
            object v = r[column];
            if (v == null || v == System.DBNull.Value) return default(T);
            if (typeof(T) == typeof(System.Guid)) return (T)(object)(v is System.Guid ? (System.Guid)v : new System.Guid(v.ToString()));
            if (typeof(T) == typeof(string)) return (T)(object)v.ToString();
            return (T)System.Convert.ChangeType(v, typeof(T));
        }

        /// <summary>Runs the command as a statement and closes its own connection.</summary>
        public static void Execute(SqlCommand cmd, SqlTransaction tran)
        {
            cmd.ExecuteNonQuery();
            Close(cmd, tran);
        }
    }
}
