/*
 * Reads and writes production records and builds the production and cost reports over them. Each
 * static method runs one SQL Server command. Every method takes an optional connection,
 * transaction and database name, gets its command from DorsanexConnectionManager.ConfigureCommand,
 * executes it, and hands the connection and transaction to CloseConnection before returning;
 * SelectAllByDate(year, month, conStr, ...) opens its own connection from conStr instead. Reads
 * that return ProductionModel objects funnel each row through ConvertDataRowToObject, while most
 * report methods return raw DataSets or lists of ProductionReportTreeModel. Dates reach the
 * database either as DateTime values or as Shamsi text compared with dbo.DateMDToSHD2, depending
 * on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds no fields, so calls share no state. Every method is static and gets everything it
    /// needs from its arguments, including the optional connection, transaction and database name
    /// that it passes on to DorsanexConnectionManager.
    /// </summary>
    public sealed class ProductionDAL
    {
        /// <summary>
        /// Builds one ProductionModel from the reader's current row, so the caller must already
        /// have called Read() and got true. Columns are looked up by name, and the result set must
        /// carry every column named here, including joined ones such as FormulaCode, KalaNo,
        /// CustName and the SubDetail and Vcp groups; otherwise the reader's indexer throws.
        /// Select, SelectAll, both SelectAllByDate overloads, SelectByProductionNo and
        /// SelectAllWithotQualityControl all build their models here, which is why each of them
        /// reads View_ProductionMain or a procedure that returns the same columns.
        /// </summary>
        static ProductionModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionModel objProduction = new ProductionModel();

            // Key and numeric columns are guarded against DBNull and otherwise converted by
            // turning the value into text and parsing it back. When a column is NULL, the property
            // keeps whatever value a new ProductionModel already has. A value whose text is not
            // valid for the target type throws a FormatException here and stops the whole read.
            if (iDataReader["ProductionId"] != System.DBNull.Value) objProduction.ProductionId = Int32.Parse(iDataReader["ProductionId"].ToString());
            if (iDataReader["GProductionId"] != System.DBNull.Value) objProduction.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
            if (iDataReader["GSanadID"] != System.DBNull.Value) objProduction.GSanadID = new Guid(iDataReader["GSanadID"].ToString());
            // Text columns need no guard because DBNull.Value.ToString() is an empty string. A
            // NULL ProductionNo therefore becomes "" on the model, never null, and the same holds
            // for every unguarded string assignment below.
            objProduction.ProductionNo = iDataReader["ProductionNo"].ToString();
            // The date goes through ToString and DateTime.Parse, and both use the current thread
            // culture, so the round trip holds as long as the culture does not change between the
            // two calls.
            if (iDataReader["ProductionDate"] != System.DBNull.Value) objProduction.ProductionDate = DateTime.Parse(iDataReader["ProductionDate"].ToString());
            objProduction.Atf = iDataReader["Atf"].ToString();
            objProduction.StartTime = iDataReader["StartTime"].ToString();
            objProduction.EndTime = iDataReader["EndTime"].ToString();
            if (iDataReader["GFormulaId"] != System.DBNull.Value) objProduction.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            if (iDataReader["GProductId"] != System.DBNull.Value) objProduction.GProductId = new Guid(iDataReader["GProductId"].ToString());
            // The guard checks "GInvID" and the read uses "GInvId". Both resolve to the same
            // column because the data reader's name lookup falls back to a case-insensitive match
            // when there is no exact one.
            if (iDataReader["GInvID"] != System.DBNull.Value) objProduction.GInvID = new Guid(iDataReader["GInvId"].ToString());
            if (iDataReader["Amount"] != System.DBNull.Value) objProduction.Amount = Decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["RealAmount"] != System.DBNull.Value) objProduction.RealAmount = Decimal.Parse(iDataReader["RealAmount"].ToString());
            if (iDataReader["FinancialYear"] != System.DBNull.Value) objProduction.FinancialYear = Int32.Parse(iDataReader["FinancialYear"].ToString());
            // This guard compares text rather than testing for DBNull. Because
            // DBNull.Value.ToString() is empty, a NULL GWorkShiftId is still skipped, and the
            // property keeps its default.
            if (iDataReader["GWorkShiftId"].ToString() != string.Empty) objProduction.GWorkShiftId = new Guid(iDataReader["GWorkShiftId"].ToString());
            // StatusCode is parsed as a byte, so only values from 0 to 255 fit. A larger stored
            // value throws an OverflowException rather than being truncated.
            if (iDataReader["StatusCode"] != System.DBNull.Value) objProduction.StatusCode = byte.Parse(iDataReader["StatusCode"].ToString());
            objProduction.WorkShiftTitle = iDataReader["WorkShiftTitle"].ToString();
            objProduction.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            objProduction.SefareshNo = iDataReader["SefareshNo"].ToString();
            objProduction.pDesc = iDataReader["pDesc"].ToString();
            // The Shamsi date is derived from the model's ProductionDate after it has been filled.
            // When the column is NULL, it is computed from the default DateTime the property kept,
            // not left empty.
            objProduction.ShamsiProductionDate = AHelper.ToShamsi(objProduction.ProductionDate);
            objProduction.FormulaCode = iDataReader["FormulaCode"].ToString();
            objProduction.FormulaName = iDataReader["FormulaName"].ToString();
            objProduction.FormulaDesc = iDataReader["FormulaDesc"].ToString();
            objProduction.InvName = iDataReader["InvName"].ToString();
            // Several model properties take their values from differently named columns:
            // ProductUnit from Vahed1, ProductCode from KalaNo, ProductName from KalaName. If a
            // view column is renamed, the string here must change with it.
            objProduction.ProductUnit = iDataReader["Vahed1"].ToString();
            objProduction.ProductCode = iDataReader["KalaNo"].ToString();
            objProduction.ProductName = iDataReader["KalaName"].ToString();
            objProduction.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value) objProduction.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            objProduction.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value) objProduction.SecUnitQuantity = Decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            // Boolean.Parse accepts the "True"/"False" text that a bit column's value produces
            // through ToString. Any other text, such as "1", would throw.
            if (iDataReader["HavePeymankar"] != System.DBNull.Value) objProduction.HavePeymankar = Boolean.Parse(iDataReader["HavePeymankar"].ToString());
            if (iDataReader["GCustomerID"] != System.DBNull.Value) objProduction.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            objProduction.CustNo = iDataReader["CustNo"].ToString();
            objProduction.CustName = iDataReader["CustName"].ToString();
            if (iDataReader["GKartSefareshId"] != System.DBNull.Value) objProduction.GKartSefareshId = new Guid(iDataReader["GKartSefareshId"].ToString());
            objProduction.KartSefareshNo = iDataReader["KartSefareshNo"].ToString();
            if (iDataReader["GLastProductId"] != System.DBNull.Value) objProduction.GLastProductId = new Guid(iDataReader["GLastProductId"].ToString());
            objProduction.LastProductCode = iDataReader["LastProductCode"].ToString();
            objProduction.LastProductFaniNo = iDataReader["LastProductFaniNo"].ToString();
            objProduction.LastProductName = iDataReader["LastProductName"].ToString();
            objProduction.LastProductVahed = iDataReader["LastProductVahed"].ToString();
            if (iDataReader["GAccID"] != System.DBNull.Value) objProduction.GAccID = new Guid(iDataReader["GAccID"].ToString());
            objProduction.AccCode = iDataReader["AccCode"].ToString();
            objProduction.AccName = iDataReader["AccName"].ToString();
            if (iDataReader["GSubDetailID"] != System.DBNull.Value) objProduction.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            objProduction.SubDetailCode = iDataReader["SubDetailCode"].ToString();
            objProduction.SubDetailName = iDataReader["SubDetailName"].ToString();
            if (iDataReader["GSubDetailID5"] != System.DBNull.Value) objProduction.GSubDetailID5 = new Guid(iDataReader["GSubDetailID5"].ToString());
            objProduction.SubDetailCode5 = iDataReader["SubDetailCode5"].ToString();
            objProduction.SubDetailName5 = iDataReader["SubDetailName5"].ToString();
            if (iDataReader["GSubDetailID6"] != System.DBNull.Value) objProduction.GSubDetailID6 = new Guid(iDataReader["GSubDetailID6"].ToString());
            objProduction.SubDetailCode6 = iDataReader["SubDetailCode6"].ToString();
            objProduction.SubDetailName6 = iDataReader["SubDetailName6"].ToString();
            if (iDataReader["GProductionOrderId"] != System.DBNull.Value) objProduction.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());
            objProduction.ProductionOrderNo = iDataReader["ProductionOrderNo"].ToString();
            if (iDataReader["MasrafUnitId"] != System.DBNull.Value) objProduction.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            objProduction.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            objProduction.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != System.DBNull.Value) objProduction.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            objProduction.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            objProduction.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != System.DBNull.Value) objProduction.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            objProduction.VcpCode1 = iDataReader["VcpCode1"].ToString();
            objProduction.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != System.DBNull.Value) objProduction.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            objProduction.VcpCode2 = iDataReader["VcpCode2"].ToString();
            objProduction.VcpName2 = iDataReader["VcpName2"].ToString();
            if (iDataReader["GCreatedBy"] != System.DBNull.Value) objProduction.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            objProduction.CreatedByName = iDataReader["CreatedByName"].ToString();
            // The audit dates are stored on the model as text, not DateTime. Their format is
            // whatever the provider's value produces through ToString under the current culture,
            // and Insert and Update send that text back unchanged.
            objProduction.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != System.DBNull.Value) objProduction.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            objProduction.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            objProduction.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return objProduction;
        }

        /// <summary>
        /// Creates a production row through usp_ProductionInsert and returns the Guid key that the
        /// procedure hands back. No GProductionId is sent, so the key always comes from the
        /// database. The caller's connection and transaction, if given, let this insert run inside
        /// a larger unit of work together with the other methods here.
        /// </summary>
        public static Guid Insert(
            ProductionModel Production,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {        
            // ConfigureCommand gets the optional connection, transaction and database name and
            // returns the command to fill in. Each method here starts this way and finishes by
            // passing cmd.Connection and the same transaction to CloseConnection.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // Every value goes straight from the model through AddWithValue, so the SQL type of
            // each parameter is inferred from the CLR value. Guid properties left at Guid.Empty
            // reach the procedure as Guid.Empty itself, not NULL. This differs from the report
            // methods below, which swap an empty Guid for DBNull.Value.
            cmd.Parameters.AddWithValue("@ProductionNo", Production.ProductionNo);
            cmd.Parameters.AddWithValue("@ProductionDate", Production.ProductionDate);
            cmd.Parameters.AddWithValue("@Atf", Production.Atf);
            cmd.Parameters.AddWithValue("@StartTime", Production.StartTime);
            cmd.Parameters.AddWithValue("@EndTime", Production.EndTime);
            cmd.Parameters.AddWithValue("@GFormulaId", Production.GFormulaId);
            cmd.Parameters.AddWithValue("@GProductId", Production.GProductId);
            cmd.Parameters.AddWithValue("@GInvID", Production.GInvID);
            cmd.Parameters.AddWithValue("@Amount", Production.Amount);
            cmd.Parameters.AddWithValue("@FinancialYear", Production.FinancialYear);
            cmd.Parameters.AddWithValue("@GWorkShiftId", Production.GWorkShiftId);
            cmd.Parameters.AddWithValue("@SefareshNo", Production.SefareshNo);
            cmd.Parameters.AddWithValue("@RealAmount", Production.RealAmount);
            cmd.Parameters.AddWithValue("@RadyabiNo", Production.RadyabiNo);
            cmd.Parameters.AddWithValue("@GKalaSecUnitID", Production.GKalaSecUnitID);
            cmd.Parameters.AddWithValue("@SecUnitQuantity", Production.SecUnitQuantity);
            cmd.Parameters.AddWithValue("@pDesc", Production.pDesc);
            cmd.Parameters.AddWithValue("@GCustomerID", Production.GCustomerID);
            cmd.Parameters.AddWithValue("@HavePeymankar", Production.HavePeymankar);
            // StatusCode is sent only on insert. Update has no status parameter, so later status
            // changes go through UpdateStatus.
            cmd.Parameters.AddWithValue("@StatusCode", Production.StatusCode);
            cmd.Parameters.AddWithValue("@GKartSefareshId", Production.GKartSefareshId);
            cmd.Parameters.AddWithValue("@GLastProductId", Production.GLastProductId);
            cmd.Parameters.AddWithValue("@GAccID", Production.GAccID);
            cmd.Parameters.AddWithValue("@GSubDetailID", Production.GSubDetailID);
            cmd.Parameters.AddWithValue("@GSubDetailID5", Production.GSubDetailID5);
            cmd.Parameters.AddWithValue("@GSubDetailID6", Production.GSubDetailID6);
            cmd.Parameters.AddWithValue("@GProductionOrderId", Production.GProductionOrderId);
            cmd.Parameters.AddWithValue("@GSaleRequestID", Production.GSaleRequestID);
            cmd.Parameters.AddWithValue("@CenterProjectId1", Production.CenterProjectId1);
            cmd.Parameters.AddWithValue("@CenterProjectId2", Production.CenterProjectId2);
            cmd.Parameters.AddWithValue("@MasrafUnitId", Production.MasrafUnitId);
            cmd.Parameters.AddWithValue("@GSanadID", Production.GSanadID);
            // Only the creation audit pair is sent here. Update sends GLastUpdatedBy and
            // LastUpdatedDate instead and never touches these two.
            cmd.Parameters.AddWithValue("@GCreatedBy", Production.GCreatedBy);
            cmd.Parameters.AddWithValue("@CreatedDate", Production.CreatedDate);
            
            // The procedure must return the new key as the first column of its first row. The
            // value is turned into text and parsed as a Guid, so a non-Guid value throws a
            // FormatException. No row at all makes ExecuteScalar return null, and the ToString
            // call then throws.
            Guid guCode = new Guid(cmd.ExecuteScalar().ToString());
            // The scalar is read into guCode before the connection is handed to CloseConnection,
            // so the return value does not depend on the connection afterwards.
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return guCode;
        }

        /// <summary>
        /// Loads one production by its Guid key through usp_ProductionSelect. It returns null when
        /// the procedure yields no row. The procedure's result must carry every column
        /// ConvertDataRowToObject reads.
        /// </summary>
        public static ProductionModel Select(
            Guid GProductionId,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            // Only the first row is read. If the procedure returned several rows, the rest would
            // be ignored.
            IDataReader iDataReader = cmd.ExecuteReader();
            ProductionModel Production = null;
            if (iDataReader.Read()) Production = ConvertDataRowToObject(iDataReader);

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Production;
        }

        /// <summary>
        /// Tells whether another production in the same financial year already uses ProductionNo.
        /// Because the row with GProductionId is excluded, an update does not collide with the
        /// record's own number. For a new record, pass any key not yet in the table, such as
        /// Guid.Empty, and every row of that year takes part in the check.
        /// </summary>
        public static bool IsDuplicate(
            Guid GProductionId,
            string ProductionNo,
            int FinancialYear,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {            
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Numbers are compared as stored text, so "00042" and "42" count as different numbers
            // here. The check is scoped to one FinancialYear, so the same number may repeat in
            // different years.
            cmd.CommandText = @"SELECT TOP 1 1 FROM Production WHERE GProductionId <> @GProductionId 
                                AND ProductionNo = @ProductionNo AND FinancialYear = @FinancialYear";
            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            cmd.Parameters.AddWithValue("@ProductionNo", ProductionNo);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            
            bool result = false;
            object o = cmd.ExecuteScalar();
            // TOP 1 1 yields either the single value 1 or no row, and for no row ExecuteScalar
            // returns null. The null test keeps that case false instead of throwing.
            if (o != null && o.ToString() == "1") result = true;
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Lists the productions of one financial year whose warehouse is linked to the given user
        /// code through InvUser, filtered by the HavePeymankar flag. Newest numbers come first.
        /// Beyond the standard mapping, each item also gets cost-center and order fields and a flag
        /// showing whether any ProductionService row exists for it.
        /// </summary>
        public static List<ProductionModel> SelectAll(
            bool HavePeymankar, int FinancialYear, Guid GuCode, 
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {            
            // The OUTER APPLY returns a bit 1 when at least one ProductionService row belongs to
            // the production and no row otherwise, and ISNULL turns the missing case into 0.
            // Sorting casts ProductionNo to INT, so "00010" sorts above "00009" numerically. The
            // cast requires every matching ProductionNo to hold digits only; otherwise the
            // conversion error stops the query.
            string sqlCmdTxt = @"SELECT Pr.*, ISNULL(PrdSrv, CAST(0 AS bit)) AS PrdSrv
FROM View_ProductionMain AS Pr INNER JOIN dbo.InvUser ON Pr.GInvID = dbo.InvUser.GInvID OUTER APPLY
	(SELECT TOP 1 CAST(1 AS bit) AS PrdSrv FROM ProductionService WHERE GProductionId = Pr.GProductionId) AS PS
WHERE FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND HavePeymankar = @HavePeymankar
ORDER BY CAST(ProductionNo AS INT) DESC";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdTxt;
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            cmd.Parameters.AddWithValue("@HavePeymankar", HavePeymankar);

            // Each row is mapped by ConvertDataRowToObject first, then the extra columns are
            // copied on, so the selected columns must include both the full standard set and the
            // names read below.
            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionModel> Productions = new List<ProductionModel>();
            while (iDataReader.Read())
            {
                ProductionModel objProduct = ConvertDataRowToObject(iDataReader);
                // cbCode, cbName, OrderNo, OrderCustNo and OrderCustName come from
                // View_ProductionMain through Pr.*; only PrdSrv is added by this query itself.
                objProduct.CbCode = iDataReader["cbCode"].ToString();
                objProduct.CbName = iDataReader["cbName"].ToString();
                objProduct.OrderNo = iDataReader["OrderNo"].ToString();
                objProduct.OrderCustNo = iDataReader["OrderCustNo"].ToString();
                objProduct.OrderCustName = iDataReader["OrderCustName"].ToString();
                // PrdSrv is never NULL thanks to the ISNULL above, so its text is always "True" or
                // "False", and Boolean.Parse can read it without a DBNull guard.
                objProduct.ProductionService = Boolean.Parse(iDataReader["PrdSrv"].ToString());
                Productions.Add(objProduct);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Productions;
        }

        /// <summary>
        /// Returns the result of usp_ProductionSelectAll for one financial year as a DataSet, with
        /// no mapping to models, for callers that bind tables directly.
        /// </summary>
        public static DataSet SelectAllByDataSet(int FinancialYear, 
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Rewrites an existing production through usp_ProductionUpdate with every editable field
        /// from the model. StatusCode and the creation audit pair are not sent, so they are left as
        /// they were.
        /// </summary>
        public static void Update(
            ProductionModel Production,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // The key is sent together with the fields. As in Insert, Guid.Empty values go through
            // as Guid.Empty rather than NULL.
            cmd.Parameters.AddWithValue("@GProductionId", Production.GProductionId);
            cmd.Parameters.AddWithValue("@ProductionNo", Production.ProductionNo);
            cmd.Parameters.AddWithValue("@ProductionDate", Production.ProductionDate);
            cmd.Parameters.AddWithValue("@Atf", Production.Atf);
            cmd.Parameters.AddWithValue("@StartTime", Production.StartTime);
            cmd.Parameters.AddWithValue("@EndTime", Production.EndTime);
            cmd.Parameters.AddWithValue("@GFormulaId", Production.GFormulaId);
            cmd.Parameters.AddWithValue("@GProductId", Production.GProductId);
            cmd.Parameters.AddWithValue("@GInvID", Production.GInvID);
            cmd.Parameters.AddWithValue("@Amount", Production.Amount);
            cmd.Parameters.AddWithValue("@FinancialYear", Production.FinancialYear);
            cmd.Parameters.AddWithValue("@GWorkShiftId", Production.GWorkShiftId);
            cmd.Parameters.AddWithValue("@SefareshNo", Production.SefareshNo);
            cmd.Parameters.AddWithValue("@RealAmount", Production.RealAmount);
            cmd.Parameters.AddWithValue("@RadyabiNo", Production.RadyabiNo);
            cmd.Parameters.AddWithValue("@GKalaSecUnitID", Production.GKalaSecUnitID);
            cmd.Parameters.AddWithValue("@SecUnitQuantity", Production.SecUnitQuantity);
            cmd.Parameters.AddWithValue("@pDesc", Production.pDesc);
            cmd.Parameters.AddWithValue("@GCustomerID", Production.GCustomerID);
            cmd.Parameters.AddWithValue("@HavePeymankar", Production.HavePeymankar);
            cmd.Parameters.AddWithValue("@GKartSefareshId", Production.GKartSefareshId);
            cmd.Parameters.AddWithValue("@GLastProductId", Production.GLastProductId);
            cmd.Parameters.AddWithValue("@GAccID", Production.GAccID);
            cmd.Parameters.AddWithValue("@GSubDetailID", Production.GSubDetailID);
            cmd.Parameters.AddWithValue("@GSubDetailID5", Production.GSubDetailID5);
            cmd.Parameters.AddWithValue("@GSubDetailID6", Production.GSubDetailID6);
            cmd.Parameters.AddWithValue("@GProductionOrderId", Production.GProductionOrderId);
            cmd.Parameters.AddWithValue("@GSaleRequestID", Production.GSaleRequestID);
            cmd.Parameters.AddWithValue("@CenterProjectId1", Production.CenterProjectId1);
            cmd.Parameters.AddWithValue("@CenterProjectId2", Production.CenterProjectId2);
            cmd.Parameters.AddWithValue("@MasrafUnitId", Production.MasrafUnitId);
            cmd.Parameters.AddWithValue("@GSanadID", Production.GSanadID);
            // The last-updated pair is taken from the model as given; the caller is responsible
            // for filling GLastUpdatedBy and LastUpdatedDate before calling.
            cmd.Parameters.AddWithValue("@GLastUpdatedBy", Production.GLastUpdatedBy);
            cmd.Parameters.AddWithValue("@LastUpdatedDate", Production.LastUpdatedDate);

            // ExecuteNonQuery's affected-row count is discarded, so an update that matches no row
            // returns normally, without an error.
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Removes a production through usp_ProductionDelete by its Guid key. Whatever the
        /// procedure does with dependent rows happens inside that procedure, not here.
        /// </summary>
        public static void Delete(
            Guid GProductionId,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Lists every production dated within one Shamsi month, given as year and month numbers,
        /// across all warehouses and flags. Unlike the other methods, it ignores the sqlcon
        /// argument and opens a new connection from conStr. The month's first and last days are
        /// built as Shamsi text and converted to Gregorian with AHelper.ToMiladi.
        /// </summary>
        public static List<ProductionModel> SelectAllByDate(
            int year,
            int month,
            string conStr,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = ""
            )
        {
            // The month is zero-padded to two digits. For year 1402 and month 3, fromDate is
            // "1402/03/01", and toDate starts as "1402/03".
            string fromDate = year.ToString() + "/" + month.ToString().PadLeft(2, '0') + "/01";
            string toDate = year.ToString() + "/" + month.ToString().PadLeft(2, '0');
            // Months 1 to 6 get 31 days, months 7 to 11 get 30, and month 12 gets 30 or 29
            // depending on the leap-year test below. So 1402 and 3 give "1402/03/31", and 1402 and
            // 7 give "1402/07/30". A month outside 1 to 12 gets no day suffix, except zero or
            // negative values, which take "/31".
            if (month < 7)
                toDate += "/31";
            if (month >= 7 && month < 12)
            {
                toDate += "/30";
            }
            if (month == 12)
            {
                // Only the last month varies in length. PersianCalendar.IsLeapYear(year) chooses
                // 30 when true and 29 otherwise; the year must be within that calendar's supported
                // range or the call throws.
                toDate += new System.Globalization.PersianCalendar().IsLeapYear(year) ? "/30" : "/29";
            }

            DateTime miladiFromDate = AHelper.ToMiladi(fromDate);
            // One day is added to the converted last day so that the query can use a strict
            // less-than bound. Every time of day on the month's final date is still included, and
            // nothing from the following day is.
            DateTime miladiToDate = AHelper.ToMiladi(toDate).AddDays(1);

            // A fresh connection is created from conStr and replaces any sqlcon passed in. It is
            // opened explicitly below because it does not come from ConfigureCommand.
            sqlcon = new SqlConnection(conStr);
            SqlCommand cmd = sqlcon.CreateCommand();
            // The half-open range ProductionDate >= @FromDate AND < @ToDate covers the whole
            // month. Both bounds are sent as .Date, so any time part from the conversion is
            // dropped.
            cmd.CommandText = @"SELECT * FROM View_ProductionMain 
WHERE ProductionDate >= @FromDate And ProductionDate < @ToDate";
            cmd.Parameters.AddWithValue("@FromDate", miladiFromDate.Date);
            cmd.Parameters.AddWithValue("@ToDate", miladiToDate.Date);
            sqlcon.Open();
             
            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionModel> Productions = new List<ProductionModel>();
            while (iDataReader.Read()) Productions.Add(ConvertDataRowToObject(iDataReader));

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Productions;
        }

        /// <summary>
        /// گزارش تولید به تفکیک ضایعات
        /// </summary>
        /// <param name="FromDate">from</param>
        /// <param name="ToDate">to</param>
        /// <param name="GKalaId">کالا</param>
        public static DataSet SelectReportByLossProduct(DateTime FromDate, DateTime ToDate,
            Guid GKalaId, int ChType, string Condition,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Groups, per production, the loss-product rows of one item (@GKalaId) with the
            // stock-document values that match them on item, warehouse and production id
            // (GOperID). The production amount, loss amount and VaredePrice are summed together
            // with formula, warehouse and product details. Condition is inserted as raw SQL after
            // the fixed predicates, so it must be empty or begin with AND. BETWEEN includes both
            // bounds.
            string sqlCmdText =
@"SELECT     dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, 
                                          dbo.Production.ProductionNo AS [گزارش تولید], dbo.Production.Atf AS عطف, Production.pDesc AS شرح, Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
                                          Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(dbo.Production.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], 
                                          dbo.Formula.FormulaName AS [نام فرمول], dbo.tblInv.InvName AS [انبار مواد اولیه], SUM(Loss.Amount) AS [مقدار ضایعات], SUM(dbo.View_SanadKala.VaredePrice) AS مبلغ, 
                                          Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], 
                                          Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM         dbo.ProductionLossProduct AS Loss INNER JOIN
                                          dbo.Production ON Loss.GProductionId = dbo.Production.GProductionId INNER JOIN
                                          dbo.View_SanadKala ON Loss.GKalaId = dbo.View_SanadKala.GKalaID AND Loss.GInvID = dbo.View_SanadKala.GInvID AND 
                                          Loss.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID INNER JOIN
                                          dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                                          dbo.tblInv ON Loss.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
                                          dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId
                    WHERE     dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate AND Loss.GKalaId = @GKalaID " + Condition + @"
                    GROUP BY dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.Production.ProductionNo, dbo.Production.Atf, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
                                          Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Production.pDesc";

            // The command comes from ConfigureCommand like the others, but its text is set
            // afterward, since the query was built first.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = sqlCmdText;
            // Both dates are sent as DateTime and compared with ProductionDate directly, so a
            // ToDate at midnight admits only rows stamped exactly at that moment on the last day.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            cmd.Parameters.AddWithValue("@GKalaId", GKalaId);            
            
            // ExecuteDataset fills a DataSet whose first table has one row per group of the query
            // above, using the Persian column labels as headers.
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// گزارش تولید به تفکیک مصرف مواد اولیه
        /// </summary>
        /// <param name="FromDate">from</param>
        /// <param name="ToDate">to</param>
        /// <param name="GKalaId">کالا</param>
        public static DataSet SelectReportByIngriad(DateTime FromDate, DateTime ToDate,
            Guid GKalaId, int ChType, string Condition,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Same layout as the loss report, but over ProductionIngredients. Per production, it
            // sums consumed amounts and SaderePrice of the chosen raw item from the matching
            // stock-document rows. Condition is appended in the same place and must likewise be
            // empty or start with AND.
            string sqlCmdText =
@"SELECT     dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, 
                                          dbo.Production.ProductionNo AS [گزارش تولید], dbo.Production.Atf AS عطف, Production.pDesc AS شرح, Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
                                          Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(dbo.Production.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], 
                                          dbo.Formula.FormulaName AS [نام فرمول], dbo.tblInv.InvName AS [انبار مواد اولیه], SUM(dbo.ProductionIngredients.Amount) AS [مقدار مصرفی], 
                                          SUM(dbo.View_SanadKala.SaderePrice) AS مبلغ, Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], 
                                          Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], 
                                          Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM         dbo.ProductionIngredients INNER JOIN
                                          dbo.Production ON dbo.ProductionIngredients.GProductionId = dbo.Production.GProductionId INNER JOIN
                                          dbo.View_SanadKala ON dbo.ProductionIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.ProductionIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                                          dbo.ProductionIngredients.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID INNER JOIN
                                          dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                                          dbo.tblInv ON dbo.ProductionIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
                                          dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId
                    WHERE dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate AND ProductionIngredients.GKalaID = @GKalaID " + Condition + @"
                    GROUP BY dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.Production.ProductionNo, dbo.Production.Atf, Production.pDesc, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
                                          Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4";

            // The connection handling and parameters mirror SelectReportByLossProduct; only the
            // source table, the summed columns and the price side differ.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = sqlCmdText;
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            cmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Runs usp_ProductionSelectReport for a date range, with optional warehouse and item
        /// filters, and returns its DataSet.
        /// </summary>
        public static DataSet SelectReport(DateTime FromDate, DateTime ToDate, 
            Guid GInvId, Guid GKalaId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionSelectReport";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            // Guid.Empty is treated as "not given" and is sent as DBNull.Value, never as
            // Guid.Empty itself. Callers signal that they want no filter by passing default(Guid).
            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaId == default(Guid)) cmd.Parameters.AddWithValue("@GKalaId", DBNull.Value); else cmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Suggests the next production number for a financial year: the numeric maximum of
        /// existing numbers plus one, left-padded with zeros to at least five characters. The query
        /// only reads, so two callers asking before either inserts receive the same number;
        /// IsDuplicate is the separate check for collisions.
        /// </summary>
        public static string SelectNewCode(int FinancialYear, 
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // ProductionNo is cast to BIGINT, so numbering is numeric rather than textual, and any
            // non-numeric number in that year makes the query fail. With no rows, ISNULL gives 0,
            // and the result is 1.
            cmd.CommandText = @"SELECT ISNULL(MAX(CAST(ProductionNo AS BIGINT)), 0) + 1 FROM Production WHERE FinancialYear = @FinancialYear";
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            // PadLeft only widens. For a highest number of 42, it gives 43, which becomes "00043";
            // a year with no productions gives "00001"; a result of 123457 stays six digits as
            // "123457".
            string id = cmd.ExecuteScalar().ToString().PadLeft(5,'0');
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return id;
        }

        /// <summary>
        /// گزارش تولید به تفکیک کارکرد پرسنل
        /// </summary>
        /// <param name="FromDate">from</param>
        /// <param name="ToDate">to</param>
        public static DataSet SelectReportByPersonal(DateTime FromDate, DateTime ToDate, string Condition,
           SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sums, per production, the hour, minute and second fields of PersonelFunction read
            // from characters 1 to 6, 8 to 9 and 11 to 12. The three parts are summed separately
            // with no carry, so rows holding 000001:45:00 and 000000:30:00 give 1 hour and 75
            // minutes. The wage column is the constant 0. Formula and cost-center rows are
            // left-joined, so productions without them still appear. Condition must be empty or
            // begin with AND.
            string sqlCmdText =
@"SELECT dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, 
    dbo.Production.ProductionNo AS [گزارش تولید], dbo.Production.Atf AS عطف, Production.pDesc AS شرح, Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS واحد, 
    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 1, 6) AS int)) AS [کارکرد-ساعت], 
    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 8, 2) AS int)) AS [کارکرد-دقیقه], 
    SUM(CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 11, 2) AS int)) AS [کارکرد-ثانیه], 0 AS [مبلغ دستمزد], Kala.GroupName AS [نام گروه], 
    Kala.FaniNo AS [شماره فنی], SUM(dbo.Production.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], dbo.Formula.FormulaName AS [نام فرمول], 
    Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], 
    Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], 
    Kala.name4 AS [نام زیر گروه]
FROM dbo.Production INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID LEFT OUTER JOIN
    dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
    dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId
WHERE dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate " + Condition + @"
GROUP BY dbo.Production.GProductionId, dbo.Production.ProductionDate, dbo.Production.ProductionNo, dbo.Production.Atf, Production.pDesc, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
    Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, 
    Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = sqlCmdText;
            // Only dates are bound here; every other restriction arrives inside Condition.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);            
            
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Runs usp_ProductionCostReport for a date range given as strings, with optional warehouse
        /// and item-group filters, and returns its DataSet.
        /// </summary>
        public static DataSet SelectProductionCostReport(string FromDate, string ToDate,
            Guid GInvId, Guid GKalaGroupId, 
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionCostReport";
            cmd.CommandType = CommandType.StoredProcedure;

            // The dates are passed as text, not DateTime, so the procedure receives them in
            // whatever format the caller built.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            // As in SelectReport, a Guid.Empty filter becomes DBNull.Value before it reaches the
            // procedure.
            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaGroupId == default(Guid)) cmd.Parameters.AddWithValue("@GKalaGroupId", DBNull.Value); else cmd.Parameters.AddWithValue("@GKalaGroupId", GKalaGroupId);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        public static DataSet SelectProductionCostReportRiz(DateTime FromDate, DateTime ToDate,
            Guid GInvId, string kalano,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Total cost is PaymankarCost + IngPrice + IngPrice_Pert + PersonelJobPrice +
            // SarbarPrice − LossPrice. For example, 0 + 800 + 50 + 100 + 30 − 80 = 900. The unit
            // cost divides by SumAmount, or by 1 when SumAmount is 0, so 10 units give 90 and zero
            // units give 900. When HavePeymankar is 1, wage and hour columns become 0 and
            // ProductionOtherCost supplies PaymankarCost; when it is 0, PaymankarCost is 0.
            string sqlCmdText = @"SELECT Prd.GProductionId, Prd.ProductionNo as [شماره], DBO.DateMDToSHD2(Prd.ProductionDate) as [تاریخ] ,Prd.KalaNo AS [کد کالا], Prd.KalaName AS [نام کالا], Prd.vahed1 AS واحد, Prd.InvCode AS [کد انبار], Prd.InvName AS [انبار], 
    Prd.SumAmount AS [مقدار تولید], Prd.IngAmount AS [مقدار مواد اولیه], Prd.IngPrice AS [مبلغ مواد اولیه], 
	Prd.IngAmount_Pert AS [مقدار مواد اولیه پرت], Prd.IngPrice_pert AS [مبلغ مواد اولیه پرت], Prd.LosAmount AS [مقدار ضایعات برگشتی], 
	Prd.LossPrice AS [مبلغ ضایعات برگشتی], Prd.PersonelJobPrice AS دستمزد, ISNULL(SarbarPrice, 0) AS سربار, PaymankarCost AS [دستمزد پیمانکار], 
	Prd.PersonelJob AS [کارکرد پرسنل], Prd.MachineJob AS [کارکرد ماشین], 
    PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + ISNULL(SarbarPrice, 0) - LossPrice AS [قیمت تمام شده], 
    (PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + ISNULL(SarbarPrice, 0) - LossPrice) / (CASE Prd.SumAmount WHEN 0 THEN 1 ELSE Prd.SumAmount END) AS [قیمت واحد]
FROM (SELECT Vpd.ProductionNo, Vpd.ProductionDate, Vpd.GProductionId ,Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(Vpd.Amount) AS SumAmount, 
			SUM(IngPrices.IngAmount * TPrcnt) AS IngAmount, SUM(IngPrices.IngAmount_Pert * TPrcnt) AS IngAmount_Pert,  
			SUM(ISNULL(LossP.LosAmount, 0) * TPrcnt) AS LosAmount, SUM(IngPrices.IngPrice * TPrcnt) AS IngPrice, 
			SUM(IngPrices.IngPrice_Pert * TPrcnt) AS IngPrice_Pert,  SUM(ISNULL(LossP.LosPrice, 0) * TPrcnt) AS LossPrice,
			SUM(ISNULL(SarbarPrice, 0) * TPrcnt) AS SarbarPrice, 
			CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFuncPrice, 0) * TPrcnt) END AS PersonelJobPrice, 
			CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFunc, 0) * TPrcnt) END AS PersonelJob, 
			CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.MachineFunc , 0) * TPrcnt) END AS MachineJob,
			CASE Vpd.HavePeymankar WHEN 0 THEN 0 ELSE SUM(ISNULL(OthCost.SumOther , 0) * TPrcnt) END AS PaymankarCost, Vpd.FinancialYear
	  FROM  dbo.VW_Production AS Vpd INNER JOIN
			dbo.tblInv ON Vpd.GInvID = dbo.tblInv.GInvID INNER JOIN
			dbo.View_KalaServiceWithGroup AS Kala ON Vpd.GProductId = Kala.GKalaID OUTER APPLY
				(SELECT SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0)) AS PersonalFuncPrice,
					   CASE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) WHEN 0 THEN  
							SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0) * Cnb.OverheadPercent / 100) 
							ELSE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) END AS SarbarPrice
				 FROM (SELECT (SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(PersonelFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(PersonelFunction, 11, 2) AS DECIMAL))) / 3600 AS PersonalFunc,  
						(SUM(CAST(SUBSTRING(MachineFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(MachineFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(MachineFunction, 11, 2) AS DECIMAL))) / 3600 AS MachineFunc, GProductionId, GCbId, 
						SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2) AS PrMonth
					  FROM dbo.ProductionToCenterBase
					  GROUP BY GProductionId, GCbId) AS PrToCb INNER JOIN
					 dbo.tblCenterBase AS Cnb ON PrToCb.GCbId = Cnb.GcbID LEFT OUTER JOIN
					 dbo.CenterBaseHourRate AS CnbR ON PrToCb.GCbId = CnbR.GCbID AND PrToCb.PrMonth = CnbR.[Month] AND
						Vpd.FinancialYear = CnbR.yYear
				  WHERE PrToCb.GProductionId = Vpd.GProductionId) AS PTCB OUTER APPLY
				(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, SUM(SaderePrice * KalaLoss / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice_Pert,
						SUM(Sadere * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount, SUM(Sadere * KalaLoss / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount_Pert 
				FROM    (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard, ISNULL(IG.KalaLoss, 0) AS KalaLoss, 
					ISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, ISNULL(IG.GInvID, PIG.GInvID) AS GInvID
				FROM dbo.Production AS PPP INNER JOIN ProductionIngredients AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY
					(SELECT TOP 1 KalaStandard, KalaLoss, Amount, GKalaId, GInvID FROM dbo.Ingredients 
						WHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID) AS IG) AS FIng INNER JOIN
					dbo.View_SanadKala ON FIng.GInvID = dbo.View_SanadKala.GInvID AND FIng.GKalaId = dbo.View_SanadKala.GKalaID AND 
					FIng.GProductionId = dbo.View_SanadKala.GOperID
                 WHERE FIng.GProductionId = Vpd.GProductionId) AS IngPrices OUTER APPLY
				(SELECT SUM(Price) AS SumOther FROM ProductionOtherCost WHERE ProductionOtherCost.GProductionId = Vpd.GProductionId) AS OthCost OUTER APPLY
				(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice, SUM(ISNULL(Varede, 0)) AS LosAmount
					FROM (SELECT PLP.GProductionId, PLP.GKalaId, PLP.GInvID
						  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct AS PLP ON PPP.GProductionId = PLP.GProductionId
						  WHERE PLP.ProductionLossKindId = 1) AS FLP INNER JOIN
							dbo.View_SanadKala ON FLP.GInvID = dbo.View_SanadKala.GInvID AND FLP.GKalaId = dbo.View_SanadKala.GKalaID AND 
							FLP.GProductionId = dbo.View_SanadKala.GOperID
					WHERE GOperID = Vpd.GProductionId) AS LossP
            WHERE (Vpd.GInvID = @GInvID OR @GInvID IS NULL) AND Vpd.ProductionDate BETWEEN @FromDate AND @ToDate
            GROUP BY Vpd.ProductionNo, Vpd.ProductionDate, Vpd.GProductionId, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Vpd.HavePeymankar, Vpd.FinancialYear) AS Prd
            Where KalaNo = @KalaNo";
            // The worked time converts each cost-center row's PersonelFunction and MachineFunction
            // (hours at characters 1 to 6, minutes at 8 to 9, seconds at 11 to 12) into decimal
            // hours with carry. For example, 000001:30:00 and 000000:45:00 give (3600 + 4500 + 0)
            // / 3600 = 2.25.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdText;

            // When the rate-based overhead (OverheadRate times personnel or machine hours, chosen
            // by SharingBaseCode 1 or 2) sums to 0, the query falls back to PersonalFunc ×
            // WageRate × OverheadPercent / 100; 2.25 hours at 40 with 10 percent gives 9. Rates
            // are matched by cost center, Shamsi month and FinancialYear.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            // Material cost prorates each document's SaderePrice by the formula's KalaStandard and
            // KalaLoss over the formula Amount, using 1 when that amount is 0; 500 × 9 / 10 gives
            // 450 standard and 500 × 1 / 10 gives 50 waste. With no formula row, both standard and
            // amount fall back to the ingredient amount, so the whole price counts as standard.
            // Passing Guid.Empty sends NULL, and the "@GInvID IS NULL" test then drops the
            // warehouse filter.
            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            // Returned loss only counts ProductionLossProduct rows with ProductionLossKindId = 1,
            // priced by VaredePrice from the matching stock-document rows. The item code here is
            // compared as text with the grouped KalaNo.
            cmd.Parameters.AddWithValue("@KalaNo", kalano);            

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Lists productions of one financial year and HavePeymankar value whose warehouse is
        /// linked to the user code through InvUser, restricted to a DateTime range with both bounds
        /// included. The same connection contract as the other methods applies, unlike the
        /// month-based overload above.
        /// </summary>
        public static List<ProductionModel> SelectAllByDate(bool HavePaymankar, int FinancialYear, 
            Guid GuCode, DateTime FromDate, DateTime ToDate, 
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The rows go straight to ConvertDataRowToObject, so SELECT * over the view and
            // InvUser must keep every column that mapper reads. This ORDER BY sorts ProductionNo
            // as stored, without the INT cast used in SelectAll.
            string sqlCmdTxt = @"SELECT * FROM View_ProductionMain AS Pr INNER JOIN
    dbo.InvUser ON Pr.GInvID = dbo.InvUser.GInvID
WHERE FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND HavePeymankar = @HavePeymankar
    AND ProductionDate BETWEEN @FromDate AND @ToDate
ORDER BY ProductionNo DESC";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdTxt;
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            cmd.Parameters.AddWithValue("@HavePeymankar", HavePaymankar);
            // Both bounds are DateTime values compared with BETWEEN, so a ToDate without a time
            // part admits only rows stamped at midnight on that last day.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);            
            
            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionModel> Productions = new List<ProductionModel>();
            while (iDataReader.Read())
            {
                Productions.Add(ConvertDataRowToObject(iDataReader));
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Productions;
        }

        /// <summary>
        /// Breaks down the raw materials consumed by productions of one product over a date range:
        /// per material and warehouse, it gives the total amount, the average unit price and the
        /// total SaderePrice, taken from stock-document rows tied to the production ingredients.
        /// </summary>
        public static DataSet SelectProductionAnalysisReport(string FromDate, string ToDate, Guid GKalaId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The unit price is SUM(SaderePrice) / SUM(Amount) per group; 900 over 30 units gives
            // 30. Only document rows with a positive SaderePrice are counted, and the date range
            // is applied to the document's OperDate, not to the production date.
            string sqlCmdText = @"SELECT dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [نام کالا], dbo.tblKala.vahed1 AS [واحد شمارش], 
    dbo.tblInv.InvName AS انبار, SUM(dbo.ProductionIngredients.Amount) AS مقدار, SUM(dbo.View_SanadKala.SaderePrice) / SUM(dbo.ProductionIngredients.Amount) AS فی, 
    SUM(dbo.View_SanadKala.SaderePrice) AS [بهای تمام شده]
FROM  dbo.ProductionIngredients INNER JOIN
    dbo.View_SanadKala ON dbo.ProductionIngredients.GProductionId = dbo.View_SanadKala.GOperID AND 
    dbo.ProductionIngredients.GInvID = dbo.View_SanadKala.GInvID AND dbo.ProductionIngredients.GKalaId = dbo.View_SanadKala.GKalaID INNER JOIN
    dbo.Production ON dbo.ProductionIngredients.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE     (dbo.View_SanadKala.SaderePrice > 0) AND (dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GProductId)
GROUP BY dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvName";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdText;            
            // The dates are strings, compared against OperDate with BETWEEN, so they must be in
            // the same form as OperDate for the range to select what the caller intends. GKalaId
            // binds to @GProductId, which filters on the produced item, not the material.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);            
            cmd.Parameters.AddWithValue("@GProductId", GKalaId);            
            
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Summarizes, per cost center, the personnel and machine hours, wage and overhead absorbed
        /// by productions of one product within a Shamsi date range, and adds a single extra row
        /// for HavePeymankar productions carrying their ProductionOtherCost total.
        /// </summary>
        public static DataSet SelectProductionCenterBaseAnalysisReport(string FromDate, string ToDate, Guid GKalaId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Hours are converted as hours + minutes / 60 + seconds / 3600; 000002:30:36 gives 2 +
            // 0.5 + 0.01 = 2.51. The overhead column uses personnel hours for SharingBaseCode 1
            // and machine hours for 2. For any other code, the total column adds OtherCost
            // instead, which is how the extra row, whose code is 0, reaches its total. The HAVING
            // clause drops that row unless its sum is positive.
            cmd.CommandText = @"SELECT  cbCode AS [کد مرکز هزینه], cbName AS [نام مرکز هزینه], SUM(PersonelFunctionDigit) AS [جمع ساعت کار پرسنل], SUM(MachineFunctionDigit) AS [جمع ساعت کار ماشین], 
        WageRate AS [مبلغ نرخ ساعتی دستمزد], OverheadRate AS [نرخ جذب سربار], SUM(PersonelFunctionDigit * WageRate) + SUM(OtherCost) AS [مبلغ دستمزد مستقیم],
        CASE SharingBaseCode WHEN 1 THEN SUM(PersonelFunctionDigit * OverheadRate) WHEN 2 THEN SUM(MachineFunctionDigit * OverheadRate) ELSE 0 END AS [مبلغ جذب سربار],
        SUM(PersonelFunctionDigit * WageRate) + CASE SharingBaseCode WHEN 1 THEN SUM(PersonelFunctionDigit * OverheadRate) WHEN 2 THEN SUM(MachineFunctionDigit * OverheadRate) ELSE SUM(OtherCost) END AS [جمع کل]
FROM (SELECT     dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ProductionToCenterBase.PersonelFunction, dbo.ProductionToCenterBase.MachineFunction, 
			    dbo.SharingBase.SharingBaseTitle, ISNULL(CBHourRate.WageRate, 0) AS WageRate, (CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 1, 6) AS DECIMAL) 
			    + CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 8, 2) AS DECIMAL) / 60) + CAST(SUBSTRING(dbo.ProductionToCenterBase.PersonelFunction, 11, 2) AS DECIMAL) 
			    / 3600 AS PersonelFunctionDigit, (CAST(SUBSTRING(dbo.ProductionToCenterBase.MachineFunction, 1, 6) AS DECIMAL) 
			    + CAST(SUBSTRING(dbo.ProductionToCenterBase.MachineFunction, 8, 2) AS DECIMAL) / 60) + CAST(SUBSTRING(dbo.ProductionToCenterBase.MachineFunction, 11, 2) AS DECIMAL) 
			    / 3600 AS MachineFunctionDigit, Production.ProductionNo, dbo.DateMDToSHD2(Production.ProductionDate) AS ShamsiProductionDate, 
			    Production.Atf, dbo.tblCenterBase.SharingBaseCode, CBHourRate.OverheadRate, 0 AS OtherCost
	FROM  dbo.ProductionToCenterBase INNER JOIN
			    dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID INNER JOIN
			    dbo.Production ON Production.GProductionId = dbo.ProductionToCenterBase.GProductionId INNER JOIN
			    dbo.SharingBase ON dbo.tblCenterBase.SharingBaseCode = dbo.SharingBase.SharingBaseCode OUTER APPLY
			    (SELECT TOP 1 * FROM dbo.CenterBaseHourRate WHERE dbo.tblCenterBase.GcbID = dbo.CenterBaseHourRate.GCbID
				AND Production.FinancialYear = dbo.CenterBaseHourRate.yYear
				AND SUBSTRING(dbo.DateMDToSHD2(Production.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate
	WHERE dbo.Production.GProductId = @GProductId AND dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate AND
		    Production.HavePeymankar = 0
	UNION ALL
	SELECT    '' AS cbCode, N'پیمانکار' AS cbName, '' AS PersonelFunction, '' AS MachineFunction, '' AS SharingBaseTitle, 
			    0 AS WageRate, 0 AS PersonelFunctionDigit, 0 AS MachineFunctionDigit, '' AS ProductionNo, 
			    '' AS ShamsiProductionDate, '' AS Atf, 0 AS SharingBaseCode, 0 AS OverheadRate, SUM(dbo.ProductionOtherCost.Price) OtherCost
	FROM       dbo.Production INNER JOIN dbo.ProductionOtherCost ON dbo.Production.GProductionId = dbo.ProductionOtherCost.GProductionId
	WHERE     dbo.Production.GProductId = @GProductId AND dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate AND 
                dbo.Production.HavePeymankar = 1
	HAVING SUM(dbo.ProductionOtherCost.Price) > 0) AS tProduction
GROUP BY cbCode, cbName, WageRate, OverheadRate, SharingBaseCode";

            // Grouping is by center together with WageRate and OverheadRate, so a center whose
            // monthly rates differ across the range appears once per distinct rate pair. The dates
            // are compared as text against dbo.DateMDToSHD2 output and must use that same format.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            cmd.Parameters.AddWithValue("@GProductId", GKalaId);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Returns the total amount produced of one product within a Shamsi date range, with both
        /// bounds included.
        /// </summary>
        public static decimal SelectSumAmount(string FromDate, string ToDate, Guid GKalaId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ISNULL turns the empty case into 0, so the scalar always exists and the decimal
            // parse below never sees NULL. The range is a text comparison against
            // dbo.DateMDToSHD2(ProductionDate), so From and To must match that output format.
            string sqlCmdText = @"SELECT     ISNULL(SUM(Amount), 0) AS SumAmount
                    FROM         dbo.Production
                    WHERE     (GProductId = @GProductId) AND (dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate)";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdText;
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            cmd.Parameters.AddWithValue("@GProductId", GKalaId);
            // The scalar goes through ToString and decimal.Parse under the current culture, the
            // same culture that produced the text.
            decimal dSum = decimal.Parse(cmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dSum;
        }

        /// <summary>
        /// Finds a production by its number within a financial year and returns null when none
        /// matches. Only the first row is mapped, so if the same number were stored twice in a
        /// year, the others would not be seen; IsDuplicate exists to keep that from happening.
        /// </summary>
        public static ProductionModel SelectByProductionNo(
            string ProductionNo,
            int FinancialYear,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The number is compared as text, so "42" does not find "00042"; callers must pass it
            // padded the way SelectNewCode produces and stores it.
            cmd.CommandText = @"SELECT * FROM View_ProductionMain
WHERE FinancialYear = @FinancialYear AND ProductionNo = @ProductionNo";
            cmd.Parameters.AddWithValue("@ProductionNo", ProductionNo);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            IDataReader iDataReader = cmd.ExecuteReader();
            ProductionModel Production = null;
            if (iDataReader.Read()) Production = ConvertDataRowToObject(iDataReader);

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Production;
        }

        /// <summary>
        /// Get all Production for show in QualityControl
        /// </summary>
        public static List<ProductionModel> SelectAllWithotQualityControl(int FinancialYear, Guid GuCode,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Lists productions of a financial year that belong to the user's warehouses and have
            // no ProductionQC row yet. It adds the order number and order customer reached through
            // the production's formula. Every join after InvUser is LEFT OUTER, so productions
            // without a formula, customer or order still appear, with empty strings for those
            // fields.
            string sqlCmdTxt = @"SELECT Pr.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, OrderCust.CustNo AS OrderCustNo, OrderCust.CustName AS OrderCustName, 
	dbo.ProductionOrder.OrderNo, Formula.FormulaDesc
FROM  dbo.View_ProductionMain AS Pr INNER JOIN
    dbo.InvUser ON Pr.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.Formula ON Pr.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
    dbo.tblCustomer AS OrderCust ON dbo.Formula.GCustomerID = OrderCust.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId
WHERE Pr.FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND 
    Pr.GProductionId NOT IN (SELECT GProductionId FROM ProductionQC)
ORDER BY Pr.ProductionNo DESC";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = sqlCmdTxt;
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);

            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionModel> Productions = new List<ProductionModel>();
            while (iDataReader.Read())
            {
                // The standard mapping runs first, then the three order fields are taken from this
                // query's own joins. NULLs from the outer joins become "" through ToString.
                ProductionModel model = ConvertDataRowToObject(iDataReader);
                model.OrderNo = iDataReader["OrderNo"].ToString();
                model.OrderCustNo = iDataReader["OrderCustNo"].ToString();
                model.OrderCustName = iDataReader["OrderCustName"].ToString();
                Productions.Add(model);    
            }
            

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Productions;
        }

        /// <summary>
        /// Sets only StatusCode on one production. From the model, only GProductionId is read, and
        /// the new value comes from the separate StatusCode argument, so the model's own StatusCode
        /// is neither used nor changed.
        /// </summary>
        public static void UpdateStatus(ProductionModel Production, byte StatusCode,
            SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // An id that matches no row affects nothing and raises no error, since the row count
            // from ExecuteNonQuery is ignored.
            cmd.CommandText = @"UPDATE Production SET StatusCode = @StatusCode WHERE GProductionId = @GProductionId";

            cmd.Parameters.AddWithValue("@GProductionId", Production.GProductionId);
            cmd.Parameters.AddWithValue("@StatusCode", StatusCode);

            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Select Production By DataSet, For Print
        /// </summary>
        public static DataSet SelectByDataSet(
            Guid GProductionId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds a single-production DataSet for printing, with Persian column labels. Every
            // related table is LEFT OUTER joined, so the production row appears even when its
            // warehouse, shift, product, secondary unit, formula or customer is missing.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT dbo.Production.ProductionNo AS شماره, dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, dbo.Production.Atf AS عطف, dbo.Production.StartTime AS [ساعت شروع], 
        dbo.Production.EndTime AS [ساعت پایان], dbo.Production.Amount AS [مقدار تولید], dbo.Production.RadyabiNo AS [شماره ردیابی], 
        dbo.Production.SefareshNo AS [شماره سفارش], dbo.Formula.FormulaCode AS [کد فرمول], dbo.Formula.FormulaName AS [عنوان فرمول], dbo.tblInv.InvCode AS [کد انبار], 
        dbo.tblInv.InvName AS [نام انبار], Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS [واحد شمارش], 
        Kala.FaniNo AS [شماره فنی], dbo.WorkShift.WorkShiftTitle AS [شیفت کاری], dbo.tblSecondaryUnits.SecUnitName AS [واحد دوم محصول], 
        dbo.Production.SecUnitQuantity AS [مقدار واحد دوم], dbo.Production.pDesc AS شرح, dbo.tblCustomer.CustNo AS [کد پیمانکار], dbo.tblCustomer.CustName AS [نام پیمانکار],
        dbo.Production.HavePeymankar AS پیمانکار, dbo.Production.RealAmount AS [تولید واقعی]
FROM dbo.Production LEFT OUTER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.Production.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        View_KalaService AS Kala ON dbo.Production.GProductId = Kala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.Production.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
        dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.Production.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE (dbo.Production.GProductionId = @GProductionId)";
        
            // Returns an empty table rather than null when no production has this id, since
            // ExecuteDataset still fills the schema.
            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// Select All Production By DataSet, For Print
        /// </summary>
        public static DataSet SelectAllByDataSet(string ProductionIds,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the same print DataSet as SelectByDataSet for many productions named in a
            // comma-separated text, and adds GProductionId as a column so rows can be matched
            // back.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Each id becomes its own bound parameter, and the IN list is built only from those
            // parameter names, so only text that parses as a Guid can reach the query.
            List<string> idParams = new List<string>();
            foreach (string idPart in (ProductionIds ?? string.Empty).Split(','))
            {
                Guid id;
                // Surrounding spaces and single quotes are stripped before parsing, so "'id1',
                // id2" and "id1,id2" give the same result. Pieces that fail Guid.TryParse are
                // skipped silently, and a null ProductionIds counts as empty text.
                if (!Guid.TryParse(idPart.Trim().Trim('\'').Trim(), out id)) continue;
                // Names are numbered by how many ids have been accepted so far, giving
                // @ProductionId0, @ProductionId1 and so on without gaps even when invalid pieces
                // are skipped.
                string paramName = "@ProductionId" + idParams.Count;
                cmd.Parameters.AddWithValue(paramName, id);
                idParams.Add(paramName);
            }
            // With no valid id, the list is the literal NULL, and "IN (NULL)" matches no row, so
            // the result is an empty table instead of a syntax error.
            string idList = idParams.Count > 0 ? string.Join(", ", idParams) : "NULL";

            cmd.CommandText = @"SELECT dbo.Production.ProductionNo AS شماره, dbo.DateMDToSHD2(dbo.Production.ProductionDate) AS تاریخ, dbo.Production.Atf AS عطف, dbo.Production.StartTime AS [ساعت شروع], 
        dbo.Production.EndTime AS [ساعت پایان], dbo.Production.Amount AS [مقدار تولید], dbo.Production.RadyabiNo AS [شماره ردیابی], 
        dbo.Production.SefareshNo AS [شماره سفارش], dbo.Formula.FormulaCode AS [کد فرمول], dbo.Formula.FormulaName AS [عنوان فرمول], dbo.tblInv.InvCode AS [کد انبار], 
        dbo.tblInv.InvName AS [نام انبار], Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS [واحد شمارش], 
        Kala.FaniNo AS [شماره فنی], dbo.WorkShift.WorkShiftTitle AS [شیفت کاری], dbo.tblSecondaryUnits.SecUnitName AS [واحد دوم محصول], 
        dbo.Production.SecUnitQuantity AS [مقدار واحد دوم], dbo.Production.pDesc AS شرح, dbo.tblCustomer.CustNo AS [کد پیمانکار], dbo.tblCustomer.CustName AS [نام پیمانکار],
        dbo.Production.HavePeymankar AS پیمانکار, dbo.Production.RealAmount AS [تولید واقعی], GProductionId
FROM dbo.Production LEFT OUTER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.Production.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        View_KalaService AS Kala ON dbo.Production.GProductId = Kala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.Production.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
        dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.Production.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE dbo.Production.GProductionId IN (" + idList + ")";

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// گزارش هزینه تولید
        /// </summary>
        /// <param name="FinancialYear">سال مالی</param>
        /// <param name="FromDate">Date شروع</param>
        /// <param name="ToDate">Date پایان</param>
        /// <param name="GInvId">انبار</param>
        /// <param name="GKalaGroupId">گروه کالا</param>
        public static DataSet SelectProductionCostReport_WithSale(int FinancialYear, DateTime FromDate, DateTime ToDate,
            Guid GInvId, Guid GKalaGroupId, 
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds a production cost report per product and warehouse for one financial year and
            // date range. It places the production costs next to each item's stock movement
            // (opening balance, period issues) and its sales in the same Shamsi period. Warehouse
            // and item-group filters are optional.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Productions are first grouped per product, warehouse and HavePeymankar value, then
            // each cost part is applied per (product, warehouse) pair. Material rows must also
            // match RadyabiNo and SefareshNo between production and stock document. PaymankarCost
            // comes from ProductionService quantity × unit price, and overhead is rate-based only.
            // Grouping keeps HavePeymankar, so a product made both ways yields two rows.
            cmd.CommandText = @"SELECT Productionn.KalaNo AS [کد کالا], Productionn.KalaName AS [نام کالا], Productionn.vahed1 AS واحد, Productionn.InvCode AS [کد انبار], Productionn.InvName AS [انبار], 
		FirstAmount AS [مقدار اول دوره], FirstPrice AS [مبلغ اول دوره], Productionn.SumAmount AS [مقدار تولید], Productionn.IngPrice AS [مبلغ مواد اولیه], 
		Productionn.IngPrice_pert AS [مبلغ مواد اولیه پرت], Productionn.LossPrice AS [مبلغ ضایعات برگشتی], Productionn.PersonelJobPrice AS دستمزد, SarbarPrice AS سربار, 
		PaymankarCost AS [دستمزد پیمانکار], Productionn.PersonelJob AS [کارکرد پرسنل], Productionn.MachineJob AS [کارکرد ماشین], OutgoAmount AS [مقدار صادره], 
		OutgoPrice AS [مبلغ صادره], PaymankarCost + Productionn.IngPrice + Productionn.IngPrice_Pert + PersonelJobPrice + SarbarPrice - LossPrice AS [قیمت تمام شده], 
        (PaymankarCost + Productionn.IngPrice + Productionn.IngPrice_Pert + PersonelJobPrice + SarbarPrice - LossPrice) / (CASE Productionn.SumAmount WHEN 0 THEN 1 ELSE Productionn.SumAmount END) AS [قیمت واحد],
		SaleQuantity AS [مقدار فروش رفته], SalePrice AS [مبلغ فروش طبق فاکتور]
FROM (SELECT KalaNo, KalaName, vahed1, InvCode, InvName, SUM(ISNULL(Productin.SumAmount, 0)) AS SumAmount, 
		SUM(ISNULL(IngPrices.IngPrice, 0)) AS IngPrice, SUM(ISNULL(IngPrices.IngPrice_Pert, 0)) AS IngPrice_Pert, SUM(ISNULL(LossP.LosPrice, 0)) AS LossPrice,
		SUM(ISNULL(SarbarPrice, 0)) AS SarbarPrice, CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFuncPrice, 0)) END AS PersonelJobPrice, 
        CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFunc, 0)) END AS PersonelJob, 
        CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.MachineFunc, 0)) END AS MachineJob,
        CASE Productin.HavePeymankar WHEN 0 THEN 0 ELSE SUM(ISNULL(OthCost.SumOther, 0)) END AS PaymankarCost, Productin.FinancialYear,
		SUM(ISNULL(FirstAmount, 0)) AS FirstAmount, SUM(ISNULL(FirstPrice, 0)) AS FirstPrice, SUM(ISNULL(OutgoAmount, 0)) AS OutgoAmount, SUM(ISNULL(OutgoPrice, 0)) AS OutgoPrice,
		SUM(ISNULL(SalePrice, 0)) AS SalePrice, SUM(ISNULL(SaleQuantity, 0)) AS SaleQuantity
		FROM  (SELECT Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(ISNULL(dbo.Production.Amount, 0)) AS SumAmount,
					  GProductId, FinancialYear, GGroupID, Production.HavePeymankar, Production.GInvID
				FROM dbo.Production INNER JOIN dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID INNER JOIN
					dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID
				WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate
				GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, GProductId, FinancialYear, GGroupID, Production.HavePeymankar, Production.GInvID
				) AS Productin OUTER APPLY
				(SELECT GInvID, GProductId, SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, SUM(PersonalFunc * ISNULL(dbo.CenterBaseHourRate.WageRate, 0)) AS PersonalFuncPrice,
				 SUM(ISNULL(dbo.CenterBaseHourRate.OverheadRate, 0) * (CASE dbo.tblCenterBase.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) AS SarbarPrice
				 FROM (SELECT GInvID, GProductId, (SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(PersonelFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(PersonelFunction, 11, 2) AS DECIMAL))) / 3600 AS PersonalFunc,  
						(SUM(CAST(SUBSTRING(MachineFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(MachineFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(MachineFunction, 11, 2) AS DECIMAL))) / 3600 AS MachineFunc, FinancialYear, ProductionDate, GCbId
				  FROM dbo.ProductionToCenterBase AS PCBase INNER JOIN Production ON PCBase.GProductionId = Production.GProductionId
                  WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate
				  GROUP BY GInvID, GProductId, FinancialYear, ProductionDate, GCbId) AS PrToCb INNER JOIN
					   dbo.tblCenterBase ON PrToCb.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
					   dbo.CenterBaseHourRate ON PrToCb.GCbId = dbo.CenterBaseHourRate.GCbID 
				  WHERE GInvID = Productin.GInvID AND GProductId = Productin.GProductId
				  AND PrToCb.FinancialYear = dbo.CenterBaseHourRate.yYear AND 
						CenterBaseHourRate.Month = SUBSTRING(dbo.DateMDToSHD2(PrToCb.ProductionDate), 6, 2)
				  GROUP BY GInvID, GProductId) AS PTCB OUTER APPLY
				(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, SUM(SaderePrice * KalaLoss / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice_Pert
				 FROM   (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard, ISNULL(IG.KalaLoss, 0) AS KalaLoss, SefareshNo, RadyabiNo,
								ISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, ISNULL(IG.GInvID, PIG.GInvID) AS GInvID, 
								PPP.GInvID AS PGInvId, PPP.GProductId
						 FROM dbo.Production AS PPP INNER JOIN --ProductionIngredients 
								(SELECT SUM(Amount) AS Amount, GProductionId, GKalaId, GInvID FROM ProductionIngredients
								 GROUP BY GProductionId, GKalaId, GInvID) 
								 AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY
							(SELECT TOP 1 SUM(KalaStandard) AS KalaStandard, SUM(KalaLoss) AS KalaLoss, SUM(Amount) AS Amount, GKalaId, GInvID FROM dbo.Ingredients 
								WHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID
								GROUP BY GKalaId, GInvID) AS IG
						 WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate) AS FIng INNER JOIN
					 dbo.View_SanadKala AS SK ON FIng.GInvID = SK.GInvID AND FIng.GKalaId = SK.GKalaID AND 
					 FIng.GProductionId = SK.GOperID AND FIng.RadyabiNo = SK.RadyabiNo AND FIng.SefareshNo = SK.SefareshNo
				 WHERE FIng.PGInvId = Productin.GInvID AND FIng.GProductId = Productin.GProductId) AS IngPrices OUTER APPLY
				(SELECT SUM(ProductionService.Quantity * ProductionService.UnitPrice) AS SumOther FROM ProductionService INNER JOIN Production ON ProductionService.GProductionId = Production.GProductionId
				 WHERE Production.GInvId = Productin.GInvID AND Production.GProductId = Productin.GProductId) AS OthCost OUTER APPLY
				(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice
					FROM (SELECT PPP.GProductionId, dbo.ProductionLossProduct.GKalaId, dbo.ProductionLossProduct.GInvID, PPP.GInvID AS PGInvId, PPP.GProductId
						  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct ON PPP.GProductionId = dbo.ProductionLossProduct.GProductionId
                          WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate) AS FLos INNER JOIN
							dbo.View_SanadKala ON FLos.GInvID = dbo.View_SanadKala.GInvID AND FLos.GKalaId = dbo.View_SanadKala.GKalaID AND 
							FLos.GProductionId = dbo.View_SanadKala.GOperID
					WHERE FLos.PGInvId = Productin.GInvID AND FLos.GProductId = Productin.GProductId) AS LossP OUTER APPLY 
			   (SELECT GKalaID, SUM(FirstAmount) AS FirstAmount, SUM(FirstPrice) AS FirstPrice, SUM(IncomePrice) AS IncomePrice, SUM(OutgoPrice) AS OutgoPrice, 
						SUM(IncomeAmount) AS IncomeAmount, SUM(OutgoAmount) AS OutgoAmount
				FROM   (SELECT GKalaID, GInvID, SUM(Varede) - SUM(Sadere) AS FirstAmount, SUM(VaredePrice) - SUM(SaderePrice) AS FirstPrice, 0 AS IncomePrice, 0 AS OutgoPrice, 0 AS IncomeAmount, 0 AS OutgoAmount
						FROM dbo.View_SanadKala 
						WHERE OperDate < @fFromDate And FinancialYear = @FinancialYear 
						GROUP BY GKalaID, GInvID
						UNION ALL
						SELECT  GKalaID, GInvID, 0 AS FirstAmount, 0 AS FirstPrice, SUM(VaredePrice) AS IncomePrice, SUM(SaderePrice) AS OutgoPrice, SUM(Varede) AS IncomeAmount, SUM(Sadere) AS OutgoAmount
						FROM dbo.View_SanadKala 
						WHERE OperDate BETWEEN @fFromDate AND @fToDate And FinancialYear = @FinancialYear 
						GROUP BY GKalaID, GInvID) AS KalaGardesh WHERE GKalaID = Productin.GProductId AND GInvID = Productin.GInvID
				GROUP BY GKalaID
				)  AS Kardex OUTER APPLY 
			   (SELECT SUM(Quantity * UnitPrice - dbo.SaleFactorDetail.Discount) AS SalePrice, SUM(dbo.SaleFactorDetail.Quantity) AS SaleQuantity
				FROM   dbo.SaleFactorMaster INNER JOIN dbo.SaleFactorDetail ON dbo.SaleFactorMaster.GSaleFactorMasterID = dbo.SaleFactorDetail.GSaleFactorMasterID
				WHERE  dbo.SaleFactorMaster.AccYear = @FinancialYear AND SaleFactorDate BETWEEN @fFromDate AND @fToDate AND dbo.SaleFactorMaster.GInvID = Productin.GInvID 
                         AND GKalaID = Productin.GProductId AND SaleFactorStatusCode <> 3
				)  AS Sale
		WHERE (Productin.GInvID = @GInvId OR @GInvId IS NULL) AND (Productin.GGroupID = @GKalaGroupId OR @GKalaGroupId IS NULL)
		GROUP BY KalaNo, KalaName, vahed1, InvCode, InvName, HavePeymankar, FinancialYear) AS Productionn";
            
            // Two date pairs are bound: the DateTime pair filters ProductionDate, and the Shamsi
            // text from AHelper.ToShamsi filters the stock documents' OperDate and SaleFactorDate.
            // Both describe the same range, so a change to one pair's meaning must be mirrored in
            // the other.
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            // The opening balance sums inflow minus outflow strictly before @fFromDate within the
            // financial year. Period issues sum everything between @fFromDate and @fToDate, with
            // both bounds included. Sales subtract each line's Discount from Quantity × UnitPrice
            // and skip invoices whose SaleFactorStatusCode is 3.
            cmd.Parameters.AddWithValue("@fFromDate", AHelper.ToShamsi(FromDate));
            cmd.Parameters.AddWithValue("@fToDate", AHelper.ToShamsi(ToDate));

            // An empty Guid becomes NULL, and the "@GInvId IS NULL" and "@GKalaGroupId IS NULL"
            // tests in the query then make that filter pass every row.
            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaGroupId == default(Guid)) cmd.Parameters.AddWithValue("@GKalaGroupId", DBNull.Value); else cmd.Parameters.AddWithValue("@GKalaGroupId", GKalaGroupId);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// گزارش هزینه تولید
        /// </summary>
        /// <param name="FinancialYear">سال مالی</param>
        /// <param name="FromDate">Date شروع</param>
        /// <param name="ToDate">Date پایان</param>
        /// <param name="GInvId">انبار</param>
        /// <param name="GKalaGroupId">گروه کالا</param>
        public static DataSet SelectProductionCostReport_WithSaleRiz(int FinancialYear, DateTime FromDate, DateTime ToDate,
            Guid GInvId, Guid GKalaGroupId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Same report as SelectProductionCostReport_WithSale, with the same parameters and
            // columns, but computed with slightly different rules in three places, described on
            // the query below.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Three things differ from the WithSale query. Material cost matches stock documents
            // on warehouse, item and production id only, without RadyabiNo or SefareshNo.
            // PaymankarCost is the sum of ProductionOtherCost.Price rather than ProductionService
            // lines. Sales count invoices of every status, since the SaleFactorStatusCode test is
            // absent.
            cmd.CommandText = @"SELECT Productionn.KalaNo AS [کد کالا], Productionn.KalaName AS [نام کالا], Productionn.vahed1 AS واحد, Productionn.InvCode AS [کد انبار], Productionn.InvName AS [انبار], 
		FirstAmount AS [مقدار اول دوره], FirstPrice AS [مبلغ اول دوره], Productionn.SumAmount AS [مقدار تولید], Productionn.IngPrice AS [مبلغ مواد اولیه], 
		Productionn.IngPrice_pert AS [مبلغ مواد اولیه پرت], Productionn.LossPrice AS [مبلغ ضایعات برگشتی], Productionn.PersonelJobPrice AS دستمزد, SarbarPrice AS سربار, 
		PaymankarCost AS [دستمزد پیمانکار], Productionn.PersonelJob AS [کارکرد پرسنل], Productionn.MachineJob AS [کارکرد ماشین], OutgoAmount AS [مقدار صادره], 
		OutgoPrice AS [مبلغ صادره], PaymankarCost + Productionn.IngPrice + Productionn.IngPrice_Pert + PersonelJobPrice + SarbarPrice - LossPrice AS [قیمت تمام شده], 
        (PaymankarCost + Productionn.IngPrice + Productionn.IngPrice_Pert + PersonelJobPrice + SarbarPrice - LossPrice) / (CASE Productionn.SumAmount WHEN 0 THEN 1 ELSE Productionn.SumAmount END) AS [قیمت واحد],
		SaleQuantity AS [مقدار فروش رفته], SalePrice AS [مبلغ فروش طبق فاکتور]
FROM (SELECT KalaNo, KalaName, vahed1, InvCode, InvName, SUM(ISNULL(Productin.SumAmount, 0)) AS SumAmount, 
		SUM(ISNULL(IngPrices.IngPrice, 0)) AS IngPrice, SUM(ISNULL(IngPrices.IngPrice_Pert, 0)) AS IngPrice_Pert, SUM(ISNULL(LossP.LosPrice, 0)) AS LossPrice,
		SUM(ISNULL(SarbarPrice, 0)) AS SarbarPrice, CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFuncPrice, 0)) END AS PersonelJobPrice, 
        CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.PersonalFunc, 0)) END AS PersonelJob, 
        CASE Productin.HavePeymankar WHEN 1 THEN 0 ELSE SUM(ISNULL(PTCB.MachineFunc, 0)) END AS MachineJob,
        CASE Productin.HavePeymankar WHEN 0 THEN 0 ELSE SUM(ISNULL(OthCost.SumOther, 0)) END AS PaymankarCost, Productin.FinancialYear,
		SUM(ISNULL(FirstAmount, 0)) AS FirstAmount, SUM(ISNULL(FirstPrice, 0)) AS FirstPrice, SUM(ISNULL(OutgoAmount, 0)) AS OutgoAmount, SUM(ISNULL(OutgoPrice, 0)) AS OutgoPrice,
		SUM(ISNULL(SalePrice, 0)) AS SalePrice, SUM(ISNULL(SaleQuantity, 0)) AS SaleQuantity
		FROM  (SELECT Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(ISNULL(dbo.Production.Amount, 0)) AS SumAmount,
					  GProductId, FinancialYear, GGroupID, Production.HavePeymankar, Production.GInvID
				FROM dbo.Production INNER JOIN dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID INNER JOIN
					dbo.View_KalaServiceWithGroup AS Kala ON dbo.Production.GProductId = Kala.GKalaID
				WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate
				GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, GProductId, FinancialYear, GGroupID, Production.HavePeymankar, Production.GInvID
				) AS Productin OUTER APPLY
				(SELECT GInvID, GProductId, SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, SUM(PersonalFunc * ISNULL(dbo.CenterBaseHourRate.WageRate, 0)) AS PersonalFuncPrice,
				 SUM(ISNULL(dbo.CenterBaseHourRate.OverheadRate, 0) * (CASE dbo.tblCenterBase.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) AS SarbarPrice
				 FROM (SELECT GInvID, GProductId, (SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(PersonelFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(PersonelFunction, 11, 2) AS DECIMAL))) / 3600 AS PersonalFunc,  
						(SUM(CAST(SUBSTRING(MachineFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(MachineFunction, 8, 2) AS DECIMAL)) * 60 + 
						SUM(CAST(SUBSTRING(MachineFunction, 11, 2) AS DECIMAL))) / 3600 AS MachineFunc, FinancialYear, ProductionDate, GCbId
				  FROM dbo.ProductionToCenterBase AS PCBase INNER JOIN Production ON PCBase.GProductionId = Production.GProductionId
                  WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate
				  GROUP BY GInvID, GProductId, FinancialYear, ProductionDate, GCbId) AS PrToCb INNER JOIN
					   dbo.tblCenterBase ON PrToCb.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
					   dbo.CenterBaseHourRate ON PrToCb.GCbId = dbo.CenterBaseHourRate.GCbID 
				  WHERE GInvID = Productin.GInvID AND GProductId = Productin.GProductId
				  AND PrToCb.FinancialYear = dbo.CenterBaseHourRate.yYear AND 
						CenterBaseHourRate.Month = SUBSTRING(dbo.DateMDToSHD2(PrToCb.ProductionDate), 6, 2)
				  GROUP BY GInvID, GProductId) AS PTCB OUTER APPLY
				(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, SUM(SaderePrice * KalaLoss / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice_Pert
				 FROM   (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard, ISNULL(IG.KalaLoss, 0) AS KalaLoss, 
								ISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, ISNULL(IG.GInvID, PIG.GInvID) AS GInvID, 
								PPP.GInvID AS PGInvId, PPP.GProductId
						 FROM dbo.Production AS PPP INNER JOIN --ProductionIngredients 
								(SELECT SUM(Amount) AS Amount, GProductionId, GKalaId, GInvID FROM ProductionIngredients
								 GROUP BY GProductionId, GKalaId, GInvID) 
								 AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY
							(SELECT TOP 1 SUM(KalaStandard) AS KalaStandard, SUM(KalaLoss) AS KalaLoss, SUM(Amount) AS Amount, GKalaId, GInvID FROM dbo.Ingredients 
								WHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID
								GROUP BY GKalaId, GInvID) AS IG
						 WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate) AS FIng INNER JOIN
					 dbo.View_SanadKala ON FIng.GInvID = dbo.View_SanadKala.GInvID AND FIng.GKalaId = dbo.View_SanadKala.GKalaID AND 
					 FIng.GProductionId = dbo.View_SanadKala.GOperID
				 WHERE FIng.PGInvId = Productin.GInvID AND FIng.GProductId = Productin.GProductId) AS IngPrices OUTER APPLY
				(SELECT SUM(Price) AS SumOther FROM ProductionOtherCost INNER JOIN Production ON ProductionOtherCost.GProductionId = Production.GProductionId
				 WHERE Production.GInvId = Productin.GInvID AND Production.GProductId = Productin.GProductId) AS OthCost OUTER APPLY
				(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice
					FROM (SELECT PPP.GProductionId, dbo.ProductionLossProduct.GKalaId, dbo.ProductionLossProduct.GInvID, PPP.GInvID AS PGInvId, PPP.GProductId
						  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct ON PPP.GProductionId = dbo.ProductionLossProduct.GProductionId
                          WHERE FinancialYear = @FinancialYear AND ProductionDate BETWEEN @FromDate AND @ToDate) AS FLos INNER JOIN
							dbo.View_SanadKala ON FLos.GInvID = dbo.View_SanadKala.GInvID AND FLos.GKalaId = dbo.View_SanadKala.GKalaID AND 
							FLos.GProductionId = dbo.View_SanadKala.GOperID
					WHERE FLos.PGInvId = Productin.GInvID AND FLos.GProductId = Productin.GProductId) AS LossP OUTER APPLY 
			   (SELECT GKalaID, SUM(FirstAmount) AS FirstAmount, SUM(FirstPrice) AS FirstPrice, SUM(IncomePrice) AS IncomePrice, SUM(OutgoPrice) AS OutgoPrice, 
						SUM(IncomeAmount) AS IncomeAmount, SUM(OutgoAmount) AS OutgoAmount
				FROM   (SELECT GKalaID, GInvID, SUM(Varede) - SUM(Sadere) AS FirstAmount, SUM(VaredePrice) - SUM(SaderePrice) AS FirstPrice, 0 AS IncomePrice, 0 AS OutgoPrice, 0 AS IncomeAmount, 0 AS OutgoAmount
						FROM dbo.View_SanadKala 
						WHERE OperDate < @fFromDate And FinancialYear = @FinancialYear 
						GROUP BY GKalaID, GInvID
						UNION ALL
						SELECT  GKalaID, GInvID, 0 AS FirstAmount, 0 AS FirstPrice, SUM(VaredePrice) AS IncomePrice, SUM(SaderePrice) AS OutgoPrice, SUM(Varede) AS IncomeAmount, SUM(Sadere) AS OutgoAmount
						FROM dbo.View_SanadKala 
						WHERE OperDate BETWEEN @fFromDate AND @fToDate And FinancialYear = @FinancialYear 
						GROUP BY GKalaID, GInvID) AS KalaGardesh WHERE GKalaID = Productin.GProductId AND GInvID = Productin.GInvID
				GROUP BY GKalaID
				)  AS Kardex OUTER APPLY 
			   (SELECT SUM(Quantity * UnitPrice - dbo.SaleFactorDetail.Discount) AS SalePrice, SUM(dbo.SaleFactorDetail.Quantity) AS SaleQuantity
				FROM   dbo.SaleFactorMaster INNER JOIN dbo.SaleFactorDetail ON dbo.SaleFactorMaster.GSaleFactorMasterID = dbo.SaleFactorDetail.GSaleFactorMasterID
				WHERE  dbo.SaleFactorMaster.AccYear = @FinancialYear AND SaleFactorDate BETWEEN @fFromDate AND @fToDate AND dbo.SaleFactorMaster.GInvID = Productin.GInvID 
                         AND GKalaID = Productin.GProductId
				)  AS Sale
		WHERE (Productin.GInvID = @GInvId OR @GInvId IS NULL) AND (Productin.GGroupID = @GKalaGroupId OR @GKalaGroupId IS NULL)
		GROUP BY KalaNo, KalaName, vahed1, InvCode, InvName, HavePeymankar, FinancialYear) AS Productionn";
            
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            // As in the WithSale variant, the Shamsi pair drives the opening balance, the period
            // movement and the sales window, while the DateTime pair drives the production rows.
            cmd.Parameters.AddWithValue("@fFromDate", AHelper.ToShamsi(FromDate));
            cmd.Parameters.AddWithValue("@fToDate", AHelper.ToShamsi(ToDate));

            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaGroupId == default(Guid)) cmd.Parameters.AddWithValue("@GKalaGroupId", DBNull.Value); else cmd.Parameters.AddWithValue("@GKalaGroupId", GKalaGroupId);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// جمع کل مقدار تولید شده در هر مرکز هزینه
        /// </summary>
        /// <param name="FinancialYear">سال مالی</param>
        /// <param name="GcbId">مرکز هزینه</param>
        public static decimal SelectSumProductQuantity(int FinancialYear, Guid GcbId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returns the total production amount in one financial year over productions linked to
            // one cost center. Because the link is tested with IN, a production linked to the
            // center through several ProductionToCenterBase rows is still counted once.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // ISNULL makes a center with no linked productions return 0 instead of NULL, so the
            // decimal parse always receives a number.
            cmd.CommandText = @"SELECT ISNULL(SUM(Amount), 0) AS SumAmount 
FROM  dbo.Production 
WHERE GProductionId IN (SELECT GProductionId FROM dbo.ProductionToCenterBase WHERE GCbId = @GCbId)
	  AND FinancialYear = @FinancialYear";
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@GcbId", GcbId);
            // The result is read back through its text form; the decimal type cannot overflow here
            // for any value SUM can return within SQL decimal limits.
            decimal sum = decimal.Parse(cmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return sum;
        }

        /// <summary>
        /// نمودار درختی - مواد اولیه و دیگری مصرفی در سند تولید
        /// </summary>
        public static List<ProductionReportTreeModel> SelectMainProduct(string FromDate, string ToDate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Produces the top level of the production tree: for each product made in the Shamsi
            // date range that is not itself consumed as an ingredient by any production in that
            // range, it gives the amount, the weighted amount (AmountScale) and the summed
            // material, wage and overhead cost.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The batch stages its work in temp tables. #Prod holds the range, and #PrdIngr holds
            // the material cost per production, which by inner join only keeps productions with
            // matching stock-document rows. #DastMozd holds wage and #Sarbar holds overhead, which
            // falls back to percent of wage when OverheadRate is 0 and becomes NULL, then 0, when
            // no rate row exists. All temp tables are dropped at the end, so only the final
            // SELECT's rows reach the reader.
            cmd.CommandText = @"SELECT * INTO #Prod FROM Production
WHERE dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate

SELECT SUM(SaderePrice) AS IngPrice, Pd.GProductionId, Pd.Amount, pd.GProductId INTO #PrdIngr
FROM  dbo.ProductionIngredients AS PIG INNER JOIN #Prod AS Pd ON Pd.GProductionId = PIG.GProductionId INNER JOIN
	dbo.View_SanadKala ON PIG.GKalaId = dbo.View_SanadKala.GKalaID AND PIG.GInvID = dbo.View_SanadKala.GInvID AND
	PIG.GProductionId = dbo.View_SanadKala.GOperID
GROUP BY Pd.GProductionId, Pd.Amount, pd.GProductId

SELECT SUM(dbo.TimeToDec(PTCB.PersonelFunction) * ISNULL(WageRate, 0)) AS SumPayment, pdt.GProductionId INTO #DastMozd
FROM #Prod AS pdt INNER JOIN dbo.ProductionToCenterBase AS PTCB ON pdt.GProductionId = PTCB.GProductionId OUTER APPLY 
	(SELECT TOP 1 WageRate FROM dbo.CenterBaseHourRate WHERE PTCB.GcbID = dbo.CenterBaseHourRate.GCbID
		AND pdt.FinancialYear = dbo.CenterBaseHourRate.yYear
		AND SUBSTRING(dbo.DateMDToSHD2(pdt.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate
GROUP BY pdt.GProductionId

SELECT GProductionId, SUM(ISNULL(SarbarPrice, 0)) AS SumSarbar
INTO #Sarbar
FROM (SELECT Pdc.GProductionId, CASE CnbR.OverheadRate WHEN 0 THEN dbo.TimeToDec(Pctc.PersonelFunction) * WageRate * OverheadPercent / 100 ELSE
			(CASE Cnb.SharingBaseCode WHEN 1 THEN dbo.TimeToDec(Pctc.PersonelFunction) * CnbR.OverheadRate WHEN 2 THEN dbo.TimeToDec(Pctc.MachineFunction) * CnbR.OverheadRate ELSE 0 END) END AS SarbarPrice
		FROM #Prod AS Pdc INNER JOIN
		dbo.ProductionToCenterBase AS Pctc ON Pdc.GProductionId = Pctc.GProductionId INNER JOIN
		dbo.tblCenterBase AS Cnb ON Cnb.GcbID = Pctc.GCbId INNER JOIN
		dbo.SharingBase ON Cnb.SharingBaseCode = SharingBase.SharingBaseCode OUTER APPLY
		(SELECT TOP 1 WageRate, OverheadRate FROM dbo.CenterBaseHourRate 
			WHERE GCbID = Pctc.GCbId AND 
				[Month] = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 6, 2) AND yYear = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 1, 4)) AS CnbR) AS Psdff
GROUP BY GProductionId

SELECT PIg.* INTO #PIng
FROM dbo.ProductionIngredients AS PIg INNER JOIN #Prod AS PP ON PIg.GProductionId = PP.GProductionId

SELECT * INTO #Kala
FROM dbo.View_KalaServiceWithGroup 

SELECT Prd.GProductId, kala.KalaNo, kala.KalaName, kala.vahed1, SUM(Prd.Amount) AS Amount, SUM(Prd.Amount * kala.SCALE) AS AmountScale, 
		kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1, kala.name1, kala.code2, 
		kala.name2, kala.code3, kala.name3, kala.code4, kala.name4, kala.code5, kala.name5, kala.code6, kala.name6, kala.GroupName, 
		SUM(ISNULL(Prd.IngPrice, 0)) AS IngPrice, SUM(ISNULL(DastMozd.SumPayment, 0)) AS PaymentPrice, SUM(ISNULL(Sarbar.SumSarbar, 0)) AS SarbarPrice
FROM #PrdIngr AS Prd INNER JOIN
	#Kala AS kala ON Prd.GProductId = kala.GKalaID LEFT OUTER JOIN
	#DastMozd AS DastMozd ON DastMozd.GProductionId = Prd.GProductionId LEFT OUTER JOIN
	#Sarbar AS Sarbar ON Sarbar.GProductionId = Prd.GProductionId 
WHERE GProductId NOT IN (SELECT GKalaID FROM #PIng)
GROUP BY kala.KalaNo, kala.KalaName, kala.vahed1, Prd.GProductId, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, 
	kala.barCode, kala.code1, kala.name1, kala.code2, kala.name2, kala.code3, kala.name3, kala.code4, kala.name4, kala.SCALE, kala.GroupName,
	kala.code5, kala.name5, kala.code6, kala.name6

DROP TABLE #DastMozd
DROP TABLE #PrdIngr
DROP TABLE #Prod
DROP TABLE #Sarbar
DROP TABLE #Kala
DROP TABLE #PIng";

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            // The reader sees a single result set because the SELECT … INTO statements return no
            // rows to the client.
            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionReportTreeModel> TreeReports = new List<ProductionReportTreeModel>();
            while (iDataReader.Read())
            {
                ProductionReportTreeModel model = new ProductionReportTreeModel();
                
                // Each numeric field is guarded against DBNull. Text fields become "" when NULL,
                // and the amount and price columns are parsed from their text form.
                if (iDataReader["GProductId"] != System.DBNull.Value) model.GProductId = new Guid(iDataReader["GProductId"].ToString());
                if (iDataReader["Amount"] != System.DBNull.Value) model.Amount = decimal.Parse(iDataReader["Amount"].ToString());
                if (iDataReader["AmountScale"] != System.DBNull.Value) model.AmountScale = decimal.Parse(iDataReader["AmountScale"].ToString());

                model.GroupName = iDataReader["GroupName"].ToString();
                model.Vahed = iDataReader["vahed1"].ToString();
                model.KalaNo = iDataReader["KalaNo"].ToString();
                model.KalaName = iDataReader["KalaName"].ToString();
                model.FaniNo = iDataReader["FaniNo"].ToString();
                model.barCode = iDataReader["barCode"].ToString();

                if (iDataReader["PaymentPrice"] != System.DBNull.Value) model.PaymentPrice = decimal.Parse(iDataReader["PaymentPrice"].ToString());
                if (iDataReader["SarbarPrice"] != System.DBNull.Value) model.SarbarPrice = decimal.Parse(iDataReader["SarbarPrice"].ToString());
                if (iDataReader["IngPrice"] != System.DBNull.Value) model.IngPrice = decimal.Parse(iDataReader["IngPrice"].ToString());

                TreeReports.Add(model);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return TreeReports;
        }

        /// <summary>
        /// نمودار درختی - مواد اولیه و دیگری مصرفی در سند تولید
        /// </summary>
        public static List<ProductionReportTreeModel> SelectSemiProduct(Guid GProductId, string FromDate, string ToDate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Expands one product in the tree: one row per ingredient consumed by productions of
            // @GProductId in the Shamsi range. It shows the consumed amount and price together
            // with the wage and overhead spent producing that ingredient item itself in the same
            // range, so semi-finished items carry their own production cost.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // IngTolidAmount is the total amount of the ingredient produced in the range, or, when
            // it was never produced, the parent production's Amount. Wage is hours × rate +
            // minutes × rate / 60 + seconds × rate / 3600. Percent overhead expands the same way:
            // 2 h 30 m at rate 40 with 10 percent gives 8 + 2 = 10. Grouping includes pd.Amount,
            // so one ingredient can appear once per distinct parent amount.
            cmd.CommandText = @"SELECT PIng.GKalaId, kala.KalaNo, kala.KalaName, kala.vahed1, SUM(Ping.Amount) AS Amount, SUM(Ping.Amount * kala.SCALE) AS AmountScale, 
       kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1, kala.name1, kala.code2, kala.name2, 
	   kala.code3, kala.name3, kala.code4, kala.name4, kala.GroupName, SUM(ISNULL(Ing.IngPrice, 0)) AS IngPrice, SUM(ISNULL(Ing.IngPrice, 0)) AS IngPrice,
	   SUM(ISNULL(DastMozd.SumPayment, 0)) AS PaymentPrice, SUM(ISNULL(Sarbar.SumSarbar, 0)) AS SarbarPrice, 
	   ISNULL(IngTolidAmount, pd.Amount) AS IngTolidAmount, pd.Amount AS TolidAmount
FROM  dbo.ProductionIngredients AS PIng INNER JOIN dbo.View_KalaServiceWithGroup AS kala ON Ping.GKalaId = kala.GKalaID INNER JOIN 
	Production AS Pd ON PIng.GProductionId = Pd.GProductionId OUTER APPLY
	(SELECT TOP 1 SUM(Amount) AS IngTolidAmount
	 FROM  Production 
	 WHERE GProductId = Ping.GKalaId AND dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate) AS prdctin OUTER APPLY
	(SELECT TOP 1 SUM(dbo.View_SanadKala.SaderePrice) AS IngPrice
	 FROM  dbo.View_SanadKala 
	 WHERE GKalaId = Ping.GKalaId AND GOperID = Ping.GProductionId) AS Ing OUTER APPLY
	(SELECT TOP 1 SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +
		SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +
		SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) AS SumPayment
	 FROM dbo.Production AS pdt INNER JOIN dbo.ProductionToCenterBase AS PTCB ON pdt.GProductionId = PTCB.GProductionId OUTER APPLY 
		(SELECT TOP 1 WageRate FROM dbo.CenterBaseHourRate WHERE PTCB.GcbID = dbo.CenterBaseHourRate.GCbID
				AND pdt.FinancialYear = dbo.CenterBaseHourRate.yYear
				AND SUBSTRING(dbo.DateMDToSHD2(pdt.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate
		 WHERE pdt.GProductId = PIng.GKalaId AND dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate) AS DastMozd OUTER APPLY
		 (SELECT TOP 1 SUM(CASE OverheadRate WHEN 0 THEN (PFHH * WageRate * OverheadPercent / 100) + (PFMM * WageRate * OverheadPercent / 6000) + (PFSS * WageRate * OverheadPercent / 360000) ELSE
				(CASE SharingBaseCode WHEN 1 THEN (PFHH * OverheadRate) + (PFMM * OverheadRate / 60) + (PFSS * OverheadRate / 3600) 
				WHEN 2 THEN (MFHH * OverheadRate) + (MFMM * OverheadRate / 60) + (MFSS * OverheadRate / 3600) ELSE 0 END) END) AS SumSarbar
		  FROM (SELECT  Pdc.GProductId AS CPID, Cnb.SharingBaseCode, CnbR.OverheadRate, OverheadPercent, ISNULL(WageRate, 0) AS WageRate,
					SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 1, 6) AS int)) AS PFHH, SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 8, 2) AS int)) AS PFMM, 
					SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 11, 2) AS int)) AS PFSS, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 1, 6) AS int)) AS MFHH, 
					SUM(CAST(SUBSTRING(Pctc.MachineFunction, 8, 2) AS int)) AS MFMM, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 11, 2) AS int)) AS MFSS
			    FROM dbo.Production AS Pdc INNER JOIN
					dbo.ProductionToCenterBase AS Pctc ON Pdc.GProductionId = Pctc.GProductionId INNER JOIN
					dbo.tblCenterBase AS Cnb ON Cnb.GcbID = Pctc.GCbId INNER JOIN
					dbo.SharingBase ON Cnb.SharingBaseCode = SharingBase.SharingBaseCode OUTER APPLY
				(SELECT TOP 1 WageRate, OverheadRate FROM dbo.CenterBaseHourRate WHERE GCbID = Pctc.GCbId AND 
				[Month] = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 6, 2) AND yYear = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 1, 4)) AS CnbR
		WHERE Pdc.GProductId = PIng.GKalaId AND dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate
		GROUP BY Pdc.GProductId, CnbR.OverheadRate, Cnb.SharingBaseCode, SharingBaseTitle, ISNULL(WageRate, 0), OverheadPercent) AS Psdff) AS Sarbar
WHERE dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate 
	AND Pd.GProductId = @GProductId
GROUP BY kala.KalaNo, kala.KalaName, kala.vahed1, Ping.GKalaId, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, pd.Amount, IngTolidAmount, 
	kala.barCode, kala.code1, kala.name1, kala.code2, kala.name2, kala.code3, kala.name3, kala.code4, kala.name4, kala.SCALE, kala.GroupName";

            cmd.Parameters.AddWithValue("@GProductId", GProductId);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionReportTreeModel> TreeReports = new List<ProductionReportTreeModel>();
            while (iDataReader.Read())
            {
                ProductionReportTreeModel model = new ProductionReportTreeModel();

                // The ingredient's GKalaId is stored in GProductId, so the next level down can
                // call this method again with that id.
                if (iDataReader["GKalaId"] != System.DBNull.Value) model.GProductId = new Guid(iDataReader["GKalaId"].ToString());
                if (iDataReader["Amount"] != System.DBNull.Value) model.Amount = decimal.Parse(iDataReader["Amount"].ToString());
                // TolidAmount is the parent production's amount, and IngTolidAmount the
                // ingredient's own total. Together they let a caller scale the ingredient's cost
                // to the share actually used.
                if (iDataReader["IngTolidAmount"] != System.DBNull.Value) model.IngTolidAmount = decimal.Parse(iDataReader["IngTolidAmount"].ToString());
                if (iDataReader["TolidAmount"] != System.DBNull.Value) model.TolidAmount= decimal.Parse(iDataReader["TolidAmount"].ToString());
                if (iDataReader["AmountScale"] != System.DBNull.Value) model.AmountScale = decimal.Parse(iDataReader["AmountScale"].ToString());

                model.GroupName = iDataReader["GroupName"].ToString();
                model.Vahed = iDataReader["vahed1"].ToString();
                model.KalaNo = iDataReader["KalaNo"].ToString();
                model.KalaName = iDataReader["KalaName"].ToString();
                model.FaniNo = iDataReader["FaniNo"].ToString();
                model.barCode = iDataReader["barCode"].ToString();

                if (iDataReader["PaymentPrice"] != System.DBNull.Value) model.PaymentPrice = decimal.Parse(iDataReader["PaymentPrice"].ToString());
                if (iDataReader["SarbarPrice"] != System.DBNull.Value) model.SarbarPrice = decimal.Parse(iDataReader["SarbarPrice"].ToString());
                if (iDataReader["IngPrice"] != System.DBNull.Value) model.IngPrice = decimal.Parse(iDataReader["IngPrice"].ToString());

                TreeReports.Add(model);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return TreeReports;
        }

        /// <summary>
        /// نمودار درختی - کالای تولیدی در یک مجموعه
        /// </summary>
        public static DataSet SelectReportBypProduct(Guid ProductID, string FromDate, string ToDate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Lists each production of one product in a Shamsi date range with its amount,
            // weighted amount and a material, wage and overhead cost breakdown, plus their total.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Each of the three OUTER APPLY blocks is filtered only by GProductId, without the
            // row's production id or the date range, so every row of the product carries the same
            // three totals taken over all of that product's productions. The total column adds the
            // three after ISNULL turns missing parts into 0.
            cmd.CommandText = @"SELECT Production.GProductionId, GProductId, ProductionNo AS [شماره تولید], dbo.DateMDToSHD2(ProductionDate) AS [تاریخ], 
	kala.KalaNo AS [کد محصول], kala.KalaName AS [نام محصول], kala.vahed1 AS [واحد شمارش], dbo.Production.Amount AS [مقدار تولید], 
	dbo.Production.Amount * kala.SCALE AS [وزن تولید], kala.FaniNo AS [شماره فنی], kala.GroupName AS [گروه کالا], 
    ISNULL(Ing.IngPrice, 0) AS [مبلغ مواد مصرفی], ISNULL(DastMozd.SumPayment, 0) AS [مبلغ دستمزد], ISNULL(Sarbar.SumSarbar, 0) AS [مبلغ سربار],
	ISNULL(Ing.IngPrice, 0) + ISNULL(DastMozd.SumPayment, 0) + ISNULL(Sarbar.SumSarbar, 0) AS [جمع مبلغ]
FROM dbo.Production INNER JOIN
    dbo.View_KalaServiceWithGroup AS kala ON dbo.Production.GProductId = kala.GKalaID OUTER APPLY
	(SELECT TOP 1 SUM(dbo.View_SanadKala.SaderePrice) AS IngPrice
	 FROM  dbo.ProductionIngredients AS PIG INNER JOIN dbo.Production AS Pd ON Pd.GProductionId = PIG.GProductionId INNER JOIN
        dbo.View_SanadKala ON PIG.GKalaId = dbo.View_SanadKala.GKalaID AND PIG.GInvID = dbo.View_SanadKala.GInvID AND
        PIG.GProductionId = dbo.View_SanadKala.GOperID
	 WHERE  Pd.GProductId = Production.GProductId) AS Ing OUTER APPLY
	(SELECT TOP 1 SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 1, 6) AS int) * ISNULL(WageRate, 0)) +
		SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 8, 2) AS int) * ISNULL(WageRate, 0) / 60) +
		SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 11, 2) AS int) * ISNULL(WageRate, 0) / 3600) AS SumPayment
	 FROM dbo.Production AS pdt INNER JOIN dbo.ProductionToCenterBase AS PTCB ON pdt.GProductionId = PTCB.GProductionId OUTER APPLY 
		(SELECT TOP 1 WageRate FROM dbo.CenterBaseHourRate WHERE PTCB.GcbID = dbo.CenterBaseHourRate.GCbID
				AND pdt.FinancialYear = dbo.CenterBaseHourRate.yYear
				AND SUBSTRING(dbo.DateMDToSHD2(pdt.ProductionDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate
		 WHERE pdt.GProductId = Production.GProductId) AS DastMozd OUTER APPLY
		 (SELECT TOP 1 SUM(CASE OverheadRate WHEN 0 THEN (PFHH * WageRate * OverheadPercent / 100) + (PFMM * WageRate * OverheadPercent / 6000) + (PFSS * WageRate * OverheadPercent / 360000) ELSE
				(CASE SharingBaseCode WHEN 1 THEN (PFHH * OverheadRate) + (PFMM * OverheadRate / 60) + (PFSS * OverheadRate / 3600) 
				WHEN 2 THEN (MFHH * OverheadRate) + (MFMM * OverheadRate / 60) + (MFSS * OverheadRate / 3600) ELSE 0 END) END) AS SumSarbar
		  FROM (SELECT  Pdc.GProductId AS CPID, Cnb.SharingBaseCode, CnbR.OverheadRate, OverheadPercent, ISNULL(WageRate, 0) AS WageRate,
					SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 1, 6) AS int)) AS PFHH, SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 8, 2) AS int)) AS PFMM, 
					SUM(CAST(SUBSTRING(Pctc.PersonelFunction, 11, 2) AS int)) AS PFSS, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 1, 6) AS int)) AS MFHH, 
					SUM(CAST(SUBSTRING(Pctc.MachineFunction, 8, 2) AS int)) AS MFMM, SUM(CAST(SUBSTRING(Pctc.MachineFunction, 11, 2) AS int)) AS MFSS
			    FROM dbo.Production AS Pdc INNER JOIN
					dbo.ProductionToCenterBase AS Pctc ON Pdc.GProductionId = Pctc.GProductionId INNER JOIN
					dbo.tblCenterBase AS Cnb ON Cnb.GcbID = Pctc.GCbId INNER JOIN
					dbo.SharingBase ON Cnb.SharingBaseCode = SharingBase.SharingBaseCode OUTER APPLY
				(SELECT TOP 1 WageRate, OverheadRate FROM dbo.CenterBaseHourRate WHERE GCbID = Pctc.GCbId AND 
				[Month] = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 6, 2) AND yYear = SUBSTRING(dbo.DateMDToSHD2(Pdc.ProductionDate), 1, 4)) AS CnbR
		WHERE Pdc.GProductId = Production.GProductId
		GROUP BY Pdc.GProductId, CnbR.OverheadRate, Cnb.SharingBaseCode, SharingBaseTitle, ISNULL(WageRate, 0), OverheadPercent) AS Psdff) AS Sarbar
WHERE GProductId = @GProductID AND dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate";

            // The date strings are compared as text against dbo.DateMDToSHD2 output and must use
            // that same format; BETWEEN includes both bounds.
            cmd.Parameters.AddWithValue("@GProductID", ProductID);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// گزارش تولید به تفکیک مرکز هزینه - تحلیل بهای تمام شده
        /// </summary>
        public static List<ProductionViewModel> SelectDetailReport(DateTime FromDate, DateTime ToDate,
            Guid GInvId, Guid GKalaId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Runs usp_ProductionSelectDetailReport for a date range with optional warehouse and
            // product filters, and maps each row into a ProductionViewModel. These rows carry
            // workstation, machine, cost-center, operator and item-group columns that
            // ProductionModel does not have.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionSelectDetailReport";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            // Empty Guids become DBNull.Value here as in the other report methods.
            if (GInvId == default(Guid)) cmd.Parameters.AddWithValue("@GInvId", DBNull.Value); else cmd.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaId == default(Guid)) cmd.Parameters.AddWithValue("@GKalaId", DBNull.Value); else cmd.Parameters.AddWithValue("@GKalaId", GKalaId);


            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionViewModel> Productions = new List<ProductionViewModel>();

            while (iDataReader.Read())
            {
                // This mapping is written out separately from ConvertDataRowToObject because the
                // procedure returns a different set of columns, for example GOperId,
                // ProductionType and the Code1 to Code6 and Name1 to Name6 pairs. Every name read
                // here must be present in the result set.
                ProductionViewModel objProduction = new ProductionViewModel();

                if (iDataReader["GProductionId"] != System.DBNull.Value) objProduction.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
                if (iDataReader["ProductionId"] != System.DBNull.Value) objProduction.ProductionId = Int32.Parse(iDataReader["ProductionId"].ToString());
                if (iDataReader["GOperId"] != System.DBNull.Value) objProduction.GOperId = new Guid(iDataReader["GOperId"].ToString());
                objProduction.ProductionType = iDataReader["ProductionType"].ToString();
                objProduction.ProductionNo = iDataReader["ProductionNo"].ToString();
                if (iDataReader["ProductionDate"] != System.DBNull.Value) objProduction.ProductionDate = DateTime.Parse(iDataReader["ProductionDate"].ToString());
                objProduction.Atf = iDataReader["Atf"].ToString();
                objProduction.StartTime = iDataReader["StartTime"].ToString();
                objProduction.EndTime = iDataReader["EndTime"].ToString();
                if (iDataReader["Amount"] != System.DBNull.Value) objProduction.Amount = Decimal.Parse(iDataReader["Amount"].ToString());
                if (iDataReader["FinancialYear"] != System.DBNull.Value) objProduction.FinancialYear = Int32.Parse(iDataReader["FinancialYear"].ToString());
                objProduction.RadyabiNo = iDataReader["RadyabiNo"].ToString();
                objProduction.SefareshNo = iDataReader["SefareshNo"].ToString();
                if (iDataReader["GFormulaId"] != System.DBNull.Value) objProduction.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());                
                if (iDataReader["GInvID"] != System.DBNull.Value) objProduction.GInvID = new Guid(iDataReader["GInvID"].ToString());
                if (iDataReader["GProductId"] != System.DBNull.Value) objProduction.GProductId = new Guid(iDataReader["GProductId"].ToString());
                if (iDataReader["GWorkShiftId"] != System.DBNull.Value) objProduction.GWorkShiftId = new Guid(iDataReader["GWorkShiftId"].ToString());
                if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value) objProduction.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
                if (iDataReader["SecUnitQuantity"] != System.DBNull.Value) objProduction.SecUnitQuantity = Decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
                objProduction.pDesc = iDataReader["pDesc"].ToString();
                if (iDataReader["GCustomerID"] != System.DBNull.Value) objProduction.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
                if (iDataReader["HavePeymankar"] != System.DBNull.Value) objProduction.HavePeymankar = Boolean.Parse(iDataReader["HavePeymankar"].ToString());
                if (iDataReader["RealAmount"] != System.DBNull.Value) objProduction.RealAmount = Decimal.Parse(iDataReader["RealAmount"].ToString());
                if (iDataReader["StatusCode"] != System.DBNull.Value) objProduction.StatusCode = byte.Parse(iDataReader["StatusCode"].ToString());
                if (iDataReader["GKartSefareshId"] != System.DBNull.Value) objProduction.GKartSefareshId = new Guid(iDataReader["GKartSefareshId"].ToString());
                if (iDataReader["GLastProductId"] != System.DBNull.Value) objProduction.GLastProductId = new Guid(iDataReader["GLastProductId"].ToString());
                if (iDataReader["GAccId"] != System.DBNull.Value) objProduction.GAccId = new Guid(iDataReader["GAccId"].ToString());
                if (iDataReader["GSubDetailId"] != System.DBNull.Value) objProduction.GSubDetailId = new Guid(iDataReader["GSubDetailId"].ToString());
                if (iDataReader["GSubDetailId5"] != System.DBNull.Value) objProduction.GSubDetailId5 = new Guid(iDataReader["GSubDetailId5"].ToString());
                if (iDataReader["GSubDetailId6"] != System.DBNull.Value) objProduction.GSubDetailId6 = new Guid(iDataReader["GSubDetailId6"].ToString());
                objProduction.ProductCode = iDataReader["KalaNo"].ToString();
                objProduction.ProductName = iDataReader["KalaName"].ToString();
                objProduction.ProductUnit = iDataReader["vahed1"].ToString();
                objProduction.FaniNo = iDataReader["FaniNo"].ToString();
                objProduction.FormulaCode = iDataReader["FormulaCode"].ToString();
                objProduction.FormulaName = iDataReader["FormulaName"].ToString();                
                objProduction.InvCode = iDataReader["InvCode"].ToString();
                objProduction.SecUnitName = iDataReader["SecUnitName"].ToString();
                objProduction.InvName = iDataReader["InvName"].ToString();
                objProduction.WorkShiftTitle = iDataReader["WorkShiftTitle"].ToString();
                objProduction.CustNo = iDataReader["CustNo"].ToString();
                objProduction.CustName = iDataReader["CustName"].ToString();
                objProduction.KartSefareshNo = iDataReader["KartSefareshNo"].ToString();
                objProduction.LastProductCode = iDataReader["LastProductCode"].ToString();
                objProduction.LastProductName = iDataReader["LastProductName"].ToString();
                objProduction.LastProductVahed = iDataReader["LastProductVahed"].ToString();
                objProduction.LastProductFaniNo = iDataReader["LastProductFaniNo"].ToString();
                objProduction.AccCode = iDataReader["AccCode"].ToString();
                objProduction.AccName = iDataReader["AccName"].ToString();
                objProduction.SubDetailCode = iDataReader["SubDetailCode"].ToString();
                objProduction.SubDetailName = iDataReader["SubDetailName"].ToString();
                objProduction.SubDetailCode5 = iDataReader["SubDetailCode5"].ToString();
                objProduction.SubDetailName5 = iDataReader["SubDetailName5"].ToString();
                objProduction.SubDetailCode6 = iDataReader["SubDetailCode6"].ToString();
                objProduction.SubDetailName6 = iDataReader["SubDetailName6"].ToString();
                objProduction.WorkStationCode = iDataReader["WorkStationCode"].ToString();
                objProduction.WorkStationName = iDataReader["WorkStationName"].ToString();
                objProduction.MachineCode = iDataReader["MachineCode"].ToString();
                objProduction.MachineName = iDataReader["MachineName"].ToString();
                objProduction.SetupTime = iDataReader["SetupTime"].ToString();
                objProduction.wFunction = iDataReader["wFunction"].ToString();
                objProduction.CenterBaseCode = iDataReader["CenterBaseCode"].ToString();
                objProduction.CenterBaseName = iDataReader["CenterBaseName"].ToString();
                objProduction.OperatorNames = iDataReader["OperatorNames"].ToString();
                objProduction.Code1 = iDataReader["Code1"].ToString();
                objProduction.Name1 = iDataReader["Name1"].ToString();
                objProduction.Code2 = iDataReader["Code2"].ToString();
                objProduction.Name2 = iDataReader["Name2"].ToString();
                objProduction.Code3 = iDataReader["Code3"].ToString();
                objProduction.Name3 = iDataReader["Name3"].ToString();
                objProduction.Code4 = iDataReader["Code4"].ToString();
                objProduction.Name4 = iDataReader["Name4"].ToString();
                objProduction.Code5 = iDataReader["Code5"].ToString();
                objProduction.Name5 = iDataReader["Name5"].ToString();
                objProduction.Code6 = iDataReader["Code6"].ToString();
                objProduction.Name6 = iDataReader["Name6"].ToString();
                // Scale is guarded against DBNull and parsed as decimal; the surrounding text
                // columns take "" when NULL.
                if (iDataReader["Scale"] != System.DBNull.Value) objProduction.Scale = Decimal.Parse(iDataReader["Scale"].ToString());                
                objProduction.KalaDesc = iDataReader["KalaDesc"].ToString();
                objProduction.KalaDesc2 = iDataReader["KalaDesc2"].ToString();
                objProduction.KalaDesc3 = iDataReader["KalaDesc3"].ToString();
                objProduction.KalaDesc4 = iDataReader["KalaDesc4"].ToString();
                objProduction.barCode = iDataReader["barCode"].ToString();

                Productions.Add(objProduction);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Productions;
        }

        /// <summary>
        /// گزارش مانده سفارشات تولید
        /// </summary>
        public static DataSet SelectProdRemainReport(string FromDate, string ToDate,
            string SefareshNo, string RadyabiNo,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Runs usp_ProdRemainReport for a date range and optional order and tracking numbers,
            // all sent as text, and returns its DataSet.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProdRemainReport";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            cmd.Parameters.AddWithValue("@SefareshNo", SefareshNo);
            cmd.Parameters.AddWithValue("@RadyabiNo", RadyabiNo);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

        /// <summary>
        /// گزارش درختواره هزینه تولید
        /// </summary>
        public static List<ProductionReportTreeModel> SelectTreeReport(string FromDate, string ToDate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Runs usp_ProductionSelectTreeReport for a date range and maps each row into a
            // ProductionReportTreeModel that carries both the parent product and the item at that
            // node, along with the amount, weighted amount, work time, produced amount and cost
            // parts.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_ProductionSelectTreeReport";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            IDataReader iDataReader = cmd.ExecuteReader();
            List<ProductionReportTreeModel> TreeReports = new List<ProductionReportTreeModel>();

            while (iDataReader.Read())
            {
                ProductionReportTreeModel model = new ProductionReportTreeModel();

                // PrType and InvKalaTypeId are parsed without a DBNull guard, so the procedure
                // must never return NULL in them; a NULL would give "", and Int32.Parse would
                // throw a FormatException.
                model.PrType = Int32.Parse(iDataReader["PrType"].ToString());
                model.InvKalaTypeId = Int32.Parse(iDataReader["InvKalaTypeId"].ToString());
                model.InvKalaTypeName = iDataReader["InvKalaTypeName"].ToString();

                if (iDataReader["GProductId"] != System.DBNull.Value) model.GProductId = new Guid(iDataReader["GProductId"].ToString());
                model.ProductCode = iDataReader["ProductCode"].ToString();
                model.ProductName = iDataReader["ProductName"].ToString();

                if (iDataReader["GKalaId"] != System.DBNull.Value) model.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
                model.KalaNo = iDataReader["KalaNo"].ToString();
                model.KalaName = iDataReader["KalaName"].ToString();
                model.Vahed = iDataReader["Vahed"].ToString();
                model.FaniNo = iDataReader["FaniNo"].ToString();
                model.barCode = iDataReader["barCode"].ToString();

                if (iDataReader["Amount"] != System.DBNull.Value) model.Amount = decimal.Parse(iDataReader["Amount"].ToString());
                // The procedure's KalaPrice column is stored in AmountPrice; the other numeric
                // columns keep their names and stay at their defaults when NULL.
                if (iDataReader["KalaPrice"] != System.DBNull.Value) model.AmountPrice = decimal.Parse(iDataReader["KalaPrice"].ToString());
                if (iDataReader["AmountScale"] != System.DBNull.Value) model.AmountScale = decimal.Parse(iDataReader["AmountScale"].ToString());
                if (iDataReader["WorkTime"] != System.DBNull.Value) model.WorkTime = decimal.Parse(iDataReader["WorkTime"].ToString());
                if (iDataReader["TolidAmount"] != System.DBNull.Value) model.TolidAmount = decimal.Parse(iDataReader["TolidAmount"].ToString());
                if (iDataReader["PaymentPrice"] != System.DBNull.Value) model.PaymentPrice = decimal.Parse(iDataReader["PaymentPrice"].ToString());
                if (iDataReader["SarbarPrice"] != System.DBNull.Value) model.SarbarPrice = decimal.Parse(iDataReader["SarbarPrice"].ToString());
                if (iDataReader["IngPrice"] != System.DBNull.Value) model.IngPrice = decimal.Parse(iDataReader["IngPrice"].ToString());

                TreeReports.Add(model);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return TreeReports;
        }

        /// <summary>
        /// Runs [dbo].[usp_TolidReportNSathi] for one product and financial year and returns its
        /// DataSet.
        /// </summary>
        public static DataSet SelectProductionSumTree(Guid GProductId, int FinancialYear,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "[dbo].[usp_TolidReportNSathi]";
            cmd.CommandType = CommandType.StoredProcedure;

            // The product id is bound under the name @GKalaId, which is the parameter name the
            // procedure is called with here.
            cmd.Parameters.AddWithValue("@GKalaId", GProductId);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            DataSet dsAll = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsAll;
        }

    }
}
