/*
 * Moves CRMDoService records between SQL Server and CRMDoServiceModel. Insert, Select, SelectAll,
 * Update and Delete call stored procedures. UpdateStatus, SelectNextNo, IsDuplicate and HaveDoing
 * send inline SQL. Both single-row and list reads build their models through
 * ConvertDataRowToObject, so the columns every read procedure returns must match what it indexes.
 * On the write paths a model's Guid.Empty is sent as DBNull and a null string is sent as an empty
 * string, so key columns receive NULL while text parameters always carry a value. Each method
 * takes its command from the connection manager, runs it and hands the connection back through
 * CloseConnection, mostly inside a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
using System.Collections.Generic;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Every method builds its command through DorsanexConnectionManager with the optional
    /// connection, transaction and database name, and closes through it at the end. Passing a
    /// transaction lets several of these calls share one unit of work, such as taking a number and
    /// checking it for duplicates before insert.
    /// </summary>
    public sealed class CRMDoServiceDAL
    {
        /// <summary>
        /// Copies the reader's current row into a new model. The caller must already have called
        /// Read and got true. Columns guarded by a DBNull check leave the property at whatever the
        /// model sets by default. Text columns are read unguarded because DBNull.Value.ToString()
        /// returns an empty string, so a NULL text column becomes "". A column missing from the
        /// result set makes the name indexer throw.
        /// </summary>
        private static CRMDoServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMDoServiceModel oCRMDoService = new CRMDoServiceModel();
            // Numeric and Guid values are rebuilt by parsing their string form, so the column must
            // hold a value of the matching kind.
            if (iDataReader["CRMDoServiceID"] != System.DBNull.Value)
                oCRMDoService.CRMDoServiceID = int.Parse(iDataReader["CRMDoServiceID"].ToString());
            if (iDataReader["GCRMDoServiceID"] != System.DBNull.Value)
                oCRMDoService.GCRMDoServiceID = new Guid(iDataReader["GCRMDoServiceID"].ToString());
            if (iDataReader["GKalaID"] != System.DBNull.Value)
                oCRMDoService.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            // If CRMDoServiceDate is stored as a date type rather than text, ToString formats it
            // with the current culture.
            oCRMDoService.CRMDoServiceNo = iDataReader["CRMDoServiceNo"].ToString();
            oCRMDoService.CRMDoServiceDate = iDataReader["CRMDoServiceDate"].ToString();
            if (iDataReader["GCRMReceptionDetailID"] != System.DBNull.Value)
                oCRMDoService.GCRMReceptionDetailID = new Guid(iDataReader["GCRMReceptionDetailID"].ToString());
            oCRMDoService.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            oCRMDoService.KalaNo = iDataReader["KalaNo"].ToString();
            oCRMDoService.KalaName = iDataReader["KalaName"].ToString();
            // The column read here is Vahed1 while the property is Vahed, so every read procedure
            // must return a column named Vahed1.
            oCRMDoService.Vahed = iDataReader["Vahed1"].ToString();
            oCRMDoService.SerialNo = iDataReader["SerialNo"].ToString();
            if (iDataReader["GBranchID"] != System.DBNull.Value)
                oCRMDoService.GBranchID = new Guid(iDataReader["GBranchID"].ToString());
            oCRMDoService.BranchName = iDataReader["BranchName"].ToString();
            oCRMDoService.BranchCode = iDataReader["BranchCode"].ToString();
            if (iDataReader["GCustomerID"] != System.DBNull.Value)
                oCRMDoService.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            oCRMDoService.CustName = iDataReader["CustName"].ToString();
            oCRMDoService.CustNo = iDataReader["CustNo"].ToString();
            // byte.Parse throws OverflowException for any value outside 0 to 255, so the column
            // must stay within that range.
            if (iDataReader["CRMDoServiceStatusCode"] != System.DBNull.Value)
                oCRMDoService.CRMDoServiceStatusCode = byte.Parse(iDataReader["CRMDoServiceStatusCode"].ToString());
            oCRMDoService.CRMDoServiceDesc = iDataReader["CRMDoServiceDesc"].ToString();
            if (iDataReader["GOperatorID"] != System.DBNull.Value)
                oCRMDoService.GOperatorID = new Guid(iDataReader["GOperatorID"].ToString());
            oCRMDoService.OperatorName = iDataReader["OperatorName"].ToString();
            if (iDataReader["GCRMFactorServiceID"] != System.DBNull.Value)
                oCRMDoService.GCRMFactorServiceID = new Guid(iDataReader["GCRMFactorServiceID"].ToString());
            if (iDataReader["AccYear"] != System.DBNull.Value)
                oCRMDoService.AccYear = int.Parse(iDataReader["AccYear"].ToString());
            if (iDataReader["GCompanyID"] != System.DBNull.Value)
                oCRMDoService.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
            if (iDataReader["GCreatedBy"] != System.DBNull.Value)
                oCRMDoService.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            oCRMDoService.CreatedByName = iDataReader["CreatedByName"].ToString();
            oCRMDoService.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != System.DBNull.Value)
                oCRMDoService.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            oCRMDoService.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            oCRMDoService.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            if (iDataReader["GOkBy"] != System.DBNull.Value)
                oCRMDoService.GOkBy = new Guid(iDataReader["GOkBy"].ToString());
            oCRMDoService.OkByName = iDataReader["OkByName"].ToString();
            oCRMDoService.OkDate = iDataReader["OkDate"].ToString();
            oCRMDoService.CRMDoServiceDescript1 = iDataReader["CRMDoServiceDescript1"].ToString();
            oCRMDoService.CRMDoServiceDescript2 = iDataReader["CRMDoServiceDescript2"].ToString();
            oCRMDoService.CRMDoServiceDescript3 = iDataReader["CRMDoServiceDescript3"].ToString();
            oCRMDoService.CRMDoServiceDescript4 = iDataReader["CRMDoServiceDescript4"].ToString();
            oCRMDoService.CRMDoServiceDescript5 = iDataReader["CRMDoServiceDescript5"].ToString();
            return oCRMDoService;
        }

        //---------------- Insert ----------------
        public static System.Guid Insert(CRMDoServiceModel CRMDoService, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends every model field except GCRMDoServiceID. The procedure chooses the new key
            // and returns it, and that key is this method's result.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceInsert";
            oSqlCommand.CommandType = CommandType.StoredProcedure;

            // AddWithValue with a null value leaves the parameter without a value, and SQL Server
            // then reports a required parameter as not supplied. Substituting "" avoids that
            // error, and the same pattern repeats for every string field below.
            if (CRMDoService.CRMDoServiceNo == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceNo", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceNo", CRMDoService.CRMDoServiceNo);

            if (CRMDoService.CRMDoServiceDate == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDate", CRMDoService.CRMDoServiceDate);

            // Guid.Empty marks an unset reference in the model and is sent as DBNull, so the
            // foreign-key column stores NULL.
            if (CRMDoService.GCRMReceptionDetailID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionDetailID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionDetailID", CRMDoService.GCRMReceptionDetailID);

            if (CRMDoService.GBranchID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GBranchID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GBranchID", CRMDoService.GBranchID);

            if (CRMDoService.GCustomerID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCustomerID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCustomerID", CRMDoService.GCustomerID);

            // The status code is a value type with no unset marker, so it is always sent as given,
            // and 0 is stored as 0.
            oSqlCommand.Parameters.AddWithValue("@CRMDoServiceStatusCode", CRMDoService.CRMDoServiceStatusCode);

            if (CRMDoService.CRMDoServiceDesc == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDesc", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDesc", CRMDoService.CRMDoServiceDesc);

            if (CRMDoService.GOperatorID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GOperatorID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GOperatorID", CRMDoService.GOperatorID);

            if (CRMDoService.GCRMFactorServiceID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", CRMDoService.GCRMFactorServiceID);

            // AccYear is sent unchanged, and 0 is passed through as a real year value.
            oSqlCommand.Parameters.AddWithValue("@AccYear", CRMDoService.AccYear);

            if (CRMDoService.GCompanyID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCompanyID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCompanyID", CRMDoService.GCompanyID);

            if (CRMDoService.GCreatedBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCreatedBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCreatedBy", CRMDoService.GCreatedBy);

            // Audit dates travel as strings. When the model has none, the procedure receives ""
            // rather than NULL.
            if (CRMDoService.CreatedDate == null)
                oSqlCommand.Parameters.AddWithValue("@CreatedDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CreatedDate", CRMDoService.CreatedDate);

            if (CRMDoService.GLastUpdatedBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", CRMDoService.GLastUpdatedBy);

            if (CRMDoService.LastUpdatedDate == null)
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", CRMDoService.LastUpdatedDate);

            if (CRMDoService.GOkBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GOkBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GOkBy", CRMDoService.GOkBy);

            if (CRMDoService.OkDate == null)
                oSqlCommand.Parameters.AddWithValue("@OkDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@OkDate", CRMDoService.OkDate);

            if (CRMDoService.CRMDoServiceDescript1 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript1", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript1", CRMDoService.CRMDoServiceDescript1);

            if (CRMDoService.CRMDoServiceDescript2 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript2", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript2", CRMDoService.CRMDoServiceDescript2);

            if (CRMDoService.CRMDoServiceDescript3 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript3", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript3", CRMDoService.CRMDoServiceDescript3);

            if (CRMDoService.CRMDoServiceDescript4 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript4", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript4", CRMDoService.CRMDoServiceDescript4);

            if (CRMDoService.CRMDoServiceDescript5 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript5", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript5", CRMDoService.CRMDoServiceDescript5);

            // The procedure is expected to return the new row's Guid as its first column. If it
            // returns nothing, Convert.ToString gives "" and the Guid constructor throws a
            // FormatException.
            Guid lastId;
            try
            {
                // A DBNull first column also becomes "" through Convert.ToString and throws in the
                // same way.
                lastId = new Guid(Convert.ToString(oSqlCommand.ExecuteScalar()));
            }
            finally
            {
                // The connection is closed once ExecuteScalar has finished or thrown; this helper is
                // passed the transaction so that a caller who supplied one keeps it open.
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            // The Guid is returned only after the finally block has handed the connection back.
            return lastId;
        }

        //---------------- Select  ----------------
        public static CRMDoServiceModel Select(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Fetches one record by its Guid key through the select procedure.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceSelect";
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
            IDataReader iDataReader = null;
            CRMDoServiceModel oCRMDoService = null;
            try
            {
                iDataReader = oSqlCommand.ExecuteReader();
                // Only the first row is read. When no row matches, the method returns null, so
                // callers must check before using the result.
                if (iDataReader.Read())
                    oCRMDoService = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is null here when ExecuteReader itself threw. It is closed before the
                // connection so the connection is not handed back with an open reader on it.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            return oCRMDoService;
        }

        //---------------- SelectAll ----------------
        public static List<CRMDoServiceModel> SelectAll(int AccYear, Guid GCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Lists the records for one accounting year. A reception Guid of Guid.Empty is sent as
            // DBNull, and what NULL selects is decided inside the procedure.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceSelectAll";
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            oSqlCommand.Parameters.AddWithValue("@AccYear", AccYear);
            if (GCRMReceptionID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);
            // The list is created before the query runs, so a query with no rows returns an empty
            // list rather than null.
            List<CRMDoServiceModel> lstCRMDoService = new List<CRMDoServiceModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = oSqlCommand.ExecuteReader();
                // Each row becomes one model, and the list keeps the order in which the procedure
                // returns the rows.
                while (iDataReader.Read())
                {
                    lstCRMDoService.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            return lstCRMDoService;
        }

        //---------------- SelectAllByDataSet  ----------------
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Calls the same procedure as SelectAll but adds no parameters, and returns the raw
            // rows as a DataSet filled by the connection manager.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceSelectAll";
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            var dataset = DorsanexConnectionManager.ExecuteDataset(oSqlCommand);
            // The connection is handed back once ExecuteDataset has returned.
            DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            return dataset;
        }

        //---------------- Update ----------------
        public static void Update(CRMDoServiceModel CRMDoService, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Rewrites a whole record by its Guid key through the update procedure. Every field is
            // mapped exactly as in Insert, so a field left null or Guid.Empty in the model
            // overwrites the stored value with "" or NULL.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceUpdate";
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            // The key follows the same Guid.Empty-to-DBNull rule as the other Guid fields.
            if (CRMDoService.GCRMDoServiceID == Guid.Empty) oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", System.DBNull.Value); else oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoService.GCRMDoServiceID);

            if (CRMDoService.CRMDoServiceNo == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceNo", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceNo", CRMDoService.CRMDoServiceNo);

            if (CRMDoService.CRMDoServiceDate == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDate", CRMDoService.CRMDoServiceDate);

            if (CRMDoService.GCRMReceptionDetailID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionDetailID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMReceptionDetailID", CRMDoService.GCRMReceptionDetailID);

            if (CRMDoService.GBranchID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GBranchID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GBranchID", CRMDoService.GBranchID);

            if (CRMDoService.GCustomerID == Guid.Empty) oSqlCommand.Parameters.AddWithValue("@GCustomerID", System.DBNull.Value); else oSqlCommand.Parameters.AddWithValue("@GCustomerID", CRMDoService.GCustomerID);

            // Sent unchanged, like in Insert.
            oSqlCommand.Parameters.AddWithValue("@CRMDoServiceStatusCode", CRMDoService.CRMDoServiceStatusCode);

            if (CRMDoService.CRMDoServiceDesc == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDesc", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDesc", CRMDoService.CRMDoServiceDesc);

            if (CRMDoService.GOperatorID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GOperatorID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GOperatorID", CRMDoService.GOperatorID);

            if (CRMDoService.GCRMFactorServiceID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", CRMDoService.GCRMFactorServiceID);

            oSqlCommand.Parameters.AddWithValue("@AccYear", CRMDoService.AccYear);

            if (CRMDoService.GCompanyID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCompanyID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCompanyID", CRMDoService.GCompanyID);

            if (CRMDoService.GCreatedBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCreatedBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCreatedBy", CRMDoService.GCreatedBy);

            if (CRMDoService.CreatedDate == null)
                oSqlCommand.Parameters.AddWithValue("@CreatedDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CreatedDate", CRMDoService.CreatedDate);

            if (CRMDoService.GLastUpdatedBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", CRMDoService.GLastUpdatedBy);

            if (CRMDoService.LastUpdatedDate == null)
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", CRMDoService.LastUpdatedDate);

            if (CRMDoService.GOkBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GOkBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GOkBy", CRMDoService.GOkBy);

            if (CRMDoService.OkDate == null)
                oSqlCommand.Parameters.AddWithValue("@OkDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@OkDate", CRMDoService.OkDate);

            if (CRMDoService.CRMDoServiceDescript1 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript1", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript1", CRMDoService.CRMDoServiceDescript1);

            if (CRMDoService.CRMDoServiceDescript2 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript2", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript2", CRMDoService.CRMDoServiceDescript2);

            if (CRMDoService.CRMDoServiceDescript3 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript3", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript3", CRMDoService.CRMDoServiceDescript3);

            if (CRMDoService.CRMDoServiceDescript4 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript4", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript4", CRMDoService.CRMDoServiceDescript4);

            if (CRMDoService.CRMDoServiceDescript5 == null)
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript5", "");
            else
                oSqlCommand.Parameters.AddWithValue("@CRMDoServiceDescript5", CRMDoService.CRMDoServiceDescript5);

            // ExecuteNonQuery's row count is not examined, so an update that matches no row
            // finishes without error.
            try
            {
                oSqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
        }

        //---------------- Delete ----------------
        public static void Delete(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes one record by its Guid key through the delete procedure. Nothing is
            // returned, and any error from the procedure propagates after the connection is handed
            // back.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "usp_CRMDoServiceDelete";
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
            try
            {
                oSqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
        }

        //---------------- UpdateStatus ----------------
        public static void UpdateStatus(CRMDoServiceModel CRMDoService, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Changes only six columns of one row: the factor link, the status code, the
            // last-update user and date, and the GOkBy user and date. All other columns keep their
            // stored values. The command type stays at its default of Text because the SQL is
            // inline.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "UPDATE CRMDoService SET GCRMFactorServiceID = @GCRMFactorServiceID, CRMDoServiceStatusCode = @CRMDoServiceStatusCode, GLastUpdatedBy = @GLastUpdatedBy,\r\n" +
                "LastUpdatedDate = @LastUpdatedDate, GOkBy = @GOkBy, OkDate = @OkDate WHERE GCRMDoServiceID = @GCRMDoServiceID";
            // The key is sent exactly as given, with no Guid.Empty check.
            oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoService.GCRMDoServiceID);

            // The status code is written unconditionally, so the caller must set the intended
            // value on the model.
            oSqlCommand.Parameters.AddWithValue("@CRMDoServiceStatusCode", CRMDoService.CRMDoServiceStatusCode);

            // A Guid.Empty factor link is stored as NULL, which clears any link already on the
            // row.
            if (CRMDoService.GCRMFactorServiceID == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GCRMFactorServiceID", CRMDoService.GCRMFactorServiceID);

            if (CRMDoService.GLastUpdatedBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GLastUpdatedBy", CRMDoService.GLastUpdatedBy);

            // A missing date is sent as "" rather than NULL, and how the column stores that is
            // decided by SQL Server's conversion for the column's type.
            if (CRMDoService.LastUpdatedDate == null)
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", CRMDoService.LastUpdatedDate);

            if (CRMDoService.GOkBy == Guid.Empty)
                oSqlCommand.Parameters.AddWithValue("@GOkBy", System.DBNull.Value);
            else
                oSqlCommand.Parameters.AddWithValue("@GOkBy", CRMDoService.GOkBy);

            if (CRMDoService.OkDate == null)
                oSqlCommand.Parameters.AddWithValue("@OkDate", "");
            else
                oSqlCommand.Parameters.AddWithValue("@OkDate", CRMDoService.OkDate);

            try
            {
                oSqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
        }

        //---------------- SelectNextNo ----------------
        public static string SelectNextNo(int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Proposes the next record number within one accounting year. Example: if the highest
            // stored number in the year is "000041", the SQL gives 41 + 1 = 42 and the result is
            // "000042". A year with no rows gives ISNULL(NULL, 0) + 1 = 1, which becomes "000001".
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The number is cast to int so that the maximum is numeric rather than alphabetical.
            // Every CRMDoServiceNo in the year must therefore convert to int, or SQL Server raises
            // a conversion error.
            oSqlCommand.CommandText = "SELECT ISNULL(MAX(CAST(CRMDoServiceNo AS int)), 0) + 1 FROM CRMDoService WHERE AccYear = @AccYear";
            oSqlCommand.Parameters.AddWithValue("@AccYear", AccYear);
            string retValue;
            try
            {
                // An aggregate without GROUP BY always returns one row, so ExecuteScalar is never
                // null here. PadLeft only adds zeros, so a value longer than six digits, such as
                // 1234567, is returned unchanged.
                retValue = oSqlCommand.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            return retValue;
        }

        //---------------- IsDuplicate ----------------
        public static bool IsDuplicate(string CRMDoServiceNo, Guid GCRMDoServiceID, int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Reports whether another row in the same accounting year already uses this number.
            // The row whose Guid is passed is excluded, so a record being edited does not count as
            // a duplicate of itself.
            bool isDuplicate = false;
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "SELECT TOP 1 1 FROM CRMDoService WHERE AccYear = @AccYear AND CRMDoServiceNo = @CRMDoServiceNo AND GCRMDoServiceID <> @GCRMDoServiceID";
            oSqlCommand.Parameters.AddWithValue("@AccYear", AccYear);
            // A null number leaves this parameter without a value and the command fails, so
            // callers must pass a string.
            oSqlCommand.Parameters.AddWithValue("@CRMDoServiceNo", CRMDoServiceNo);
            oSqlCommand.Parameters.AddWithValue("@GCRMDoServiceID", GCRMDoServiceID);
            object retValue;
            try
            {
                // "SELECT TOP 1 1" returns the constant 1 when a match exists, and ExecuteScalar
                // returns null when there is none.
                retValue = oSqlCommand.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            // Both a null result and any value other than "1" leave the answer false.
            if (retValue != null && retValue.ToString() == "1")
                isDuplicate = true;
            return isDuplicate;
        }

        //---------------- HaveDoing ----------------
        public static bool HaveDoing(Guid GCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Reports whether at least one CRMDoService row is linked, through its
            // CRMReceptionDetail row, to the given reception. A reception whose details have no
            // service records returns false.
            SqlCommand oSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            oSqlCommand.CommandText = "SELECT TOP 1 1 FROM  dbo.CRMDoService INNER JOIN\r\n" +
                "    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID\r\n" +
                "WHERE GCRMReceptionID = @GCRMReceptionID";
            oSqlCommand.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);
            object retValue;
            try
            {
                // ExecuteScalar gives null when the join finds no row and the constant 1 when it
                // finds one.
                retValue = oSqlCommand.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(oSqlCommand.Connection, sqlTran);
            }
            bool haveDoing = false;
            // Compared as text in the same way as IsDuplicate, so only the constant 1 produces
            // true.
            if (retValue != null && retValue.ToString() == "1")
                haveDoing = true;
            return haveDoing;
        }
    }
}
