/*
 * Stores and reads operator-contract rows. Each row holds an operator Guid, a service statement
 * Guid and a statement detail Guid, plus a service price, a fixed price and a service percent.
 * Every public method gets its command from DorsanexConnectionManager.ConfigureCommand with the
 * optional connection, transaction and database name. It runs one stored procedure and passes the
 * command's connection and transaction to CloseConnection in a finally block. A Guid argument or
 * field equal to the default Guid is sent as DBNull, so unset links reach the procedures as SQL
 * NULL. Row-returning methods share ConvertDataRowToObject, which also reads operator code and
 * name columns that no write method sends.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

#endregion

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no fields; every method is static, and calls share nothing beyond what the caller
    /// passes in.
    /// </summary>
    public sealed class OperatorContractDAL
    {
        #region Convert object方法

        /// <summary>
        /// Maps the reader's current row. Each key and price column is checked against DBNull and
        /// left at the new model's default when null, so a row with a NULL GOperatorID yields a
        /// model whose GOperatorID is the default Guid.
        /// </summary>
        private static OperatorContractModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var operatorcontractModel = new OperatorContractModel();
            if (iDataReader["GOperatorContractID"] != DBNull.Value)
                operatorcontractModel.GOperatorContractID =
                    new Guid(iDataReader["GOperatorContractID"].ToString());
            if (iDataReader["OperatorContractID"] != DBNull.Value)
                operatorcontractModel.OperatorContractID = int.Parse(iDataReader["OperatorContractID"].ToString());
            if (iDataReader["GServiceStatementID"] != DBNull.Value)
                operatorcontractModel.GServiceStatementID =
                    new Guid(iDataReader["GServiceStatementID"].ToString());
            if (iDataReader["GServiceStatementDetailID"] != DBNull.Value)
                operatorcontractModel.GServiceStatementDetailID =
                    new Guid(iDataReader["GServiceStatementDetailID"].ToString());
            if (iDataReader["GOperatorID"] != DBNull.Value)
                operatorcontractModel.GOperatorID = new Guid(iDataReader["GOperatorID"].ToString());
            // Each price value goes through ToString and decimal.Parse, which both use the current
            // culture, so a value such as 12.5 is written and read back with the same decimal
            // separator.
            if (iDataReader["ServicePrice"] != DBNull.Value)
                operatorcontractModel.ServicePrice = decimal.Parse(iDataReader["ServicePrice"].ToString());
            if (iDataReader["FixPrice"] != DBNull.Value)
                operatorcontractModel.FixPrice = decimal.Parse(iDataReader["FixPrice"].ToString());
            if (iDataReader["ServicePercent"] != DBNull.Value)
                operatorcontractModel.ServicePercent = decimal.Parse(iDataReader["ServicePercent"].ToString());
            // These two columns have no DBNull check: a null code or name becomes an empty string.
            // Every select procedure must still return both columns, or the reader's indexer
            // throws.
            operatorcontractModel.OperatorCode = iDataReader["OperatorCode"].ToString();
            operatorcontractModel.OperatorName = iDataReader["OperatorName"].ToString();
            return operatorcontractModel;
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Inserts from a model. GOperatorContractID and OperatorContractID are not sent, and the
        /// new row's Guid comes back from the procedure's first result cell.
        /// </summary>
        public static Guid Insert(OperatorContractModel operatorcontractModel, SqlConnection
            SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // A default Guid marks a link as unset. For example, a model with only GOperatorID
            // filled sends DBNull for both statement parameters and its real Guid for
            // @GOperatorID.
            if (operatorcontractModel.GServiceStatementID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID",
                    operatorcontractModel.GServiceStatementID);
            if (operatorcontractModel.GServiceStatementDetailID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID",
                    operatorcontractModel.GServiceStatementDetailID);
            if (operatorcontractModel.GOperatorID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GOperatorID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GOperatorID", operatorcontractModel.GOperatorID);
            // The three price fields have no such mapping, so a zero is sent as zero, not as NULL.
            sqlCmd.Parameters.AddWithValue("@ServicePrice", operatorcontractModel.ServicePrice);
            sqlCmd.Parameters.AddWithValue("@FixPrice", operatorcontractModel.FixPrice);
            sqlCmd.Parameters.AddWithValue("@ServicePercent", operatorcontractModel.ServicePercent);
            Guid id;
            try
            {
                // Convert.ToString gives an empty string for both null and DBNull, so a procedure
                // that returns no Guid ends in a FormatException from the Guid constructor.
                // CloseConnection still runs in the finally block before the exception leaves the
                // method.
                id = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return id;
        }

        /// <summary>
        /// Fetches one contract by its Guid key, sending a default Guid as DBNull. The result is
        /// the first row mapped, or null when there is none.
        /// </summary>
        public static OperatorContractModel Select(Guid gOperatorContractID, SqlConnection
            SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gOperatorContractID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", gOperatorContractID);
            IDataReader iDataReader = null;
            OperatorContractModel operatorContractModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) operatorContractModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader can be null only if ExecuteReader threw. It is closed before
                // CloseConnection, so the connection is not left held by an open reader.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return operatorContractModel;
        }

        /// <summary>
        /// Overload keyed by the int OperatorContractID, which uses its own procedure. The int is
        /// sent as given, with no mapping of zero to NULL.
        /// </summary>
        public static OperatorContractModel Select(int operatorContractID, SqlConnection
            SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectByOperatorContractId";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@OperatorContractID", operatorContractID);
            IDataReader iDataReader = null;
            OperatorContractModel operatorContractModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) operatorContractModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return operatorContractModel;
        }

        /// <summary>
        /// Returns every row the procedure yields for one statement Guid, in reader order, and an
        /// empty list when none match. A default Guid goes in as DBNull, so the outcome then
        /// depends on how the procedure treats NULL.
        /// </summary>
        public static List<OperatorContractModel> SelectByGServiceStatementID(Guid gServiceStatementID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectByGServiceStatementID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            var operatorcontractModelList = new List<OperatorContractModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    operatorcontractModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return operatorcontractModelList;
        }

        /// <summary>
        /// Works like SelectByGServiceStatementID but filters on a statement detail Guid through
        /// its own procedure, with the same default-Guid-to-DBNull rule.
        /// </summary>
        public static List<OperatorContractModel> SelectByGServiceStatementDetailID(
            Guid gServiceStatementDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectByGServiceStatementDetailID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);
            var operatorcontractModelList = new List<OperatorContractModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    operatorcontractModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return operatorcontractModelList;
        }

        /// <summary>
        /// Returns the raw first cell of the first row, not a model. The result is null when the
        /// procedure yields no row, DBNull.Value when that cell is NULL, and otherwise the boxed
        /// column value, which the caller must cast.
        /// </summary>
        public static object SelectByGServiceStatementIDTop(Guid gServiceStatementID, SqlConnection
            SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectByGServiceStatementIDTop";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            object o;
            try
            {
                o = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return o;
        }

        /// <summary>
        /// Detail-level counterpart of SelectByGServiceStatementIDTop, with the same three possible
        /// results: null, DBNull.Value or a boxed value.
        /// </summary>
        public static object SelectByGServiceStatementDetailIDTop(Guid gServiceStatementDetailID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectByGServiceStatementDetailIDTop";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);
            object o;
            try
            {
                o = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return o;
        }

        /// <summary>
        /// Loads every row the procedure returns into models; an empty result set yields an empty
        /// list.
        /// </summary>
        public static List<OperatorContractModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction
            sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            var operatorcontractModelList = new List<OperatorContractModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    operatorcontractModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return operatorcontractModelList;
        }

        /// <summary>
        /// Sends every field of the model, including both keys and all three prices. Values the
        /// caller leaves at their defaults reach the procedure as those defaults, with default
        /// Guids sent as DBNull. A model loaded through Select and then edited keeps the untouched
        /// fields as they were read.
        /// </summary>
        public static void Update(OperatorContractModel operatorcontractModel, SqlConnection SqlCon =
            null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (operatorcontractModel.GOperatorContractID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", operatorcontractModel.GOperatorContractID);
            // The int key is sent unchanged alongside the Guid key and has no DBNull mapping.
            sqlCmd.Parameters.AddWithValue("@OperatorContractID", operatorcontractModel.OperatorContractID);
            if (operatorcontractModel.GServiceStatementID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID",
                    operatorcontractModel.GServiceStatementID);
            if (operatorcontractModel.GServiceStatementDetailID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID",
                    operatorcontractModel.GServiceStatementDetailID);
            if (operatorcontractModel.GOperatorID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GOperatorID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GOperatorID", operatorcontractModel.GOperatorID);
            sqlCmd.Parameters.AddWithValue("@ServicePrice", operatorcontractModel.ServicePrice);
            sqlCmd.Parameters.AddWithValue("@FixPrice", operatorcontractModel.FixPrice);
            sqlCmd.Parameters.AddWithValue("@ServicePercent", operatorcontractModel.ServicePercent);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes one contract by Guid, sending a default Guid as DBNull. The affected-row count
        /// is not returned.
        /// </summary>
        public static void Delete(Guid gOperatorContractID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gOperatorContractID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GOperatorContractID", gOperatorContractID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes the rows the procedure matches for one statement Guid; it is the delete
        /// counterpart of SelectByGServiceStatementID, and its row count is not returned.
        /// </summary>
        public static void DeleteByGServiceStatementID(Guid gServiceStatementID, SqlConnection
            SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractDeleteByGServiceStatementID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Detail-level counterpart of DeleteByGServiceStatementID, with a default Guid likewise
        /// sent as DBNull.
        /// </summary>
        public static void DeleteByGServiceStatementDetailID(Guid gServiceStatementDetailID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OperatorContractDeleteByGServiceStatementDetailID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
