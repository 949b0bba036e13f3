/*
 * Stores and reads the rows that link a production record to cost centers, each row holding
 * personnel and machine work time as fixed-position text, and builds labour and overhead reports
 * from those rows. Each method that runs SQL gets a command from
 * DorsanexConnectionManager.ConfigureCommand, using the caller's optional connection, transaction
 * and database name. It runs either a stored procedure or inline SQL, then hands the connection
 * and transaction back to DorsanexConnectionManager.CloseConnection. Row reads go through
 * ConvertDataRowToObject, while the six report queries return a DataSet from
 * DorsanexConnectionManager.ExecuteDataset. Those report queries split the time text by character
 * position into hour, minute and second parts. They pick one CenterBaseHourRate row per center and
 * month, and keep productions whose dbo.DateMDToSHD2 text falls between the FromDate and ToDate
 * strings.
 */
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// A static class with no fields, so calls share no state apart from the connection and
    /// transaction the caller passes to each one.
    /// </summary>
    public sealed class ProductionToCenterBaseDAL
    {
        /// <summary>
        /// Maps the reader's current row to a model by column name. Any procedure whose result is
        /// read here must return every column named below, including the joined center, unit,
        /// sale-request and project code and name columns.
        /// </summary>
        private static ProductionToCenterBaseModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionToCenterBaseModel obj = new ProductionToCenterBaseModel();
            // These two GUIDs and the two ids on the next lines are read as text and parsed with
            // no null check. A DBNull in any of them makes new Guid or int.Parse throw, so those
            // columns must never be null.
            obj.GProductionToCenterBaseId = new Guid(iDataReader["GProductionToCenterBaseId"].ToString());
            obj.ProductionToCenterBaseId = int.Parse(iDataReader["ProductionToCenterBaseId"].ToString());
            obj.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
            obj.GCbId = new Guid(iDataReader["GCbId"].ToString());
            // Text columns are copied through ToString, so a DBNull arrives as empty text rather
            // than as a null reference.
            obj.PersonelFunction = iDataReader["PersonelFunction"].ToString();
            obj.MachineFunction = iDataReader["MachineFunction"].ToString();
            obj.CbCode = iDataReader["CbCode"].ToString();
            obj.CbName = iDataReader["CbName"].ToString();
            // The unit, sale-request and both project GUIDs are optional: each is set only when
            // its column is not DBNull, otherwise the model keeps its own default. Their code and
            // name columns are still read unconditionally.
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                obj.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            obj.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            obj.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                obj.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            obj.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            obj.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                obj.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            obj.VcpCode1 = iDataReader["VcpCode1"].ToString();
            obj.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                obj.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            obj.VcpCode2 = iDataReader["VcpCode2"].ToString();
            obj.VcpName2 = iDataReader["VcpName2"].ToString();

            return obj;
        }

        /// <summary>
        /// Adds one link row through usp_ProductionToCenterBaseInsert and returns the GUID of the
        /// new row. All eight values are bound as given; a Guid.Empty argument is sent as that
        /// value, not as NULL.
        /// </summary>
        public static Guid Insert(Guid GProductionId, Guid GCbId, string personelFunction, string machineFunction,
            Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseInsert";
            Command.CommandType = CommandType.StoredProcedure;
            Command.Parameters.AddWithValue("@GProductionId", GProductionId);
            Command.Parameters.AddWithValue("@GCbId", GCbId);
            Command.Parameters.AddWithValue("@PersonelFunction", personelFunction);
            Command.Parameters.AddWithValue("@MachineFunction", machineFunction);
            Command.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID);
            Command.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            Command.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2);
            Command.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);
            Guid Id;
            try
            {
                // ExecuteScalar gives the first column of the first row, which is converted to
                // text and parsed. The procedure must therefore return the new GUID there. No row
                // (a null result) or a non-GUID value makes this line throw.
                Id = new Guid(Command.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs whether or not the insert threw, so the connection is handed back on both
                // paths. Id is only assigned on success, which is why the return comes after the
                // block.
                DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            }
            return Id;
        }

        /// <summary>
        /// Returns the link row with the given GUID, or null when the procedure yields no row. If
        /// more rows come back, only the first is mapped.
        /// </summary>
        public static ProductionToCenterBaseModel Select(Guid GProductionToCenterBaseId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            ProductionToCenterBaseModel obj = null;
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseSelect";
            Command.CommandType = CommandType.StoredProcedure;
            Command.Parameters.AddWithValue("@GProductionToCenterBaseId", GProductionToCenterBaseId);
            IDataReader iDataReader = Command.ExecuteReader();
            if (iDataReader.Read())
                obj = ConvertDataRowToObject(iDataReader);
            // The reader is closed before the connection is handed back. These steps are not in a
            // finally block, so if ExecuteReader or the mapping throws, neither is reached here.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return obj;
        }

        /// <summary>
        /// Reads every row that usp_ProductionToCenterBaseSelectAll returns into a new list. An
        /// empty result gives an empty list, not null.
        /// </summary>
        public static List<ProductionToCenterBaseModel> SelectAll(SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseSelectAll";
            Command.CommandType = CommandType.StoredProcedure;
            List<ProductionToCenterBaseModel> lst = new List<ProductionToCenterBaseModel>();
            IDataReader iDataReader = Command.ExecuteReader();
            while (iDataReader.Read())
                lst.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return lst;
        }

        /// <summary>
        /// Rewrites a link row through usp_ProductionToCenterBaseUpdate. Only the production,
        /// center and the two time strings are sent; the sale-request, project and unit GUIDs that
        /// Insert accepts are not passed.
        /// </summary>
        public static void Update(Guid GProductionToCenterBaseId, Guid GProductionId, Guid GCbId, string personelFunction,
            string machineFunction, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseUpdate";
            Command.CommandType = CommandType.StoredProcedure;
            Command.Parameters.AddWithValue("@GProductionToCenterBaseId", GProductionToCenterBaseId);
            Command.Parameters.AddWithValue("@GProductionId", GProductionId);
            Command.Parameters.AddWithValue("@GCbId", GCbId);
            Command.Parameters.AddWithValue("@PersonelFunction", personelFunction);
            Command.Parameters.AddWithValue("@MachineFunction", machineFunction);
            // The row count from ExecuteNonQuery is discarded, so a GUID that matches no row
            // raises no error. The finally block hands the connection back even when the call
            // fails.
            try
            {
                Command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes a single link row by its GUID through usp_ProductionToCenterBaseDelete, using
        /// the same finally pattern as Update.
        /// </summary>
        public static void Delete(Guid GProductionToCenterBaseId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseDelete";
            Command.CommandType = CommandType.StoredProcedure;
            Command.Parameters.AddWithValue("@GProductionToCenterBaseId", GProductionToCenterBaseId);
            try
            {
                Command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns every link row of one production, in the order the procedure yields them; a
        /// production with no rows gives an empty list.
        /// </summary>
        public static List<ProductionToCenterBaseModel> SelectAllByProductionId(Guid GProductionId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Command.CommandText = "usp_ProductionToCenterBaseSelectAllByProductionId";
            Command.CommandType = CommandType.StoredProcedure;
            Command.Parameters.AddWithValue("@GProductionId", GProductionId);
            List<ProductionToCenterBaseModel> lst = new List<ProductionToCenterBaseModel>();
            IDataReader iDataReader = Command.ExecuteReader();
            while (iDataReader.Read())
                lst.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return lst;
        }

        /// <summary>
        /// Labour and overhead report per cost center and month. Each group is keyed by center,
        /// month number and month name, wage rate, sharing base and the rate row's overhead values.
        /// A center whose rate changes between months therefore gives one row per month, and rows
        /// are ordered by the two-character month text.
        /// </summary>
        public static DataSet SelectPersonalReportByCenterBase(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Time comes from character positions 1–6, 8–9 and 11–12 of PersonelFunction. The
            // labour amount is hours × rate + minutes × rate / 60 + seconds × rate / 3600. For
            // example, 000002, 30 and 00 at WageRate 1200 gives 2400 + 600 = 3000. Overhead is
            // added only when cb.SharingBaseCode is 1, at an hourly rate of WageRate ×
            // cb.OverheadPercent / 100 + OverheadRate. With 25 and 100 that rate is 400, and the
            // same time gives 800 + 200 = 1000. Any other code yields 0. The percent shown comes
            // from the rate row, but the percent used in the formula comes from tblCenterBase.
            Command.CommandText = "SELECT Pdtc.GCbId AS CPID, cb.cbCode AS [کد مرکز هزینه], cb.cbName AS [نام مرکز], \r\n\tSUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) AS ماه, [MonthName] AS [عنوان ماه],\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int)) AS [کارکرد ساعت], \r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int)) AS [کارکرد دقیقه], \r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int)) AS [کارکرد ثانیه], \r\n    ISNULL(WageRate, 0) AS [نرخ دستمزد ساعتی],\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) AS [مبلغ جذب شده دستمزد],\r\n\tsb.SharingBaseTitle AS [محاسبه سربار], CBHourRate.OverheadPercent AS [نرخ سربار درصدی از دستمزد], CBHourRate.OverheadRate AS [نرخ سربار مبلغ ثابت],\r\n\tCASE cb.SharingBaseCode WHEN 1 THEN \r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate)) +\r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate) / 60) +\r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate) / 3600)\r\n\tELSE 0 END AS [مبلغ جذب شده سربار]\r\nFROM dbo.Production AS Pd INNER JOIN [Month] ON CAST(SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) AS int) = [Month].MonthCode INNER JOIN\r\n    dbo.ProductionToCenterBase AS Pdtc ON Pd.GProductionId = Pdtc.GProductionId INNER JOIN\r\n    dbo.tblCenterBase AS cb ON Pdtc.GCbId = cb.GcbID LEFT OUTER JOIN \r\n\tSharingBase AS Sb ON cb.SharingBaseCode = sb.SharingBaseCode OUTER APPLY \r\n    (SELECT TOP 1 WageRate, OverheadRate, OverheadPercent\r\n\t FROM dbo.CenterBaseHourRate AS Cbh \r\n\t WHERE cb.GcbID = Cbh.GCbID\r\n\t\t\tAND Pd.FinancialYear = Cbh.yYear\r\n\t\t\tAND SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) = Cbh.[Month]) AS CBHourRate\r\nWHERE dbo.DateMDToSHD2(Pd.ProductionDate) BETWEEN @FromDate AND @ToDate\r\nGROUP BY Pdtc.GCbId, cb.cbCode, cb.cbName, ISNULL(WageRate, 0), cb.SharingBaseCode, CBHourRate.OverheadPercent, CBHourRate.OverheadRate, sb.SharingBaseTitle, [MonthName], SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2)\r\nORDER BY SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2)";
            // Both bounds are bound as strings and compared as text with the output of
            // dbo.DateMDToSHD2. They must use the same text format that function returns, and
            // BETWEEN includes both ends.
            Command.Parameters.AddWithValue("@FromDate", FromDate);
            Command.Parameters.AddWithValue("@ToDate", ToDate);
            // When no CenterBaseHourRate row matches, WageRate falls back to 0 through ISNULL.
            // OverheadRate stays NULL, which makes the code-1 overhead sum NULL rather than 0. The
            // INNER JOIN to [Month] also drops any production whose month number has no Month row.
            DataSet Res = DorsanexConnectionManager.ExecuteDataset(Command);
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return Res;
        }

        /// <summary>
        /// Same report keyed by produced item. It joins the product view with an INNER JOIN, so
        /// productions whose product is missing there are dropped, and joins the item type with a
        /// LEFT JOIN, so a missing type leaves its column empty. Grouping also includes wage rate,
        /// sharing base code and the rate values. A product worked in centers with different rates
        /// or codes therefore appears as several rows for the same month. Unlike the center
        /// version, it has no ORDER BY.
        /// </summary>
        public static DataSet SelectPersonalReportByProduct(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Uses the same field layout and money formula as the cost-center report, grouped by
            // product and month. The rate OUTER APPLY takes one rate row per center and month.
            Command.CommandText = "SELECT Pd.GProductId AS CPID, Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS واحد, \r\n    Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], Kt.InvKalaTypeName AS [نوع کالا],\r\n\tSUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) AS ماه, [MonthName] AS [عنوان ماه],\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int)) AS [کارکرد ساعت], \r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int)) AS [کارکرد دقیقه], \r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int)) AS [کارکرد ثانیه], \r\n    ISNULL(WageRate, 0) AS [نرخ دستمزد ساعتی],\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +\r\n    SUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) AS [مبلغ جذب شده],\r\n\tsb.SharingBaseTitle AS [محاسبه سربار], CBHourRate.OverheadPercent AS [نرخ سربار درصدی از دستمزد], CBHourRate.OverheadRate AS [نرخ سربار مبلغ ثابت],\r\n\tCASE cb.SharingBaseCode WHEN 1 THEN \r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 1, 6) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate)) +\r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 8, 2) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate) / 60) +\r\n\t\tSUM(CAST(SUBSTRING(Pdtc.PersonelFunction, 11, 2) AS int) * ((ISNULL(WageRate, 0) * cb.OverheadPercent / 100) + CBHourRate.OverheadRate) / 3600)\r\n\tELSE 0 END AS [مبلغ جذب شده سربار], \r\n    Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, \r\n\tKala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], \r\n\tKala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]\r\nFROM dbo.Production AS Pd INNER JOIN [Month] ON CAST(SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) AS int) = [Month].MonthCode INNER JOIN\r\n    dbo.ProductionToCenterBase AS Pdtc ON Pd.GProductionId = Pdtc.GProductionId INNER JOIN\r\n    dbo.View_KalaServiceWithGroup AS Kala ON Pd.GProductId = Kala.GKalaID LEFT OUTER JOIN\r\n\tInvKalaType AS Kt ON Kala.InvKalaTypeID = Kt.InvKalaTypeID  INNER JOIN\r\n    dbo.tblCenterBase AS cb ON Pdtc.GCbId = cb.GcbID LEFT OUTER JOIN \r\n\tSharingBase AS Sb ON cb.SharingBaseCode = sb.SharingBaseCode OUTER APPLY \r\n    (SELECT TOP 1 WageRate, OverheadRate, OverheadPercent \r\n\t FROM dbo.CenterBaseHourRate \r\n\t WHERE Pdtc.GcbID = dbo.CenterBaseHourRate.GCbID\r\n\t\t\tAND Pd.FinancialYear = dbo.CenterBaseHourRate.yYear\r\n\t\t\tAND SUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate\r\nWHERE dbo.DateMDToSHD2(Pd.ProductionDate) BETWEEN @FromDate AND @ToDate\r\nGROUP BY Pd.GProductId, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kt.InvKalaTypeName, Kala.KalaDesc, Kala.KalaDesc2, \r\n\t\tKala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, \r\n\t\tKala.name4, ISNULL(WageRate, 0), cb.SharingBaseCode, CBHourRate.OverheadPercent, CBHourRate.OverheadRate, sb.SharingBaseTitle,\r\n\t\tSUBSTRING(dbo.DateMDToSHD2(Pd.ProductionDate), 6, 2), [MonthName]";
            // The date bounds follow the same text comparison against dbo.DateMDToSHD2 as the
            // center report.
            Command.Parameters.AddWithValue("@FromDate", FromDate);
            Command.Parameters.AddWithValue("@ToDate", ToDate);
            DataSet Res = DorsanexConnectionManager.ExecuteDataset(Command);
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return Res;
        }

        public static void UpdateDastMozd(Guid GProductionID, List<CenterBaseHourRateModel> LstCenterBaseHourRate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

        }

        /// <summary>
        /// Writes each center's OverheadRate into SarbarPrice on this production's link row for
        /// that center. The value is taken from the model as given, and a center with no link row
        /// for the production changes nothing.
        /// </summary>
        public static void UpdateSarbar(Guid GProductionID, List<CenterBaseModel> LstCenterBase,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // An empty list runs no command. Each item builds its own command and hands its
            // connection back before the next item starts.
            foreach (CenterBaseModel obj in LstCenterBase)
            {
                SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
                Command.CommandText = "Update ProductionToCenterBase SET SarbarPrice = @SarbarPrice\r\n                            WHERE GProductionId = @GProductionId AND GCbId = @GCbId";
                Command.Parameters.AddWithValue("@GProductionId", GProductionID);
                Command.Parameters.AddWithValue("@GCbId", obj.GcbID);
                Command.Parameters.AddWithValue("@SarbarPrice", obj.OverheadRate);
                Command.ExecuteNonQuery();
                // The close is not in a finally block. If one update throws, the loop stops, and
                // the updates already executed remain unless the caller's transaction undoes them.
                DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Labour report per cost center that compares actual time with standard time taken from
        /// the production's formula. Rows are grouped by center and wage rate, so one center can
        /// appear once for each distinct hourly rate in the range.
        /// </summary>
        public static DataSet SelectPaymentReportByCenterBase(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Actual time is turned into seconds: 000002, 30 and 15 become 2 × 3600 + 30 × 60 + 15
            // = 9015. Sums are split back with integer arithmetic, so 9015 gives 9015 / 3600 = 2
            // hours, 1815 / 60 = 30 minutes and 15 seconds. Standard seconds come from positions
            // 1–4, 6–7 and 9–10 of the formula line, scaled by production Amount over formula
            // Amount and cast to int. A 3600-second formula for 10 units, produced 25 times, gives
            // 9000. At rate 1200 the amounts are 3005 and 3000, so the variance is 5.
            Command.CommandText = "SELECT PTC.GCbId AS CPID, PTC.cbCode AS [کد مرکز هزینه], PTC.cbName AS [نام مرکز], \r\n    SUM(PTC.PersonelFunctionSS) AS [کل کارکرد به ثانیه], \r\n    SUM(PTC.PersonelFunctionSS) / 3600 AS [کارکرد ساعت], \r\n    SUM(PTC.PersonelFunctionSS) % 3600 / 60 AS [کارکرد دقیقه], \r\n    SUM(PTC.PersonelFunctionSS) % 3600 % 60 AS [کارکرد ثانیه], \r\n    SUM(Ftc.PersonelFunctionSS) AS [کل کارکرد استاندارد به ثانیه], \r\n    SUM(Ftc.PersonelFunctionSS) / 3600 AS [استاندارد کارکرد ساعت], \r\n    SUM(Ftc.PersonelFunctionSS) % 3600 / 60 AS [استاندارد کارکرد دقیقه], \r\n    SUM(Ftc.PersonelFunctionSS) % 3600 % 60 AS [استاندارد کارکرد ثانیه],\r\n    ISNULL(WageRate, 0) AS [نرخ دستمزد ساعتی], SUM(PTC.Amount) AS [مقدار تولید شده],\r\n    SUM(PTC.PersonelFunctionSS) * ISNULL(WageRate, 0) / 3600 AS [مبلغ جذب شده],\r\n    SUM(Ftc.PersonelFunctionSS) * ISNULL(WageRate, 0) / 3600 AS [مبلغ استاندارد جذب شده], \r\n    (SUM(PTC.PersonelFunctionSS) * ISNULL(WageRate, 0) / 3600) -\r\n    (SUM(Ftc.PersonelFunctionSS) * ISNULL(WageRate, 0) / 3600) AS [انحراف دستمزد تولید]\r\nFROM (SELECT CAST(SUBSTRING(PersonelFunction, 1, 6) AS int) * 3600 + CAST(SUBSTRING(PersonelFunction, 8, 2) AS int) * 60 + CAST(SUBSTRING(PersonelFunction, 11, 2) AS int) AS PersonelFunctionSS, \r\n\t\t\tPrd.Amount, PTCC.GCbId, FinancialYear, GFormulaId, ProductionDate, cbCode, cbName\r\n\t\tFROM dbo.Production AS Prd INNER JOIN dbo.ProductionToCenterBase AS PTCC ON Prd.GProductionId = PTCC.GProductionId INNER JOIN\r\n\t\t\t dbo.tblCenterBase AS CntBs ON PTCC.GCbId = CntBs.GcbID) AS PTC OUTER APPLY\r\n\t (SELECT CAST((CAST(SUBSTRING(PersonelFunction, 1, 4) AS int) * 3600 + CAST(SUBSTRING(PersonelFunction, 6, 2) AS int) * 60 + CAST(SUBSTRING(PersonelFunction, 9, 2) AS int)) * PTC.Amount / Amount AS int) AS PersonelFunctionSS, \r\n\t\t\tFormula.Amount, Ftcc.GCbId, Formula.GFormulaId \r\n\t\tFROM dbo.Formula INNER JOIN FormulaToCenterBase AS Ftcc ON Formula.GFormulaId = Ftcc.GFormulaId\r\n\t\tWHERE PTC.GFormulaId = Formula.GFormulaId AND PTC.GCbId = Ftcc.GCbId) AS Ftc OUTER APPLY \r\n     (SELECT TOP 1 WageRate FROM dbo.CenterBaseHourRate WHERE PTC.GCbId = dbo.CenterBaseHourRate.GCbID\r\n\t\t\tAND PTC.FinancialYear = dbo.CenterBaseHourRate.yYear\r\n\t\t\tAND SUBSTRING(dbo.DateMDToSHD2(PTC.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate\r\nWHERE dbo.DateMDToSHD2(PTC.ProductionDate) BETWEEN @FromDate AND @ToDate\r\nGROUP BY PTC.GCbId, PTC.cbCode, PTC.cbName, ISNULL(WageRate, 0)";
            Command.Parameters.AddWithValue("@FromDate", FromDate);
            Command.Parameters.AddWithValue("@ToDate", ToDate);
            DataSet Res = DorsanexConnectionManager.ExecuteDataset(Command);
            DorsanexConnectionManager.CloseConnection(Command.Connection, sqlTran);
            return Res;
        }

        /// <summary>
        /// Labour report per product with actual, standard and variance amounts. Actual hour,
        /// minute and second parts are summed separately without carrying, so the minute total can
        /// exceed 59. Formula and FormulaToCenterBase are INNER JOINed on the production's formula
        /// and the same center. Production lines without such a formula line are left out entirely,
        /// unlike the OUTER APPLY in the center version.
        /// </summary>
        public static DataSet SelectPaymentReportByProduct(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Each standard part is multiplied by Production.Amount / Formula.Amount before its
            // rate factor. A formula whose Amount is 0 makes the query fail with a divide-by-zero
            // error. The variance is the actual three-part amount minus the standard three-part
            // amount, and grouping by ISNULL(WageRate, 0) splits a product across distinct rates.
            string query = "SELECT  dbo.Production.GProductId AS CPID, Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], \r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 1, 6) AS int)) AS [کارکرد ساعت], \r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 8, 2) AS int)) AS [کارکرد دقیقه], \r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 11, 2) AS int)) AS [کارکرد ثانیه], \r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 1, 4) AS int) * Production.Amount / Formula.Amount) AS [استاندارد کارکرد ساعت], \r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 6, 2) AS int) * Production.Amount / Formula.Amount) AS [استاندارد کارکرد دقیقه], \r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 9, 2) AS int) * Production.Amount / Formula.Amount) AS [استاندارد کارکرد ثانیه],\r\n    ISNULL(WageRate, 0) AS [نرخ دستمزد ساعتی], SUM(dbo.Production.Amount) AS [مقدار تولید شده],\r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +\r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +\r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) AS [مبلغ جذب شده],\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 1, 4) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0)) +\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 6, 2) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0) / 60) +\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 9, 2) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0) / 3600) AS [مبلغ استاندارد جذب شده], \r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +\r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +\r\n    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) -\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 1, 4) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0)) -\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 6, 2) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0) / 60) -\r\n    SUM(CAST(SUBSTRING(dbo.FormulaToCenterBase.PersonelFunction, 9, 2) AS int) * Production.Amount / Formula.Amount * ISNULL(WageRate, 0) / 3600) AS [انحراف دستمزد تولید],\r\n    Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], \r\n    Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]\r\nFROM dbo.Production INNER JOIN\r\n    dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId INNER JOIN\r\n    dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID OUTER APPLY \r\n    (SELECT TOP 1 WageRate FROM dbo.CenterBaseHourRate WHERE dbo.ProductionToCenterBase.GcbID = dbo.CenterBaseHourRate.GCbID\r\n\t\t\tAND Production.FinancialYear = dbo.CenterBaseHourRate.yYear\r\n\t\t\tAND SUBSTRING(dbo.DateMDToSHD2(Production.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate INNER JOIN\r\n\t\tdbo.Formula ON Production.GFormulaId = Formula.GFormulaId INNER JOIN FormulaToCenterBase ON Formula.GFormulaId = FormulaToCenterBase.GFormulaId AND FormulaToCenterBase.GCbId = ProductionToCenterBase.GCbId\r\nWHERE dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate\r\nGROUP BY dbo.Production.GProductId, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, \r\n            Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, ISNULL(WageRate, 0)";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = query;
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            DataSet res = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }

        /// <summary>
        /// Overhead report per cost center. The inner query sums hour, minute and second parts of
        /// actual and standard personnel and machine time per center. The outer query turns those
        /// sums into absorbed, standard and variance amounts. SharingBase is INNER JOINed here, so
        /// centers without a matching sharing base row are dropped.
        /// </summary>
        public static DataSet SelectSarbarReportByCenterBase(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // When OverheadRate is 0, overhead is a percent of wage. The divisors 100, 6000 and
            // 360000 are 100, 60 × 100 and 3600 × 100. For example, PFHH 10, PFMM 30, WageRate
            // 1000 and OverheadPercent 20 give 2000 + 100 = 2100. Otherwise code 1 applies
            // OverheadRate to personnel time and code 2 to machine time, so MFHH 4, MFMM 15 at 600
            // give 2400 + 150 = 2550. Any other code yields 0. A missing rate row leaves
            // OverheadRate NULL, which falls to the ELSE branch and gives NULL for codes 1 and 2.
            // The rate row is matched on the year text in positions 1–4 of dbo.DateMDToSHD2, not
            // on FinancialYear.
            string query = "SELECT CPID, cbCode AS [کد مرکز هزینه], cbName AS [نام مرکز], PFHH AS [کارکرد پرسنل ساعت], PFMM AS [کارکرد پرسنل دقیقه], \r\n\t\tPFSS AS [کارکرد پرسنل ثانیه], MFHH AS [کارکرد ماشین ساعت], MFMM AS [کارکرد ماشین دقیقه], MFSS AS [کارکرد ماشین ثانیه],\r\n\t\tSPFHH AS [استاندارد کارکرد پرسنل ساعت], SPFMM AS [استاندارد کارکرد پرسنل دقیقه], SPFSS AS [استاندارد کارکرد پرسنل ثانیه],\r\n\t\tSMFHH AS [استاندارد کارکرد ماشین ساعت], SMFMM AS [استاندارد کارکرد ماشین دقیقه], SMFSS AS [استاندارد کارکرد ماشین ثانیه],\r\n\t\tOverheadRate AS [نرخ سربار], SharingBaseTitle AS [مبنای محاسبه], \r\n\t\tCASE OverheadRate WHEN 0 THEN (PFHH * WageRate * OverheadPercent / 100) + (PFMM * WageRate * OverheadPercent / 6000) + (PFSS * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN (PFHH * OverheadRate) + (PFMM * OverheadRate / 60) + (PFSS * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN (MFHH * OverheadRate) + (MFMM * OverheadRate / 60) + (MFSS * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [مبلغ جذب شده],\r\n\t\tCASE OverheadRate WHEN 0 THEN (SPFHH * WageRate * OverheadPercent / 100) + (SPFMM * WageRate * OverheadPercent / 6000) + (SPFSS * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN (SPFHH * OverheadRate) + (SPFMM * OverheadRate / 60) + (SPFSS * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN (SMFHH * OverheadRate) + (SMFMM * OverheadRate / 60) + (SMFSS * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [مبلغ استاندارد جذب شده], \r\n\t\tCASE OverheadRate WHEN 0 THEN ((PFHH - SPFHH) * WageRate * OverheadPercent / 100) + ((PFMM - SPFMM) * WageRate * OverheadPercent / 6000) + ((PFSS - SPFSS) * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN ((PFHH - SPFHH) * OverheadRate) + ((PFMM - SPFMM) * OverheadRate / 60) + ((PFSS - SPFSS) * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN ((MFHH - SMFHH) * OverheadRate) + ((MFMM - SMFMM) * OverheadRate / 60) + ((MFSS - SMFSS) * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [انحراف سربار تولید] \r\nFROM (SELECT Pctc.GCbId AS CPID, Cnb.cbCode, Cnb.cbName, Cnb.SharingBaseCode, SharingBaseTitle, CnbR.OverheadRate, CnbR.OverheadPercent, ISNULL(WageRate, 0) AS WageRate,\r\n\t\tSUM(CAST(SUBSTRING(Pctc.PersonelFunction, 1, 6) AS int)) AS PFHH, SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 8, 2) AS int)) AS PFMM, \r\n\t\tSUM(CAST(SUBSTRING(Pctc.PersonelFunction, 11, 2) AS int)) AS PFSS, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 1, 6) AS int)) AS MFHH, \r\n\t\tSUM(CAST(SUBSTRING(Pctc.MachineFunction, 8, 2) AS int)) AS MFMM, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 11, 2) AS int)) AS MFSS,\r\n\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 1, 4) AS int) * Pdc.Amount / Formula.Amount) AS SPFHH, \r\n\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 6, 2) AS int) * Pdc.Amount / Formula.Amount) AS SPFMM, \r\n\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 9, 2) AS int) * Pdc.Amount / Formula.Amount) AS SPFSS,\r\n\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 1, 4) AS int) * Pdc.Amount / Formula.Amount) AS SMFHH, \r\n\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 6, 2) AS int) * Pdc.Amount / Formula.Amount) AS SMFMM, \r\n\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 9, 2) AS int) * Pdc.Amount / Formula.Amount) AS SMFSS\r\n\tFROM   dbo.Production AS Pdc INNER JOIN\r\n\t\t\tdbo.ProductionToCenterBase AS Pctc ON Pdc.GProductionId = Pctc.GProductionId INNER JOIN\r\n\t\t\tdbo.tblCenterBase AS Cnb ON Pctc.GCbId = Cnb.GcbID INNER JOIN\r\n\t\t\tdbo.SharingBase ON Cnb.SharingBaseCode = SharingBase.SharingBaseCode INNER JOIN\r\n\t\tdbo.Formula ON Pdc.GFormulaId = Formula.GFormulaId INNER JOIN FormulaToCenterBase AS Ftc ON Formula.GFormulaId = Ftc.GFormulaId AND Pctc.GCbId = Ftc.GCbId OUTER APPLY\r\n\t\t(SELECT TOP 1 WageRate, OverheadRate, OverheadPercent FROM dbo.CenterBaseHourRate WHERE GCbID = Pctc.GCbId AND \r\n\t\t[Month] = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 6, 2) AND yYear = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 1, 4)) AS CnbR\r\n\tWHERE dbo.DateMDToSHD2(Pdc.ProductionDate) BETWEEN @FromDate AND @ToDate\r\n\tGROUP BY Pctc.GCbId, Cnb.cbCode, Cnb.cbName, CnbR.OverheadRate, Cnb.SharingBaseCode, SharingBaseTitle, ISNULL(WageRate, 0), CnbR.OverheadPercent) AS Psdff";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = query;
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            DataSet res = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }

        /// <summary>
        /// Same overhead formulas per product. The inner query groups by product, sharing base
        /// code, wage rate and overhead values, and its result is then INNER JOINed to the product
        /// view on CPID. A product spread over centers with different codes or rates yields several
        /// rows, and products absent from the view are dropped.
        /// </summary>
        public static DataSet SelectSarbarReportByProduct(string FromDate, string ToDate, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Standard time again scales each formula part by Pdc.Amount / Formula.Amount, so a
            // formula Amount of 0 stops the whole query. The variance columns subtract standard
            // parts from actual parts before applying the same rate branch.
            string query = "SELECT CPID, Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی],\r\n\t\tPFHH AS [کارکرد پرسنل ساعت], PFMM AS [کارکرد پرسنل دقیقه], PFSS AS [کارکرد پرسنل ثانیه], MFHH AS [کارکرد ماشین ساعت], MFMM AS [کارکرد ماشین دقیقه], \r\n\t\tMFSS AS [کارکرد ماشین ثانیه], SPFHH AS [استاندارد کارکرد پرسنل ساعت], SPFMM AS [استاندارد کارکرد پرسنل دقیقه], \r\n\t\tSPFSS AS [استاندارد کارکرد پرسنل ثانیه], SMFHH AS [استاندارد کارکرد ماشین ساعت], SMFMM AS [استاندارد کارکرد ماشین دقیقه], SMFSS AS [استاندارد کارکرد ماشین ثانیه], \r\n\t\tCASE OverheadRate WHEN 0 THEN (PFHH * WageRate * OverheadPercent / 100) + (PFMM * WageRate * OverheadPercent / 6000) + (PFSS * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN (PFHH * OverheadRate) + (PFMM * OverheadRate / 60) + (PFSS * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN (MFHH * OverheadRate) + (MFMM * OverheadRate / 60) + (MFSS * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [مبلغ جذب شده],\r\n\t\tCASE OverheadRate WHEN 0 THEN (SPFHH * WageRate * OverheadPercent / 100) + (SPFMM * WageRate * OverheadPercent / 6000) + (SPFSS * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN (SPFHH * OverheadRate) + (SPFMM * OverheadRate / 60) + (SPFSS * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN (SMFHH * OverheadRate) + (SMFMM * OverheadRate / 60) + (SMFSS * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [مبلغ استاندارد جذب شده], \r\n\t\tCASE OverheadRate WHEN 0 THEN ((PFHH - SPFHH) * WageRate * OverheadPercent / 100) + ((PFMM - SPFMM) * WageRate * OverheadPercent / 6000) + ((PFSS - SPFSS) * WageRate * OverheadPercent / 360000) ELSE\r\n\t\t\t(CASE SharingBaseCode WHEN 1 THEN ((PFHH - SPFHH) * OverheadRate) + ((PFMM - SPFMM) * OverheadRate / 60) + ((PFSS - SPFSS) * OverheadRate / 3600) \r\n\t\t\tWHEN 2 THEN ((MFHH - SMFHH) * OverheadRate) + ((MFMM - SMFMM) * OverheadRate / 60) + ((MFSS - SMFSS) * OverheadRate / 3600) ELSE 0 END)\r\n\t\tEND AS [انحراف سربار تولید],\r\n\t\tKala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], \r\n        Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]\r\nFROM (SELECT  Pdc.GProductId AS CPID, Cnb.SharingBaseCode, CnbR.OverheadRate, CnbR.OverheadPercent, ISNULL(WageRate, 0) AS WageRate,\r\n\t\t\tSUM(CAST(SUBSTRING(Pctc.PersonelFunction, 1, 6) AS int)) AS PFHH, SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 8, 2) AS int)) AS PFMM, \r\n\t\t\tSUM(CAST(SUBSTRING(Pctc.PersonelFunction, 11, 2) AS int)) AS PFSS, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 1, 6) AS int)) AS MFHH, \r\n\t\t\tSUM(CAST(SUBSTRING(Pctc.MachineFunction, 8, 2) AS int)) AS MFMM, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 11, 2) AS int)) AS MFSS,\r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 1, 4) AS int) * Pdc.Amount / Formula.Amount) AS SPFHH, \r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 6, 2) AS int) * Pdc.Amount / Formula.Amount) AS SPFMM, \r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.PersonelFunction, 9, 2) AS int) * Pdc.Amount / Formula.Amount) AS SPFSS,\r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 1, 4) AS int) * Pdc.Amount / Formula.Amount) AS SMFHH, \r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 6, 2) AS int) * Pdc.Amount / Formula.Amount) AS SMFMM, \r\n\t\t\tSUM(CAST(SUBSTRING(Ftc.MachineFunction, 9, 2) AS int) * Pdc.Amount / Formula.Amount) AS SMFSS\r\n\tFROM dbo.Production AS Pdc INNER JOIN\r\n\t\t\tdbo.ProductionToCenterBase AS Pctc ON Pdc.GProductionId = Pctc.GProductionId INNER JOIN\r\n\t\t\tdbo.tblCenterBase AS Cnb ON Cnb.GcbID = Pctc.GCbId INNER JOIN\r\n\t\t\tdbo.SharingBase ON Cnb.SharingBaseCode = SharingBase.SharingBaseCode INNER JOIN\r\n\t\t\tdbo.Formula ON Pdc.GFormulaId = Formula.GFormulaId INNER JOIN \r\n\t\t\tFormulaToCenterBase AS Ftc ON Formula.GFormulaId = Ftc.GFormulaId AND Pctc.GCbId = Ftc.GCbId OUTER APPLY\r\n\t\t(SELECT TOP 1 WageRate, OverheadRate, OverheadPercent FROM dbo.CenterBaseHourRate WHERE GCbID = Pctc.GCbId AND \r\n\t\t[Month] = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 6, 2) AND yYear = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 1, 4)) AS CnbR\r\n\tWHERE dbo.DateMDToSHD2(Pdc.ProductionDate) BETWEEN @FromDate AND @ToDate\r\n\tGROUP BY Pdc.GProductId, CnbR.OverheadRate, Cnb.SharingBaseCode, SharingBaseTitle, ISNULL(WageRate, 0), CnbR.OverheadPercent) AS Psdff INNER JOIN\r\n        dbo.View_KalaServiceWithGroup AS Kala ON Psdff.CPID = Kala.GKalaID";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = query;
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            DataSet res = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }

        /// <summary>
        /// Removes every link row of one production with a single statement. A production with no
        /// rows affects nothing and raises no error, and the connection is handed back in finally.
        /// </summary>
        public static void DeleteByGProductionId(Guid GProductionId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "DELETE FROM ProductionToCenterBase WHERE GProductionId = @GProductionId";
            command.Parameters.AddWithValue("@GProductionId", GProductionId);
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
        /// Lists one production's center lines with center code, name and the raw personnel and
        /// machine time text. Lines whose center is missing from tblCenterBase are dropped by the
        /// INNER JOIN.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "SELECT dbo.tblCenterBase.cbCode AS [کد مرکز هزینه], dbo.tblCenterBase.cbName AS [نام مرکز هزینه], dbo.ProductionToCenterBase.PersonelFunction AS [ساعت کار پرسنل], \r\n       dbo.ProductionToCenterBase.MachineFunction AS [ساعت کار ماشین]\r\nFROM   dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID\r\nWHERE  (dbo.ProductionToCenterBase.GProductionId = @GProductionId)";
            command.Parameters.AddWithValue("@GProductionId", GProductionId);
            DataSet res = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }

        /// <summary>
        /// Same listing for several productions, with GProductionId added as a column so the caller
        /// can tell the lines apart. ProductionIds is a comma-separated text list.
        /// </summary>
        public static DataSet SelectAllByDataSet(string ProductionIds, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            List<string> parameterNames = new List<string>();
            if (ProductionIds != null)
            {
                foreach (string part in ProductionIds.Split(','))
                {
                    Guid id;
                    // Surrounding spaces and single quotes are stripped, so both "a, b" and
                    // "'a','b'" parse. A part that is not a GUID is skipped without error, and a
                    // repeated GUID gets its own parameter but changes no result.
                    if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out id))
                    {
                        // Parameter names are numbered by how many have been added so far. For
                        // example, "'x', bad, 'y'" with x and y valid yields @ProductionId0 for x
                        // and @ProductionId1 for y.
                        string parameterName = "@ProductionId" + parameterNames.Count;
                        command.Parameters.AddWithValue(parameterName, id);
                        parameterNames.Add(parameterName);
                    }
                }
            }
            // Only the generated parameter names enter the SQL text, never the input itself. With
            // null input or no valid GUID, the list becomes IN (NULL), which matches no row and
            // returns an empty table.
            string inList = parameterNames.Count > 0 ? string.Join(", ", parameterNames) : "NULL";
            command.CommandText = "SELECT dbo.tblCenterBase.cbCode AS [کد مرکز هزینه], dbo.tblCenterBase.cbName AS [نام مرکز هزینه], dbo.ProductionToCenterBase.PersonelFunction AS [ساعت کار پرسنل], \r\n       dbo.ProductionToCenterBase.MachineFunction AS [ساعت کار ماشین], GProductionId\r\nFROM   dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID\r\nWHERE  dbo.ProductionToCenterBase.GProductionId IN (" + inList + ")";
            DataSet res = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }

        /// <summary>
        /// Returns the total personnel hours, as a decimal, logged on one center across all
        /// productions of a financial year.
        /// </summary>
        public static decimal SelectWorkTimes(int FinancialYear, Guid GcbId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Each part is cast to decimal(18, 4) before dividing, so minutes and seconds become
            // fractions of an hour. For example, 000002, 30 and 00 gives 2 + 0.5 + 0 = 2.5. With
            // no matching rows every SUM is NULL, and ISNULL turns the total into 0.
            command.CommandText = "SELECT ISNULL(SUM(CAST(SUBSTRING(pdcb.PersonelFunction, 1, 6) AS decimal(18, 4)))\r\n     + SUM(CAST(SUBSTRING(pdcb.PersonelFunction, 8, 2) AS decimal(18, 4)) / 60) \r\n     + SUM(CAST(SUBSTRING(pdcb.PersonelFunction, 11, 2) AS decimal(18, 4)) / 3600), 0) AS PFunc\r\nFROM  dbo.Production AS pd INNER JOIN dbo.ProductionToCenterBase AS pdcb ON pd.GProductionId = pdcb.GProductionId\r\nWHERE pd.FinancialYear = @FinancialYear AND GcbId = @GcbId";
            command.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            command.Parameters.AddWithValue("@GcbId", GcbId);
            // ExecuteScalar always gets one row from this aggregate, whose text is parsed back
            // with decimal.Parse. No try block surrounds it, so a parse failure skips the close
            // below.
            decimal res = decimal.Parse(command.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return res;
        }
    }
}
