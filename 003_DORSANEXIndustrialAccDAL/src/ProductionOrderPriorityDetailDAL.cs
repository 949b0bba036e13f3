/*
 * Stores and reads the detail rows of a production order priority list through stored procedures.
 * Each public method gets its command from DorsanexConnectionManager.ConfigureCommand with the
 * caller's optional connection, transaction and database name, and runs one procedure. It then
 * passes the connection and transaction to DorsanexConnectionManager.CloseConnection. Reader-based
 * selects map rows through ConvertDataRowToObject, so each select procedure must return every
 * column that method reads. Most key parameters turn Guid.Empty into SQL NULL, while the sale
 * request, project center and unit Guids are always passed unchanged.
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
    public sealed class ProductionOrderPriorityDetailDAL
    {
        #region ''' Constructor

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ProductionOrderPriorityDetailDAL()
        {
        }

        #endregion

        #region ConvertDataRowToObject

        /// <summary>
        /// Maps the current reader row to a model. Guid and int columns are set only when they are
        /// not DBNull, and otherwise keep their defaults. Text columns go through ToString, which
        /// gives an empty string for DBNull. OrderDate is kept as whatever string ToString produces
        /// for that column's value. The reader must expose every named column, including AtfNo,
        /// CustName, CustNo, OrderDate and OrderNo, or the indexer throws.
        /// </summary>
        private static ProductionOrderPriorityDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionOrderPriorityDetailModel productionorderprioritydetailModel =
                new ProductionOrderPriorityDetailModel();
            if (iDataReader["GProductionOrderPriorityDetailID"] != DBNull.Value)
                productionorderprioritydetailModel.GProductionOrderPriorityDetailID =
                    new Guid(iDataReader["GProductionOrderPriorityDetailID"].ToString());
            if (iDataReader["ProductionOrderPriorityDetailID"] != DBNull.Value)
                productionorderprioritydetailModel.ProductionOrderPriorityDetailID =
                    int.Parse(iDataReader["ProductionOrderPriorityDetailID"].ToString());
            if (iDataReader["GProductionOrderPriorityID"] != DBNull.Value)
                productionorderprioritydetailModel.GProductionOrderPriorityID =
                    new Guid(iDataReader["GProductionOrderPriorityID"].ToString());
            // PriorityNo is parsed from its string form, so a value outside the int range makes
            // int.Parse throw OverflowException.
            if (iDataReader["PriorityNo"] != DBNull.Value)
                productionorderprioritydetailModel.PriorityNo = int.Parse(iDataReader["PriorityNo"].ToString());
            if (iDataReader["GProductionOrderId"] != DBNull.Value)
                productionorderprioritydetailModel.GProductionOrderId =
                    new Guid(iDataReader["GProductionOrderId"].ToString());
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                productionorderprioritydetailModel.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            productionorderprioritydetailModel.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            productionorderprioritydetailModel.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                productionorderprioritydetailModel.CenterProjectId1 =
                    new Guid(iDataReader["CenterProjectId1"].ToString());
            productionorderprioritydetailModel.VcpCode1 = iDataReader["VcpCode1"].ToString();
            productionorderprioritydetailModel.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                productionorderprioritydetailModel.CenterProjectId2 =
                    new Guid(iDataReader["CenterProjectId2"].ToString());
            productionorderprioritydetailModel.VcpCode2 = iDataReader["VcpCode2"].ToString();
            productionorderprioritydetailModel.VcpName2 = iDataReader["VcpName2"].ToString();
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                productionorderprioritydetailModel.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            productionorderprioritydetailModel.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            productionorderprioritydetailModel.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            productionorderprioritydetailModel.PriorityDetailDesc = iDataReader["PriorityDetailDesc"].ToString();
            productionorderprioritydetailModel.AtfNo = iDataReader["AtfNo"].ToString();
            productionorderprioritydetailModel.CustName = iDataReader["CustName"].ToString();
            productionorderprioritydetailModel.CustNo = iDataReader["CustNo"].ToString();
            productionorderprioritydetailModel.OrderDate = iDataReader["OrderDate"].ToString();
            productionorderprioritydetailModel.OrderNo = iDataReader["OrderNo"].ToString();
            return productionorderprioritydetailModel;
        }

        #endregion

        #region " Insert "

        /// <summary>
        /// Adds one priority detail and returns the Guid that the procedure yields. The first
        /// column of ExecuteScalar is converted to a string and then to a Guid. A null or DBNull
        /// result becomes an empty string, and new Guid throws FormatException.
        /// </summary>
        public static Guid Insert(ProductionOrderPriorityDetailModel PopM, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailInsert";
                cmd.CommandType = CommandType.StoredProcedure;
                // An unset parent priority Guid or production order Guid is sent as SQL NULL
                // instead of as Guid.Empty.
                if (PopM.GProductionOrderPriorityID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
                else cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", PopM.GProductionOrderPriorityID);
                cmd.Parameters.AddWithValue("@PriorityNo", PopM.PriorityNo);
                if (PopM.GProductionOrderId == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
                else cmd.Parameters.AddWithValue("@GProductionOrderId", PopM.GProductionOrderId);
                // PriorityDetailDesc is passed unchanged, with no null-to-empty mapping. The four
                // Guids after it are sent as they are, Guid.Empty included.
                cmd.Parameters.AddWithValue("@PriorityDetailDesc", PopM.PriorityDetailDesc);
                cmd.Parameters.AddWithValue("@GSaleRequestID", PopM.GSaleRequestID);
                cmd.Parameters.AddWithValue("@CenterProjectId1", PopM.CenterProjectId1);
                cmd.Parameters.AddWithValue("@CenterProjectId2", PopM.CenterProjectId2);
                cmd.Parameters.AddWithValue("@MasrafUnitId", PopM.MasrafUnitId);
                // The finally block runs CloseConnection after a successful return and also when
                // execution or Guid parsing throws. In this class, only Insert closes the
                // connection this way; the other methods reach CloseConnection only when the
                // command succeeds.
                try
                {
                    return new Guid(Convert.ToString(cmd.ExecuteScalar()));
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                }
            }
        }

        #endregion

        #region " Select "

        /// <summary>
        /// Looks up one detail by its Guid and returns null when the procedure yields no row. If
        /// several rows come back, only the first is mapped.
        /// </summary>
        public static ProductionOrderPriorityDetailModel Select(Guid gProductionOrderPriorityDetailID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            ProductionOrderPriorityDetailModel productionOrderPriorityDetail = null;
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailSelect";
                cmd.CommandType = CommandType.StoredProcedure;
                // Guid.Empty is sent as SQL NULL rather than as an empty Guid.
                if (gProductionOrderPriorityDetailID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID",
                        gProductionOrderPriorityDetailID);
                using (var dataReader = cmd.ExecuteReader())
                    if (dataReader.Read()) productionOrderPriorityDetail = ConvertDataRowToObject(dataReader);
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return productionOrderPriorityDetail;
            }
        }

        #endregion

        #region " SelectByGProductionOrderPriorityID "

        /// <summary>
        /// Returns every detail of one priority list, or an empty list when there are none. Unlike
        /// the other key parameters in this class, this Guid is passed as is, so Guid.Empty reaches
        /// the procedure as a value and not as NULL.
        /// </summary>
        public static List<ProductionOrderPriorityDetailModel> SelectByGProductionOrderPriorityID(
            Guid gProductionOrderPriorityID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);
                var lstProductionOrderPriorityDetail = new List<ProductionOrderPriorityDetailModel>();
                using (var dataReader = cmd.ExecuteReader())
                    while (dataReader.Read()) lstProductionOrderPriorityDetail.Add(ConvertDataRowToObject(dataReader));
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return lstProductionOrderPriorityDetail;
            }
        }

        #endregion

        #region " SelectAll "

        /// <summary>
        /// Loads every row that usp_ProductionOrderPriorityDetailSelectAll returns. This call takes
        /// no filter parameter.
        /// </summary>
        public static List<ProductionOrderPriorityDetailModel> SelectAll(SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailSelectAll";
                cmd.CommandType = CommandType.StoredProcedure;
                var lstProductionOrderPriorityDetail = new List<ProductionOrderPriorityDetailModel>();
                using (var dataReader = cmd.ExecuteReader())
                    while (dataReader.Read()) lstProductionOrderPriorityDetail.Add(ConvertDataRowToObject(dataReader));
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return lstProductionOrderPriorityDetail;
            }
        }

        #endregion

        #region " Update "

        /// <summary>
        /// Passes only the keys, PriorityNo and PriorityDetailDesc. The sale request, project
        /// center and unit Guids that Insert sends are not parameters of this call.
        /// </summary>
        public static void Update(ProductionOrderPriorityDetailModel productionorderprioritydetailModel,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailUpdate";
                cmd.CommandType = CommandType.StoredProcedure;
                if (productionorderprioritydetailModel.GProductionOrderPriorityDetailID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID",
                        productionorderprioritydetailModel.GProductionOrderPriorityDetailID);
                // The integer ProductionOrderPriorityDetailID is sent next to the Guid key, as is,
                // with no NULL mapping.
                cmd.Parameters.AddWithValue("@ProductionOrderPriorityDetailID",
                    productionorderprioritydetailModel.ProductionOrderPriorityDetailID);
                if (productionorderprioritydetailModel.GProductionOrderPriorityID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityID",
                        productionorderprioritydetailModel.GProductionOrderPriorityID);
                cmd.Parameters.AddWithValue("@PriorityNo", productionorderprioritydetailModel.PriorityNo);
                if (productionorderprioritydetailModel.GProductionOrderId == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderId",
                        productionorderprioritydetailModel.GProductionOrderId);
                cmd.Parameters.AddWithValue("@PriorityDetailDesc",
                    productionorderprioritydetailModel.PriorityDetailDesc);
                cmd.ExecuteNonQuery();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion

        #region " Delete "

        /// <summary>
        /// Deletes one detail by its Guid. Guid.Empty is sent as SQL NULL.
        /// </summary>
        public static void Delete(Guid gProductionOrderPriorityDetailID, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailDelete";
                cmd.CommandType = CommandType.StoredProcedure;
                if (gProductionOrderPriorityDetailID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityDetailID",
                        gProductionOrderPriorityDetailID);
                cmd.ExecuteNonQuery();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion

        #region " DeleteByGProductionOrderPriorityID "

        /// <summary>
        /// Deletes every detail of one priority list in a single procedure call. Guid.Empty is sent
        /// as SQL NULL.
        /// </summary>
        public static void DeleteByGProductionOrderPriorityID(Guid gProductionOrderPriorityID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderPriorityDetailDeleteByGProductionOrderPriorityID";
                cmd.CommandType = CommandType.StoredProcedure;
                if (gProductionOrderPriorityID == default(Guid))
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);
                cmd.ExecuteNonQuery();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
