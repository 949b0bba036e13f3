/*
 * Maps the marketing-campaign table to CrmMarketingModel through stored procedures, plus one
 * inline query that proposes the next campaign number. Every public method follows the same
 * sequence: get a command from DorsanexConnectionManager.ConfigureCommand, set the procedure and
 * its parameters, execute, then pass the command's connection and the transaction to
 * CloseConnection inside a finally block. Reads go through ConvertDataRowToObject, so every select
 * procedure must return the columns it indexes. Insert returns the GUID that Select, Update and
 * Delete take as their key; the integer CrmMarketingID is only read back.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Static data-access methods for marketing campaigns; each call builds its own command through
    /// DorsanexConnectionManager and can join a caller's connection and transaction.
    /// </summary>
    public sealed class CrmMarketingDAL
    {
        /// <summary>
        /// Copies the current reader row into a new model by column name, so Read must already have
        /// returned true. A NULL column becomes an empty string through ToString, which
        /// Int32.Parse, the Guid constructor and DateTime.Parse reject with FormatException; the
        /// string fields just receive "".
        /// </summary>
        private static CrmMarketingModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmMarketingModel crmMarketingModel = new CrmMarketingModel();

            crmMarketingModel.CrmMarketingID = Int32.Parse(iDataReader["CrmMarketingID"].ToString());
            crmMarketingModel.GCrmMarketingID = new Guid(iDataReader["GCrmMarketingID"].ToString());
            crmMarketingModel.CrmMarketingNo = iDataReader["CrmMarketingNo"].ToString();
            // The value goes to text in the current culture and is parsed back in that culture; if
            // the column holds a date-time, any fraction of a second is dropped on the way.
            crmMarketingModel.RegisterDate = DateTime.Parse(iDataReader["RegisterDate"].ToString());
            crmMarketingModel.AtfNo = iDataReader["AtfNo"].ToString();
            crmMarketingModel.CreatedBy = iDataReader["CreatedBy"].ToString();
            crmMarketingModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            crmMarketingModel.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            crmMarketingModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            crmMarketingModel.ListGoal = iDataReader["ListGoal"].ToString();

            return crmMarketingModel;
        }

        /// <summary>
        /// Adds one campaign through usp_CrmMarketingInsert and returns the GUID it yields. Only
        /// registerDate travels as a DateTime; the audit dates go as the strings given. With SqlCon
        /// and sqlTran supplied, the insert can share a transaction with the
        /// CrmMarketingDetailDAL.Insert calls for the same campaign.
        /// </summary>
        public static Guid Insert(
                String crmMarketingNo,
                DateTime registerDate,
                String atfNo,
                String createdBy,
                String createdDate,
                String lastUpdatedBy,
                String lastUpdatedDate,
                String listGoal,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // AddWithValue infers each SQL type from the .NET value; a null string leaves its
            // parameter without a value, which SQL Server reports as not supplied unless the
            // procedure gives it a default.
            sqlCommand.Parameters.AddWithValue("@CrmMarketingNo", crmMarketingNo);
            sqlCommand.Parameters.AddWithValue("@RegisterDate", registerDate);
            sqlCommand.Parameters.AddWithValue("@AtfNo", atfNo);
            sqlCommand.Parameters.AddWithValue("@CreatedBy", createdBy);
            sqlCommand.Parameters.AddWithValue("@CreatedDate", createdDate);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate);
            sqlCommand.Parameters.AddWithValue("@ListGoal", listGoal);

            Guid Id;
            try
            {
                // ExecuteScalar reads only the first column of the first row, so the procedure has
                // to select the new GUID there; an empty result gives null, which throws on
                // ToString before any Guid is built.
                Id = new Guid(sqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                // The transaction is passed so CloseConnection can tell a caller-owned connection from
                // one it may close; in a finally block, it is also reached when execution throws.
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return Id;
        }

        /// <summary>
        /// Returns null when the procedure yields no row; if it yields several, only the first is
        /// mapped.
        /// </summary>
        public static CrmMarketingModel Select(
            Guid GcrmMarketingID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);

            CrmMarketingModel crmMarketingModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                if (iDataReader.Read())
                    crmMarketingModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before CloseConnection so a shared connection is free
                // again; without multiple active result sets a connection allows only one open
                // reader.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmMarketingModel;
        }

        /// <summary>
        /// Maps rows in the order the procedure returns them; an empty table gives an empty list
        /// rather than null.
        /// </summary>
        public static List<CrmMarketingModel> SelectAll(
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            List<CrmMarketingModel> crmMarketingModelContainer = new List<CrmMarketingModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    crmMarketingModelContainer.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmMarketingModelContainer;
        }
        /// <summary>
        /// Overwrites every stored field of the campaign keyed by GcrmMarketingID, so callers must
        /// pass the current values of fields they mean to keep, CreatedBy and CreatedDate included.
        /// The row count from ExecuteNonQuery is discarded, so an unknown GUID goes unreported
        /// unless the procedure raises an error.
        /// </summary>
        public static void Update(Guid GcrmMarketingID,
                                  String crmMarketingNo,
                                  DateTime registerDate,
                                  String atfNo,
                                  String createdBy,
                                  String createdDate,
                                  String lastUpdatedBy,
                                  String lastUpdatedDate,
                                  String listGoal,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);
            sqlCommand.Parameters.AddWithValue("@CrmMarketingNo", crmMarketingNo);
            sqlCommand.Parameters.AddWithValue("@RegisterDate", registerDate);
            sqlCommand.Parameters.AddWithValue("@AtfNo", atfNo);
            sqlCommand.Parameters.AddWithValue("@CreatedBy", createdBy);
            sqlCommand.Parameters.AddWithValue("@CreatedDate", createdDate);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate);
            sqlCommand.Parameters.AddWithValue("@listGoal", listGoal);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes one campaign by GUID; the affected-row count is discarded. Its detail rows live
        /// in another table, handled by CrmMarketingDetailDAL.DeleteByCrmMarketingID.
        /// </summary>
        public static void Delete(Guid GcrmMarketingID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Proposes the next campaign number as text of at least six digits: the highest numeric
        /// CrmMarketingNo plus one.
        /// </summary>
        public static string SelectNewCode(
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // No CommandType is set, so this runs as text, the SqlCommand default. ISNULL turns
            // the NULL that MAX gives on an empty table into 0, so the first code is 1. Any
            // non-numeric CrmMarketingNo makes the CAST raise a conversion error.
            sqlCommand.CommandText = "SELECT ISNULL(MAX(CAST(CrmMarketingNo AS BIGINT)), 0) + 1 FROM CrmMarketing";

            string code;
            try
            {
                // PadLeft only pads: a maximum of 41 gives 42 and "000042", while 1234567 comes
                // back as all seven digits.
                code = sqlCommand.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return code;
        }
    }
}
