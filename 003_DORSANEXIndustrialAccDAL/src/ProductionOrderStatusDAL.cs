/*
 * Reads and maintains the production order status lookup, which pairs a byte code with a name,
 * through stored procedures. Each method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, runs one procedure and passes the connection and
 * transaction to DorsanexConnectionManager.CloseConnection. Update makes that call in a finally
 * block. Select and SelectAll map reader rows with ConvertDataRowToObject.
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
    public sealed class ProductionOrderStatusDAL
    {
        #region Constructor

        private ProductionOrderStatusDAL()
        {
        }

        #endregion

        #region '''ConvertDataRowToObject '''

        /// <summary>
        /// Both columns are read without a DBNull check. A NULL code becomes an empty string and
        /// byte.Parse throws FormatException, and a code above 255 throws OverflowException. A NULL
        /// name becomes an empty string.
        /// </summary>
        private static ProductionOrderStatusModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionOrderStatusModel productionOrderStatusModel = new ProductionOrderStatusModel();
            productionOrderStatusModel.ProductionOrderStatusCode =
                byte.Parse(iDataReader["ProductionOrderStatusCode"].ToString());
            productionOrderStatusModel.ProductionOrderStatusName =
                iDataReader["ProductionOrderStatusName"].ToString();
            return productionOrderStatusModel;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Returns the new status's byte code, read from the scalar the procedure returns. A null
        /// scalar throws on ToString.
        /// </summary>
        public static byte Insert(string productionOrderStatusName, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderStatusInsert";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ProductionOrderStatusName", productionOrderStatusName);
                // The scalar is turned into text and parsed as a byte. For example, a result of 12
                // gives 12, while 300 throws OverflowException and skips the CloseConnection call
                // below.
                var id = byte.Parse(cmd.ExecuteScalar().ToString());
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return id;
            }
        }

        #endregion

        #region Select

        /// <summary>
        /// Returns the status with the given code, or null when no row comes back. Only the first
        /// row is read.
        /// </summary>
        public static ProductionOrderStatusModel Select(byte productionOrderStatusCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            ProductionOrderStatusModel productionOrderStatusModel = null;
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderStatusSelect";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ProductionOrderStatusCode", productionOrderStatusCode);
                using (var dataReader = cmd.ExecuteReader())
                    if (dataReader.Read()) productionOrderStatusModel = ConvertDataRowToObject(dataReader);
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return productionOrderStatusModel;
            }
        }

        #endregion

        #region SelectAll

        /// <summary>
        /// Returns every status row in the order the procedure yields them. No rows gives an empty
        /// list.
        /// </summary>
        public static List<ProductionOrderStatusModel> SelectAll(SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderStatusSelectAll";
                cmd.CommandType = CommandType.StoredProcedure;
                var lstTolId = new List<ProductionOrderStatusModel>();
                using (var dataReader = cmd.ExecuteReader())
                    while (dataReader.Read()) lstTolId.Add(ConvertDataRowToObject(dataReader));
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                return lstTolId;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Renames the status identified by its byte code. The finally block passes the connection
        /// to CloseConnection even when ExecuteNonQuery throws.
        /// </summary>
        public static void Update(byte productionOrderStatusCode, string productionOrderStatusName,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderStatusUpdate";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ProductionOrderStatusCode", productionOrderStatusCode);
                cmd.Parameters.AddWithValue("@ProductionOrderStatusName", productionOrderStatusName);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                }
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the status with the given code. Unlike Update, CloseConnection runs here only if
        /// ExecuteNonQuery does not throw.
        /// </summary>
        public static void Delete(byte productionOrderStatusCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            using (var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName))
            {
                cmd.CommandText = "usp_ProductionOrderStatusDelete";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ProductionOrderStatusCode", productionOrderStatusCode);
                cmd.ExecuteNonQuery();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
