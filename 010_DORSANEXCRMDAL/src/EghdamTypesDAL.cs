/*
 * Reads and writes EghdamTypes rows, each with an integer id, a Guid id, an optional parent Guid,
 * a Code and a Name. Commands come from DorsanexConnectionManager.ConfigureCommand and are
 * released in finally blocks through CloseConnection, which closes the connection only outside a
 * transaction. Unlike the defect classes, these methods take loose values instead of a model and
 * send every Guid as a value, so Guid.Empty is never turned into NULL. Tekrarinabudanekod runs
 * inline SQL to find another row with the same Code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    public sealed class EghdamTypesDAL
    {
        private static EghdamTypesModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            EghdamTypesModel oEghdamTypes = new EghdamTypesModel();
            // These two columns have no NULL check, and a NULL makes int.Parse or the Guid
            // constructor throw FormatException. Every query feeding this method must therefore
            // return them filled, and only the parent Guid may be NULL.
            oEghdamTypes.EghdamTypesID = int.Parse(iDataReader["EghdamTypesID"].ToString());
            oEghdamTypes.GEghdamTypesID = new Guid(iDataReader["GEghdamTypesID"].ToString());
            if (iDataReader["GEghdamTypesParentID"] != DBNull.Value) oEghdamTypes.GEghdamTypesParentID = new Guid(iDataReader["GEghdamTypesParentID"].ToString());
            oEghdamTypes.Code = iDataReader["Code"].ToString();
            oEghdamTypes.Name = iDataReader["Name"].ToString();
            return oEghdamTypes;
        }
        /// <summary>
        /// Inserts with the parent Guid sent as given, so Guid.Empty reaches the procedure as a
        /// real value, not NULL. The new Guid is the first column of the procedure's first row.
        /// </summary>
        public static Guid Insert(Guid GEghdamTypesParentID,string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_EghdamTypesInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GEghdamTypesParentID", GEghdamTypesParentID);
            cmd.Parameters.AddWithValue("@Code", code);
            cmd.Parameters.AddWithValue("@Name", name);
            Guid result;
            try
            {
                // ToString is called directly on the scalar, so a procedure that returns no row
                // throws NullReferenceException before any parse.
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Returns the row for this Guid, or null when the procedure returns none. Guid.Empty is
        /// sent as a value.
        /// </summary>
        public static EghdamTypesModel Select(Guid GeghdamTypesID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_EghdamTypesSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GEghdamTypesID", GeghdamTypesID);
            IDataReader dataReader = null;
            EghdamTypesModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Returns every row of usp_EghdamTypesSelectAll in the procedure's order, or an empty
        /// list.
        /// </summary>
        public static List<EghdamTypesModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_EghdamTypesSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<EghdamTypesModel> EghdamTypesCollection = new List<EghdamTypesModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    EghdamTypesCollection.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return EghdamTypesCollection;
        }
        /// <summary>
        /// Writes parent, code and name for the row named by GeghdamTypesID through
        /// usp_EghdamTypesUpdate. No affected-row count is checked, so a missing row raises
        /// nothing.
        /// </summary>
        public static void Update(Guid GeghdamTypesID, Guid GeghdamTypesParentID, string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_EghdamTypesUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GEghdamTypesID", GeghdamTypesID);
            cmd.Parameters.AddWithValue("@GEghdamTypesParentID", GeghdamTypesParentID);
            cmd.Parameters.AddWithValue("@Code", code);
            cmd.Parameters.AddWithValue("@Name", name);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Deletes by Guid alone, and what happens to rows whose parent is this one is left to the
        /// procedure and the database.
        /// </summary>
        public static void Delete(Guid GeghdamTypesID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_EghdamTypesDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GEghdamTypesID", GeghdamTypesID);


            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Looks for a row with the given Code but a different GEghdamTypesID and returns the first
        /// one read. When none exists it returns a freshly constructed model rather than null, so
        /// callers must inspect its fields to tell a match from no match. With several matches the
        /// server picks which comes first, since the query has no ORDER BY.
        /// </summary>
        public static EghdamTypesModel Tekrarinabudanekod(string Code, Guid GEghdamTypesID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM EghdamTypes WHERE Code = @Code AND GEghdamTypesID != @GEghdamTypesID";

            cmd.Parameters.AddWithValue("@Code", Code);
            cmd.Parameters.AddWithValue("@GEghdamTypesID", GEghdamTypesID);
            IDataReader dataReader = null;
            // This empty model is what comes back when Read finds no row.
            var Dat=new EghdamTypesModel();
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) Dat= ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return Dat;

        }
    }
}
