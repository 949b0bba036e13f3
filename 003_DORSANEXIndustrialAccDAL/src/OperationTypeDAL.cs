/*
 * Reads and writes operation-type rows through usp_OperationType stored procedures, mapping each
 * row to an OperationTypeModel of a byte code and a name. Select, Update and Delete are keyed by
 * the byte code. Insert sends only the name and parses the procedure's scalar as a Guid. Each
 * method builds its command through ConfigureCommand from the optional connection, transaction and
 * database name. It then passes the connection and transaction to CloseConnection after running.
 */
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;
using System;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds only static methods; the private constructor prevents instances.
    /// </summary>
    public sealed class OperationTypeDAL
    {
        private OperationTypeDAL()
        {
        }

        private static OperationTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            OperationTypeModel operationType = new OperationTypeModel();
            // byte.Parse accepts only 0 to 255, so a stored code of 300 would throw
            // OverflowException. A null code, read as "", throws FormatException.
            operationType.OperationTypeCode = byte.Parse(iDataReader["OperationTypeCode"].ToString());
            operationType.OperationTypeName = iDataReader["OperationTypeName"].ToString();
            return operationType;
        }

        public static Guid Insert(string operationTypeName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_OperationTypeInsert";
            command.CommandType = CommandType.StoredProcedure;
            

            command.Parameters.AddWithValue("@OperationTypeName", operationTypeName);
            // The scalar's text must parse as a Guid; a null result throws NullReferenceException
            // before any value is returned.
            Guid tmpResult = new Guid(command.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return tmpResult;
        }

        /// <summary>
        /// Takes a byte, so callers can ask only for codes 0 to 255, and AddWithValue sends it as a
        /// tinyint parameter. Returns null when no row matches, and only the first row is mapped.
        /// </summary>
        public static OperationTypeModel Select(byte operationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            OperationTypeModel operationType = null;
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_OperationTypeSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@OperationTypeCode", operationTypeCode);
            try
            {
                using (IDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read()) operationType = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return operationType;
        }

        public static List<OperationTypeModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_OperationTypeSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<OperationTypeModel> tmpResult = new List<OperationTypeModel>();
            try
            {
                // The reader is disposed at the end of the using block, before finally closes the
                // connection. All rows are returned in the procedure's order, or an empty list
                // when there are none.
                using (IDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read()) tmpResult.Add(ConvertDataRowToObject(dr));
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return tmpResult;
        }

        /// <summary>
        /// Renames the operation type picked by operationTypeCode; the affected-row count is
        /// discarded, so an unknown code raises nothing.
        /// </summary>
        public static void Update(byte operationTypeCode, string operationTypeName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_OperationTypeUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@OperationTypeCode", operationTypeCode);
            command.Parameters.AddWithValue("@OperationTypeName", operationTypeName);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Deletes by byte code in a single procedure call that returns no result to the caller.
        /// </summary>
        public static void Delete(byte operationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_OperationTypeDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@OperationTypeCode", operationTypeCode);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
