/*
 * Persists ServiceStatement records through stored procedures; only GetNewCode queries the table
 * directly. Insert and Update send a model's fields as parameters and turn an empty branch GUID
 * into SQL NULL. Select and SelectAll feed each returned row through one shared mapper that
 * tolerates NULL keys. Every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and releases it in a finally block with the caller's
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Has no fields. All members are static, so calls share nothing beyond the connection and
    /// transaction a caller passes in.
    /// </summary>
    public sealed class ServiceStatementDAL
    {
        /// <summary>
        /// Each GUID and integer column is checked for DBNull and left at its default when absent,
        /// so a row with a missing key still maps. The row must still expose every column named
        /// here, or the lookup by name throws.
        /// </summary>
        static ServiceStatementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ServiceStatementModel model = new ServiceStatementModel();
            if (iDataReader["GServiceStatementID"] != System.DBNull.Value) 
                model.GServiceStatementID = new Guid(iDataReader["GServiceStatementID"].ToString());

            if (iDataReader["ServiceStatementID"] != System.DBNull.Value)
                model.ServiceStatementID = int.Parse(iDataReader["ServiceStatementID"].ToString());

            model.StatementNo = iDataReader["StatementNo"].ToString();
            // Whatever the column's SQL type, the model receives its ToString text. A NULL becomes
            // an empty string, and a date type is formatted by the current culture.
            model.StatementDate = iDataReader["StatementDate"].ToString();
            if (iDataReader["GBranchId"] != System.DBNull.Value)
                model.GBranchId = new Guid(iDataReader["GBranchId"].ToString());

            if (iDataReader["BranchName"] != System.DBNull.Value)
                model.BranchName = iDataReader["BranchName"].ToString();


            model.StatementStartDate = iDataReader["StatementStartDate"].ToString();

            if (iDataReader["GCompanyID"] != System.DBNull.Value)
                model.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
            return model;
        }
        #region 
        /// <summary>
        /// Returns the GUID that usp_ServiceStatementInsert yields as its first value.
        /// </summary>
        public static Guid Insert(ServiceStatementModel servicestatementModel,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = @"usp_ServiceStatementInsert";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@StatementNo", servicestatementModel.StatementNo);
            command.Parameters.AddWithValue("@StatementDate", servicestatementModel.StatementDate);
            // Guid.Empty means no branch and is stored as NULL. GCompanyID, just below, has no
            // such check and is sent as given.
            if (servicestatementModel.GBranchId == default(Guid))
                command.Parameters.AddWithValue("@GBranchId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GBranchId", servicestatementModel.GBranchId);

            command.Parameters.AddWithValue("@StatementStartDate", servicestatementModel.StatementStartDate);
            command.Parameters.AddWithValue("@GCompanyID", servicestatementModel.GCompanyID);

            Guid NewGid;
            try
            {
                // Convert.ToString is applied to the scalar result, which must be a GUID in text
                // form for the constructor to succeed.
                NewGid = new Guid(System.Convert.ToString(command.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return NewGid;
        }


        /// <summary>
        /// Returns the mapped first row, or null when the procedure returns no rows.
        /// </summary>
        public static ServiceStatementModel Select(Guid GServiceStatementID,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GServiceStatementID", GServiceStatementID);
            IDataReader ireader = null;
            ServiceStatementModel ServiceStatement = null;
            try
            {
                ireader = command.ExecuteReader();
                if (ireader.Read())
                    ServiceStatement = ConvertDataRowToObject(ireader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, so the connection is
                // no longer held by an open reader.
                if (ireader != null)
                    ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return ServiceStatement;
        }
        
        /// <summary>
        /// Collects every row the procedure returns, in the procedure's order. No rows gives an
        /// empty list.
        /// </summary>
        public static List<ServiceStatementModel> SelectAll(SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<ServiceStatementModel> lstServiceStatement = new List<ServiceStatementModel>();
            IDataReader ireader = null;
            try
            {
                ireader = command.ExecuteReader();
                while (ireader.Read())
                    lstServiceStatement.Add(ConvertDataRowToObject(ireader));
            }
            finally
            {
                if (ireader != null)
                    ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstServiceStatement;
        }
        /// <summary>
        /// Sends both the GUID key and the integer ServiceStatementID. Which of them the procedure
        /// matches on is decided inside usp_ServiceStatementUpdate.
        /// </summary>
        public static void Update(ServiceStatementModel ServiceStatement,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GServiceStatementID", ServiceStatement.GServiceStatementID);
            command.Parameters.AddWithValue("@ServiceStatementID", ServiceStatement.ServiceStatementID);
            command.Parameters.AddWithValue("@StatementNo", ServiceStatement.StatementNo);
            command.Parameters.AddWithValue("@StatementDate", ServiceStatement.StatementDate);
            // Same branch rule as Insert, so a cleared branch is written back as NULL.
            if (ServiceStatement.GBranchId == default(Guid))
                command.Parameters.AddWithValue("@GBranchId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GBranchId", ServiceStatement.GBranchId);

            command.Parameters.AddWithValue("@StatementStartDate", ServiceStatement.StatementStartDate);
            command.Parameters.AddWithValue("@GCompanyID", ServiceStatement.GCompanyID);
            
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
        /// Any affected-row count is discarded, so deleting an unknown GUID gives no error here.
        /// </summary>
        public static void Delete(Guid GServiceStatementID,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GServiceStatementID", GServiceStatementID);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
        #endregion


        /// <summary>
        /// Proposes the next statement number: the largest StatementNo read as INT, plus one,
        /// padded with zeros to five characters. For example, a highest value of 00099 gives 100,
        /// returned as 00100. An empty table gives 1, returned as 00001. A result longer than five
        /// digits is returned unpadded. Every StatementNo must convert to INT, or the query fails.
        /// </summary>
        public static string GetNewCode(SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            string SqlQuery = "SELECT ISNULL(MAX(CAST(StatementNo AS INT)), 0) + 1 FROM ServiceStatement";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = SqlQuery;
            string NewID;
            try
            {
                // The query always yields one row because ISNULL replaces the MAX of an empty
                // table, so ExecuteScalar has a value to pad.
                NewID = command.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return NewID;
        }
    }
}
