/*
 * Looks up the name of one organisation-chart unit by its id, on the caller's connection and
 * transaction when given.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using SecretariatModel;

namespace SecretariatDAL
{
    public static class StructuresDAL
    {
        /// <summary>The unit with id GstID, or null.</summary>
        public static StructuresModel Select(Guid GstID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT stName FROM dbo.Structures WHERE GstID = @GstID";
            cmd.Parameters.AddWithValue("@GstID", GstID);
            StructuresModel model = null;
            // Only stName and only the first row are read; the reader is disposed before the
            // command is handed to Close, and an unknown id leaves the model null.
            using (SqlDataReader dr = cmd.ExecuteReader())
                if (dr.Read()) model = new StructuresModel { stName = dr["stName"].ToString() };
            ModuleConnection.Close(cmd, sqlTran);
            return model;
        }
    }
}
