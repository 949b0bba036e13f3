/*
 * Maps rows of the CRMDefect table to DefectModel objects and back, mostly through stored
 * procedures and, for numbering and code checks, through inline parameterised SQL. Every public
 * method gets its command from DorsanexConnectionManager.ConfigureCommand, which opens a
 * connection when none is passed. In a finally block each method then hands that connection to
 * CloseConnection, which closes it only when no transaction was given. Readers go through the
 * shared ConvertDataRowToObject, so every query feeding it must return the DefectID, GDefectID,
 * GDefectGroupID, DefectCode and DefectTitle columns. Most methods send a default Guid argument as
 * SQL NULL, while IsDuplicateCode sends it as a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds only static methods, and callers control connection and transaction lifetime through
    /// the optional parameters. A connection passed in without a transaction is closed after each
    /// call, and ConfigureCommand reopens it on the next call because it checks for a state other
    /// than Open.
    /// </summary>
    public sealed class DefectDAL
    {
        /// <summary>
        /// Reads the reader's current row into a new model. Integer and Guid columns are turned to
        /// text and parsed, and a NULL there is skipped, leaving the model's default (0 or
        /// Guid.Empty). Text columns are copied as-is, and a NULL one becomes an empty string
        /// because DBNull.ToString returns one. A column the result set lacks makes the reader's
        /// indexer throw.
        /// </summary>
        private static DefectModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DefectModel oCRMDefect = new DefectModel();
            if (iDataReader["DefectID"] != DBNull.Value) oCRMDefect.DefectID = int.Parse(iDataReader["DefectID"].ToString());
            if (iDataReader["GDefectID"] != DBNull.Value) oCRMDefect.GDefectID = new Guid(iDataReader["GDefectID"].ToString());
            if (iDataReader["GDefectGroupID"] != DBNull.Value) oCRMDefect.GDefectGroupID = new Guid(iDataReader["GDefectGroupID"].ToString());
            oCRMDefect.DefectCode = iDataReader["DefectCode"].ToString();
            oCRMDefect.DefectTitle = iDataReader["DefectTitle"].ToString();
            return oCRMDefect;
        }
        /// <summary>
        /// Sends only the group Guid, code and title. DefectID and GDefectID of the model are not
        /// passed, so the new key comes from the first column of the first row that
        /// usp_CRMDefectInsert returns. An unset GDefectGroupID goes in as NULL.
        /// </summary>
        public static Guid Insert(DefectModel crmdefectModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            if (crmdefectModel.GDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectCode", crmdefectModel.DefectCode);
            cmd.Parameters.AddWithValue("@DefectTitle", crmdefectModel.DefectTitle);
            // The scalar is converted to a string and parsed as a Guid. If the procedure returns
            // no row, the empty string fails to parse and a FormatException is thrown.
            Guid result;
            try
            {
                result = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // Runs whether ExecuteScalar or the Guid parse succeeds or throws, so a connection
                // opened for this call is not left open. Inside a transaction it stays open for
                // the caller.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Returns the first row of usp_CRMDefectSelect as a model, or null when the procedure
        /// returns no row; any further rows are ignored. A default Guid reaches the procedure as
        /// NULL, and what comes back for NULL is decided on the server.
        /// </summary>
        public static DefectModel Select(Guid gDefectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectID", gDefectID);
            IDataReader dataReader = null;
            DefectModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // The reader is closed before the connection. Inside a transaction the connection
                // stays open, and an open reader would block the next command run on it.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Does the same lookup as the Guid overload but by the integer DefectID, through
        /// usp_CRMDefectSelectByCRMDefectId. The int is always sent as a value, so 0 is searched
        /// for rather than turned into NULL.
        /// </summary>
        public static DefectModel Select(int defectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectSelectByCRMDefectId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectID", defectID);
            IDataReader dataReader = null;
            DefectModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Collects every row usp_CRMDefectSelectByGDefectGroupID returns, in the procedure's
        /// order. The list starts empty before the query, so no match yields an empty list, not
        /// null.
        /// </summary>
        public static List<DefectModel> SelectByGDefectGroupID(Guid gDefectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectSelectByGDefectGroupID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
            List<DefectModel> crmdefectCollection = new List<DefectModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmdefectCollection.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmdefectCollection;
        }
        /// <summary>
        /// Returns the raw scalar of usp_CRMDefectSelectByGDefectGroupIDTop without conversion.
        /// That is the first column of the first row, null when there are no rows, and DBNull.Value
        /// when that cell is NULL, so callers must handle all three.
        /// </summary>
        public static object SelectByGDefectGroupIDTop(Guid gDefectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectSelectByGDefectGroupIDTop";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
            object Count_CRMdefect;
            try
            {
                Count_CRMdefect = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return Count_CRMdefect;
        }
        /// <summary>
        /// Loads every defect from usp_CRMDefectSelectAll into a list, which is empty when the
        /// table has no rows.
        /// </summary>
        public static List<DefectModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<DefectModel> crmdefectCollection = new List<DefectModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    DefectModel oCRMDefect = ConvertDataRowToObject(dataReader);
                    oCRMDefect.DefectCode = dataReader["DefectCode"].ToString();
                    oCRMDefect.DefectTitle = dataReader["DefectTitle"].ToString();
                    crmdefectCollection.Add(oCRMDefect);
                }
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmdefectCollection;
        }
        /// <summary>
        /// Sends every field of the model, including both the integer DefectID and GDefectID, to
        /// usp_CRMDefectUpdate; which key selects the row is decided by the procedure. Unset Guids
        /// go as NULL. ExecuteNonQuery's affected-row count is discarded, so updating a missing row
        /// raises nothing here.
        /// </summary>
        public static void Update(DefectModel crmdefectModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectID", crmdefectModel.DefectID);
            if (crmdefectModel.GDefectID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectID", crmdefectModel.GDefectID);
            if (crmdefectModel.GDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectCode", crmdefectModel.DefectCode);
            cmd.Parameters.AddWithValue("@DefectTitle", crmdefectModel.DefectTitle);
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
        /// Deletes through usp_CRMDefectDelete, with a default Guid sent as NULL. The affected-row
        /// count is ignored, so an unknown Guid passes silently.
        /// </summary>
        public static void Delete(Guid gDefectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectID", gDefectID);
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
        /// Passes the group Guid to usp_CRMDefectDeleteByGDefectGroupID, with a default Guid sent
        /// as NULL. Which rows go is decided by the procedure, and their count is not reported
        /// back.
        /// </summary>
        public static void DeleteByGDefectGroupID(Guid gDefectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectDeleteByGDefectGroupID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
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
        /// Proposes the next code as the highest numeric DefectCode plus one, left-padded with
        /// zeros to five characters. Codes 00007 and 00041 give 42 and return "00042", and an empty
        /// table gives ISNULL(NULL, 0) + 1 = 1 and returns "00001". A maximum of 123456 gives
        /// 123457, which PadLeft leaves at six digits. The number is only read, not reserved, so a
        /// second call before the first code is saved returns the same value.
        /// </summary>
        public static string GetNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string result = "";
            // Any failure, including a code that cannot be cast to INT, returns an empty string
            // instead of throwing.
            SqlCommand cmd = null;
            try
            {
                // The CAST runs in SQL, so leading zeros do not matter: "00041" counts as 41.
                string sql = "SELECT ISNULL(MAX(CAST(DefectCode AS INT)), 0) + 1 FROM CRMDefect";
                cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
                cmd.CommandText = sql;
                result = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            catch { }
            finally
            {
                // cmd stays null if ConfigureCommand itself throws, and then there is no
                // connection to close.
                if (cmd != null) DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Reports whether another defect, one with a different GDefectId, already uses DefectCode.
        /// The Guid is sent as a value even when it is default, so a record not yet saved still
        /// gets a real comparison rather than a comparison with NULL, which no row passes.
        /// </summary>
        public static bool IsDuplicateCode(string DefectCode, Guid GDefectId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMDefect WHERE DefectCode = @DefectCode AND GDefectId <> @GDefectId";
            cmd.Parameters.AddWithValue("@GDefectId", GDefectId);
            cmd.Parameters.AddWithValue("@DefectCode", DefectCode);
            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // ExecuteScalar returns null when no row matches, giving false. The query selects the
            // literal 1, so a match reads as "1" and gives true.
            if (result != null && result.ToString() == "1") return true;
            return false;
        }
        /// <summary>
        /// Returns one defect with this code, or null if none exists, and SELECT * must expose the
        /// columns ConvertDataRowToObject reads. With TOP 1 and no ORDER BY, the server picks which
        /// row comes back when several share the code.
        /// </summary>
        public static DefectModel SelectByDefectCode(string DefectCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT TOP 1 * FROM CRMDefect WHERE DefectCode = @DefectCode";
            cmd.Parameters.AddWithValue("@DefectCode", DefectCode);
            IDataReader dataReader = null;
            DefectModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
    }
}
