/*
 * Keeps stock-card entries of a production record, each keyed by an int ProductionKardexId and
 * grouped by GProductionId. Each entry holds Amount, SecUnitAmount, a text KardexDate, RadyabiNo,
 * SefareshNo and KardexDesc. Insert, SelectAllByProductionId and DeleteByProductionId go through
 * stored procedures: Insert reads the new id back as a scalar, and SelectAllByProductionId maps
 * rows through ConvertDataRowToObject. The two DataSet methods use inline SQL that gives the
 * columns Persian display aliases. One filters on a single production id, and the other filters on
 * a comma-separated list parsed into one parameter per valid Guid.
 */
namespace DORSANEX.IndustrialAccDAL {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    /// <summary>
    /// Static data-access methods for production stock-card rows. Each method can run on a caller's
    /// connection and transaction, or on one that DorsanexConnectionManager sets up from
    /// DatabaseName when none is passed.
    /// </summary>
    public sealed class ProductionKardexDAL {
        /// <summary>
        /// ProductionKardexId and the two decimals are parsed from their ToString text when not
        /// DBNull. KardexDate and the three text columns are taken straight from ToString, so a
        /// DBNull gives an empty string and the date arrives in whatever text form its column's
        /// ToString yields.
        /// </summary>
        private static DORSANEX.IndustrialAccModel.ProductionKardexModel ConvertDataRowToObject(IDataReader iDataReader) {
            DORSANEX.IndustrialAccModel.ProductionKardexModel productionKardex = new DORSANEX.IndustrialAccModel.ProductionKardexModel();
            if (iDataReader["ProductionKardexId"] != System.DBNull.Value)
                productionKardex.ProductionKardexId = int.Parse(iDataReader["ProductionKardexId"].ToString());
            if (iDataReader["GProductionId"] != System.DBNull.Value)
                productionKardex.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
            if (iDataReader["Amount"] != System.DBNull.Value)
                productionKardex.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["SecUnitAmount"] != System.DBNull.Value)
                productionKardex.SecUnitAmount = decimal.Parse(iDataReader["SecUnitAmount"].ToString());
            productionKardex.KardexDate = iDataReader["KardexDate"].ToString();
            productionKardex.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            productionKardex.SefareshNo = iDataReader["SefareshNo"].ToString();
            productionKardex.KardexDesc = iDataReader["KardexDesc"].ToString();
            return productionKardex;
        }

        /// <summary>
        /// Every field is sent as it is, with no value turned into NULL. KardexDate goes over as
        /// the model's string, so its format is whatever the caller stored.
        /// </summary>
        public static int Insert(DORSANEX.IndustrialAccModel.ProductionKardexModel ProductionKardex, System.Data.SqlClient.SqlConnection sqlcon = null, System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_ProductionKardexInsert";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GProductionId", ProductionKardex.GProductionId);
            sqlCom.Parameters.AddWithValue("@Amount", ProductionKardex.Amount);
            sqlCom.Parameters.AddWithValue("@SecUnitAmount", ProductionKardex.SecUnitAmount);
            sqlCom.Parameters.AddWithValue("@KardexDate", ProductionKardex.KardexDate);
            sqlCom.Parameters.AddWithValue("@KardexDesc", ProductionKardex.KardexDesc);
            sqlCom.Parameters.AddWithValue("@SefareshNo", ProductionKardex.SefareshNo);
            sqlCom.Parameters.AddWithValue("@RadyabiNo", ProductionKardex.RadyabiNo);

            // The procedure is expected to return the new ProductionKardexId as its first column.
            // A null scalar throws here, and the finally block still closes the connection.
            int result;
            try {
                result = int.Parse(sqlCom.ExecuteScalar().ToString());
            } finally {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            return result;
        }

        /// <summary>
        /// Maps each row the procedure returns for the production id. An empty list means there are
        /// no stock-card rows for it.
        /// </summary>
        public static List<DORSANEX.IndustrialAccModel.ProductionKardexModel> SelectAllByProductionId(System.Guid GProductionId,
          System.Data.SqlClient.SqlConnection sqlcon = null,
          System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_ProductionKardexSelectAll";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GProductionId", GProductionId);
            IDataReader iDataReader = null;

            List<DORSANEX.IndustrialAccModel.ProductionKardexModel> list = new List<DORSANEX.IndustrialAccModel.ProductionKardexModel>();
            try {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    list.Add(ConvertDataRowToObject(iDataReader));
            } finally {
                // The reader is null only if ExecuteReader threw. Otherwise it is closed before
                // the connection is handed to CloseConnection.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            return list;
        }

        /// <summary>
        /// Runs the delete procedure with the production id. The affected-row count is not
        /// returned.
        /// </summary>
        public static void DeleteByProductionId(System.Guid GProductionId,
           System.Data.SqlClient.SqlConnection sqlcon = null,
          System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_ProductionKardexDeleteByProductionId";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GProductionId", GProductionId);

            sqlCom.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
        }

        /// <summary>
        /// ProductionKardexId and GProductionId keep their names, and the other six columns get
        /// Persian display aliases. Code that reads this DataSet by column name must use those
        /// aliases.
        /// </summary>
        public static System.Data.DataSet SelectByDataSet(System.Guid GProductionId, System.Data.SqlClient.SqlConnection sqlcon = null, System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlCom.CommandText = @"SELECT ProductionKardexId, GProductionId, KardexDate AS تاریخ, Amount AS [مقدار تولید], 
    SecUnitAmount AS [مقدار واحد 2], RadyabiNo AS [شماره ردیابی], SefareshNo AS [شماره سفارش], KardexDesc AS شرح
FROM dbo.ProductionKardex
WHERE GProductionId = @GProductionId";

            sqlCom.Parameters.AddWithValue("@GProductionId", GProductionId);
            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlCom);

            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);

            return result;
        }

        public static System.Data.DataSet SelectAllByDataSet(string ProductionIds, System.Data.SqlClient.SqlConnection sqlcon = null, System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            List<string> parameterNames = new List<string>();
            // A null list is treated as empty. Split then yields one empty piece, which fails to
            // parse.
            foreach (string id in (ProductionIds ?? string.Empty).Split(',')) {
                Guid parsedId;
                // Spaces, single and double quotes, carriage returns, newlines and tabs are
                // trimmed from both ends, so quoted or line-broken lists parse.
                if (Guid.TryParse(id.Trim(' ', '\'', '"', '\r', '\n', '\t'), out parsedId)) {
                    // Numbering by the count of names added so far keeps the names unique and
                    // without gaps, even when pieces are skipped.
                    string parameterName = "@ProductionId" + parameterNames.Count;
                    sqlCom.Parameters.AddWithValue(parameterName, parsedId);
                    parameterNames.Add(parameterName);
                }
            }

            // Only the generated parameter names are joined into the SQL, never the input text.
            // When nothing parsed, IN (NULL) matches no row, so an empty table comes back instead
            // of a syntax error from an empty IN list.
            sqlCom.CommandText = @"SELECT ProductionKardexId, GProductionId, KardexDate AS تاریخ, Amount AS [مقدار تولید], 
    SecUnitAmount AS [مقدار واحد 2], RadyabiNo AS [شماره ردیابی], SefareshNo AS [شماره سفارش], KardexDesc AS شرح
FROM dbo.ProductionKardex
WHERE GProductionId IN (" + (parameterNames.Count > 0 ? string.Join(", ", parameterNames) : "NULL") + ")";

            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlCom);

            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);

            return result;
        }
    }
}
