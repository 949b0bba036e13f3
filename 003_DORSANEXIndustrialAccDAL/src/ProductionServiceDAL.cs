/*
 * Reads and writes the rows of the ProductionService table that belong to one production or to
 * several productions, and builds DataSet reports over them. Every public method follows the same
 * pattern. It gets a command from DorsanexConnectionManager.ConfigureCommand using the optional
 * connection, transaction and database name, sets the SQL text and its parameters, and runs the
 * command. It then passes the command's connection and the transaction to CloseConnection. Typed
 * reads come from View_ProductionService, and ConvertDataRowToObject turns each row into a
 * ProductionServiceModel. The report methods return Persian-aliased columns through
 * ExecuteDataset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;


namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Contain all Functions that work with ProductionService table in Sql Server
    /// </summary>
    public sealed class ProductionServiceDAL
    {
        /// <summary>
        /// convert each datarow to object
        /// </summary>
        private static ProductionServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Maps the reader's current row, so the caller must already have called Read and
            // gotten true. Every column named below must exist in the result set, or the indexer
            // throws. Id and number columns are checked for DBNull first, so a NULL leaves the
            // model's default value in place instead of failing to parse.
            var ProductionService = new ProductionServiceModel();

            // Values are parsed from their text form with int.Parse, decimal.Parse or new Guid.
            // The decimal parse therefore depends on the thread's current culture.
            if (iDataReader["ProductionServiceId"] != DBNull.Value)
                ProductionService.ProductionServiceId = int.Parse(iDataReader["ProductionServiceId"].ToString());
            if (iDataReader["GProductionServiceId"] != DBNull.Value)
                ProductionService.GProductionServiceId = new Guid(iDataReader["GProductionServiceID"].ToString());
            if (iDataReader["GProductionId"] != DBNull.Value)
                ProductionService.GProductionId = new Guid(iDataReader["GProductionID"].ToString());
            if (iDataReader["GServiceId"] != DBNull.Value)
                ProductionService.GServiceId = new Guid(iDataReader["GServiceId"].ToString());
            // Text columns are not checked for DBNull, because DBNull.Value.ToString() returns an
            // empty string. A NULL code or name therefore arrives as "" rather than null.
            ProductionService.ServiceCode = iDataReader["ServiceCode"].ToString();
            ProductionService.ServiceName = iDataReader["ServiceName"].ToString();
            // Quantity and UnitPrice stay at their defaults when NULL, and are otherwise parsed
            // from text.
            if (iDataReader["UnitPrice"] != DBNull.Value)
                ProductionService.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["Quantity"] != DBNull.Value)
                ProductionService.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                ProductionService.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            ProductionService.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            ProductionService.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                ProductionService.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            ProductionService.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            ProductionService.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            // The two project-center slots each carry an id plus the code and name that the view
            // joins in for it.
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                ProductionService.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            ProductionService.VcpCode1 = iDataReader["VcpCode1"].ToString();
            ProductionService.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                ProductionService.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            ProductionService.VcpCode2 = iDataReader["VcpCode2"].ToString();
            ProductionService.VcpName2 = iDataReader["VcpName2"].ToString();
            ProductionService.Description = iDataReader["Description"].ToString();

            // Each lookup below (contractor, debit account, and the three sub-detail slots) is an
            // id with its joined code and name. A NULL id keeps its default while its code and
            // name become "".
            if (iDataReader["GPeymankarID"] != DBNull.Value)
                ProductionService.GPeymankarID = new Guid(iDataReader["GPeymankarID"].ToString());
            ProductionService.PeymankarNo = iDataReader["PeymankarNo"].ToString();
            ProductionService.PeymankarName = iDataReader["PeymankarName"].ToString();

            if (iDataReader["GDebitAccID"] != DBNull.Value)
                ProductionService.GDebitAccID = new Guid(iDataReader["GDebitAccID"].ToString());
            ProductionService.AccCode = iDataReader["AccCode"].ToString();
            ProductionService.AccName = iDataReader["AccName"].ToString();

            if (iDataReader["GSubDetailID"] != DBNull.Value)
                ProductionService.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            ProductionService.SubDetailCode = iDataReader["SubDetailCode"].ToString();
            ProductionService.SubDetailName = iDataReader["SubDetailName"].ToString();

            if (iDataReader["GSubDetailID5"] != DBNull.Value)
                ProductionService.GSubDetailID5 = new Guid(iDataReader["GSubDetailID5"].ToString());
            ProductionService.SubDetailCode5 = iDataReader["SubDetailCode5"].ToString();
            ProductionService.SubDetailName5 = iDataReader["SubDetailName5"].ToString();

            if (iDataReader["GSubDetailID6"] != DBNull.Value)
                ProductionService.GSubDetailID6 = new Guid(iDataReader["GSubDetailID6"].ToString());
            ProductionService.SubDetailCode6 = iDataReader["SubDetailCode6"].ToString();
            ProductionService.SubDetailName6 = iDataReader["SubDetailName6"].ToString();

            return ProductionService;
        }

        /// <summary>
        /// Insert new ProductionService To sql
        /// </summary>
        /// <param name="ProductionService">object that exist data for insert</param>
        /// <param name="sqlcon">sqlconection that used To Connect To sql server</param>
        /// <param name="sqlTran">sql Transaction that used in function</param>
        /// <param name="DatabaseName">Name of database that want insert data in</param>
        public static void Insert(ProductionServiceModel ProductionService, SqlConnection sqlcon = null,
                                  SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The connection, transaction and database name are all optional. ConfigureCommand
            // decides how the command is bound when they are null or empty.
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The column list leaves out ProductionServiceId and GProductionServiceId, so the
            // model's values for those two are never written.
            sqlcmd.CommandText =
                @"INSERT INTO ProductionService (GProductionID, Description, GServiceId, Quantity, UnitPrice, GSaleRequestID, 
    CenterProjectId1, CenterProjectId2, MasrafUnitId, GPeymankarID, GDebitAccID, GSubDetailID, GSubDetailID5, GSubDetailID6)
VALUES (@GProductionID, @Description, @GServiceId, @Quantity, @UnitPrice, @GSaleRequestID, @CenterProjectId1, @CenterProjectId2, @MasrafUnitId, @GPeymankarID,
        @GDebitAccID, @GSubDetailID, @GSubDetailID5, @GSubDetailID6)";

            // One parameter is added for each VALUES placeholder, taking each model property as it
            // is. Nothing here turns an empty id into NULL the way SelectReport does.
            sqlcmd.Parameters.AddWithValue("@GProductionId", ProductionService.GProductionId);
            sqlcmd.Parameters.AddWithValue("@Description", ProductionService.Description);
            sqlcmd.Parameters.AddWithValue("@GServiceId", ProductionService.GServiceId);
            // Quantity and UnitPrice are stored separately. The reports derive the line total from
            // them as Quantity * UnitPrice.
            sqlcmd.Parameters.AddWithValue("@Quantity", ProductionService.Quantity);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", ProductionService.UnitPrice);
            sqlcmd.Parameters.AddWithValue("@GSaleRequestID", ProductionService.GSaleRequestID);
            sqlcmd.Parameters.AddWithValue("@CenterProjectId1", ProductionService.CenterProjectId1);
            sqlcmd.Parameters.AddWithValue("@CenterProjectId2", ProductionService.CenterProjectId2);
            sqlcmd.Parameters.AddWithValue("@MasrafUnitId", ProductionService.MasrafUnitId);
            sqlcmd.Parameters.AddWithValue("@GPeymankarID", ProductionService.GPeymankarID);
            sqlcmd.Parameters.AddWithValue("@GDebitAccID", ProductionService.GDebitAccID);
            sqlcmd.Parameters.AddWithValue("@GSubDetailID", ProductionService.GSubDetailID);
            sqlcmd.Parameters.AddWithValue("@GSubDetailID5", ProductionService.GSubDetailID5);
            sqlcmd.Parameters.AddWithValue("@GSubDetailID6", ProductionService.GSubDetailID6);
            // The finally block makes CloseConnection run even when the insert throws, for example
            // on a constraint error. The exception then still reaches the caller.
            try
            {
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Delete ProductionService of sql by ProductionId
        /// </summary>
        /// <param name="GProductionId">id of production whose ProductionService rows are deleted</param>
        /// <param name="sqlcon">sqlconection that used To Connect To sql server</param>
        /// <param name="sqlTran">sql Transaction that used in function</param>
        /// <param name="DatabaseName">Name of database that want insert data in</param>
        public static void DeleteByProductionId(Guid GProductionId, SqlConnection sqlcon = null,
                                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes every service row of the given production. Matching zero rows is not an
            // error.
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText =
                @"DELETE FROM ProductionService WHERE GProductionID = @GProductionID";
            sqlcmd.Parameters.AddWithValue("@GProductionID", GProductionId);
            // There is no try/finally here. If the delete throws, CloseConnection is skipped and
            // the exception goes straight to the caller.
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// select all ProductionService in table sql
        /// </summary>
        /// <param name="GProductionId">ProductionId of ProductionService model that want select model from sql</param>
        /// <param name="sqlcon">sqlconection that used To Connect To sql server</param>
        /// <param name="sqlTran">sql Transaction that used in function</param>
        /// <param name="DatabaseName">Name of database that want insert data in</param>
        /// <returns>return list of ProductionService object</returns>
        public static List<ProductionServiceModel> SelectAllByProductionId(Guid GProductionId,
                                                                            SqlConnection sqlcon = null,
                                                                            SqlTransaction sqlTran = null,
                                                                            string DatabaseName = "")
        {
            // Returns the typed rows of one production by reading the view that
            // ConvertDataRowToObject expects.
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The view has to expose every column that ConvertDataRowToObject reads, including the
            // joined codes and names.
            sqlcmd.CommandText =
                @"SELECT * FROM View_ProductionService WHERE GProductionID = @GProductionID";
            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            // The reader is fully drained and closed before CloseConnection. Without multiple
            // active result sets, a connection allows only one open reader, so a shared connection
            // would be blocked otherwise.
            var iDataReader = sqlcmd.ExecuteReader();
            // When no rows match, the method returns an empty list, never null.
            var l = new List<ProductionServiceModel>();
            while (iDataReader.Read()) l.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return l;
        }

        /// <summary>
        /// گزارش تولیدات یک کالا بر اساس تاریخ مشتری و پیمانکار
        /// </summary>
        /// <param name="sqlcon">sqlconection that used To Connect To sql server</param>
        /// <param name="sqlTran">sql Transaction that used in function</param>
        /// <param name="DatabaseName">Name of database that want insert data in</param>
        /// <returns>return dataset of the report</returns>
        public static DataSet SelectReport(string FromDate, string ToDate, Guid GProductID, Guid GPeymankarID, Boolean ShowAllTolid,
                                        SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds one of two report queries and binds the same four parameters to whichever one
            // is chosen. The date strings are compared with BETWEEN against the text returned by
            // dbo.DateMDToSHD2, so they must use that function's format. Both ends of the range
            // are included.
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // In the default query, ServiceInfo, Production, tblCustomer and View_KalaService are
            // inner-joined, so a row appears only for a service line whose service, production,
            // customer and product all exist. Contractor, account and sub-detail lookups are
            // left-joined, so a missing one gives NULL columns. The total column is computed in
            // SQL; for example, Quantity 3 and UnitPrice 2500 give 7500.
            sqlcmd.CommandText =
              @"SELECT dbo.Production.GProductionId, dbo.Production.ProductionNo AS [شماره تولید], dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, 
    dbo.Production.Atf AS عطف, dbo.View_KalaService.KalaNo AS [کد محصول], dbo.View_KalaService.KalaName AS [عنوان محصول], dbo.Production.Amount AS [مقدار تولید], 
    dbo.ServiceInfo.ServiceCode AS [کد خدمات], dbo.ServiceInfo.ServiceName AS [نام خدمات], dbo.ServiceInfo.vahed1 AS واحد, dbo.ProductionService.Quantity AS مقدار, 
    dbo.ProductionService.UnitPrice AS فــی, dbo.ProductionService.Quantity * dbo.ProductionService.UnitPrice AS [مبلغ کل], dbo.tblCustomer.CustNo AS [کد طرف حساب], 
    dbo.tblCustomer.CustName AS [نام طرف حساب], dbo.tblCustomer.Address AS آدرس, dbo.tblCustomer.Phone AS تلفن, dbo.tblCustomer.Mobile AS موبایل, 
    dbo.tblCustomer.FaxNo AS فکس, dbo.tblSubDetailGroup.SubDetailCode AS [کد پیمانکار], dbo.tblSubDetailGroup.SubDetailName AS [نام پیمانکار], 
    AccCode AS [کد حساب], AccName AS [نام حساب], Sdtl4.SubDetailCode AS [کد تفصیل], Sdtl4.SubDetailName AS [نام تفصیل], Sdtl5.SubDetailCode  AS [کد تفصیل5], 
    Sdtl5.SubDetailName AS [نام تفصیل5], Sdtl6.SubDetailCode AS [کد تفصیل6], Sdtl6.SubDetailName AS [نام تفصیل6]
FROM  dbo.ProductionService INNER JOIN
    dbo.ServiceInfo ON dbo.ProductionService.GServiceId = dbo.ServiceInfo.GServiceID INNER JOIN
    dbo.Production ON dbo.ProductionService.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.tblCustomer ON dbo.Production.GCustomerID = dbo.tblCustomer.GCustomerID INNER JOIN 
    dbo.View_KalaService ON dbo.Production.GProductId = dbo.View_KalaService.GKalaID LEFT OUTER JOIN
	dbo.tblSubDetailGroup ON dbo.ProductionService.GPeymankarID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON dbo.ProductionService.GDebitAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON dbo.ProductionService.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON dbo.ProductionService.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON dbo.ProductionService.GSubDetailID6 = Sdtl6.GSubDetailID
WHERE dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate AND
	(Production.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)	AND
	(Production.GProductId = @GProductId OR @GProductId IS NULL)";

            // When ShowAllTolid is true, the default text is replaced. This query starts from
            // Production and left-joins everything else, so a production with no service lines
            // still yields one row with NULL service columns. It also keeps only productions where
            // HavePeymankar = 1.
            if (ShowAllTolid)
                sqlcmd.CommandText =
                    @"SELECT Prd.GProductionId, Prd.ProductionNo AS [شماره تولید], dbo.DateMDToSHD2(Prd.ProductionDate) AS تاریخ, 
    Prd.Atf AS عطف, KS.KalaNo AS [کد محصول], KS.KalaName AS [عنوان محصول], Prd.Amount AS [مقدار تولید], 
    SI.ServiceCode AS [کد خدمات], SI.ServiceName AS [نام خدمات], SI.vahed1 AS واحد, PS.Quantity AS مقدار, 
    PS.UnitPrice AS فــی, PS.Quantity * PS.UnitPrice AS [مبلغ کل], dbo.tblCustomer.CustNo AS [کد طرف حساب], 
    dbo.tblCustomer.CustName AS [نام طرف حساب], dbo.tblCustomer.Address AS آدرس, dbo.tblCustomer.Phone AS تلفن, dbo.tblCustomer.Mobile AS موبایل, 
    dbo.tblCustomer.FaxNo AS فکس, Sdtl.SubDetailCode AS [کد پیمانکار], Sdtl.SubDetailName AS [نام پیمانکار], 
    AccCode AS [کد حساب], AccName AS [نام حساب], Sdtl4.SubDetailCode AS [کد تفصیل], Sdtl4.SubDetailName AS [نام تفصیل], Sdtl5.SubDetailCode  AS [کد تفصیل5], 
    Sdtl5.SubDetailName AS [نام تفصیل5], Sdtl6.SubDetailCode AS [کد تفصیل6], Sdtl6.SubDetailName AS [نام تفصیل6]
FROM  dbo.Production AS Prd LEFT OUTER JOIN
	dbo.ProductionService AS PS ON PS.GProductionId = Prd.GProductionId LEFT OUTER JOIN
    dbo.ServiceInfo AS SI ON PS.GServiceId = SI.GServiceID LEFT OUTER JOIN
    dbo.tblCustomer ON Prd.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN 
    dbo.View_KalaService AS KS ON Prd.GProductId = KS.GKalaID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl ON PS.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON PS.GDebitAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON PS.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON PS.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON PS.GSubDetailID6 = Sdtl6.GSubDetailID
WHERE Prd.HavePeymankar = 1 AND
	dbo.DateMDToSHD2(Prd.ProductionDate) BETWEEN @FromDate AND @ToDate AND
	(Prd.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)	AND
	(Prd.GProductId = @GProductId OR @GProductId IS NULL)";

            // An empty Guid becomes DBNull, which makes "@GProductId IS NULL" true and switches
            // off the product filter. Any other value restricts the rows to that product.
            if (GProductID == new Guid()) sqlcmd.Parameters.AddWithValue("@GProductID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GProductID", GProductID);
            // GPeymankarID is bound to @GCustomerID, which both queries compare with
            // Production.GCustomerID. An empty Guid switches that filter off in the same way.
            if (GPeymankarID == new Guid()) sqlcmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GCustomerID", GPeymankarID);
            // The dates are bound as plain strings, so the BETWEEN in SQL compares text with text.
            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);
            
            // Callers get a DataSet whose column names are the Persian aliases above. Renaming an
            // alias changes the column name that callers see.
            var ds = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return ds;
        }

        /// <summary>
        /// Returns one production's service lines for display. Because of the inner join to
        /// ServiceInfo, lines whose service is missing are dropped. Lookups are left-joined, so a
        /// missing contractor, account or sub-detail shows as NULL. Unlike SelectAllByDataSet, the
        /// result has no production-id column.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText =
                @"SELECT dbo.ServiceInfo.ServiceCode AS [کد خدمت], dbo.ServiceInfo.ServiceName AS [عنوان خدمت], 
    dbo.ProductionService.Quantity AS مقدار, dbo.ProductionService.UnitPrice AS [مبلغ واحد], dbo.ProductionService.Description AS شرح, 
    Sdtl.SubDetailCode AS [کد پیمانکار], Sdtl.SubDetailName AS [نام پیمانکار], AccCode AS [کد حساب], AccName AS [نام حساب], 
    Sdtl4.SubDetailCode AS [کد تفصیل], Sdtl4.SubDetailName AS [نام تفصیل], Sdtl5.SubDetailCode  AS [کد تفصیل5], 
    Sdtl5.SubDetailName AS [نام تفصیل5], Sdtl6.SubDetailCode AS [کد تفصیل6], Sdtl6.SubDetailName AS [نام تفصیل6]
FROM  dbo.ProductionService INNER JOIN dbo.ServiceInfo ON dbo.ProductionService.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl ON dbo.ProductionService.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON dbo.ProductionService.GDebitAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON dbo.ProductionService.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON dbo.ProductionService.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON dbo.ProductionService.GSubDetailID6 = Sdtl6.GSubDetailID
WHERE (dbo.ProductionService.GProductionId = @GProductionId)";
            // A Guid.Empty id is passed as it is and simply matches no rows unless stored rows
            // carry that value.
            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            var ds = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return ds;
        }

        /// <summary>
        /// Accepts a comma-separated list of production ids and returns the service lines of all of
        /// them in one DataSet.
        /// </summary>
        public static DataSet SelectAllByDataSet(string ProductionIds, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            var idParameters = new List<string>();
            // A null list is treated as empty, and the text is split on commas only.
            foreach (var part in (ProductionIds ?? string.Empty).Split(','))
            {
                Guid productionId;
                // Each piece is trimmed of spaces, then of single quotes, then of spaces again. So
                // "'id1', 'id2'" yields two ids, while a piece that is not a GUID, such as "abc",
                // is skipped with no error.
                if (!Guid.TryParse(part.Trim().Trim('\'').Trim(), out productionId)) continue;
                // Names are numbered from the count of accepted ids, so "'id1', abc, id2" gives
                // @ProductionId0 and @ProductionId1. Only these generated names reach the SQL
                // text; the ids themselves travel as parameter values. SQL Server accepts at most
                // 2100 parameters per request, which caps how many ids one call can carry.
                var parameterName = "@ProductionId" + idParameters.Count;
                sqlcmd.Parameters.AddWithValue(parameterName, productionId);
                idParameters.Add(parameterName);
            }
            // With no valid ids the list becomes IN (NULL), which matches no row, so an empty
            // result comes back instead of the syntax error that IN () would cause. The
            // GProductionId column is included so callers can tell which production each line
            // belongs to.
            sqlcmd.CommandText =
                @"SELECT dbo.ServiceInfo.ServiceCode AS [کد خدمت], dbo.ServiceInfo.ServiceName AS [عنوان خدمت], 
    dbo.ProductionService.Quantity AS مقدار, dbo.ProductionService.UnitPrice AS [مبلغ واحد], dbo.ProductionService.Description AS شرح, 
    Sdtl.SubDetailCode AS [کد پیمانکار], Sdtl.SubDetailName AS [نام پیمانکار], AccCode AS [کد حساب], AccName AS [نام حساب], 
    Sdtl4.SubDetailCode AS [کد تفصیل], Sdtl4.SubDetailName AS [نام تفصیل], Sdtl5.SubDetailCode  AS [کد تفصیل5], 
    Sdtl5.SubDetailName AS [نام تفصیل5], Sdtl6.SubDetailCode AS [کد تفصیل6], Sdtl6.SubDetailName AS [نام تفصیل6], GProductionId
FROM  dbo.ProductionService INNER JOIN dbo.ServiceInfo ON dbo.ProductionService.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl ON dbo.ProductionService.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON dbo.ProductionService.GDebitAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON dbo.ProductionService.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON dbo.ProductionService.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON dbo.ProductionService.GSubDetailID6 = Sdtl6.GSubDetailID
WHERE dbo.ProductionService.GProductionId IN (" + (idParameters.Count > 0 ? string.Join(", ", idParameters) : "NULL") + ")";
          
            // The DataSet is built before CloseConnection, so all rows are already in memory when
            // the connection is handed back.
            var ds = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return ds;
        }
    }
}
