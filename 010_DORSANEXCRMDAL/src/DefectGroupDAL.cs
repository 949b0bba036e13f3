/*
 * Maps rows of the CRMDefectGroup table to DefectGroupModel objects through stored procedures,
 * plus inline SQL for numbering and code checks. Each method builds its command with
 * DorsanexConnectionManager.ConfigureCommand and runs it. In a finally block it then closes any
 * reader before calling CloseConnection, which closes the connection only when no transaction was
 * passed. Results pass through ConvertDataRowToObject, so each query must return the
 * DefectGroupID, GDefectGroupID, DefectGroupCode and DefectGroupTitle columns. The group Guid read
 * here is the value DefectDAL's group queries take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    public sealed class DefectGroupDAL
    {
        /// <summary>
        /// Fills a new group model from the reader's current row. A NULL integer or Guid key is
        /// skipped and keeps its default, 0 or Guid.Empty, and NULL text becomes an empty string
        /// through DBNull.ToString.
        /// </summary>
        private static DefectGroupModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DefectGroupModel oCRMDefectGroup = new DefectGroupModel();
            if (iDataReader["DefectGroupID"] != DBNull.Value) oCRMDefectGroup.DefectGroupID = int.Parse(iDataReader["DefectGroupID"].ToString());
            if (iDataReader["GDefectGroupID"] != DBNull.Value) oCRMDefectGroup.GDefectGroupID = new Guid(iDataReader["GDefectGroupID"].ToString());
            oCRMDefectGroup.DefectGroupCode = iDataReader["DefectGroupCode"].ToString();
            oCRMDefectGroup.DefectGroupTitle = iDataReader["DefectGroupTitle"].ToString();
            return oCRMDefectGroup;
        }
        /// <summary>
        /// Creates a group from the code and title only, so the keys of the passed model are
        /// ignored. The new Guid comes from the first column returned by usp_CRMDefectGroupInsert,
        /// read through Convert.ToString and parsed.
        /// </summary>
        public static Guid Insert(DefectGroupModel crmdefectgroupModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupCode", crmdefectgroupModel.DefectGroupCode);
            cmd.Parameters.AddWithValue("@DefectGroupTitle", crmdefectgroupModel.DefectGroupTitle);
            // If no row is returned, the empty string fails to parse, and the exception is thrown
            // after the connection is closed.
            Guid result;
            try
            {
                result = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Returns the group with this Guid, or null when the procedure returns no row. A default
        /// Guid goes to the procedure as NULL.
        /// </summary>
        public static DefectGroupModel Select(Guid gDefectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
            IDataReader dataReader = null;
            DefectGroupModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read()) result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // Closing the reader before the connection keeps a transaction's connection usable
                // for the caller's next command.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Looks up a group by its integer DefectGroupID through a separate procedure. 0 is sent as
        /// a value, unlike the Guid overload, which turns its default into NULL.
        /// </summary>
        public static DefectGroupModel Select(int defectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupSelectByCRMDefectGroupId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupID", defectGroupID);
            IDataReader dataReader = null;
            DefectGroupModel result = null;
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
        /// Returns every group from usp_CRMDefectGroupSelectAll, or an empty list when there are
        /// none.
        /// </summary>
        public static List<DefectGroupModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<DefectGroupModel> crmdefectgroupCollection = new List<DefectGroupModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmdefectgroupCollection.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmdefectgroupCollection;
        }
        /// <summary>
        /// Passes both keys plus code and title to usp_CRMDefectGroupUpdate, and the procedure
        /// decides which key selects the row. An unset GDefectGroupID goes as NULL, and no row
        /// count is checked, so a missing group raises nothing here.
        /// </summary>
        public static void Update(DefectGroupModel crmdefectgroupModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupID", crmdefectgroupModel.DefectGroupID);
            if (crmdefectgroupModel.GDefectGroupID == default(Guid)) cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value); else cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectgroupModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectGroupCode", crmdefectgroupModel.DefectGroupCode);
            cmd.Parameters.AddWithValue("@DefectGroupTitle", crmdefectgroupModel.DefectGroupTitle);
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
        /// Deletes only through usp_CRMDefectGroupDelete and does not call
        /// DefectDAL.DeleteByGDefectGroupID. What happens to defects in the group is therefore left
        /// to the database.
        /// </summary>
        public static void Delete(Guid gDefectGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDefectGroupDelete";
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
        /// Returns the highest numeric DefectGroupCode plus one, zero-padded to five characters: a
        /// maximum of 9 gives "00010", and an empty table gives "00001". The inner finally closes
        /// the connection first. The outer catch then turns any error, such as a code that cannot
        /// be cast to INT, into an empty string, and also catches a failure in ConfigureCommand.
        /// </summary>
        public static string GetNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string result = "";
            try
            {
                string sql = "SELECT ISNULL(MAX(CAST(DefectGroupCode AS INT)), 0) + 1 FROM CRMDefectGroup";
                SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
                cmd.CommandText = sql;
                try
                {
                    result = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                }
            }
            catch { }
            return result;
        }
        /// <summary>
        /// Returns true when a group with a different GDefectGroupId already has this code. The
        /// Guid is always sent as a value, so a group not yet saved is still compared against
        /// existing groups instead of against NULL. A null scalar means no match and gives false.
        /// </summary>
        public static bool IsDuplicateCode(string DefectGroupCode, Guid GDefectGroupId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMDefectGroup WHERE DefectGroupCode = @DefectGroupCode AND GDefectGroupId <> @GDefectGroupId";
            cmd.Parameters.AddWithValue("@GDefectGroupId", GDefectGroupId);
            cmd.Parameters.AddWithValue("@DefectGroupCode", DefectGroupCode);
            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            if (result != null && result.ToString() == "1") return true;
            return false;
        }
    }
}
