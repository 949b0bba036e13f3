/*
 * Reads and writes month rows through usp_Month stored procedures, mapping each row to a
 * MonthModel of code and name. Select, Update and Delete are keyed by the integer MonthCode.
 * Insert sends only a name and parses the procedure's scalar result as a Guid. Each method
 * configures its command from the optional connection, transaction and database name, and hands
 * the connection and transaction to CloseConnection when done.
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
    public sealed class MonthDAL
    {
        private MonthDAL()
        {
        }

        /// <summary>
        /// Reads only MonthCode and MonthName. A null MonthCode becomes "" and int.Parse throws
        /// FormatException, while a null name simply becomes "".
        /// </summary>
        private static MonthModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            MonthModel month = new MonthModel();
            month.MonthCode = int.Parse(iDataReader["MonthCode"].ToString());
            month.MonthName = iDataReader["MonthName"].ToString();
            return month;
        }

        public static Guid Insert(string monthName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MonthInsert";
            command.CommandType = CommandType.StoredProcedure;
            

            command.Parameters.AddWithValue("@MonthName", monthName);
            // The first column of the first row is read as text and must parse as a Guid; a null
            // result throws NullReferenceException before any value is returned.
            Guid tmpResult = new Guid(command.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return tmpResult;
        }

        public static MonthModel Select(int monthCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            MonthModel month = null;
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MonthSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@MonthCode", monthCode);
            try
            {
                // The reader is disposed before the finally block, so it is already closed when
                // CloseConnection runs; a MonthCode with no matching row yields null.
                using (IDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read()) month = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return month;
        }

        public static List<MonthModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MonthSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<MonthModel> tmpResult = new List<MonthModel>();
            try
            {
                // Collects every row in the procedure's order; an empty table gives an empty list
                // rather than null.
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
        /// MonthCode picks the row and monthName is its new name; nothing is returned, so a code
        /// that matches no row is not reported.
        /// </summary>
        public static void Update(int monthCode, string monthName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MonthUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@MonthCode", monthCode);
            command.Parameters.AddWithValue("@MonthName", monthName);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Deletes by MonthCode in a single procedure call; the affected-row count is discarded.
        /// </summary>
        public static void Delete(int monthCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MonthDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@MonthCode", monthCode);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
