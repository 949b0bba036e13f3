using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Row mapping of the module data classes: a column fills the model property of the same name (in any case).</summary>
    public static class ModuleRows
    {
        /// <summary>Runs cmd and maps each row; NULL columns keep the property's default. Closes the connection
        /// unless tran is given.</summary>
        public static List<T> Read<T>(SqlCommand cmd, SqlTransaction tran) where T : new()
        {
            var list = new List<T>();
            using (SqlDataReader dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                    var item = new T();
                    for (int i = 0; i < dr.FieldCount; i++)
                    {
                        var p = typeof(T).GetProperty(dr.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (p == null || !p.CanWrite || dr.IsDBNull(i)) continue;
                        object v = dr.GetValue(i);
                        Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                        p.SetValue(item, t == typeof(Guid) || t.IsInstanceOfType(v) ? v : Convert.ChangeType(v, t));
                    }
                    list.Add(item);
                }
            ModuleConnection.Close(cmd, tran);
            return list;
        }

        /// <summary>Inserts into table the model's values of the given columns (same-named properties), as parameters.</summary>
        public static void Insert(SqlCommand cmd, string table, object model, params string[] columns)
        {
            cmd.CommandText = "INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => "[" + c + "]")) +
                              ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c)) + ")";
            foreach (string c in columns)
                cmd.Parameters.AddWithValue("@" + c, model.GetType().GetProperty(c).GetValue(model) ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }
    }
}
