/*
 * Reads and writes OperatorContract rows, each carrying the ids of an operator, a service
 * statement and a statement detail along with a service price, a fixed price and a service
 * percent. Each public method configures a command through DorsanexConnectionManager, calls one
 * stored procedure, and releases the connection in a finally block through CloseConnection with
 * the caller's transaction. ConvertDataRowToObject turns rows into OperatorContractModel objects
 * and also fills OperatorCode and OperatorName, which insert and update never send. Every GUID
 * parameter in this file maps Guid.Empty to DBNull, so an unset id reaches the procedure as NULL.
 */
using System;
using DORSANEX.CRMDAL;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace DORSANEX.Data
{
    /// <summary>
    /// OperatorContractDAL 的摘要描述
    /// </summary>
    public sealed class OperatorContractDAL
    {
        /// <summary>
        /// Private constructor: the class only exposes static members, so no instance can be
        /// created.
        /// </summary>
        private OperatorContractDAL()
        {

        }

        /// <summary>
        /// 轉換物件
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        private static DORSANEX.Model.OperatorContractModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Every column except OperatorCode and OperatorName is tested for DBNull and keeps the
            // model default when NULL; those two become an empty string through DBNull.ToString.
            // Decimal and integer values are parsed from their text and GUIDs go through the
            // Guid(string) constructor, so each column must hold text those parsers accept or the
            // call throws.
            DORSANEX.Model.OperatorContractModel OperatorContractValue = new DORSANEX.Model.OperatorContractModel();

            // OperatorContract.GOperatorContractID
            if (iDataReader["GOperatorContractID"] != DBNull.Value)
                OperatorContractValue.GOperatorContractID = new System.Guid(iDataReader["GOperatorContractID"].ToString());

            // OperatorContract.OperatorContractID
            if (iDataReader["OperatorContractID"] != DBNull.Value)
                OperatorContractValue.OperatorContractID = Int32.Parse(iDataReader["OperatorContractID"].ToString());

            // OperatorContract.GServiceStatementID
            if (iDataReader["GServiceStatementID"] != DBNull.Value)
                OperatorContractValue.GServiceStatementID = new System.Guid(iDataReader["GServiceStatementID"].ToString());

            // OperatorContract.GServiceStatementDetailID
            if (iDataReader["GServiceStatementDetailID"] != DBNull.Value)
                OperatorContractValue.GServiceStatementDetailID = new System.Guid(iDataReader["GServiceStatementDetailID"].ToString());

            // OperatorContract.GOperatorID
            if (iDataReader["GOperatorID"] != DBNull.Value)
                OperatorContractValue.GOperatorID = new System.Guid(iDataReader["GOperatorID"].ToString());

            // OperatorContract.ServicePrice
            if (iDataReader["ServicePrice"] != DBNull.Value)
                OperatorContractValue.ServicePrice = decimal.Parse(iDataReader["ServicePrice"].ToString());

            // OperatorContract.FixPrice
            if (iDataReader["FixPrice"] != DBNull.Value)
                OperatorContractValue.FixPrice = decimal.Parse(iDataReader["FixPrice"].ToString());

            // OperatorContract.ServicePercent
            if (iDataReader["ServicePercent"] != DBNull.Value)
                OperatorContractValue.ServicePercent = decimal.Parse(iDataReader["ServicePercent"].ToString());

            // OperatorContract.OperatorCode
            OperatorContractValue.OperatorCode = iDataReader["OperatorCode"].ToString();

            // OperatorContract.OperatorName
            OperatorContractValue.OperatorName = iDataReader["OperatorName"].ToString();

            return OperatorContractValue;
        }

        /// <summary>
        /// Inserts a contract and returns the GUID the procedure yields as its first result column.
        /// Only the three linked ids and the three amounts are sent, so GOperatorContractID and
        /// OperatorContractID come from the database side.
        /// </summary>
        public static System.Guid Insert(DORSANEX.Model.OperatorContractModel operatorcontractModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // Guid.Empty is sent as NULL for each of the three linked ids, which lets a caller
            // leave any of them unset.
            if (operatorcontractModel.GServiceStatementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementID", operatorcontractModel.GServiceStatementID);
            if (operatorcontractModel.GServiceStatementDetailID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", operatorcontractModel.GServiceStatementDetailID);
            if (operatorcontractModel.GOperatorID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GOperatorID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GOperatorID", operatorcontractModel.GOperatorID);
            // The amounts are sent unchanged and, unlike the ids, have no NULL mapping.
            cmd.Parameters.AddWithValue("@ServicePrice", operatorcontractModel.ServicePrice);
            cmd.Parameters.AddWithValue("@FixPrice", operatorcontractModel.FixPrice);
            cmd.Parameters.AddWithValue("@ServicePercent", operatorcontractModel.ServicePercent);

            System.Guid newGUID;
            try
            {
                // If the procedure returns no row, ExecuteScalar gives null, Convert.ToString
                // makes it an empty string, and the Guid constructor throws FormatException once
                // the finally block has run.
                newGUID = new System.Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return newGUID;
        }

        /// <summary>
        /// Looks up one contract by its GUID, sending Guid.Empty as NULL. Returns the first row's
        /// model, or null when the procedure returns no row.
        /// </summary>
        public static DORSANEX.Model.OperatorContractModel Select(System.Guid gOperatorContractID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gOperatorContractID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GOperatorContractID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GOperatorContractID", gOperatorContractID);

            IDataReader idr = null;
            DORSANEX.Model.OperatorContractModel obj = null;
            try
            {
                idr = cmd.ExecuteReader();

                // idr.Read() 一個實例只能使用一次
                if (idr.Read())
                    obj = ConvertDataRowToObject(idr);
            }
            finally
            {
                // The reader is closed before the connection is released, and only when
                // ExecuteReader returned one.
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return obj;
        }

        /// <summary>
        /// Overload keyed by the integer OperatorContractID, using a different procedure. A call
        /// with an int argument binds here and a Guid argument binds to the overload above; it
        /// gives the same null result when no row is found.
        /// </summary>
        public static DORSANEX.Model.OperatorContractModel Select(Int32 operatorContractID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectByOperatorContractId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@OperatorContractID", operatorContractID);

            IDataReader idr = null;
            DORSANEX.Model.OperatorContractModel obj = null;
            try
            {
                idr = cmd.ExecuteReader();

                // idr.Read() 一個實例只能使用一次
                if (idr.Read())
                    obj = ConvertDataRowToObject(idr);
            }
            finally
            {
                // Same release order as the GUID overload: reader first, then CloseConnection.
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return obj;
        }

        /// <summary>
        /// 依運務報表編號查詢
        /// </summary>
        /// <param name="gServiceStatementID"></param>
        /// <returns></returns>
        public static List<DORSANEX.Model.OperatorContractModel> SelectByGServiceStatementID(System.Guid gServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Returns every contract row the procedure yields for one statement GUID, in the order
            // the procedure returns them. The list is empty, not null, when nothing matches.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectByGServiceStatementID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);

            List<DORSANEX.Model.OperatorContractModel> objs = new List<DORSANEX.Model.OperatorContractModel>();

            try
            {
                // The using block disposes the reader even if ConvertDataRowToObject throws part
                // way through, which the explicit Close below would not reach. Calling Close and
                // then Dispose on the same reader does no harm.
                using (IDataReader idr = cmd.ExecuteReader())
                {
                    while (idr.Read())
                        objs.Add(ConvertDataRowToObject(idr));
                    idr.Close();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return objs;
        }

        /// <summary>
        /// 依運務報表明細編號查詢
        /// </summary>
        /// <param name="gServiceStatementDetailID"></param>
        /// <returns></returns>
        public static List<DORSANEX.Model.OperatorContractModel> SelectByGServiceStatementDetailID(Guid gServiceStatementDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Same pattern as the statement lookup above, keyed on the statement detail GUID, with
            // an empty list when nothing matches.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectByGServiceStatementDetailID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);

            List<DORSANEX.Model.OperatorContractModel> objs = new List<DORSANEX.Model.OperatorContractModel>();

            try
            {
                using (IDataReader idr = cmd.ExecuteReader())
                {
                    while (idr.Read())
                        objs.Add(ConvertDataRowToObject(idr));
                    idr.Close();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return objs;
        }

        /// <summary>
        /// 依運務報表編號查詢
        /// </summary>
        /// <param name="gServiceStatementID"></param>
        /// <returns></returns>
        public static object SelectByGServiceStatementIDTop(System.Guid gServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Returns the raw first column of the first row from
            // usp_OperatorContractSelectByGServiceStatementIDTop without converting it. The value
            // is null when no row comes back and DBNull.Value when that column is NULL, so callers
            // must test for both before casting.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectByGServiceStatementIDTop";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);

            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return result;
        }

        /// <summary>
        /// 依運務報表明細編號查詢
        /// </summary>
        /// <param name="gServiceStatementDetailID"></param>
        /// <returns></returns>
        public static object SelectByGServiceStatementDetailIDTop(Guid gServiceStatementDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Detail-keyed twin of SelectByGServiceStatementIDTop, with the same null and DBNull
            // results to test for.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectByGServiceStatementDetailIDTop";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);

            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return result;
        }

        /// <summary>
        /// 取得全部OperatorContract
        /// </summary>
        /// <returns></returns>
        public static List<DORSANEX.Model.OperatorContractModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Loads every row usp_OperatorContractSelectAll returns. Unlike the keyed list
            // methods, it closes the reader by hand in finally rather than with using, which has
            // the same effect when an exception is thrown.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            List<DORSANEX.Model.OperatorContractModel> objs = new List<DORSANEX.Model.OperatorContractModel>();
            IDataReader idr = null;
            try
            {
                idr = cmd.ExecuteReader();
                while (idr.Read())
                    objs.Add(ConvertDataRowToObject(idr));
            }
            finally
            {
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return objs;
        }

        /// <summary>
        /// Sends both keys, the three linked ids and the three amounts, with every Guid.Empty going
        /// as NULL. An unset GOperatorContractID therefore reaches the procedure as a NULL key. The
        /// affected-row count is not read.
        /// </summary>
        public static void Update(DORSANEX.Model.OperatorContractModel operatorcontractModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // OperatorContractModel.GOperatorContractID
            if (operatorcontractModel.GOperatorContractID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GOperatorContractID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GOperatorContractID", operatorcontractModel.GOperatorContractID);
            // OperatorContractModel.OperatorContractID
            cmd.Parameters.AddWithValue("@OperatorContractID", operatorcontractModel.OperatorContractID);
            // OperatorContractModel.GServiceStatementID
            if (operatorcontractModel.GServiceStatementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementID", operatorcontractModel.GServiceStatementID);
            // OperatorContractModel.GServiceStatementDetailID
            if (operatorcontractModel.GServiceStatementDetailID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", operatorcontractModel.GServiceStatementDetailID);
            // OperatorContractModel.GOperatorID
            if (operatorcontractModel.GOperatorID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GOperatorID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GOperatorID", operatorcontractModel.GOperatorID);
            // OperatorContractModel.ServicePrice
            cmd.Parameters.AddWithValue("@ServicePrice", operatorcontractModel.ServicePrice);
            // OperatorContractModel.FixPrice
            cmd.Parameters.AddWithValue("@FixPrice", operatorcontractModel.FixPrice);
            // OperatorContractModel.ServicePercent
            cmd.Parameters.AddWithValue("@ServicePercent", operatorcontractModel.ServicePercent);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes one contract by GUID, sending Guid.Empty as NULL. No affected-row count is read,
        /// so deleting an id that does not exist raises no error.
        /// </summary>
        public static void Delete(System.Guid gOperatorContractID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gOperatorContractID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GOperatorContractID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GOperatorContractID", gOperatorContractID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// 依運務報表編號刪除
        /// </summary>
        /// <param name="gServiceStatementID"></param>
        public static void DeleteByGServiceStatementID(System.Guid gServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Removes in one call the contracts the procedure matches for a statement GUID,
            // sending Guid.Empty as NULL.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractDeleteByGServiceStatementID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// 依運務報表明細編號刪除
        /// </summary>
        /// <param name="gServiceStatementDetailID"></param>
        public static void DeleteByGServiceStatementDetailID(System.Guid gServiceStatementDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Removes the contracts the procedure matches for a statement detail GUID, sending
            // Guid.Empty as NULL; the affected-row count is not read.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_OperatorContractDeleteByGServiceStatementDetailID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementDetailID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);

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
}
