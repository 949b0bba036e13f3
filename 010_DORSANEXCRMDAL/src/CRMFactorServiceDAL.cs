/*
 * Reads and writes service-factor records between SQL Server and CRMFactorServiceModel objects,
 * and builds a flat report from them. Every method is static and follows one pattern: it gets a
 * command from DorsanexConnectionManager.ConfigureCommand with the caller's optional connection,
 * transaction and database name, then adds parameters and executes. The connection is then handed
 * back through CloseConnection, inside a finally block everywhere except SelectAllByDataSet.
 * Select, SelectAll and SelectAllForGhest all turn result rows into models through
 * ConvertDataRowToObject, so their queries must return the same column set. SelectReportByDate
 * builds on SelectAll and CRMFactorServiceDetailDAL.SelectAllForReport, joining masters to their
 * detail lines in memory.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
using System.Collections.Generic;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// CRMFactorService Data Access Layer
    /// </summary>
    public sealed class CRMFactorServiceDAL
    {

        /// <summary>
        /// Convert an IDataReader to a custom object
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        private static CRMFactorServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            //Initialize output
            CRMFactorServiceModel retObject = new CRMFactorServiceModel();

            //Database Field ==> Object Field
            if (!(iDataReader["CRMFactorServiceID"] == DBNull.Value)) retObject.CRMFactorServiceID = int.Parse(iDataReader["CRMFactorServiceID"].ToString());
            // Guid columns are read as text and parsed by the Guid constructor; a NULL column
            // skips the assignment, so the model keeps its default Guid.
            if (!(iDataReader["GCRMFactorServiceID"] == DBNull.Value)) retObject.GCRMFactorServiceID = new Guid(iDataReader["GCRMFactorServiceID"].ToString());
            // String columns have no DBNull check because DBNull.Value.ToString() returns an empty
            // string, so a NULL here becomes "". Every column named in this method must exist in
            // the result set, because the reader's name indexer throws for an unknown column; any
            // query passed to this method must return all of them.
            retObject.CRMFactorServiceNo = iDataReader["CRMFactorServiceNo"].ToString();
            // Dates stay as whatever string the database returns; no date parsing or conversion
            // happens here.
            retObject.CRMFactorServiceDate = iDataReader["CRMFactorServiceDate"].ToString();
            if (!(iDataReader["GCRMReceptionID"] == DBNull.Value)) retObject.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            retObject.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            if (!(iDataReader["GBranchID"] == DBNull.Value)) retObject.GBranchID = new Guid(iDataReader["GBranchID"].ToString());
            retObject.BranchName = iDataReader["BranchName"].ToString();
            retObject.BranchCode = iDataReader["BranchCode"].ToString();
            if (!(iDataReader["GCustomerID"] == DBNull.Value)) retObject.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            retObject.CustName = iDataReader["CustName"].ToString();
            retObject.CustNo = iDataReader["CustNo"].ToString();
            // The status code is parsed as a byte, so a stored value outside 0 to 255 would throw
            // OverflowException rather than being truncated.
            if (!(iDataReader["CRMFactorServiceStatusCode"] == DBNull.Value)) retObject.CRMFactorServiceStatusCode = Byte.Parse(iDataReader["CRMFactorServiceStatusCode"].ToString());
            retObject.CRMFactorServiceDesc = iDataReader["CRMFactorServiceDesc"].ToString();
            // AccYear is parsed as int only when non-NULL; otherwise the model keeps its default
            // value.
            if (!(iDataReader["AccYear"] == DBNull.Value)) retObject.AccYear = int.Parse(iDataReader["AccYear"].ToString());
            if (!(iDataReader["GMDaryaftAccID"] == DBNull.Value)) retObject.GMDaryaftAccID = new Guid(iDataReader["GMDaryaftAccID"].ToString());
            retObject.MDaryaftAccCode = iDataReader["MDaryaftAccCode"].ToString();
            retObject.MDaryaftAccName = iDataReader["MDaryaftAccName"].ToString();
            if (!(iDataReader["GSanadID"] == DBNull.Value)) retObject.GSanadID = new Guid(iDataReader["GSanadID"].ToString());
            if (!(iDataReader["GOrderStockID"] == DBNull.Value)) retObject.GOrderStockID = new Guid(iDataReader["GOrderStockID"].ToString());
            if (!(iDataReader["GSubDetailID"] == DBNull.Value)) retObject.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            if (!(iDataReader["GCompanyID"] == DBNull.Value)) retObject.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
            if (!(iDataReader["GCreatedBy"] == DBNull.Value)) retObject.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            retObject.CreatedByName = iDataReader["CreatedByName"].ToString();
            // Audit dates, like the other date fields, are copied as plain strings.
            retObject.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (!(iDataReader["GLastUpdatedBy"] == DBNull.Value)) retObject.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            retObject.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            retObject.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            if (!(iDataReader["GOkBy"] == DBNull.Value)) retObject.GOkBy = new Guid(iDataReader["GOkBy"].ToString());
            retObject.OkByName = iDataReader["OkByName"].ToString();
            retObject.OkDate = iDataReader["OkDate"].ToString();
            retObject.CRMFactorServiceDescript1 = iDataReader["CRMFactorServiceDescript1"].ToString();
            retObject.CRMFactorServiceDescript2 = iDataReader["CRMFactorServiceDescript2"].ToString();
            retObject.CRMFactorServiceDescript3 = iDataReader["CRMFactorServiceDescript3"].ToString();
            retObject.CRMFactorServiceDescript4 = iDataReader["CRMFactorServiceDescript4"].ToString();
            retObject.CRMFactorServiceDescript5 = iDataReader["CRMFactorServiceDescript5"].ToString();

            // Model members not assigned above keep whatever defaults CRMFactorServiceModel gives
            // them.
            return retObject;
        }

        /// <summary>
        /// Insert a CRMFactorServiceModel object into database
        /// </summary>
        /// <param name="CRMFactorService"></param>
        public static Guid Insert(CRMFactorServiceModel CRMFactorService, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The insert runs through a stored procedure; the parameter names added below must
            // match that procedure's declared parameters.
            cmd.CommandText = "usp_CRMFactorServiceInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // A null string is sent as an empty string, not as NULL, so the column receives "" for
            // every null text field in this method.
            if (CRMFactorService.CRMFactorServiceNo == null) cmd.Parameters.AddWithValue("@CRMFactorServiceNo", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceNo", CRMFactorService.CRMFactorServiceNo);

            if (CRMFactorService.CRMFactorServiceDate == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDate", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDate", CRMFactorService.CRMFactorServiceDate);

            // A default Guid is sent as DBNull, so unset references are stored as NULL; the same
            // mapping applies to every Guid parameter below.
            if (CRMFactorService.GCRMReceptionID == default(Guid)) cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMFactorService.GCRMReceptionID);

            if (CRMFactorService.GBranchID == default(Guid)) cmd.Parameters.AddWithValue("@GBranchID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GBranchID", CRMFactorService.GBranchID);

            if (CRMFactorService.GCustomerID == default(Guid)) cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCustomerID", CRMFactorService.GCustomerID);

            // Status code and AccYear are value types and are sent as they are, with no null
            // mapping.
            cmd.Parameters.AddWithValue("@CRMFactorServiceStatusCode", CRMFactorService.CRMFactorServiceStatusCode);

            if (CRMFactorService.CRMFactorServiceDesc == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDesc", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDesc", CRMFactorService.CRMFactorServiceDesc);

            cmd.Parameters.AddWithValue("@AccYear", CRMFactorService.AccYear);

            if (CRMFactorService.GMDaryaftAccID == default(Guid)) cmd.Parameters.AddWithValue("@GMDaryaftAccID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GMDaryaftAccID", CRMFactorService.GMDaryaftAccID);

            if (CRMFactorService.GOrderStockID == default(Guid)) cmd.Parameters.AddWithValue("@GOrderStockID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GOrderStockID", CRMFactorService.GOrderStockID);

            if (CRMFactorService.GSanadID == default(Guid)) cmd.Parameters.AddWithValue("@GSanadID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GSanadID", CRMFactorService.GSanadID);

            if (CRMFactorService.GSubDetailID == default(Guid)) cmd.Parameters.AddWithValue("@GSubDetailID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GSubDetailID", CRMFactorService.GSubDetailID);

            if (CRMFactorService.GCompanyID == default(Guid)) cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCompanyID", CRMFactorService.GCompanyID);

            if (CRMFactorService.GCreatedBy == default(Guid)) cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCreatedBy", CRMFactorService.GCreatedBy);

            // CreatedDate follows the string rule: null becomes "".
            if (CRMFactorService.CreatedDate == null) cmd.Parameters.AddWithValue("@CreatedDate", "");
            else cmd.Parameters.AddWithValue("@CreatedDate", CRMFactorService.CreatedDate);

            if (CRMFactorService.GLastUpdatedBy == default(Guid)) cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", CRMFactorService.GLastUpdatedBy);

            if (CRMFactorService.LastUpdatedDate == null) cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", CRMFactorService.LastUpdatedDate);

            if (CRMFactorService.GOkBy == default(Guid)) cmd.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GOkBy", CRMFactorService.GOkBy);

            if (CRMFactorService.OkDate == null) cmd.Parameters.AddWithValue("@OkDate", "");
            else cmd.Parameters.AddWithValue("@OkDate", CRMFactorService.OkDate);

            if (CRMFactorService.CRMFactorServiceDescript1 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript1", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript1", CRMFactorService.CRMFactorServiceDescript1);

            if (CRMFactorService.CRMFactorServiceDescript2 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript2", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript2", CRMFactorService.CRMFactorServiceDescript2);

            if (CRMFactorService.CRMFactorServiceDescript3 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript3", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript3", CRMFactorService.CRMFactorServiceDescript3);

            if (CRMFactorService.CRMFactorServiceDescript4 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript4", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript4", CRMFactorService.CRMFactorServiceDescript4);

            if (CRMFactorService.CRMFactorServiceDescript5 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript5", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript5", CRMFactorService.CRMFactorServiceDescript5);


            //Execute the command
            Guid retGuid;
            // No catch block is present, so any SQL or parsing error propagates to the caller
            // after the finally block runs.
            try
            {
                // ExecuteScalar returns the first column of the first row; if the procedure
                // returns no row, Convert.ToString(null) yields "" and the Guid constructor throws
                // FormatException.
                retGuid = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // CloseConnection runs in finally so it is reached whether the insert succeeds or
                // throws; the transaction is passed along with the connection.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // The returned Guid is the value produced by the procedure, not anything read from the
            // model.
            return retGuid;
        }

        /// <summary>
        /// Get a CRMFactorServiceModel object from database using its GCRMFactorServiceID
        /// </summary>
        /// <param name="gCRMFactorServiceID"></param>
        /// <returns></returns>
        public static CRMFactorServiceModel Select(Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The single-record fetch uses a stored procedure keyed by the Guid identifier.
            cmd.CommandText = "usp_CRMFactorServiceSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            // The key is sent as given, with no DBNull mapping as in Insert.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            //Execute the command
            IDataReader iDataReader = null;
            // retObject stays null when no row matches, so callers must handle a null result.
            CRMFactorServiceModel retObject = null;

            try
            {
                // The reader must be closed before the connection is handled, which the finally
                // block does in that order.
                iDataReader = cmd.ExecuteReader();
                // Only the first row is read; any extra rows the procedure returns are ignored.
                if (iDataReader.Read()) retObject = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The null check covers the case where ExecuteReader itself threw and no reader
                // exists.
                if (iDataReader != null) iDataReader.Close();
                // The connection is handed back only after the reader is closed.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // Returns the mapped model or null.
            return retObject;
        }

        /// <summary>
        /// Returns every factor the select-all procedure yields for one accounting year. The list
        /// is created before execution, so the result is empty rather than null when no rows match.
        /// </summary>
        public static List<CRMFactorServiceModel> SelectAll(int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            // AccYear is the only parameter sent to the procedure.
            cmd.Parameters.AddWithValue("@AccYear", AccYear);

            //Execute the command
            IDataReader iDataReader = null;
            // The list is built up row by row as the reader advances.
            List<CRMFactorServiceModel> retList = new List<CRMFactorServiceModel>();

            try
            {
                // Each row goes through ConvertDataRowToObject, so the procedure must return the
                // full column set that method reads.
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed first, then the connection is handed back, even when
                // mapping a row throws.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return retList;
        }

        /// <summary>
        /// Builds a one-table DataSet with one row per detail line, repeating the master's columns
        /// on each row. All factors of the year and all report details are loaded first; the date
        /// and status filters are then applied in memory. A master with no detail lines still gets
        /// one row.
        /// </summary>
        public static DataSet SelectReportByDate(string FromDate, string ToDate, int AccYear, byte StatusCode = 0,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Column names act as keys for the assignments below and in FillReportMasterColumns,
            // so renaming a column means changing every place that writes it.
            DataTable dt = new DataTable("CRMFactorServiceReport");
            // The two Guid columns carry the master and detail identifiers so a report row can be
            // traced back to its records.
            dt.Columns.Add("GCRMFactorServiceID", typeof(Guid));
            dt.Columns.Add("GCRMFactorServiceDetailID", typeof(Guid));
            dt.Columns.Add("شماره فاکتور سرویس", typeof(string));
            dt.Columns.Add("تاریخ فاکتور سرویس", typeof(string));
            dt.Columns.Add("وضعیت", typeof(string));
            dt.Columns.Add("کد شعبه", typeof(string));
            dt.Columns.Add("شعبه", typeof(string));
            dt.Columns.Add("کد مشتری", typeof(string));
            dt.Columns.Add("نام مشتری", typeof(string));
            dt.Columns.Add("شماره قبض پذیرش", typeof(string));
            dt.Columns.Add("سریال محصول", typeof(string));
            dt.Columns.Add("عنوان محصول", typeof(string));
            dt.Columns.Add("سرویسکار", typeof(string));
            dt.Columns.Add("انبار", typeof(string));
            dt.Columns.Add("کد کالا و خدمت", typeof(string));
            dt.Columns.Add("نام کالا و خدمت", typeof(string));
            dt.Columns.Add("واحد", typeof(string));
            // Quantity, price and amount columns are decimal, matching the arithmetic done on the
            // detail values below.
            dt.Columns.Add("مقدار", typeof(decimal));
            dt.Columns.Add("واحد 2", typeof(string));
            dt.Columns.Add("مقدار 2", typeof(decimal));
            dt.Columns.Add("فی", typeof(decimal));
            dt.Columns.Add("جمع کالا و خدمت", typeof(decimal));
            dt.Columns.Add("اضافات ردیف", typeof(decimal));
            dt.Columns.Add("کسورات ردیف", typeof(decimal));
            dt.Columns.Add("اضافات کلی", typeof(decimal));
            dt.Columns.Add("کسورات کلی", typeof(decimal));
            dt.Columns.Add("مبلغ نهایی", typeof(decimal));
            // The warranty flag column is boolean and takes HasWarranty directly.
            dt.Columns.Add("گارانتی", typeof(bool));
            dt.Columns.Add("شماره گارانتی", typeof(string));
            dt.Columns.Add("اعتبار گارانتی", typeof(string));
            dt.Columns.Add("شماره سفارش", typeof(string));
            dt.Columns.Add("شماره ردیابی", typeof(string));
            dt.Columns.Add("شرح ردیف", typeof(string));
            dt.Columns.Add("شرح فاکتور", typeof(string));
            dt.Columns.Add("ثبت کننده", typeof(string));
            dt.Columns.Add("تاریخ ایجاد", typeof(string));
            dt.Columns.Add("تغییر دهنده", typeof(string));
            dt.Columns.Add("تاریخ تغییر", typeof(string));
            dt.Columns.Add("تائید کننده", typeof(string));
            dt.Columns.Add("تاریخ تائید", typeof(string));
            dt.Columns.Add("شرح تکمیلی 1", typeof(string));
            dt.Columns.Add("شرح تکمیلی 2", typeof(string));
            dt.Columns.Add("شرح تکمیلی 3", typeof(string));
            dt.Columns.Add("شرح تکمیلی 4", typeof(string));
            dt.Columns.Add("شرح تکمیلی 5", typeof(string));

            // Masters come from SelectAll, so only the given accounting year is included before
            // any filtering.
            List<CRMFactorServiceModel> masters = SelectAll(AccYear, SqlCon, sqlTran, DatabaseName);
            // SelectAll already returns an empty list rather than null; this line just keeps the
            // loop below from dereferencing null.
            if (masters == null) masters = new List<CRMFactorServiceModel>();

            // Details are loaded by SelectAllForReport, which takes no year or date argument;
            // details are matched to masters only through the dictionary below.
            List<CRMFactorServiceDetailModel> details = CRMFactorServiceDetailDAL.SelectAllForReport(
                SqlCon, sqlTran, DatabaseName);

            // Grouping details by their master Guid lets each master find its lines with one
            // lookup instead of scanning the whole detail list.
            Dictionary<Guid, List<CRMFactorServiceDetailModel>> detailsByFactor =
                new Dictionary<Guid, List<CRMFactorServiceDetailModel>>();
            foreach (CRMFactorServiceDetailModel d in details)
            {
                List<CRMFactorServiceDetailModel> bucket;
                // The first detail seen for a factor creates its bucket; later ones are appended,
                // so lines keep the order SelectAllForReport returned them in.
                if (!detailsByFactor.TryGetValue(d.GCRMFactorServiceID, out bucket))
                {
                    bucket = new List<CRMFactorServiceDetailModel>();
                    detailsByFactor.Add(d.GCRMFactorServiceID, bucket);
                }
                bucket.Add(d);
            }

            foreach (CRMFactorServiceModel master in masters)
            {
                // A null factor date is treated as "", which sorts before any non-empty FromDate
                // and is therefore dropped when a lower bound is given.
                string factorDate = master.CRMFactorServiceDate ?? String.Empty;
                // Dates are compared as strings with ordinal comparison, character by character.
                // This matches calendar order only when every date uses the same zero-padded,
                // year-first layout. An empty or null FromDate turns the lower bound off.
                if (!String.IsNullOrEmpty(FromDate) && String.CompareOrdinal(factorDate, FromDate) < 0) continue;
                // Only a result greater than zero skips, so a factor dated exactly ToDate is
                // included; the range is inclusive at both ends.
                if (!String.IsNullOrEmpty(ToDate) && String.CompareOrdinal(factorDate, ToDate) > 0) continue;
                // StatusCode 0 disables status filtering; for example, StatusCode 2 keeps only
                // masters whose CRMFactorServiceStatusCode is 2.
                if (StatusCode != 0 && master.CRMFactorServiceStatusCode != StatusCode) continue;

                List<CRMFactorServiceDetailModel> childs;
                // TryGetValue leaves childs null when the factor has no details, which the next
                // check handles.
                detailsByFactor.TryGetValue(master.GCRMFactorServiceID, out childs);

                // A master without detail lines still produces one row, so it is not dropped from
                // the report.
                if (childs == null || childs.Count == 0)
                {
                    DataRow empty = dt.NewRow();
                    FillReportMasterColumns(empty, master);
                    // The detail identifier is set to Guid.Empty; the other detail columns stay
                    // DBNull in this row.
                    empty["GCRMFactorServiceDetailID"] = Guid.Empty;
                    dt.Rows.Add(empty);
                    continue;
                }

                // Each detail produces its own row, with the master columns copied onto every one
                // of them.
                foreach (CRMFactorServiceDetailModel d in childs)
                {
                    DataRow row = dt.NewRow();
                    FillReportMasterColumns(row, master);
                    row["GCRMFactorServiceDetailID"] = d.GCRMFactorServiceDetailID;
                    row["سریال محصول"] = d.SerialNo ?? String.Empty;
                    row["عنوان محصول"] = d.CustomerKalaName ?? String.Empty;
                    row["سرویسکار"] = d.OperatorName ?? String.Empty;
                    row["انبار"] = d.InvName ?? String.Empty;
                    row["کد کالا و خدمت"] = d.ServiceCode ?? String.Empty;
                    row["نام کالا و خدمت"] = d.ServiceName ?? String.Empty;
                    row["واحد"] = d.Vahed ?? String.Empty;
                    // Numeric detail values are copied as they are; text values use ?? so a null
                    // becomes "" instead of DBNull.
                    row["مقدار"] = d.Quantity;
                    row["واحد 2"] = d.SecUnitName ?? String.Empty;
                    row["مقدار 2"] = d.SecUnitQuantity;
                    row["فی"] = d.UnitPrice;
                    row["جمع کالا و خدمت"] = d.QFPrice;
                    row["اضافات ردیف"] = d.OtherCost;
                    row["کسورات ردیف"] = d.Discount;
                    row["اضافات کلی"] = d.OtherCost_Koli;
                    row["کسورات کلی"] = d.Discount_Koli;
                    // The final amount adds both cost fields and subtracts both discount fields,
                    // for example QFPrice 100, OtherCost 10, OtherCost_Koli 5, Discount 20,
                    // Discount_Koli 3 gives 100 + 10 + 5 - 20 - 3 = 92.
                    row["مبلغ نهایی"] = d.QFPrice + d.OtherCost + d.OtherCost_Koli - d.Discount - d.Discount_Koli;
                    // HasWarranty is stored in the boolean column.
                    row["گارانتی"] = d.HasWarranty;
                    row["شماره گارانتی"] = d.WarrantyCardNo ?? String.Empty;
                    row["اعتبار گارانتی"] = d.WarrantyExpireDate ?? String.Empty;
                    row["شماره سفارش"] = d.SefareshNo ?? String.Empty;
                    row["شماره ردیابی"] = d.RadyabiNo ?? String.Empty;
                    row["شرح ردیف"] = d.Descript ?? String.Empty;
                    dt.Rows.Add(row);
                }
            }

            // The table is wrapped in a new DataSet so callers receive the same return type as
            // SelectAllByDataSet.
            DataSet reportSet = new DataSet();
            reportSet.Tables.Add(dt);
            return reportSet;
        }

        /// <summary>
        /// Writes the master-level columns shared by every report row of one factor, mapping null
        /// strings to "" and the status code to its display text. Both the empty-detail row and
        /// each detail row call it before their own columns are set.
        /// </summary>
        private static void FillReportMasterColumns(DataRow row, CRMFactorServiceModel master)
        {
            row["GCRMFactorServiceID"] = master.GCRMFactorServiceID;
            row["شماره فاکتور سرویس"] = master.CRMFactorServiceNo ?? String.Empty;
            row["تاریخ فاکتور سرویس"] = master.CRMFactorServiceDate ?? String.Empty;
            // The status column holds the label from GetReportStatusName, not the numeric code.
            row["وضعیت"] = GetReportStatusName(master.CRMFactorServiceStatusCode);
            row["کد شعبه"] = master.BranchCode ?? String.Empty;
            row["شعبه"] = master.BranchName ?? String.Empty;
            row["کد مشتری"] = master.CustNo ?? String.Empty;
            row["نام مشتری"] = master.CustName ?? String.Empty;
            row["شماره قبض پذیرش"] = master.CRMReceptionNo ?? String.Empty;
            row["شرح فاکتور"] = master.CRMFactorServiceDesc ?? String.Empty;
            row["ثبت کننده"] = master.CreatedByName ?? String.Empty;
            row["تاریخ ایجاد"] = master.CreatedDate ?? String.Empty;
            row["تغییر دهنده"] = master.LastUpdatedByName ?? String.Empty;
            row["تاریخ تغییر"] = master.LastUpdatedDate ?? String.Empty;
            row["تائید کننده"] = master.OkByName ?? String.Empty;
            row["تاریخ تائید"] = master.OkDate ?? String.Empty;
            row["شرح تکمیلی 1"] = master.CRMFactorServiceDescript1 ?? String.Empty;
            row["شرح تکمیلی 2"] = master.CRMFactorServiceDescript2 ?? String.Empty;
            row["شرح تکمیلی 3"] = master.CRMFactorServiceDescript3 ?? String.Empty;
            row["شرح تکمیلی 4"] = master.CRMFactorServiceDescript4 ?? String.Empty;
            row["شرح تکمیلی 5"] = master.CRMFactorServiceDescript5 ?? String.Empty;
        }

        /// <summary>
        /// Maps status codes 1, 2 and 3 to fixed label strings; any other value, including 0, gives
        /// an empty string.
        /// </summary>
        private static string GetReportStatusName(byte statusCode)
        {
            switch (statusCode)
            {
                case 1: return "ثبت شده";
                case 2: return "تائید شده";
                case 3: return "باطل شده";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Runs the same select-all procedure as SelectAll but adds no parameters, and returns the
        /// raw result tables from ExecuteDataset without mapping them to models.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            //Execute the command and get the result
            DataSet dataSet = DorsanexConnectionManager.ExecuteDataset(cmd);
            //Close Connection
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            // The caller receives whatever tables and columns the procedure produced.
            return dataSet;
        }

        /// <summary>
        /// Update a record in database
        /// </summary>
        /// <param name="CRMFactorService"></param>
        public static void Update(CRMFactorServiceModel CRMFactorService, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The update runs through a stored procedure; the parameter set matches Insert's, plus
            // the record key.
            cmd.CommandText = "usp_CRMFactorServiceUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // The key uses the same default-Guid-to-DBNull mapping as the other Guid fields.
            if (CRMFactorService.GCRMFactorServiceID == default(Guid)) cmd.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorService.GCRMFactorServiceID);

            if (CRMFactorService.CRMFactorServiceNo == null) cmd.Parameters.AddWithValue("@CRMFactorServiceNo", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceNo", CRMFactorService.CRMFactorServiceNo);

            if (CRMFactorService.CRMFactorServiceDate == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDate", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDate", CRMFactorService.CRMFactorServiceDate);

            if (CRMFactorService.GCRMReceptionID == default(Guid)) cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMFactorService.GCRMReceptionID);

            if (CRMFactorService.GBranchID == default(Guid)) cmd.Parameters.AddWithValue("@GBranchID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GBranchID", CRMFactorService.GBranchID);

            if (CRMFactorService.GCustomerID == default(Guid)) cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCustomerID", CRMFactorService.GCustomerID);

            // Status code is sent as is; this procedure call rewrites it along with every other
            // column passed below.
            cmd.Parameters.AddWithValue("@CRMFactorServiceStatusCode", CRMFactorService.CRMFactorServiceStatusCode);

            if (CRMFactorService.CRMFactorServiceDesc == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDesc", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDesc", CRMFactorService.CRMFactorServiceDesc);

            // AccYear is sent without null mapping, like the status code.
            cmd.Parameters.AddWithValue("@AccYear", CRMFactorService.AccYear);

            if (CRMFactorService.GMDaryaftAccID == default(Guid)) cmd.Parameters.AddWithValue("@GMDaryaftAccID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GMDaryaftAccID", CRMFactorService.GMDaryaftAccID);

            if (CRMFactorService.GOrderStockID == default(Guid)) cmd.Parameters.AddWithValue("@GOrderStockID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GOrderStockID", CRMFactorService.GOrderStockID);

            if (CRMFactorService.GSanadID == default(Guid)) cmd.Parameters.AddWithValue("@GSanadID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GSanadID", CRMFactorService.GSanadID);

            if (CRMFactorService.GSubDetailID == default(Guid)) cmd.Parameters.AddWithValue("@GSubDetailID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GSubDetailID", CRMFactorService.GSubDetailID);

            if (CRMFactorService.GCompanyID == default(Guid)) cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCompanyID", CRMFactorService.GCompanyID);

            if (CRMFactorService.GCreatedBy == default(Guid)) cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCreatedBy", CRMFactorService.GCreatedBy);

            if (CRMFactorService.CreatedDate == null) cmd.Parameters.AddWithValue("@CreatedDate", "");
            else cmd.Parameters.AddWithValue("@CreatedDate", CRMFactorService.CreatedDate);

            if (CRMFactorService.GLastUpdatedBy == default(Guid)) cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", CRMFactorService.GLastUpdatedBy);

            if (CRMFactorService.LastUpdatedDate == null) cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", CRMFactorService.LastUpdatedDate);

            if (CRMFactorService.GOkBy == default(Guid)) cmd.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GOkBy", CRMFactorService.GOkBy);

            if (CRMFactorService.OkDate == null) cmd.Parameters.AddWithValue("@OkDate", "");
            else cmd.Parameters.AddWithValue("@OkDate", CRMFactorService.OkDate);

            if (CRMFactorService.CRMFactorServiceDescript1 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript1", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript1", CRMFactorService.CRMFactorServiceDescript1);

            if (CRMFactorService.CRMFactorServiceDescript2 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript2", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript2", CRMFactorService.CRMFactorServiceDescript2);

            if (CRMFactorService.CRMFactorServiceDescript3 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript3", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript3", CRMFactorService.CRMFactorServiceDescript3);

            if (CRMFactorService.CRMFactorServiceDescript4 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript4", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript4", CRMFactorService.CRMFactorServiceDescript4);

            if (CRMFactorService.CRMFactorServiceDescript5 == null) cmd.Parameters.AddWithValue("@CRMFactorServiceDescript5", "");
            else cmd.Parameters.AddWithValue("@CRMFactorServiceDescript5", CRMFactorService.CRMFactorServiceDescript5);


            //Execute the command
            try
            {
                // The affected-row count is ignored, so updating a key that matches no row does
                // not raise an error here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Delete a record from database
        /// </summary>
        /// <param name="gCRMFactorServiceID"></param>
        public static void Delete(Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Deletion goes through a stored procedure keyed by the Guid identifier.
            cmd.CommandText = "usp_CRMFactorServiceDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            // The key is sent directly, with no DBNull mapping.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            //Execute the command
            try
            {
                // As in Update, the affected-row count is not checked.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Update only the status / approval columns of an existing factor.
        /// </summary>
        public static void UpdateStatus(CRMFactorServiceModel CRMFactorService,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Inline SQL, so CommandType keeps its default of Text. Only the status, last-updated
            // and approval columns change; every other column of the row is left untouched.
            cmd.CommandText = "UPDATE CRMFactorService SET CRMFactorServiceStatusCode = @CRMFactorServiceStatusCode, GLastUpdatedBy = @GLastUpdatedBy,\r\n\t\tLastUpdatedDate = @LastUpdatedDate, GOkBy = @GOkBy, OkDate = @OkDate WHERE GCRMFactorServiceID = @GCRMFactorServiceID";

            // The key and the status code are sent directly; the remaining values use the same
            // null rules as Update.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorService.GCRMFactorServiceID);
            cmd.Parameters.AddWithValue("@CRMFactorServiceStatusCode", CRMFactorService.CRMFactorServiceStatusCode);

            if (CRMFactorService.GLastUpdatedBy == default(Guid)) cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", CRMFactorService.GLastUpdatedBy);

            // A null LastUpdatedDate is written as "".
            if (CRMFactorService.LastUpdatedDate == null) cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", CRMFactorService.LastUpdatedDate);

            if (CRMFactorService.GOkBy == default(Guid)) cmd.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GOkBy", CRMFactorService.GOkBy);

            if (CRMFactorService.OkDate == null) cmd.Parameters.AddWithValue("@OkDate", "");
            else cmd.Parameters.AddWithValue("@OkDate", CRMFactorService.OkDate);

            try
            {
                // Runs the single UPDATE statement; the row count is not checked.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Select the next CRMFactorServiceNo of the accounting year
        /// </summary>
        /// <param name="AccYear"></param>
        public static string SelectNextNo(int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Casts each factor number of the year to int, takes the maximum and adds one. ISNULL
            // makes an empty year start at 1. The cast requires every stored number in that year
            // to be numeric text.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(CRMFactorServiceNo AS int)), 0) + 1 FROM CRMFactorService WHERE AccYear = @AccYear";
            // Only factors of this accounting year are considered, so numbering restarts at 1 each
            // year.
            cmd.Parameters.AddWithValue("@AccYear", AccYear);

            //Execute the command
            string ret;
            try
            {
                // The result is left-padded with zeros to six characters, for example maximum 41
                // gives 42 and "000042". A seven-digit result is not truncated, because PadLeft
                // only adds characters.
                ret = cmd.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ret;
        }

        /// <summary>
        /// Check whether CRMFactorServiceNo is already used by another factor of the accounting year
        /// </summary>
        public static bool IsDuplicate(string CRMFactorServiceNo, Guid GCRMFactorServiceID, int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            bool ret = false;

            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Looks for any other factor of the same year with this number; excluding the given
            // identifier lets an existing factor keep its own number when it is edited.
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMFactorService WHERE AccYear = @AccYear AND CRMFactorServiceNo = @CRMFactorServiceNo AND GCRMFactorServiceID <> @GCRMFactorServiceID";
            cmd.Parameters.AddWithValue("@AccYear", AccYear);
            cmd.Parameters.AddWithValue("@CRMFactorServiceNo", CRMFactorServiceNo);
            // Passing the factor's own identifier excludes that record from the check.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);

            //Execute the command
            try
            {
                // ExecuteScalar returns null when no row matches, which leaves ret false.
                object code = cmd.ExecuteScalar();
                // Any matching row yields the constant 1 from the query, which sets ret to true.
                if (code != null && code.ToString() == "1") ret = true;
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // true means the number is already taken by a different factor of that year.
            return ret;
        }

        /// <summary>
        /// Update GSanadID and GOrderStockID of a factor
        /// </summary>
        public static void UpdateSanadOrderID(CRMFactorServiceModel CRMFactorService,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Inline statement that rewrites only GSanadID and GOrderStockID for one factor.
            string sText = @"UPDATE CRMFactorService SET GSanadID = @GSanadID,
                               GOrderStockID = @GOrderStockID
                               WHERE GCRMFactorServiceID = @GCRMFactorServiceID";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = sText;
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorService.GCRMFactorServiceID);
            // Unlike Insert and Update, these Guids are sent directly with no DBNull mapping.
            cmd.Parameters.AddWithValue("@GSanadID", CRMFactorService.GSanadID);
            cmd.Parameters.AddWithValue("@GOrderStockID", CRMFactorService.GOrderStockID);
            try
            {
                // The row count is not checked.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Select all factors by SubDetailId and GDaryaftId and AccYear for Ghest use
        /// </summary>
        public static List<CRMFactorServiceModel> SelectAllForGhest(int AccYear, Guid GSubDetailId, Guid GDaryaftId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            //Create a command
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The select list supplies every column ConvertDataRowToObject reads. INNER JOINs to
            // reception and branch drop factors without those rows, while LEFT JOINs leave missing
            // names NULL, which the mapper turns into "". The subquery keeps factors that have a
            // CRMFactorGhest row whose GDaryaftID is NULL or equals the given value.
            cmd.CommandText = @"SELECT  FactorService.GCRMReceptionID, FactorService.GBranchID, FactorService.GCustomerID, FactorService.GCRMFactorServiceID, FactorService.AccYear, 
        FactorService.GCompanyID, FactorService.GCreatedBy, FactorService.CreatedDate, FactorService.GLastUpdatedBy, FactorService.LastUpdatedDate, 
        FactorService.GOkBy, FactorService.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, 
        TUA_User_2.uName AS OkByName, FactorService.CRMFactorServiceID, FactorService.CRMFactorServiceNo, FactorService.CRMFactorServiceDate, 
        FactorService.CRMFactorServiceStatusCode, FactorService.CRMFactorServiceDesc, FactorService.CRMFactorServiceDescript1, 
        FactorService.CRMFactorServiceDescript2, FactorService.CRMFactorServiceDescript3, FactorService.CRMFactorServiceDescript4, 
        FactorService.CRMFactorServiceDescript5, FactorService.GOrderStockID, FactorService.GSanadID, FactorService.GSubDetailID, FactorService.GMDaryaftAccID, 
        dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName, dbo.Branches.BranchCode, dbo.Branches.BranchName, 
        dbo.CRMReception.CRMReceptionNo, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM  dbo.CRMFactorService AS FactorService INNER JOIN
        dbo.CRMReception ON FactorService.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID INNER JOIN
        dbo.Branches ON FactorService.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
        dbo.tblCoding ON FactorService.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = FactorService.GLastUpdatedBy LEFT OUTER JOIN   
         dbo.TUA_User AS TUA_User_2 ON FactorService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
        dbo.TUA_User ON FactorService.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.tblCustomer ON FactorService.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE FactorService.GCRMFactorServiceID IN (SELECT DISTINCT GCRMFactorServiceID FROM dbo.CRMFactorGhest WHERE GDaryaftID IS NULL OR GDaryaftID = @GDaryaftID)
      AND AccYear = @AccYear AND (FactorService.GSubDetailID = @GSubDetailID OR @GSubDetailID IS NULL)";
            // The three values fill the placeholders in the WHERE clause.
            cmd.Parameters.AddWithValue("@AccYear", AccYear);
            // GSubDetailId is a Guid value, so it is always sent as a value and never as DBNull.
            cmd.Parameters.AddWithValue("@GSubDetailId", GSubDetailId);
            // GDaryaftId is matched against CRMFactorGhest inside the subquery.
            cmd.Parameters.AddWithValue("@GDaryaftId", GDaryaftId);

            //Execute the command
            IDataReader iDataReader = null;
            List<CRMFactorServiceModel> retList = new List<CRMFactorServiceModel>();
            try
            {
                // Each returned row is mapped to a model in order.
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed before the connection is handed back.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // Returns an empty list when no factors match.
            return retList;
        }
    }
}
