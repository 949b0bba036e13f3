/*
 * Maps SMS template rows to SMSTemplateModel objects through a set of static stored-procedure
 * calls. Each public method gets its SqlCommand from DorsanexConnectionManager.ConfigureCommand,
 * passing the optional connection, transaction and database name. It then sets a procedure name
 * and parameters, runs the command, and hands the connection back to CloseConnection together with
 * the transaction. Every read goes through ConvertDataRowToObject, so each select procedure must
 * return the column names that method reads. Writes send null strings as empty strings and empty
 * Guid links as DBNull.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMModel;
using System.Data.SqlClient;
using System.Data;



namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no fields and only static methods. Each call builds its own command, so calls share a
    /// caller's connection or transaction only through the optional parameters.
    /// </summary>
    public sealed class SMSTemplateDAL
    {
        /// <summary>
        /// Copies the reader's current row into a new model, so the caller must already have called
        /// Read. Guid and Boolean columns are parsed from their string form and keep the model's
        /// defaults when NULL: a bit value of 1 reads as "True", and Boolean.Parse turns that into
        /// true. Text columns have no NULL check; DBNull.ToString() returns an empty string, so a
        /// NULL TemplateName becomes "".
        /// </summary>
        private static SMSTemplateModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SMSTemplateModel obj = new SMSTemplateModel();
            if (iDataReader["GTemplateID"] != DBNull.Value)
                obj.GTemplateID = new System.Guid(iDataReader["GTemplateID"].ToString());
            if (iDataReader["GActionTableID"] != DBNull.Value)
                obj.GActionTableID = new System.Guid(iDataReader["GActionTableID"].ToString());
            obj.TemplateName = iDataReader["TemplateName"].ToString();
            obj.TemplateText = iDataReader["TemplateText"].ToString();
            obj.TemplateId = iDataReader["TemplateId"].ToString();
            if (iDataReader["Active"] != DBNull.Value)
                obj.Active = Boolean.Parse(iDataReader["Active"].ToString());
            if (iDataReader["SMS"] != DBNull.Value)
                obj.SMS = Boolean.Parse(iDataReader["SMS"].ToString());
            if (iDataReader["WhatsApp"] != DBNull.Value)
                obj.WhatsApp = Boolean.Parse(iDataReader["WhatsApp"].ToString());

            return obj;
        }
        /// <summary>
        /// Inserts a new template and returns its key. The Guid is created here rather than in the
        /// database and is written back onto the passed model. Any GTemplateID the caller set
        /// beforehand is replaced, and the model carries the new key after the call.
        /// </summary>
        public static Guid Insert(SMSTemplateModel SMSTemplate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateInsert";
            command.CommandType = CommandType.StoredProcedure;
            SMSTemplate.GTemplateID = Guid.NewGuid();
            command.Parameters.AddWithValue("@GTemplateID", SMSTemplate.GTemplateID);
            
            // A null string is sent as "" rather than DBNull. Update follows the same rule, so
            // templates written through this class store "" in these columns instead of NULL.
            if (SMSTemplate.TemplateName == null)
            {
                command.Parameters.AddWithValue("@TemplateName", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateName", SMSTemplate.TemplateName);
            }
            if (SMSTemplate.TemplateText == null)
            {
                command.Parameters.AddWithValue("@TemplateText", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateText", SMSTemplate.TemplateText);
            }
            if (SMSTemplate.TemplateId == null)
            {
                command.Parameters.AddWithValue("@TemplateId", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateId", SMSTemplate.TemplateId);
            }
            // A missing action-table link, whether null or an empty Guid, is stored as NULL rather
            // than as a zero Guid.
            if (SMSTemplate.GActionTableID == null || SMSTemplate.GActionTableID == new Guid())
            {
                command.Parameters.AddWithValue("@GActionTableID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GActionTableID", SMSTemplate.GActionTableID);
            }

            command.Parameters.AddWithValue("@Active", SMSTemplate.Active);
            command.Parameters.AddWithValue("@SMS", SMSTemplate.SMS);
            command.Parameters.AddWithValue("@WhatsApp", SMSTemplate.WhatsApp);

            try
            {
                // The affected-row count is ignored. A database error propagates to the caller
                // after the finally block has handed the connection back.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return SMSTemplate.GTemplateID;
        }
        /// <summary>
        /// Asks usp_SMSTemplateSelectByTemplateId whether a template code is already in use and
        /// reads the answer from the first column of the first row.
        /// </summary>
        public static bool ExistsTemplateId(string TemplateId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateSelectByTemplateId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@TemplateId", TemplateId);
            bool r = false;
            try
            {
                // ExecuteScalar returns null when the procedure yields no rows, which leaves r
                // false. Any other value is parsed from its string form, so a bit 1 gives "True"
                // and then true.
                object o = command.ExecuteScalar();
                if (o != null)
                    r = Boolean.Parse(o.ToString());
            }
            catch(Exception e)
            {
                // Any exception ends here and is reported as false, including a FormatException
                // from a DBNull value, which reads as "" and which Boolean.Parse rejects. So false
                // covers both "not found" and a failed query.
                r = false;
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return r;
        }
        /// <summary>
        /// Loads one template by key and returns null when no row matches. If the procedure returns
        /// several rows, only the first is mapped.
        /// </summary>
        public static SMSTemplateModel Select(Guid gTemplateID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GTemplateID", gTemplateID);
            IDataReader dr = null;
            SMSTemplateModel o = null;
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
                // The reader is closed before the connection is handed back. dr is still null if
                // ExecuteReader threw, which is why it is checked first.
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return o;
        }
        /// <summary>
        /// Works the same way as Select but finds the template by its action-table link. When
        /// several templates share one link, only the first row returned is used.
        /// </summary>
        public static SMSTemplateModel SelectByGActionTableID(Guid GActionTableID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateSelectByGActionTableID";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GActionTableID", GActionTableID);
            IDataReader dr = null;
            SMSTemplateModel o = null;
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
        /// Returns every template in the order the procedure yields them. The list is created up
        /// front, so an empty table gives an empty list rather than null.
        /// </summary>
        public static List<SMSTemplateModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<SMSTemplateModel> lstReport = new List<SMSTemplateModel>();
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
            command.CommandText = "usp_SMSTemplateSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        /// <summary>
        /// Writes all fields of an existing template through usp_SMSTemplateUpdate. Unlike Insert,
        /// it keeps the model's GTemplateID and sends an empty key as DBNull. Stored-procedure
        /// parameters are bound by name, so listing them in a different order from Insert has no
        /// effect.
        /// </summary>
        public static void Update(SMSTemplateModel SMSTemplate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateUpdate";
            command.CommandType = CommandType.StoredProcedure;
            if (SMSTemplate.GTemplateID == null || SMSTemplate.GTemplateID == new Guid())
            {
                command.Parameters.AddWithValue("@GTemplateID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GTemplateID", SMSTemplate.GTemplateID);
            }
            if (SMSTemplate.TemplateName == null)
            {
                command.Parameters.AddWithValue("@TemplateName", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateName", SMSTemplate.TemplateName);
            }
            if (SMSTemplate.TemplateText == null)
            {
                command.Parameters.AddWithValue("@TemplateText", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateText", SMSTemplate.TemplateText);
            }
            if (SMSTemplate.GActionTableID == null || SMSTemplate.GActionTableID == new System.Guid())
            {
                command.Parameters.AddWithValue("@GActionTableID", DBNull.Value);
            }
            else
            {
                command.Parameters.AddWithValue("@GActionTableID", SMSTemplate.GActionTableID);
            }
            if (SMSTemplate.TemplateId == null)
            {
                command.Parameters.AddWithValue("@TemplateId", "");
            }
            else
            {
                command.Parameters.AddWithValue("@TemplateId", SMSTemplate.TemplateId);
            }
            command.Parameters.AddWithValue("@Active", SMSTemplate.Active);
            command.Parameters.AddWithValue("@SMS", SMSTemplate.SMS);
            command.Parameters.AddWithValue("@WhatsApp", SMSTemplate.WhatsApp);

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
        /// Deletes one template by key. The row count is not checked, so a key that matches nothing
        /// completes without error here.
        /// </summary>
        public static void Delete(Guid gTemplateID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_SMSTemplateDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GTemplateID", gTemplateID);

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
    }
}
