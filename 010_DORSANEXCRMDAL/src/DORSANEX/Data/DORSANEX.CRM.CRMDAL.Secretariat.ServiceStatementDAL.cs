/*
 * Maps the ServiceStatement table to ServiceStatementModel objects through stored procedures for
 * insert, select by GUID, select all, update and delete, plus one inline query that proposes the
 * next statement number. Every public method builds its command with
 * DorsanexConnectionManager.ConfigureCommand from the optional connection and transaction. It runs
 * the command, then passes cmd.Connection and the transaction to
 * DorsanexConnectionManager.CloseConnection in a finally block, so that call runs whether the
 * command succeeds or throws. Select and SelectAll turn reader rows into models with
 * ConvertDataRowToObject, which must be called while the reader is positioned on a row.
 */
using System;
using DORSANEX.CRMDAL;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace DORSANEX.Data
{
    /// <summary>
    /// ServiceStatementDAL 的摘要描述
    /// </summary>
    public sealed class ServiceStatementDAL
    {
        /// <summary>
        /// Private constructor: the class only exposes static members, so no instance can be
        /// created.
        /// </summary>
        private ServiceStatementDAL()
        {

        }

        /// <summary>
        /// 轉換物件
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        private static DORSANEX.Model.ServiceStatementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Columns tested against DBNull keep the model's default when NULL. StatementNo,
            // StatementDate and StatementStartDate are not tested, so a NULL there becomes an
            // empty string through DBNull.ToString. GUID and integer values go through ToString
            // and are parsed back, so text that is not a valid GUID or Int32 throws here.
            DORSANEX.Model.ServiceStatementModel ServiceStatementValue = new DORSANEX.Model.ServiceStatementModel();

            // ServiceStatement.GServiceStatementID
            if (iDataReader["GServiceStatementID"] != DBNull.Value)
                ServiceStatementValue.GServiceStatementID = new System.Guid(iDataReader["GServiceStatementID"].ToString());

            // ServiceStatement.ServiceStatementID
            if (iDataReader["ServiceStatementID"] != DBNull.Value)
                ServiceStatementValue.ServiceStatementID = Int32.Parse(iDataReader["ServiceStatementID"].ToString());

            // ServiceStatement.StatementNo
            ServiceStatementValue.StatementNo = iDataReader["StatementNo"].ToString();

            // ServiceStatement.StatementDate
            ServiceStatementValue.StatementDate = iDataReader["StatementDate"].ToString();

            // ServiceStatement.GBranchId
            if (iDataReader["GBranchId"] != DBNull.Value)
                ServiceStatementValue.GBranchId = new System.Guid(iDataReader["GBranchId"].ToString());

            // ServiceStatement.BranchName
            if (iDataReader["BranchName"] != DBNull.Value)
                ServiceStatementValue.BranchName = iDataReader["BranchName"].ToString();

            // ServiceStatement.StatementStartDate
            ServiceStatementValue.StatementStartDate = iDataReader["StatementStartDate"].ToString();


            // GCompanyID follows the same rule as GBranchId: a NULL column leaves the model's
            // default GUID.
            if (iDataReader["GCompanyID"] != DBNull.Value)
                ServiceStatementValue.GCompanyID = new System.Guid(iDataReader["GCompanyID"].ToString());

            return ServiceStatementValue;
        }

        /// <summary>
        /// Inserts a statement and returns the GUID the procedure sends back as its first result
        /// column. GServiceStatementID and ServiceStatementID are not sent, so the new key comes
        /// only from the procedure's result.
        /// </summary>
        public static System.Guid Insert(DORSANEX.Model.ServiceStatementModel servicestatementModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // ServiceStatementModel.StatementNo
            cmd.Parameters.AddWithValue("@StatementNo", servicestatementModel.StatementNo);
            // ServiceStatementModel.StatementDate
            cmd.Parameters.AddWithValue("@StatementDate", servicestatementModel.StatementDate);
            // ServiceStatementModel.GBranchId
            if (servicestatementModel.GBranchId == Guid.Empty)
                cmd.Parameters.AddWithValue("@GBranchId", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GBranchId", servicestatementModel.GBranchId);
            // ServiceStatementModel.StatementStartDate
            cmd.Parameters.AddWithValue("@StatementStartDate", servicestatementModel.StatementStartDate);

            // Unlike GBranchId, whose Guid.Empty is sent as NULL, GCompanyID is sent unchanged, so
            // Guid.Empty reaches the procedure as a GUID value.
            cmd.Parameters.AddWithValue("@GCompanyID", servicestatementModel.GCompanyID);

            System.Guid newGUID;
            try
            {
                // ExecuteScalar gives null when the procedure returns no row. Convert.ToString
                // turns that into an empty string, and the Guid constructor then throws
                // FormatException after the finally block has run.
                newGUID = new System.Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return newGUID;
        }

        /// <summary>
        /// Returns the model for the first row of usp_ServiceStatementSelect, or null when no row
        /// comes back; any further rows are ignored. Guid.Empty is passed unchanged here, not
        /// mapped to NULL.
        /// </summary>
        public static DORSANEX.Model.ServiceStatementModel Select(System.Guid GServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GServiceStatementID", GServiceStatementID);

            IDataReader idr = null;
            DORSANEX.Model.ServiceStatementModel resultModel = null;
            try
            {
                idr = cmd.ExecuteReader();
                if (idr.Read())
                    resultModel = ConvertDataRowToObject(idr);
            }
            finally
            {
                // The reader is closed before CloseConnection, and only if ExecuteReader got as
                // far as returning one.
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return resultModel;
        }

        /// <summary>
        /// 取得全部ServiceStatement
        /// </summary>
        /// <returns></returns>
        public static List<DORSANEX.Model.ServiceStatementModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            // An empty result set yields an empty list, never null.
            List<DORSANEX.Model.ServiceStatementModel> objs = new List<DORSANEX.Model.ServiceStatementModel>();
            IDataReader idr = null;
            try
            {
                idr = cmd.ExecuteReader();
                while (idr.Read())
                    objs.Add(ConvertDataRowToObject(idr));
            }
            finally
            {
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return objs;
        }

        /// <summary>
        /// Sends every column, including both keys, to usp_ServiceStatementUpdate. A GBranchId of
        /// Guid.Empty is stored as NULL, while GCompanyID and GServiceStatementID are sent as they
        /// are. No affected-row count is read, so updating an id that does not exist raises no
        /// error here.
        /// </summary>
        public static void Update(DORSANEX.Model.ServiceStatementModel ServiceStatement, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // ServiceStatement.GServiceStatementID
            cmd.Parameters.AddWithValue("@GServiceStatementID", ServiceStatement.GServiceStatementID);
            // ServiceStatement.ServiceStatementID
            cmd.Parameters.AddWithValue("@ServiceStatementID", ServiceStatement.ServiceStatementID);
            // ServiceStatementModel.StatementNo
            cmd.Parameters.AddWithValue("@StatementNo", ServiceStatement.StatementNo);
            // ServiceStatementModel.StatementDate
            cmd.Parameters.AddWithValue("@StatementDate", ServiceStatement.StatementDate);
            // ServiceStatementModel.GBranchId
            if (ServiceStatement.GBranchId == Guid.Empty)
                cmd.Parameters.AddWithValue("@GBranchId", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GBranchId", ServiceStatement.GBranchId);
            // ServiceStatementModel.StatementStartDate
            cmd.Parameters.AddWithValue("@StatementStartDate", ServiceStatement.StatementStartDate);
            cmd.Parameters.AddWithValue("@GCompanyID", ServiceStatement.GCompanyID);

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
        /// Deletes by GUID, and the number of affected rows is not checked.
        /// </summary>
        public static void Delete(System.Guid GServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GServiceStatementID", GServiceStatementID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #region 自定义

        /// <summary>
        /// Proposes the next statement number as the highest numeric StatementNo plus one,
        /// left-padded with zeros to five characters. Example: if the highest StatementNo is 00042,
        /// CAST gives 42, the query returns 43, and the result is 00043. An empty table gives
        /// ISNULL(NULL, 0) + 1 = 1, so 00001. PadLeft never truncates, so 100000 stays six
        /// characters. A StatementNo that cannot be cast to INT makes the query throw, and that
        /// exception leaves this method.
        /// </summary>
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            string strSQL = @"SELECT ISNULL(MAX(CAST(StatementNo AS INT)), 0) + 1 FROM ServiceStatement";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            // No CommandType is set, so the default Text runs this string as inline SQL.
            cmd.CommandText = strSQL;

            string maxNewId;
            try
            {
                maxNewId = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return maxNewId;
        }
        #endregion
    }
}
