/*
 * Stores and loads production order priority records through stored procedures, and works out the
 * next sequence number with an inline query. Each public method gets its command from
 * ConfigureCommand using the optional connection, transaction and database name, runs one call,
 * then hands the connection to CloseConnection. The read paths map rows through
 * ConvertDataRowToObject: Select keeps at most the first row and returns null when there is none,
 * while SelectAll collects every row. Insert, Update and Delete send the model's fields or its key
 * as parameters. GetnewCode derives the next number from the highest ProductionOrderPriorityNo
 * already stored.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System;
using DorsanexConnectionManager = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager;
using ProductionOrderPriorityModel = DORSANEX.IndustrialAccModel.ProductionOrderPriorityModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class ProductionOrderPriorityDAL
    {
        #region Constructor

        /// <summary>
        /// The private constructor stops instances from being created, so the class is used only
        /// through its static methods.
        /// </summary>
        private ProductionOrderPriorityDAL()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the current reader row into a new model. Guid and int columns are set only when
        /// they are not DBNull, so a NULL keeps the model's default. Text columns, the date among
        /// them, use ToString and become an empty string for NULL. Every column named here must be
        /// in the procedure's result set, or the indexer throws.
        /// </summary>
        private static ProductionOrderPriorityModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var ProductionOrderPriority = new ProductionOrderPriorityModel();

            if (iDataReader["GProductionOrderPriorityID"] != DBNull.Value)
                ProductionOrderPriority.GProductionOrderPriorityID = new Guid(iDataReader["GProductionOrderPriorityID"].ToString());

            if (iDataReader["ProductionOrderPriorityID"] != DBNull.Value)
                ProductionOrderPriority.ProductionOrderPriorityID = int.Parse(iDataReader["ProductionOrderPriorityID"].ToString());

            ProductionOrderPriority.ProductionOrderPriorityNo = iDataReader["ProductionOrderPriorityNo"].ToString();

            // The date is kept as text, exactly as the reader formats it. No date parsing happens
            // here, and Insert and Update send it back as that same string.
            ProductionOrderPriority.ProductionOrderPriorityDate = iDataReader["ProductionOrderPriorityDate"].ToString();

            ProductionOrderPriority.PriorityDesc = iDataReader["PriorityDesc"].ToString();

            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                ProductionOrderPriority.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());

            ProductionOrderPriority.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();

            ProductionOrderPriority.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                ProductionOrderPriority.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());

            ProductionOrderPriority.VcpCode1 = iDataReader["VcpCode1"].ToString();

            ProductionOrderPriority.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                ProductionOrderPriority.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());

            ProductionOrderPriority.VcpCode2 = iDataReader["VcpCode2"].ToString();

            ProductionOrderPriority.VcpName2 = iDataReader["VcpName2"].ToString();

            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                ProductionOrderPriority.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());

            ProductionOrderPriority.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();

            ProductionOrderPriority.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            return ProductionOrderPriority;
        }

        /// <summary>
        /// Sends the number, date, description and four Guid references to the insert procedure and
        /// returns the key it reports. The model's Guid and int keys are not sent. Guid references
        /// left at their default go as Guid.Empty, not NULL.
        /// </summary>
        public static Guid Insert(ProductionOrderPriorityModel Popm, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_ProductionOrderPriorityInsert";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlCommand.Parameters.AddWithValue("@ProductionOrderPriorityNo", Popm.ProductionOrderPriorityNo);
            SqlCommand.Parameters.AddWithValue("@ProductionOrderPriorityDate", Popm.ProductionOrderPriorityDate);
            SqlCommand.Parameters.AddWithValue("@PriorityDesc", Popm.PriorityDesc);
            SqlCommand.Parameters.AddWithValue("@GSaleRequestID", Popm.GSaleRequestID);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId1", Popm.CenterProjectId1);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId2", Popm.CenterProjectId2);
            SqlCommand.Parameters.AddWithValue("@MasrafUnitId", Popm.MasrafUnitId);

            // The procedure must return the new key as its first column. A null or malformed value
            // throws, and the connection is still closed.
            Guid resultGuid;
            try
            {
                resultGuid = new Guid(Convert.ToString(SqlCommand.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }

            return resultGuid;
        }

        /// <summary>
        /// Loads one record by its key. A default Guid is sent as NULL, and an empty result returns
        /// null, so callers must check for null.
        /// </summary>
        public static ProductionOrderPriorityModel Select(Guid gProductionOrderPriorityID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_ProductionOrderPrioritySelect";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            if (gProductionOrderPriorityID == default(Guid))
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
            else
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);

            IDataReader iDataReader = SqlCommand.ExecuteReader();

            ProductionOrderPriorityModel ProductionOrderPriority = null;

            // Read is called only once, so at most one row is mapped, even if the procedure
            // returns several.
            if (iDataReader.Read())
            {
                ProductionOrderPriority = ConvertDataRowToObject(iDataReader);
            }

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);

            return ProductionOrderPriority;
        }

        /// <summary>
        /// Returns every row of the select-all procedure as a model, in reader order. An empty
        /// result gives an empty list.
        /// </summary>
        public static List<ProductionOrderPriorityModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_ProductionOrderPrioritySelectAll";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            IDataReader iDataReader = SqlCommand.ExecuteReader();

            var list = new List<ProductionOrderPriorityModel>();

            try
            {
                while (iDataReader.Read())
                {
                    list.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                // Closing the reader first frees the connection before CloseConnection is called.
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }
            return list;
        }

        /// <summary>
        /// Sends the whole model, including both keys, to the update procedure. Only a default
        /// GProductionOrderPriorityID is turned into NULL. The other fields are sent as they are,
        /// so Guid references left at their default go as Guid.Empty.
        /// </summary>
        public static void Update(ProductionOrderPriorityModel Popm, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_ProductionOrderPriorityUpdate";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            if (Popm.GProductionOrderPriorityID == default(Guid))
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
            else
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", Popm.GProductionOrderPriorityID);

            // The int identifier is sent alongside the Guid key, unchanged even when it is zero.
            SqlCommand.Parameters.AddWithValue("@ProductionOrderPriorityID", Popm.ProductionOrderPriorityID);
            SqlCommand.Parameters.AddWithValue("@ProductionOrderPriorityNo", Popm.ProductionOrderPriorityNo);
            SqlCommand.Parameters.AddWithValue("@ProductionOrderPriorityDate", Popm.ProductionOrderPriorityDate);
            SqlCommand.Parameters.AddWithValue("@PriorityDesc", Popm.PriorityDesc);
            SqlCommand.Parameters.AddWithValue("@GSaleRequestID", Popm.GSaleRequestID);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId1", Popm.CenterProjectId1);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId2", Popm.CenterProjectId2);
            SqlCommand.Parameters.AddWithValue("@MasrafUnitId", Popm.MasrafUnitId);

            try
            {
                SqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Runs the delete procedure for one key. A default Guid is sent as NULL rather than
        /// Guid.Empty, so the procedure's handling of NULL decides that case.
        /// </summary>
        public static void Delete(Guid gProductionOrderPriorityID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_ProductionOrderPriorityDelete";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            if (gProductionOrderPriorityID == default(Guid))
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
            else
                SqlCommand.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);

            try
            {
                SqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// ایجاد شماره اضافه کردن جدید
        /// </summary>
        /// <returns></returns>
        public static string GetnewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Casts every ProductionOrderPriorityNo to BigInt, takes the largest and adds one. An
            // empty table gives ISNULL(NULL, 0) + 1 = 1. Any stored number that is not numeric
            // text makes the CAST fail, and the query throws.
            string strQuery = @"SELECT ISNULL(MAX(CAST(ProductionOrderPriorityNo AS BigInt)), 0) + 1 FROM ProductionOrderPriority";

            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The query is inline text with no parameters, and it reads the
            // ProductionOrderPriority table directly rather than through a procedure.
            SqlCommand.CommandText = strQuery;

            // The number is left-padded with zeros to six characters, so 42 becomes 000042 and 1
            // becomes 000001. A value of seven or more digits, such as 1234568, is returned as it
            // is, neither padded nor truncated.
            string res = SqlCommand.ExecuteScalar().ToString().PadLeft(6, '0');

            DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);

            return res;
        }
        #endregion
    }
}
