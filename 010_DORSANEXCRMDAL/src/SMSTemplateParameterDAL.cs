/*
 * Maps template parameter rows to SMSTemplateParameterModel objects; each row is tied to a
 * template by GTemplateID and carries a name and an OrderNo. Most methods call stored procedures
 * through a command from DorsanexConnectionManager.ConfigureCommand and hand the connection back
 * to CloseConnection with the transaction in a finally block. The two SMSActionToParameter methods
 * instead run inline SQL that reads or deletes link rows referring to a parameter by GParameterID,
 * and they use their own converter. Every call passes its optional connection and transaction to
 * ConfigureCommand, so related calls can share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMModel;
using System.Data.SqlClient;
using System.Data;



namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Has only static methods and no state. Both converters are private and are used only by the
    /// readers in this class.
    /// </summary>
    public sealed class SMSTemplateParameterDAL
    {
        /// <summary>
        /// Maps the reader's current row. GParameterID, GTemplateID and OrderNo keep the model's
        /// defaults when NULL, while a NULL ParameterName becomes "" because DBNull.ToString() is
        /// empty. OrderNo goes through Int32.Parse on its string form, so a stored 3 becomes "3"
        /// and then 3.
        /// </summary>
        private static SMSTemplateParameterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SMSTemplateParameterModel obj = new SMSTemplateParameterModel();
            if (iDataReader["GParameterID"] != DBNull.Value)
                obj.GParameterID = new System.Guid(iDataReader["GParameterID"].ToString());
            if (iDataReader["GTemplateID"] != DBNull.Value)
                obj.GTemplateID = new System.Guid(iDataReader["GTemplateID"].ToString());
            obj.ParameterName = iDataReader["ParameterName"].ToString();
            if (iDataReader["OrderNo"] != DBNull.Value)
                obj.OrderNo = Int32.Parse(iDataReader["OrderNo"].ToString());

            return obj;
        }
        /// <summary>
        /// Inserts a parameter under the key the caller supplies. Unlike the template Insert, no
        /// Guid is generated here, so an empty GParameterID reaches the procedure as DBNull.
        /// </summary>
        public static void Insert(SMSTemplateParameterModel SMSTemplateParameter, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterInsert";
            command.CommandType = CommandType.StoredProcedure;
            if (SMSTemplateParameter.GParameterID == null || SMSTemplateParameter.GParameterID == new Guid())
            {
                command.Parameters.AddWithValue("@GParameterID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GParameterID", SMSTemplateParameter.GParameterID);
            }
            // An empty template key is also sent as DBNull rather than as a zero Guid.
            if (SMSTemplateParameter.GTemplateID == null || SMSTemplateParameter.GTemplateID == new Guid())
            {
                command.Parameters.AddWithValue("@GTemplateID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GTemplateID", SMSTemplateParameter.GTemplateID);
            }
            if (SMSTemplateParameter.ParameterName == null)
            {
                command.Parameters.AddWithValue("@ParameterName", "");
            }
            else
            {
                command.Parameters.AddWithValue("@ParameterName", SMSTemplateParameter.ParameterName);
            }
            // OrderNo is sent as given. No range or uniqueness check is made here.
            command.Parameters.AddWithValue("@OrderNo", SMSTemplateParameter.OrderNo);

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Loads one parameter by its own key. It returns null when no row matches and otherwise
        /// maps only the first row.
        /// </summary>
        public static SMSTemplateParameterModel Select(Guid gParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GParameterID", gParameterID);
            SMSTemplateParameterModel o = null;
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                if (dr.Read())
                {
                    o = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return o;
        }
        /// <summary>
        /// Returns the parameters of all templates in one list; SelectByGTemplateID returns a
        /// single template's set. An empty table yields an empty list.
        /// </summary>
        public static List<SMSTemplateParameterModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<SMSTemplateParameterModel> lstReport = new List<SMSTemplateParameterModel>();
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                while (dr.Read())
                {
                    lstReport.Add(ConvertDataRowToObject(dr));
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstReport;
        }

        /// <summary>
        /// Runs the same procedure as SelectAll but returns the untyped DataSet from ExecuteDataset
        /// instead of models.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        /// <summary>
        /// Rewrites a parameter's name, order and template link through
        /// usp_SMSTemplateParameterUpdate. The empty-key rules are the same as in Insert, so an
        /// empty GParameterID is sent as DBNull.
        /// </summary>
        public static void Update(SMSTemplateParameterModel SMSTemplateParameter, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterUpdate";
            command.CommandType = CommandType.StoredProcedure;
            if (SMSTemplateParameter.GParameterID == null || SMSTemplateParameter.GParameterID == new Guid())
            {
                command.Parameters.AddWithValue("@GParameterID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GParameterID", SMSTemplateParameter.GParameterID);
            }
            if (SMSTemplateParameter.GTemplateID == null || SMSTemplateParameter.GTemplateID == new Guid())
            {
                command.Parameters.AddWithValue("@GTemplateID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GTemplateID", SMSTemplateParameter.GTemplateID);
            }
            if (SMSTemplateParameter.ParameterName == null)
            {
                command.Parameters.AddWithValue("@ParameterName", "");
            }
            else
            {
                command.Parameters.AddWithValue("@ParameterName", SMSTemplateParameter.ParameterName);
            }
            command.Parameters.AddWithValue("@OrderNo", SMSTemplateParameter.OrderNo);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes one parameter row by key. It does not call
        /// DeleteSMSActionToParameterByGParameterID, so the parameter's SMSActionToParameter link
        /// rows must be removed separately.
        /// </summary>
        public static void Delete(Guid gParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GParameterID", gParameterID);

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Lists the parameters owned by one template. The list keeps the order in which the
        /// procedure returns rows; this code does not sort by OrderNo.
        /// </summary>
        public static List<SMSTemplateParameterModel> SelectByGTemplateID(Guid GTemplateID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterSelectByGTemplateID";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GTemplateID", GTemplateID);
            command.CommandType = CommandType.StoredProcedure;
            List<SMSTemplateParameterModel> lstReport = new List<SMSTemplateParameterModel>();
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                while (dr.Read())
                {
                    lstReport.Add(ConvertDataRowToObject(dr));
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstReport;
        }

        /// <summary>
        /// Removes all parameters of one template in a single procedure call. The row count is not
        /// checked, so a template with no parameters completes without error.
        /// </summary>
        public static void DeleteByGTemplateId(Guid GTemplateID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateParameterDeleteByGTemplateId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GTemplateID", GTemplateID);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes the link rows for one parameter using inline SQL. CommandType is left as
        /// ConfigureCommand returns it and must be Text for this statement to run. The key is still
        /// bound as a parameter rather than joined into the string.
        /// </summary>
        public static void DeleteSMSActionToParameterByGParameterID(Guid GParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "Delete  from SMSActionToParameter WHERE GParameterID = @GParameterID";
            command.Parameters.AddWithValue("@GParameterID", GParameterID);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Reads the link rows for one parameter with SELECT *. ConvertDataRowToObjectActionToParam
        /// picks its three columns by name, so any other columns are ignored. No matching rows
        /// gives an empty list.
        /// </summary>
        public static List<SMSActionToParameterModel> SelectSMSActionToParameterByGParameterID(Guid GParameterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM SMSActionToParameter WHERE GParameterID = @GParameterID";
            command.Parameters.AddWithValue("@GParameterID", GParameterID);
            List<SMSActionToParameterModel> lstReport = new List<SMSActionToParameterModel>();
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                while (dr.Read())
                {
                    lstReport.Add(ConvertDataRowToObjectActionToParam(dr));
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstReport;
        }


        /// <summary>
        /// Maps a link row without any DBNull checks, so all three columns must hold a value. A
        /// NULL reads as "", new Guid("") throws a FormatException, and that exception leaves the
        /// read loop after the finally block closes the reader.
        /// </summary>
        private static SMSActionToParameterModel ConvertDataRowToObjectActionToParam(IDataReader dr)
        {
            SMSActionToParameterModel curTable = new SMSActionToParameterModel();
            curTable.GParameterID = new Guid(dr["GParameterID"].ToString());
            curTable.ActionFieldID = new Guid(dr["ActionFieldID"].ToString());
            curTable.SMSActionToParameterID = new Guid(dr["SMSActionToParameterID"].ToString());
            return curTable;
        }
    }
}
