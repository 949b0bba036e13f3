/*
 * Reads and writes customer satisfaction tour records in SQL Server and builds two date-range
 * reports over their visit details and survey results. Every public method gets a SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. Each then runs a stored procedure or inline SQL and passes the same transaction
 * back to CloseConnection. Single-record and yearly reads go through View_CustomerSatisfactionTour
 * and are mapped by ConvertDataRowToObject, while writes send nulls as empty text and default
 * Guids as database NULL. SelectNewCode supplies the next per-year tour number, and
 * BuildCSParamWhere adds an optional parameter filter to both reports.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMModel;
using System.Data.SqlClient;
using BuyAndSale.Data;
using System.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;
using SecretariatDAL;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Stateless and static: nothing is cached between calls, so each method can be called on its
    /// own or inside a caller's transaction by passing SqlCon and sqlTran.
    /// </summary>
    public sealed class CustomerSatisfactionTourDAL
    {
        #region ConvertDataRowToObject

        /// <summary>
        /// Maps the reader's current row to a model, so the caller must already have called Read()
        /// and got true. The reader must expose every column named here or the indexer throws. Text
        /// and date columns are copied with ToString(), so a database NULL there becomes an empty
        /// string.
        /// </summary>
        static CustomerSatisfactionTourModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerSatisfactionTourModel retItem = new CustomerSatisfactionTourModel();
            // No DBNull check here: the row must carry a readable GUID in this column, otherwise
            // the Guid constructor throws FormatException.
            retItem.GCustomerSatisfactionTourID = new Guid(iDataReader["GCustomerSatisfactionTourID"].ToString());
            retItem.CSTourNumber = iDataReader["CSTourNumber"].ToString();
            retItem.CSTourDesc = iDataReader["CSTourDesc"].ToString();
            // Value-typed fields are only set when the column is not NULL, so a NULL leaves the
            // model's default value (0, false or the default Guid) in place.
            if (iDataReader["CSTourYear"] != DBNull.Value)
                retItem.CSTourYear = int.Parse(iDataReader["CSTourYear"].ToString());
            retItem.CSTourFromDate = iDataReader["CSTourFromDate"].ToString();
            retItem.CSTourToDate = iDataReader["CSTourToDate"].ToString();
            if (iDataReader["CRMActivityKindCode"] != DBNull.Value)
                retItem.CRMActivityKindCode = int.Parse(iDataReader["CRMActivityKindCode"].ToString());
            retItem.CRMActivityKindName = iDataReader["CRMActivityKindName"].ToString();
            if (iDataReader["GuCode"] != DBNull.Value)
                retItem.GuCode = new Guid(iDataReader["GuCode"].ToString());
            retItem.UserId = iDataReader["UserId"].ToString();
            // A SQL bit column reads back as a Boolean whose text is "True" or "False", which
            // bool.Parse accepts.
            if (iDataReader["SaveToCRM"] != DBNull.Value)
                retItem.SaveToCRM = bool.Parse(iDataReader["SaveToCRM"].ToString());
            // byte.Parse throws OverflowException if the stored status code is outside 0–255.
            if (iDataReader["CSTourStatusCode"] != DBNull.Value)
                retItem.CSTourStatusCode = byte.Parse(iDataReader["CSTourStatusCode"].ToString());
            retItem.CSTourStatusTitle = iDataReader["CSTourStatusTitle"].ToString();
            if (iDataReader["GCreatedBy"] != DBNull.Value)
                retItem.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            retItem.CreatedByName = iDataReader["CreatedByName"].ToString();
            retItem.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                retItem.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            retItem.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            retItem.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            if (iDataReader["GOkBy"] != DBNull.Value)
                retItem.GOkBy = new Guid(iDataReader["GOkBy"].ToString());
            retItem.OkByName = iDataReader["OkByName"].ToString();
            retItem.OkDate = iDataReader["OkDate"].ToString();
            if (iDataReader["GTakmilBy"] != DBNull.Value)
                retItem.GTakmilBy = new Guid(iDataReader["GTakmilBy"].ToString());
            retItem.TakmilByName = iDataReader["TakmilByName"].ToString();
            retItem.LastTakmilDate = iDataReader["LastTakmilDate"].ToString();
            retItem.CSTourWebLink = iDataReader["CSTourWebLink"].ToString();
            retItem.CSTourWebCode = iDataReader["CSTourWebCode"].ToString();
            return retItem;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Creates a tour through usp_CustomerSatisfactionTourInsert and returns the new record's
        /// ID, read from the first column of the first row the procedure selects.
        /// GCustomerSatisfactionTourID on the model is not sent, so the procedure produces the ID.
        /// </summary>
        public static Guid Insert(CustomerSatisfactionTourModel csTour, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_CustomerSatisfactionTourInsert";
            command.CommandType = CommandType.StoredProcedure;
            // Null strings are sent as empty text rather than NULL, so the new row stores "" for a
            // missing number, description or date.
            if (csTour.CSTourNumber == null)
                command.Parameters.AddWithValue("@CSTourNumber", "");
            else
                command.Parameters.AddWithValue("@CSTourNumber", csTour.CSTourNumber);
            if (csTour.CSTourDesc == null)
                command.Parameters.AddWithValue("@CSTourDesc", "");
            else
                command.Parameters.AddWithValue("@CSTourDesc", csTour.CSTourDesc);
            // Year, status, activity kind, GuCode and SaveToCRM are sent as they are. A default
            // GuCode is stored as that Guid value, unlike the user IDs below.
            command.Parameters.AddWithValue("@CSTourYear", csTour.CSTourYear);
            if (csTour.CSTourFromDate == null)
                command.Parameters.AddWithValue("@CSTourFromDate", "");
            else
                command.Parameters.AddWithValue("@CSTourFromDate", csTour.CSTourFromDate);
            if (csTour.CSTourToDate == null)
                command.Parameters.AddWithValue("@CSTourToDate", "");
            else
                command.Parameters.AddWithValue("@CSTourToDate", csTour.CSTourToDate);
            command.Parameters.AddWithValue("@CSTourStatusCode", csTour.CSTourStatusCode);
            command.Parameters.AddWithValue("@CRMActivityKindCode", csTour.CRMActivityKindCode);
            command.Parameters.AddWithValue("@GuCode", csTour.GuCode);
            command.Parameters.AddWithValue("@SaveToCRM", csTour.SaveToCRM);
            // Unlike the other strings, the web link and web code are stored as NULL when they are
            // null on the model.
            command.Parameters.AddWithValue("@CSTourWebLink", (object)csTour.CSTourWebLink ?? DBNull.Value);
            command.Parameters.AddWithValue("@CSTourWebCode", (object)csTour.CSTourWebCode ?? DBNull.Value);
            
            // A default (new Guid()) user ID stands for "no user" and is written as NULL. The same
            // rule applies to the last-updated, OK and Takmil user IDs.
            if (csTour.GCreatedBy == new Guid())
                command.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCreatedBy", csTour.GCreatedBy);
            if (csTour.CreatedDate == null)
                command.Parameters.AddWithValue("@CreatedDate", "");
            else
				command.Parameters.AddWithValue("@CreatedDate", csTour.CreatedDate);

            if (csTour.GLastUpdatedBy == new Guid())
                command.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GLastUpdatedBy", csTour.GLastUpdatedBy);
            if (csTour.LastUpdatedDate == null)
                command.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
				command.Parameters.AddWithValue("@LastUpdatedDate", csTour.LastUpdatedDate);

            if (csTour.GOkBy == new Guid())
                command.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GOkBy", csTour.GOkBy);
            if (csTour.OkDate == null)
                command.Parameters.AddWithValue("@OkDate", "");
            else
				command.Parameters.AddWithValue("@OkDate", csTour.OkDate);

            if (csTour.GTakmilBy == new Guid())
                command.Parameters.AddWithValue("@GTakmilBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GTakmilBy", csTour.GTakmilBy);
            if (csTour.LastTakmilDate == null)
                command.Parameters.AddWithValue("@LastTakmilDate", "");
            else
				command.Parameters.AddWithValue("@LastTakmilDate", csTour.LastTakmilDate);

            Guid retVal;
            try
            {
                // If the procedure returns no row or a NULL, Convert.ToString yields an empty
                // string and the Guid constructor throws FormatException. The finally block still
                // calls CloseConnection.
                retVal = new Guid(Convert.ToString(command.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return retVal;
        }

        #endregion

        #region Select

        /// <summary>
        /// Returns the tour with this ID, or null if the view has no matching row. Only the first
        /// row read is mapped.
        /// </summary>
        public static CustomerSatisfactionTourModel Select(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM View_CustomerSatisfactionTour WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID";
            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);

            IDataReader iDataReader = null;
            CustomerSatisfactionTourModel retItem = null;
            try
            {
                iDataReader = command.ExecuteReader();
                if (iDataReader.Read())
                {
                    retItem = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader is closed before CloseConnection is called, whether the read
                // succeeded or threw.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return retItem;
        }

        #endregion

        #region SelectAll

        /// <summary>
        /// Returns every tour of one year, newest number first, and returns an empty list when the
        /// year has none.
        /// </summary>
        public static List<CustomerSatisfactionTourModel> SelectAll(int CSTourYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // If CSTourNumber is text, this order is lexical. Six-digit zero-padded numbers from
            // SelectNewCode sort correctly that way, for example "000012" after "000009" in
            // descending order.
            command.CommandText = "SELECT * FROM View_CustomerSatisfactionTour WHERE CSTourYear = @CSTourYear ORDER BY CSTourNumber DESC";
            command.Parameters.AddWithValue("@CSTourYear", CSTourYear);

            IDataReader iDataReader = null;
            List<CustomerSatisfactionTourModel> retItem = new List<CustomerSatisfactionTourModel>();
            try
            {
                iDataReader = command.ExecuteReader();
                while (iDataReader.Read())
                {
                    retItem.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return retItem;
        }

        #endregion

        #region Update

        /// <summary>
        /// Rewrites a whole tour through usp_CustomerSatisfactionTourUpdate, keyed by
        /// GCustomerSatisfactionTourID. It uses the same null and default-Guid rules as Insert.
        /// </summary>
        public static void Update(CustomerSatisfactionTourModel csTour, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "usp_CustomerSatisfactionTourUpdate";
            command.CommandType = CommandType.StoredProcedure;
            // All audit fields are passed as well, so the caller should load the record first. A
            // model carrying only the changed fields would send empty text or NULL for the rest.
            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", csTour.GCustomerSatisfactionTourID);
            if (csTour.CSTourNumber == null)
                command.Parameters.AddWithValue("@CSTourNumber", "");
            else
                command.Parameters.AddWithValue("@CSTourNumber", csTour.CSTourNumber);
            if (csTour.CSTourDesc == null)
                command.Parameters.AddWithValue("@CSTourDesc", "");
            else
                command.Parameters.AddWithValue("@CSTourDesc", csTour.CSTourDesc);
            command.Parameters.AddWithValue("@CSTourYear", csTour.CSTourYear);
            if (csTour.CSTourFromDate == null)
                command.Parameters.AddWithValue("@CSTourFromDate", "");
            else
                command.Parameters.AddWithValue("@CSTourFromDate", csTour.CSTourFromDate);
            if (csTour.CSTourToDate == null)
                command.Parameters.AddWithValue("@CSTourToDate", "");
            else
                command.Parameters.AddWithValue("@CSTourToDate", csTour.CSTourToDate);
            command.Parameters.AddWithValue("@CSTourStatusCode", csTour.CSTourStatusCode);
            command.Parameters.AddWithValue("@CRMActivityKindCode", csTour.CRMActivityKindCode);
            command.Parameters.AddWithValue("@GuCode", csTour.GuCode);
            command.Parameters.AddWithValue("@SaveToCRM", csTour.SaveToCRM);
            command.Parameters.AddWithValue("@CSTourWebLink", (object)csTour.CSTourWebLink ?? DBNull.Value);
            command.Parameters.AddWithValue("@CSTourWebCode", (object)csTour.CSTourWebCode ?? DBNull.Value);

            if (csTour.GCreatedBy == new Guid())
                command.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCreatedBy", csTour.GCreatedBy);
            if (csTour.CreatedDate == null)
                command.Parameters.AddWithValue("@CreatedDate", "");
            else
                command.Parameters.AddWithValue("@CreatedDate", csTour.CreatedDate);

            if (csTour.GLastUpdatedBy == new Guid())
                command.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GLastUpdatedBy", csTour.GLastUpdatedBy);
            if (csTour.LastUpdatedDate == null)
                command.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                command.Parameters.AddWithValue("@LastUpdatedDate", csTour.LastUpdatedDate);

            if (csTour.GOkBy == new Guid())
                command.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GOkBy", csTour.GOkBy);
            if (csTour.OkDate == null)
                command.Parameters.AddWithValue("@OkDate", "");
            else
                command.Parameters.AddWithValue("@OkDate", csTour.OkDate);

            if (csTour.GTakmilBy == new Guid())
                command.Parameters.AddWithValue("@GTakmilBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GTakmilBy", csTour.GTakmilBy);
            if (csTour.LastTakmilDate == null)
                command.Parameters.AddWithValue("@LastTakmilDate", "");
            else
                command.Parameters.AddWithValue("@LastTakmilDate", csTour.LastTakmilDate);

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

        #region Delete

        /// <summary>
        /// Removes the tour row directly from the table by ID. A missing ID affects no rows and
        /// raises no error here.
        /// </summary>
        public static void Delete(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "DELETE FROM CustomerSatisfactionTour WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID";
            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);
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

        #region SelectNewCode

        /// <summary>
        /// Computes the next tour number for a year as the highest existing number plus one,
        /// zero-padded to six characters. Example: stored numbers "000007" and "000041" give
        /// MAX(41) + 1 = 42, returned as "000042". A year with no tours gives ISNULL(NULL, 0) + 1 =
        /// 1, returned as "000001".
        /// </summary>
        public static string SelectNewCode(int CSTourYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The CAST to BIGINT makes the maximum numeric rather than lexical. Any stored number
            // that SQL Server cannot convert makes this query fail.
            command.CommandText = "SELECT ISNULL(MAX(CAST(CSTourNumber AS BIGINT)), 0) + 1 AS CSTourNumber " +
                                  "FROM CustomerSatisfactionTour WHERE CSTourYear = @CSTourYear";
            command.Parameters.AddWithValue("@CSTourYear", CSTourYear);

            string retVal;
            try
            {
                // PadLeft only adds zeros and never truncates, so a result above 999999 comes back
                // with seven or more digits.
                retVal = command.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return retVal;
        }

        #endregion

        #region UpdateStatusWeb

        /// <summary>
        /// Sends the status change and the OK and Takmil user and date values to
        /// sp_GenerateCRMActivitiesFromTour, keyed by the tour ID. The parameters are the same five
        /// that UpdateStatus writes, and they are mapped by the same null and default-Guid rules.
        /// </summary>
        public static void UpdateStatusWeb(CustomerSatisfactionTourModel csTour, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "sp_GenerateCRMActivitiesFromTour";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", csTour.GCustomerSatisfactionTourID);
            command.Parameters.AddWithValue("@CSTourStatusCode", csTour.CSTourStatusCode);

            if (csTour.GOkBy == new Guid())
                command.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GOkBy", csTour.GOkBy);
            if (csTour.OkDate == null)
                command.Parameters.AddWithValue("@OkDate", "");
            else
                command.Parameters.AddWithValue("@OkDate", csTour.OkDate);

            if (csTour.GTakmilBy == new Guid())
                command.Parameters.AddWithValue("@GTakmilBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GTakmilBy", csTour.GTakmilBy);
            if (csTour.LastTakmilDate == null)
                command.Parameters.AddWithValue("@LastTakmilDate", "");
            else
                command.Parameters.AddWithValue("@LastTakmilDate", csTour.LastTakmilDate);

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

        #region UpdateStatus

        /// <summary>
        /// Updates only the status, OK and Takmil columns of one tour with inline SQL and leaves
        /// all other columns untouched. No stored procedure is involved here, unlike
        /// UpdateStatusWeb.
        /// </summary>
        public static void UpdateStatus(CustomerSatisfactionTourModel csTour, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = @"UPDATE CustomerSatisfactionTour SET
    CSTourStatusCode = @CSTourStatusCode,
    GOkBy = @GOkBy,
    OkDate = @OkDate,
    GTakmilBy = @GTakmilBy,
    LastTakmilDate = @LastTakmilDate
WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID";

            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", csTour.GCustomerSatisfactionTourID);
            command.Parameters.AddWithValue("@CSTourStatusCode", csTour.CSTourStatusCode);

            if (csTour.GOkBy == new Guid())
                command.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GOkBy", csTour.GOkBy);
            // A null OkDate or LastTakmilDate is written as empty text, not NULL, so clearing a
            // date through this method stores "".
            if (csTour.OkDate == null)
                command.Parameters.AddWithValue("@OkDate", "");
            else
                command.Parameters.AddWithValue("@OkDate", csTour.OkDate);

            if (csTour.GTakmilBy == new Guid())
                command.Parameters.AddWithValue("@GTakmilBy", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GTakmilBy", csTour.GTakmilBy);
            if (csTour.LastTakmilDate == null)
                command.Parameters.AddWithValue("@LastTakmilDate", "");
            else
                command.Parameters.AddWithValue("@LastTakmilDate", csTour.LastTakmilDate);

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

        #region SelectAllByDataSet

        /// <summary>
        /// Runs the same view query as Select but returns the raw DataSet from ExecuteDataset with
        /// every view column. This suits callers that bind rows directly instead of using the
        /// model.
        /// </summary>
        public static DataSet SelectAllByDataSet(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM View_CustomerSatisfactionTour WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID";
            command.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        #endregion

        #region BuildCSParamWhere

        static string BuildCSParamWhere(SqlCommand command, string CSParamIDs)
        {
            List<string> paramNames = new List<string>();
            foreach (string id in CSParamIDs.Split(','))
            {
                // Strips surrounding spaces, then surrounding single quotes, then spaces again.
                // This lets both quoted ('x') and bare (x) list entries work, and no input text is
                // placed into the SQL itself.
                string value = id.Trim().Trim('\'').Trim();
                if (value.Length == 0)
                    continue;
                // Names are numbered from the count of accepted values, so skipped empty entries
                // leave no gaps in the numbering.
                string paramName = "@CSParamID" + paramNames.Count;
                command.Parameters.AddWithValue(paramName, value);
                paramNames.Add(paramName);
            }
            // When no usable IDs remain, for example the input ", ,", an empty fragment is
            // returned so the caller's WHERE clause stays valid.
            if (paramNames.Count == 0)
                return "";
            return "AND GCSParamID IN (" + string.Join(", ", paramNames) + ")";
        }

        #endregion

        #region SelectReportByDate

        /// <summary>
        /// Returns one row per survey result for visits whose TourDate lies between FromDate and
        /// ToDate inclusive, joined with its tour detail and tour header. Result columns carry
        /// display aliases. A default GCustomerGroupId disables the customer group filter, and an
        /// empty CSParamIDs disables the parameter filter. CSParamIDs must not be null, because its
        /// Length is read.
        /// </summary>
        public static DataSet SelectReportByDate(string FromDate, string ToDate, Guid GCustomerGroupId,
            string CSParamIDs, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string csParamWhere = "";
            
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Parameters added by BuildCSParamWhere stay on the command when CommandText is
            // assigned afterwards, so this order is valid.
            if(CSParamIDs.Length > 0)
                csParamWhere = BuildCSParamWhere(command, CSParamIDs);
            // The inner joins keep only tours that have both a detail row and a result row. The
            // LEFT join to TUA_User keeps rows whose UserId has no matching user, with a NULL user
            // name. In the CASE expression, Result 1 and 2 get their own labels and every other
            // value gets the third label. The fragment from BuildCSParamWhere begins with AND, so
            // it is appended after the last condition.
            command.CommandText = @"SELECT CSTour.CSTourNumber AS شماره, CSTour.CSTourFromDate AS [تاریخ شروع], CSTour.CSTourToDate AS [تاریخ اتمام], CSTour.CSTourStatusTitle AS وضعیت, 
    CSTour.CSTourDesc AS شرح, CSTourDtl.TourDate AS [تاریخ ویزیت], CSTourDtl.RowNo AS ردیف, CSTourDtl.CustNo AS [کد مشتری], CSTourDtl.PreName AS [پیش نام], 
    CSTourDtl.CustName AS [نام مشتری], CSTourDtl.[Address] AS [آدرس مشتری], CSTourDtl.Phone AS نلفن, CSTourDtl.Mobile AS موبایل, CSTourDtl.FaxNo AS فکس, 
    CSTourDtl.EshterakNo AS [کد اشتراک], CSTourDtl.CompanyName AS [نام شخص], CSTourDtl.ProvinceName AS استان, CSTourDtl.CityNameFarsi AS شهر, 
    CSTourDtl.LastBedehiPrice AS [مبلغ آخرین بدهی], CSTourDtl.LastFactorDate AS [تاریخ آخرین فاکتور], CSTourDtl.CSTourDetailStatusTitle AS [وضعیت نظرسنجی], 
    CSTour.CreatedByName AS [ایجاد کننده], CSTour.CreatedDate AS [تاریخ ایجاد], CSTour.LastUpdatedByName AS [آخرین تغییر دهنده], 
    CSTour.LastUpdatedDate AS [تاریخ آخرین تغییر], CSTour.OkByName AS [تائید کننده], CSTour.OkDate AS [تاریخ تائید], CSTour.TakmilByName AS [آخرین تکمیل کننده], 
    CSTour.LastTakmilDate AS [تاریخ آخرین تکمیلی], CSTour.CRMActivityKindName AS [نوع فعالیت], dbo.TUA_User.uName AS کارشناس, 
    CSRslt.RegDate AS [تاریخ ثبت نتیجه], CSRslt.CSTitle AS [عنوان نظرسنجی], CASE CSRslt.Result WHEN 1 THEN N'بد' WHEN 2 THEN N'متوسط' ELSE N'خوب' END AS [نتیجه نظرسنجی], 
	CSRslt.ResultDesc AS [توضیحات نتیجه], CSRslt.CreatedByName AS [ایجاد کننده نتیجه], CSRslt.CreatedDate AS [تاریخ ایجاد نتیجه], 
	CSRslt.LastUpdatedByName AS [آخرین تغییر دهنده نتیجه], CSRslt.LastUpdatedDate AS [تاریخ آخرین تغییر نتیجه]
FROM  dbo.View_CustomerSatisfactionTour AS CSTour INNER JOIN
        dbo.View_CustomerSatisfactionTourDetail AS CSTourDtl ON CSTour.GCustomerSatisfactionTourID = CSTourDtl.GCustomerSatisfactionTourID INNER JOIN
        dbo.View_CustomerSatisfactionResult AS CSRslt ON CSTourDtl.GCSTourDetailID = CSRslt.GCSTourDetailID LEFT OUTER JOIN
        dbo.TUA_User ON CSTour.UserId = dbo.TUA_User.[uID]
WHERE  (CSTourDtl.TourDate BETWEEN @FromDate AND @ToDate) 
	AND (@GCustomerGroupId IS NULL OR GCustomerID IN (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupId = @GCustomerGroupId))
    " + csParamWhere;
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
			// Sending NULL makes "@GCustomerGroupId IS NULL" true, so the group subquery is not
			// applied.
			if (GCustomerGroupId == new Guid())
				command.Parameters.AddWithValue("@GCustomerGroupId", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GCustomerGroupId", GCustomerGroupId);
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        #endregion

        #region SelectResultReportByDate

        /// <summary>
        /// Summarises survey results per survey title over the same date, group and parameter
        /// filters as SelectReportByDate. It returns one row per CSTitle with one count column for
        /// each result code and their total.
        /// </summary>
        public static DataSet SelectResultReportByDate(string FromDate, string ToDate, Guid GCustomerGroupId, 
            string CSParamIDs, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string csParamWhere = "";

            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            if (CSParamIDs.Length > 0)
                csParamWhere = BuildCSParamWhere(command, CSParamIDs);
            // Each result row becomes three 0/1 flags: Result 3 counts in GCount, 2 in MCount and
            // 1 in BCount. For example, one title with results 3, 3, 2 and 1 yields 2, 1, 1 and a
            // total of 4. A result outside 1–3 adds zero to every column and to the total. The
            // parameter fragment sits inside the derived table, so it filters rows before GROUP
            // BY. This query joins the CustomerSatisfactionTourDetail table directly rather than
            // its view.
            command.CommandText = @"SELECT CSTitle AS [عنوان نظرسنجی], SUM(GCount) AS [خوب], SUM(MCount) AS [متوسط], SUM(BCount) AS [بد], SUM(GCount) + SUM(MCount) + SUM(BCount) AS [جمع کل]
FROM (
	SELECT  CSTitle, CASE CSRslt.Result WHEN 3 THEN 1 ELSE 0 END AS GCount, CASE CSRslt.Result WHEN 2 THEN 1 ELSE 0 END AS MCount,
			CASE CSRslt.Result WHEN 1 THEN 1 ELSE 0 END AS BCount
	FROM    dbo.View_CustomerSatisfactionResult AS CSRslt INNER JOIN CustomerSatisfactionTourDetail AS CSTourDtl ON CSTourDtl.GCSTourDetailID = CSRslt.GCSTourDetailID
	WHERE  (CSTourDtl.TourDate BETWEEN @FromDate AND @ToDate) 
		AND (@GCustomerGroupId IS NULL OR GCustomerID IN (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupId = @GCustomerGroupId))
    " + csParamWhere + @"
		) AS CSR
GROUP BY CSTitle";
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            // Same rule as in SelectReportByDate: a default group ID turns the group filter off
            // through the IS NULL test.
            if (GCustomerGroupId == new Guid())
                command.Parameters.AddWithValue("@GCustomerGroupId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCustomerGroupId", GCustomerGroupId);
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        #endregion
    }
}
