/*
 * Reads and writes production order lines through stored procedures, and builds a print DataSet
 * from one inline query. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, fills the parameters and executes. It then passes
 * the connection and the caller's transaction to DorsanexConnectionManager.CloseConnection before
 * returning. The list query turns each row into a ProductionOrderDetailModel through
 * ConvertDataRowToObject, so its procedure must return every column that method reads. Insert
 * returns the new line's Guid, and lines are deleted as a whole set by their parent order Guid.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

#endregion

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data-access methods for production order lines. Each method takes an optional
    /// connection, transaction and database name and passes them to
    /// DorsanexConnectionManager.ConfigureCommand, so a caller can run several calls inside one
    /// transaction.
    /// </summary>
    public sealed class ProductionOrderDetailDAL
    {
        #region ConvertDataRowToObject

        /// <summary>
        /// Maps the current reader row to a model. Guid, number and date columns are assigned only
        /// when they are not DBNull, so otherwise the model keeps its defaults. Text columns are
        /// read with ToString, which turns DBNull into an empty string. Every column named here
        /// must be in the result set, or the reader's indexer throws.
        /// </summary>
        private static ProductionOrderDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionOrderDetailModel productionOrderDetail = new ProductionOrderDetailModel();
            if (iDataReader["ProductionOrderDetailId"] != DBNull.Value)
                productionOrderDetail.ProductionOrderDetailId =
                    int.Parse(iDataReader["ProductionOrderDetailId"].ToString());
            if (iDataReader["GProductionOrderDetailID"] != DBNull.Value)
                productionOrderDetail.GProductionOrderDetailID =
                    new Guid(iDataReader["GProductionOrderDetailID"].ToString());
            if (iDataReader["GProductionOrderId"] != DBNull.Value)
                productionOrderDetail.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());
            if (iDataReader["GKalaID"] != DBNull.Value)
                productionOrderDetail.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            productionOrderDetail.KalaNo = iDataReader["KalaNo"].ToString();
            productionOrderDetail.KalaName = iDataReader["KalaName"].ToString();
            productionOrderDetail.Vahed1 = iDataReader["Vahed1"].ToString();
            if (iDataReader["GProductionID"] != DBNull.Value)
                productionOrderDetail.GProductionID = new Guid(iDataReader["GProductionID"].ToString());
            productionOrderDetail.ProductionNo = iDataReader["ProductionNo"].ToString();
            // A non-null ProductionDate is turned into text, parsed back into a DateTime and
            // passed through AHelper.ToShamsi. The model holds the value that call returns, not
            // the raw database date.
            if (iDataReader["ProductionDate"] != DBNull.Value)
                productionOrderDetail.ProductionDate =
                    AHelper.ToShamsi(DateTime.Parse(iDataReader["ProductionDate"].ToString()));
            if (iDataReader["OrderAmount"] != DBNull.Value)
                productionOrderDetail.OrderAmount = decimal.Parse(iDataReader["OrderAmount"].ToString());
            if (iDataReader["ProductedAmount"] != DBNull.Value)
                productionOrderDetail.ProductedAmount = decimal.Parse(iDataReader["ProductedAmount"].ToString());
            productionOrderDetail.OrderDetailDesc = iDataReader["OrderDetailDesc"].ToString();
            productionOrderDetail.OrderTahvilDate = iDataReader["OrderTahvilDate"].ToString();
            if (iDataReader["ProductionOrderStatusCode"] != DBNull.Value)
                productionOrderDetail.ProductionOrderStatusCode =
                    byte.Parse(iDataReader["ProductionOrderStatusCode"].ToString());
            // The model's StatusName is filled from the ProductionOrderStatusName column. The two
            // names differ, so a rename on either side must keep this pairing.
            productionOrderDetail.StatusName = iDataReader["ProductionOrderStatusName"].ToString();
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                productionOrderDetail.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            productionOrderDetail.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            productionOrderDetail.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                productionOrderDetail.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            productionOrderDetail.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            productionOrderDetail.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                productionOrderDetail.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            productionOrderDetail.VcpCode1 = iDataReader["VcpCode1"].ToString();
            productionOrderDetail.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                productionOrderDetail.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            productionOrderDetail.VcpCode2 = iDataReader["VcpCode2"].ToString();
            productionOrderDetail.VcpName2 = iDataReader["VcpName2"].ToString();
            return productionOrderDetail;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Sends one line's fields to usp_ProductionOrderDetailInsert and returns the Guid that the
        /// procedure yields as its scalar result.
        /// </summary>
        public static Guid Insert(ProductionOrderDetailModel ProductionOrderDetail, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderDetailInsert";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@GProductionOrderId", ProductionOrderDetail.GProductionOrderId);
                // Guid.Empty in GKalaID or GProductionID is sent as SQL NULL, so an unset product
                // or sample reference reaches the procedure as NULL rather than as an empty Guid.
                if (ProductionOrderDetail.GKalaID == default(Guid)) cmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
                else cmd.Parameters.AddWithValue("@GKalaID", ProductionOrderDetail.GKalaID);
                if (ProductionOrderDetail.GProductionID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionID", DBNull.Value);
                else cmd.Parameters.AddWithValue("@GProductionID", ProductionOrderDetail.GProductionID);
                cmd.Parameters.AddWithValue("@OrderAmount", ProductionOrderDetail.OrderAmount);
                // A null description or delivery-date string is sent as an empty string, so these
                // two parameters always carry a value.
                if (ProductionOrderDetail.OrderDetailDesc == null) cmd.Parameters.AddWithValue("@OrderDetailDesc", "");
                else cmd.Parameters.AddWithValue("@OrderDetailDesc", ProductionOrderDetail.OrderDetailDesc);
                if (ProductionOrderDetail.OrderTahvilDate == null) cmd.Parameters.AddWithValue("@OrderTahvilDate", "");
                else cmd.Parameters.AddWithValue("@OrderTahvilDate", ProductionOrderDetail.OrderTahvilDate);
                cmd.Parameters.AddWithValue("@ProductionOrderStatusCode", ProductionOrderDetail.ProductionOrderStatusCode);
                // These four Guids are passed as they are, with none of the Guid.Empty-to-NULL
                // mapping used above.
                cmd.Parameters.AddWithValue("@GSaleRequestID", ProductionOrderDetail.GSaleRequestID);
                cmd.Parameters.AddWithValue("@CenterProjectId1", ProductionOrderDetail.CenterProjectId1);
                cmd.Parameters.AddWithValue("@CenterProjectId2", ProductionOrderDetail.CenterProjectId2);
                cmd.Parameters.AddWithValue("@MasrafUnitId", ProductionOrderDetail.MasrafUnitId);
                // ExecuteScalar returns the first column of the first row. Convert.ToString turns
                // a null or DBNull result into an empty string, and new Guid then throws
                // FormatException. If anything here throws, the CloseConnection call below is not
                // reached.
                var id = new Guid(Convert.ToString(cmd.ExecuteScalar()));
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return id;
            }
        }

        #endregion

        #region SelectByGProductionOrderId

        /// <summary>
        /// Returns every line of one production order in the order the procedure yields them. An
        /// order with no lines gives an empty list, not null.
        /// </summary>
        public static List<ProductionOrderDetailModel> SelectByGProductionOrderId(Guid gProductionOrderId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderDetailSelectByGProductionOrderId";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@GProductionOrderId", gProductionOrderId);
                // The reader is disposed here, before CloseConnection, so the connection is free
                // for the next command.
                var lstProductionOrderDetail = new List<ProductionOrderDetailModel>();
                using (var dataReader = cmd.ExecuteReader())
                    while (dataReader.Read()) lstProductionOrderDetail.Add(ConvertDataRowToObject(dataReader));
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return lstProductionOrderDetail;
            }
        }

        #endregion

        #region DeleteByGProductionOrderId

        /// <summary>
        /// Deletes every line whose parent is the given order Guid in a single procedure call and
        /// returns nothing.
        /// </summary>
        public static void DeleteByGProductionOrderId(Guid gProductionOrderId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderDetailDeleteByGProductionOrderId";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@GProductionOrderId", gProductionOrderId);
                cmd.ExecuteNonQuery();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion

        #region SelectForPrint

        /// <summary>
        /// Builds a DataSet of one order's lines for printing, using an inline parameterized query
        /// instead of a stored procedure. Each LEFT OUTER JOIN keeps the line even when the
        /// matching product, sample, status, sale request, project center, unit or TakmilDetail row
        /// is missing; those columns then come back NULL. Column headings are the bracketed aliases
        /// in the query, so anything that binds to this DataSet by column name depends on them.
        /// </summary>
        public static DataSet SelectForPrint(Guid GProductionOrderId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                // The OUTER APPLY sums Production.Amount over the rows that have the same order
                // and the same product as the line, and ISNULL turns a missing sum into 0. For
                // example, production rows of 5 and 3 give 8, and no rows give NULL, shown as 0.
                // Two lines of one order with the same GKalaID both show the same total. TD.C0001
                // to TD.C0026 come from the TakmilDetail row whose GOperID equals the line's Guid.
                cmd.CommandText = @"SELECT POD.ProductionOrderDetailId, POD.OrderAmount AS [مقدار سفارش], ISNULL(ProductedAmount, 0) AS [مقدار تولید شده], POD.OrderDetailDesc AS شرح, 
	POD.OrderTahvilDate AS [تاریخ تحویل], dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [عنوان کالا], dbo.tblKala.vahed1 AS واحد, 
	PODS.ProductionOrderStatusName AS وضعیت, dbo.Production.ProductionNo AS [نمونه تولید], dbo.Production.ProductionDate AS [تاریخ نمونه تولید], 
	Sr.SaleRequestNo AS [شماره درخواست فروش], Sr.CustName AS [مشتری درخواست فروش], Mu.MasrafUnitCode AS [کد واحد مصرف], 
    Vcp1.SubDetailCode AS [کد مرکزهزینه پروژه 1], Vcp1.SubDetailName AS [نام مرکزهزینه پروژه 1], Vcp2.SubDetailCode AS [کد مرکزهزینه پروژه 2], 
	Vcp2.SubDetailName AS [نام مرکزهزینه پروژه 2], Mu.MasrafUnitName AS [نام واحد مصرف], TD.C0001 AS [تکمیلی 1], TD.C0002 AS [تکمیلی 2], TD.C0003 AS [تکمیلی 3], 
	TD.C0004 AS [تکمیلی 4], TD.C0005 AS [تکمیلی 5], TD.C0006 AS [تکمیلی 6], TD.C0007 AS [تکمیلی 7], TD.C0008 AS [تکمیلی 8], TD.C0009 AS [تکمیلی 9], 
	TD.C0010 AS [تکمیلی 10], TD.C0011 AS [تکمیلی 11], TD.C0012 AS [تکمیلی 12], TD.C0013 AS [تکمیلی 13], TD.C0014 AS [تکمیلی 14], TD.C0015 AS [تکمیلی 15], 
	TD.C0016 AS [تکمیلی 16], TD.C0017 AS [تکمیلی 17], TD.C0018 AS [تکمیلی 18], TD.C0019 AS [تکمیلی 19], TD.C0020 AS [تکمیلی 20], TD.C0021 AS [تکمیلی 21], 
	TD.C0022 AS [تکمیلی 22], TD.C0023 AS [تکمیلی 23], TD.C0024 AS [تکمیلی 24], TD.C0025 AS [تکمیلی 25], TD.C0026 AS [تکمیلی 26]
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
    dbo.TakmilDetail AS TD ON POD.GProductionOrderDetailID = TD.GOperID LEFT OUTER JOIN
    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY 
	(SELECT SUM(Amount) AS ProductedAmount FROM Production WHERE GProductionOrderId = POD.GProductionOrderId AND GProductId = POD.GKalaID) AS Prd
WHERE  POD.GProductionOrderId = @GProductionOrderId";
                cmd.Parameters.AddWithValue("@GProductionOrderId", GProductionOrderId);
                // The rows come back through DorsanexConnectionManager.ExecuteDataset instead of a
                // reader, so ConvertDataRowToObject and its column rules do not apply here.
                var dataSet = DorsanexConnectionManager.ExecuteDataset(cmd);
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return dataSet;
            }
        }

        #endregion
    }
}
