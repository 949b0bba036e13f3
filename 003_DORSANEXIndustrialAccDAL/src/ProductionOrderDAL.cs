/*
 * Moves production orders between ProductionOrderModel objects and SQL Server, using stored
 * procedures for insert, select, update and delete and inline SQL for the helper queries. Every
 * public method takes the same path: DorsanexConnectionManager.ConfigureCommand builds a command
 * from the optional connection, transaction and database name, and the method then sets the
 * command text and parameters and executes it. Each method then passes the command's connection
 * and the caller's transaction to CloseConnection before returning. Rows read back go through
 * ConvertDataRowToObject, so the select procedures must return the column names it expects. Writes
 * send empty Guid identifiers as database NULL for most reference fields.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

#endregion

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Has no fields and only static methods, so calls share no state except the connection and
    /// transaction that callers pass in.
    /// </summary>
    public sealed class ProductionOrderDAL
    {
        #region Utiliy Method

        /// <summary>
        /// Copies the reader's current row into a new model, so the caller must already have called
        /// Read and got true. Each column is looked up by name, and a column missing from the
        /// result set makes the indexer fail. Guid and numeric columns are set only when they are
        /// not DBNull, which leaves the model's own default in place for NULLs. Text and date
        /// columns are always assigned through ToString, and DBNull.ToString gives an empty string,
        /// so a NULL date arrives as "" rather than null.
        /// </summary>
        private static ProductionOrderModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var productionOrder = new ProductionOrderModel();

            // The integer key is parsed from its string form, so any value that int.Parse rejects,
            // such as one above Int32.MaxValue, throws here.
            if (iDataReader["ProductionOrderId"] != DBNull.Value)
                productionOrder.ProductionOrderId = int.Parse(iDataReader["ProductionOrderId"].ToString());

            // Guid columns are rebuilt from their text form with new Guid, which accepts the
            // standard string form that SQL Server uniqueidentifier values produce.
            if (iDataReader["GProductionOrderId"] != DBNull.Value)
                productionOrder.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());

            productionOrder.OrderNo = iDataReader["OrderNo"].ToString();

            // OrderDate and the other date fields are held as strings, and the same strings are
            // sent back unchanged by Insert and Update.
            productionOrder.OrderDate = iDataReader["OrderDate"].ToString();

            productionOrder.AtfNo = iDataReader["AtfNo"].ToString();

            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                productionOrder.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());

            productionOrder.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();

            productionOrder.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                productionOrder.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());

            productionOrder.VcpCode1 = iDataReader["VcpCode1"].ToString();

            productionOrder.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                productionOrder.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());

            productionOrder.VcpCode2 = iDataReader["VcpCode2"].ToString();

            productionOrder.VcpName2 = iDataReader["VcpName2"].ToString();

            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                productionOrder.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());

            productionOrder.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();

            productionOrder.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            if (iDataReader["GCustomerID"] != DBNull.Value)
                productionOrder.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());

            productionOrder.CustNo = iDataReader["CustNo"].ToString();

            productionOrder.CustName = iDataReader["CustName"].ToString();

            productionOrder.OrderDescription = iDataReader["OrderDescription"].ToString();

            if (iDataReader["GInvID"] != DBNull.Value)
                productionOrder.GInvID = new Guid(iDataReader["GInvID"].ToString());

            productionOrder.InvName = iDataReader["InvName"].ToString();

            // Byte.Parse accepts only 0 to 255, so a stored code outside that range throws
            // OverflowException instead of being truncated.
            if (iDataReader["OrderCreateTypeCode"] != DBNull.Value)
                productionOrder.OrderCreateTypeCode = Byte.Parse(iDataReader["OrderCreateTypeCode"].ToString());

            // The property name and the column name differ here: the model's OrderCreateTypeName
            // is filled from the column CreateTypeTitle, so the select procedures must return that
            // column name.
            productionOrder.OrderCreateTypeName = iDataReader["CreateTypeTitle"].ToString();
            if (iDataReader["GFPCMasterID"] != DBNull.Value)
                productionOrder.GFPCMasterID = new Guid(iDataReader["GFPCMasterID"].ToString());

            // The FPC number and name come from the columns DiagramNo and Title, not from columns
            // named after the properties.
            productionOrder.FPCMasterNo = iDataReader["DiagramNo"].ToString();

            productionOrder.FPCMasterName = iDataReader["Title"].ToString();

            if (iDataReader["OrderStatusCode"] != DBNull.Value)
                productionOrder.OrderStatusCode = Byte.Parse(iDataReader["OrderStatusCode"].ToString());

            productionOrder.OrderStatusName = iDataReader["OrderStatusName"].ToString();

            // OrderTypeCode has no matching name column in this mapping, and SelectForPrint turns
            // the code into a label on its own.
            if (iDataReader["OrderTypeCode"] != DBNull.Value)
                productionOrder.OrderTypeCode = Byte.Parse(iDataReader["OrderTypeCode"].ToString());

            productionOrder.GirandePhone = iDataReader["GirandePhone"].ToString();

            productionOrder.GirandeName = iDataReader["GirandeName"].ToString();

            productionOrder.GirandeAddress = iDataReader["GirandeAddress"].ToString();

            if (iDataReader["GCreatedBy"] != DBNull.Value)
                productionOrder.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());

            productionOrder.CreatedByName = iDataReader["CreatedByName"].ToString();

            productionOrder.CreatedDate = iDataReader["CreatedDate"].ToString();

            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                productionOrder.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());

            productionOrder.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();

            productionOrder.LastUpdateDate = iDataReader["LastUpdateDate"].ToString();

            if (iDataReader["GOkBy"] != DBNull.Value)
                productionOrder.GOkBy = new Guid(iDataReader["GOkBy"].ToString());

            productionOrder.OkByName = iDataReader["OkByName"].ToString();

            productionOrder.OkDate = iDataReader["OkDate"].ToString();

            if (iDataReader["GReturnOkBy"] != DBNull.Value)
                productionOrder.GReturnOkBy = new Guid(iDataReader["GReturnOkBy"].ToString());

            productionOrder.ReturnOkByName = iDataReader["ReturnOkByName"].ToString();

            productionOrder.ReturnOkDate = iDataReader["ReturnOkDate"].ToString();

            if (iDataReader["GEbtalBy"] != DBNull.Value)
                productionOrder.GEbtalBy = new Guid(iDataReader["GEbtalBy"].ToString());

            productionOrder.EbtalByName = iDataReader["EbtalByName"].ToString();

            productionOrder.EbtalDate = iDataReader["EbtalDate"].ToString();

            // Only the fields listed above are filled, and any other property of the model keeps
            // whatever the constructor set.
            return productionOrder;
        }

        #endregion

        #region InsertDataMethod

        /// <summary>
        /// Inserts one order and returns the Guid that usp_ProductionOrderInsert gives it. The
        /// connection, transaction and database name are optional and are handed to
        /// DorsanexConnectionManager to build the command.
        /// </summary>
        public static Guid Insert(ProductionOrderModel ProductionOrder, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            // ConfigureCommand runs first and the command text and type are set afterwards, so
            // these settings replace whatever the manager may have put on the command.
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ProductionOrderInsert";
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.AddWithValue("@OrderNo", ProductionOrder.OrderNo);

            Cmd.Parameters.AddWithValue("@OrderDate", ProductionOrder.OrderDate);

            Cmd.Parameters.AddWithValue("@AtfNo", ProductionOrder.AtfNo);

            // GSaleRequestID, the two CenterProjectId values and MasrafUnitId are added exactly as
            // the model holds them, without the empty-to-NULL check used for the other identifiers
            // below.
            Cmd.Parameters.AddWithValue("@GSaleRequestID", ProductionOrder.GSaleRequestID);

            Cmd.Parameters.AddWithValue("@CenterProjectId1", ProductionOrder.CenterProjectId1);

            Cmd.Parameters.AddWithValue("@CenterProjectId2", ProductionOrder.CenterProjectId2);

            Cmd.Parameters.AddWithValue("@MasrafUnitId", ProductionOrder.MasrafUnitId);

            // An empty Guid is taken to mean no customer and is sent as DBNull.Value. A stored
            // Guid.Empty would match no real customer row, while a NULL lets the procedure treat
            // the reference as absent.
            if (ProductionOrder.GCustomerID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GCustomerID", ProductionOrder.GCustomerID);

            Cmd.Parameters.AddWithValue("@OrderDescription", ProductionOrder.OrderDescription);

            if (ProductionOrder.GInvID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GInvID", ProductionOrder.GInvID);

            // The byte codes are sent as they are, including 0, so the procedure receives 0 rather
            // than NULL when the model's code was never set.
            Cmd.Parameters.AddWithValue("@OrderCreateTypeCode", ProductionOrder.OrderCreateTypeCode);

            if (ProductionOrder.GFPCMasterID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GFPCMasterID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GFPCMasterID", ProductionOrder.GFPCMasterID);

            Cmd.Parameters.AddWithValue("@GirandeAddress", ProductionOrder.GirandeAddress);

            Cmd.Parameters.AddWithValue("@GirandeName", ProductionOrder.GirandeName);

            Cmd.Parameters.AddWithValue("@GirandePhone", ProductionOrder.GirandePhone);

            Cmd.Parameters.AddWithValue("@CreatedDate", ProductionOrder.CreatedDate);

            Cmd.Parameters.AddWithValue("@LastUpdateDate", ProductionOrder.LastUpdateDate);

            Cmd.Parameters.AddWithValue("@OkDate", ProductionOrder.OkDate);

            Cmd.Parameters.AddWithValue("@ReturnOkDate", ProductionOrder.ReturnOkDate);

            // OrderStatusCode and OrderTypeCode are passed through unchanged, and the print query
            // later maps OrderTypeCode 0 and any other value to two different labels.
            Cmd.Parameters.AddWithValue("@OrderStatusCode", ProductionOrder.OrderStatusCode);

            Cmd.Parameters.AddWithValue("@OrderTypeCode", ProductionOrder.OrderTypeCode);

            // The four user references (created, last updated, approved, returned from approval)
            // and the cancellation user each map an empty Guid to NULL in the same way.
            if (ProductionOrder.GCreatedBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GCreatedBy", ProductionOrder.GCreatedBy);

            if (ProductionOrder.GLastUpdatedBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GLastUpdatedBy", ProductionOrder.GLastUpdatedBy);

            if (ProductionOrder.GOkBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GOkBy", ProductionOrder.GOkBy);

            if (ProductionOrder.GReturnOkBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GReturnOkBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GReturnOkBy", ProductionOrder.GReturnOkBy);

            if (ProductionOrder.GEbtalBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GEbtalBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GEbtalBy", ProductionOrder.GEbtalBy);

            // A null EbtalDate is sent as an empty string instead of NULL, which matches the empty
            // string that ConvertDataRowToObject produces for a NULL date column.
            if (ProductionOrder.EbtalDate == null)
                Cmd.Parameters.AddWithValue("@EbtalDate", "");
            else
                Cmd.Parameters.AddWithValue("@EbtalDate", ProductionOrder.EbtalDate);

            // The procedure's first column of the first row is read as text and parsed as the new
            // order's Guid. If the procedure returns no row, Convert.ToString(null) gives "" and
            // new Guid throws FormatException, so the call fails instead of returning Guid.Empty.
            var returnValue = new Guid(Convert.ToString(Cmd.ExecuteScalar()));

            // The connection is handed back only after the scalar has been read, because the Guid
            // is taken from the executed command first.
            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
            return returnValue;
        }

        #endregion

        #region SelectDataMethod

        /// <summary>
        /// Loads one order by its Guid through usp_ProductionOrderSelect and returns null when the
        /// procedure returns no row.
        /// </summary>
        public static ProductionOrderModel Select(Guid gProductionOrderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ProductionOrderSelect";
            Cmd.CommandType = CommandType.StoredProcedure;

            // Unlike Update and Delete, this sends the Guid as given even when it is Guid.Empty,
            // so an empty key is matched literally by the procedure.
            Cmd.Parameters.AddWithValue("@GProductionOrderId", gProductionOrderId);

            IDataReader dr = Cmd.ExecuteReader();

            ProductionOrderModel productionOrder = null;

            // Only the first row is converted, and any further rows are ignored.
            if (dr.Read())
                productionOrder = ConvertDataRowToObject(dr);

            // The reader is closed before the connection is released, so the row has been copied
            // into the model before the connection changes state.
            dr.Close();

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
            return productionOrder;
        }

        #endregion

        #region SelectAllDataMethod

        /// <summary>
        /// Returns every row that usp_ProductionOrderSelectAll yields for the given status code,
        /// and the default of 0 is sent like any other value. The list is empty, never null, when
        /// no row matches.
        /// </summary>
        public static List<ProductionOrderModel> SelectAll(int OrderStatusCode = 0, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ProductionOrderSelectAll";
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.AddWithValue("@OrderStatusCode", OrderStatusCode);

            IDataReader dr = Cmd.ExecuteReader();

            
            var productionOrders = new List<ProductionOrderModel>();

            // Each Read moves to the next row and ConvertDataRowToObject copies it, so the list
            // keeps the order in which the procedure returns the rows.
            while (dr.Read())
                productionOrders.Add(ConvertDataRowToObject(dr));

            // Closing the reader comes before CloseConnection, as in Select, so every row has been
            // read before the connection is given back.
            dr.Close();

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
            return productionOrders;
        }

        #endregion

        #region UpdateDataMethod

        /// <summary>
        /// Sends every field of the model to usp_ProductionOrderUpdate, so fields the caller leaves
        /// unset are written with their current model values. The row is identified by
        /// GProductionOrderId.
        /// </summary>
        public static void Update(ProductionOrderModel ProductionOrder, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ProductionOrderUpdate";
            Cmd.CommandType = CommandType.StoredProcedure;

            // An empty key is sent as NULL, and what the procedure does with a NULL key is decided
            // on the database side. Nothing is returned here, so the caller gets no count of
            // affected rows.
            if (ProductionOrder.GProductionOrderId == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GProductionOrderId", ProductionOrder.GProductionOrderId);

            Cmd.Parameters.AddWithValue("@OrderNo", ProductionOrder.OrderNo);

            Cmd.Parameters.AddWithValue("@OrderDate", ProductionOrder.OrderDate);

            Cmd.Parameters.AddWithValue("@AtfNo", ProductionOrder.AtfNo);

            // The remaining parameters follow the same names and the same empty-Guid handling as
            // Insert, so a change to one list usually needs the same change in the other.
            Cmd.Parameters.AddWithValue("@GSaleRequestID", ProductionOrder.GSaleRequestID);

            Cmd.Parameters.AddWithValue("@CenterProjectId1", ProductionOrder.CenterProjectId1);

            Cmd.Parameters.AddWithValue("@CenterProjectId2", ProductionOrder.CenterProjectId2);

            Cmd.Parameters.AddWithValue("@MasrafUnitId", ProductionOrder.MasrafUnitId);

            if (ProductionOrder.GCustomerID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GCustomerID", ProductionOrder.GCustomerID);

            Cmd.Parameters.AddWithValue("@OrderDescription", ProductionOrder.OrderDescription);

            if (ProductionOrder.GInvID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GInvID", ProductionOrder.GInvID);

            Cmd.Parameters.AddWithValue("@OrderCreateTypeCode", ProductionOrder.OrderCreateTypeCode);

            if (ProductionOrder.GFPCMasterID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GFPCMasterID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GFPCMasterID", ProductionOrder.GFPCMasterID);

            Cmd.Parameters.AddWithValue("@GirandeAddress", ProductionOrder.GirandeAddress);

            Cmd.Parameters.AddWithValue("@GirandeName", ProductionOrder.GirandeName);

            Cmd.Parameters.AddWithValue("@GirandePhone", ProductionOrder.GirandePhone);

            Cmd.Parameters.AddWithValue("@CreatedDate", ProductionOrder.CreatedDate);

            Cmd.Parameters.AddWithValue("@LastUpdateDate", ProductionOrder.LastUpdateDate);

            Cmd.Parameters.AddWithValue("@OkDate", ProductionOrder.OkDate);

            Cmd.Parameters.AddWithValue("@ReturnOkDate", ProductionOrder.ReturnOkDate);

            Cmd.Parameters.AddWithValue("@OrderStatusCode", ProductionOrder.OrderStatusCode);

            Cmd.Parameters.AddWithValue("@OrderTypeCode", ProductionOrder.OrderTypeCode);

            if (ProductionOrder.GCreatedBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GCreatedBy", ProductionOrder.GCreatedBy);

            if (ProductionOrder.GLastUpdatedBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GLastUpdatedBy", ProductionOrder.GLastUpdatedBy);

            if (ProductionOrder.GOkBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GOkBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GOkBy", ProductionOrder.GOkBy);

            if (ProductionOrder.GReturnOkBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GReturnOkBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GReturnOkBy", ProductionOrder.GReturnOkBy);

            if (ProductionOrder.GEbtalBy == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GEbtalBy", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GEbtalBy", ProductionOrder.GEbtalBy);

            // As in Insert, a null EbtalDate becomes an empty string.
            if (ProductionOrder.EbtalDate == null)
                Cmd.Parameters.AddWithValue("@EbtalDate", "");
            else
                Cmd.Parameters.AddWithValue("@EbtalDate", ProductionOrder.EbtalDate);

            // ExecuteNonQuery is used because the result is ignored.
            Cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
        }

        #endregion

        #region DeleteDataMethod

        /// <summary>
        /// Removes one order through usp_ProductionOrderDelete, and Guid.Empty is sent as NULL.
        /// Like Update, it returns nothing and does not report whether a row was removed.
        /// </summary>
        public static void Delete(Guid gProductionOrderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ProductionOrderDelete";
            Cmd.CommandType = CommandType.StoredProcedure;

            if (gProductionOrderId == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GProductionOrderId", gProductionOrderId);

            Cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
        }

        #endregion

        /// <summary>
        /// Builds the next order number as one more than the highest numeric OrderNo in the table,
        /// left-padded with zeros to six characters.
        /// </summary>
        public static String GetNextCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // OrderNo is cast to BIGINT, so a single OrderNo that is not numeric makes the whole
            // query fail with a conversion error. ISNULL turns the NULL maximum of an empty table
            // into 0, so the first number is 1.
            string queryText = "SELECT ISNULL(MAX(CAST(OrderNo AS BIGINT)), 0) + 1 FROM ProductionOrder";

            // CommandType is not set here, so the command runs as plain text, which is the
            // SqlCommand default.
            Cmd.CommandText = queryText;

            // For example, a maximum of 41 gives 42 and then "000042". PadLeft never shortens the
            // text, so 1234567 gives "1234568" with seven digits.
            var OrderNo = Cmd.ExecuteScalar().ToString().PadLeft(6, '0');

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);

            return OrderNo;
        }


        /// <summary>
        /// Returns one order in a DataSet whose columns carry localized display headers, joined to
        /// its lookup tables and users, for use in a printed form.
        /// </summary>
        public static DataSet SelectForPrint(Guid GProductionOrderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The INNER JOIN to OrderStatus means an order whose status code has no OrderStatus
            // row returns no row at all. Every other join is LEFT OUTER, so missing customers,
            // warehouses, FPC diagrams, sale requests, cost centres, usage units or users come
            // back as NULL columns. TUA_User is joined four times under different aliases to name
            // the creator, the last updater, the approver and the user who returned the approval.
            // TakmilDetail is matched on GOperID and adds its 26 columns C0001 to C0026.
            Cmd.CommandText = @"SELECT Pd.ProductionOrderId, Pd.OrderNo AS [شماره سفارش], Pd.OrderDate AS تاریخ, Pd.AtfNo AS عطف, Pd.OrderDescription AS شرح, dbo.tblCustomer.CustNo AS [کد مشتری], 
	dbo.tblCustomer.CustName AS [نام مشتری], dbo.FPCMaster.DiagramNo AS [دیاگرام FPC], dbo.FPCMaster.Title AS [نوع FPC], Inv.InvCode AS [کد انبار], 
	Inv.InvName AS [نام انبار], dbo.CreateType.CreateTypeTitle AS [نحوه ایجاد], CASE OrderTypeCode WHEN 0 THEN N'فقط تولید' ELSE N'تولید و ارسال' END AS [نوع سفارش], 
	Pd.GirandeName AS [نام تحویل گیرنده], Pd.GirandePhone AS [تلفن تحویل گیرنده], Pd.GirandeAddress AS [آدرس تحویل گیرنده], Pd.OkDate AS [تاریخ تائید], 
	dbo.OrderStatus.OrderStatusName AS [وضعیت], Pd.CreatedDate AS [تاریخ ایجاد], Pd.LastUpdateDate AS [تاریخ آخرین تغییر], 	Pd.ReturnOkDate AS [تاریخ برگشت از تائید], 
	dbo.TUA_User.uName AS [ایجاد کننده], TUA_User_1.uName AS [آخرین تغییر دهنده], TUA_User_2.uName AS [تائید کننده], TUA_User_3.uName AS [برگشت از تائید], 
	Sr.SaleRequestNo AS [شماره درخواست فروش], Sr.CustName AS [مشتری درخواست فروش], Mu.MasrafUnitCode AS [کد واحد مصرف], 
    Vcp1.SubDetailCode AS [کد مرکزهزینه پروژه 1], Vcp1.SubDetailName AS [نام مرکزهزینه پروژه 1], Vcp2.SubDetailCode AS [کد مرکزهزینه پروژه 2], 
	Vcp2.SubDetailName AS [نام مرکزهزینه پروژه 2], Mu.MasrafUnitName AS [نام واحد مصرف], TD.C0001 AS [تکمیلی 1], TD.C0002 AS [تکمیلی 2], 
    TD.C0003 AS [تکمیلی 3], TD.C0004 AS [تکمیلی 4], TD.C0005 AS [تکمیلی 5], TD.C0006 AS [تکمیلی 6], TD.C0007 AS [تکمیلی 7], TD.C0008 AS [تکمیلی 8], 
    TD.C0009 AS [تکمیلی 9], TD.C0010 AS [تکمیلی 10], TD.C0011 AS [تکمیلی 11], TD.C0012 AS [تکمیلی 12], TD.C0013 AS [تکمیلی 13], TD.C0014 AS [تکمیلی 14], 
    TD.C0015 AS [تکمیلی 15], TD.C0016 AS [تکمیلی 16], TD.C0017 AS [تکمیلی 17], TD.C0018 AS [تکمیلی 18], TD.C0019 AS [تکمیلی 19], TD.C0020 AS [تکمیلی 20], 
    TD.C0021 AS [تکمیلی 21], TD.C0022 AS [تکمیلی 22], TD.C0023 AS [تکمیلی 23], TD.C0024 AS [تکمیلی 24], TD.C0025 AS [تکمیلی 25], TD.C0026 AS [تکمیلی 26]
FROM  dbo.ProductionOrder AS Pd INNER JOIN
    dbo.OrderStatus ON Pd.OrderStatusCode = dbo.OrderStatus.OrderStatusCode LEFT OUTER JOIN
    dbo.TakmilDetail AS TD ON Pd.GProductionOrderId = TD.GOperID  LEFT OUTER JOIN
    dbo.FPCMaster ON dbo.FPCMaster.GFPCMasterID = Pd.GFPCMasterID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON Inv.GInvID = Pd.GInvID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON Pd.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON Pd.GReturnOkBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON Pd.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User ON Pd.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Pd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.tblCustomer ON Pd.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.CreateType ON Pd.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Pd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Pd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Pd.MasrafUnitId = Mu.MasrafUnitId
WHERE  Pd.GProductionOrderId = @GProductionOrderId";

            // The parameter name here must match @GProductionOrderId in the query text, because
            // the query is sent as plain text and binds by name.
            Cmd.Parameters.AddWithValue("@GProductionOrderId", GProductionOrderId);

            // The dataset is filled by DorsanexConnectionManager.ExecuteDataset, and the
            // connection is released only after that call returns.
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(Cmd);

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
            return ds;
        }
        /// <summary>
        /// Reports whether another order already uses OrderNo. When editing, pass the edited
        /// order's Guid so that its own row is excluded. For a new order, pass Guid.Empty, which
        /// excludes nothing unless a row holds the empty Guid.
        /// </summary>
        public static bool IsDuplicate(string OrderNo, Guid GProductionOrderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // TOP 1 1 stops at the first match and returns the constant 1, so the cost does not
            // grow with the number of duplicates.
            Cmd.CommandText = "SELECT TOP 1 1 FROM ProductionOrder WHERE OrderNo = @OrderNo AND GProductionOrderId <> @GProductionOrderId";

            // Parameters are bound by name, so the order in which they are added does not matter
            // for this text query.
            Cmd.Parameters.AddWithValue("@GProductionOrderId", GProductionOrderId);
            Cmd.Parameters.AddWithValue("@OrderNo", OrderNo);

            // ExecuteScalar returns null when no row matches, and that case is the "not a
            // duplicate" result.
            object scalar = Cmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(Cmd.Connection, sqlTran);
            bool ReturnValue = false;

            // For example, checking "000042" while editing order X excludes X's own row, so the
            // result is true only if some other order also has number "000042".
            if (scalar != null && scalar.ToString() == "1")
                ReturnValue = true;

            return ReturnValue;
        }
    }
}
