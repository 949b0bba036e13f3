/*
 * Maps calendar-day rows returned by stored procedures to CalenderModel objects, and sends one
 * day's values to stored procedures for insert, update and delete. The read methods run a
 * procedure, pass each row to ConvertDataRowToObject and collect the results. The write methods
 * bind each value as a named parameter. Every public method builds its command with
 * DorsanexConnectionManager.ConfigureCommand and ends by passing the command's connection and the
 * caller's transaction to CloseConnection. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;


namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Data access for calendar days; every method takes an optional connection, transaction and
    /// database name and hands them to DorsanexConnectionManager.ConfigureCommand.
    /// </summary>
    public sealed class CalenderDAL
    {
        /// <summary>
        /// Builds one CalenderModel from the reader's current row, so the caller must already have
        /// had Read return true. Only GCalenderId is checked for DBNull. CalenderId, CalenderYear,
        /// CalenderMonth, DateOfYear and Holiday are parsed from their ToString text, so a DBNull
        /// in any of them makes the parse throw and the whole select fails.
        /// </summary>
        private static CalenderModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var domainObject = new CalenderModel();

            if (iDataReader["GCalenderId"] != DBNull.Value)
                domainObject.GCalenderId = new Guid(iDataReader["GCalenderId"].ToString());

            domainObject.CalenderId = Int32.Parse(iDataReader["CalenderId"].ToString());
            // CalenderYear is parsed as Int16, so a stored value outside -32768..32767 throws
            // OverflowException, while SelectByCalenderYear_And_CalenderMounth filters with an
            // Int32.
            domainObject.CalenderYear = Int16.Parse(iDataReader["CalenderYear"].ToString());
            domainObject.CalenderMonth = Int32.Parse(iDataReader["CalenderMonth"].ToString());
            // DateOfYear round-trips through ToString and DateTime.Parse under the current
            // culture. ShamsiDateOfYear is then derived from the parsed value, not read from a
            // column.
            domainObject.DateOfYear = DateTime.Parse(iDataReader["DateOfYear"].ToString());
            domainObject.ShamsiDateOfYear = DORSANEX.CommonLibrary.AHelper.ToShamsi(domainObject.DateOfYear);
            domainObject.DayOfWeek = iDataReader["DayOfWeek"].ToString();
            // A bit column's value prints as True or False, which Boolean.Parse accepts.
            domainObject.Holiday = Boolean.Parse(iDataReader["Holiday"].ToString());
            domainObject.Descriptopn = iDataReader["Descriptopn"].ToString();
            domainObject.MonthName = iDataReader["MonthName"].ToString();

            return domainObject;
        }

        /// <summary>
        /// Adds one day through usp_CalenderInsert and returns the Guid from the first column of
        /// the first row the procedure yields. That text must be in a Guid format, or the Guid
        /// constructor throws FormatException.
        /// </summary>
        public static Guid Insert(short calenderYear, int calenderMonth, DateTime dateOfYear, string dayOfWeek, bool holiday, string descriptopn, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlCommand.CommandText = "usp_CalenderInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            sqlCommand.Parameters.AddWithValue("@CalenderYear", calenderYear);
            sqlCommand.Parameters.AddWithValue("@CalenderMonth", calenderMonth);
            sqlCommand.Parameters.AddWithValue("@DateOfYear", dateOfYear);
            sqlCommand.Parameters.AddWithValue("@DayOfWeek", dayOfWeek);
            sqlCommand.Parameters.AddWithValue("@Holiday", holiday);
            sqlCommand.Parameters.AddWithValue("@Descriptopn", descriptopn);

            // ExecuteScalar returns null when no row comes back, and ToString on it throws; the
            // connection is still closed in the finally block.
            Guid newId;
            try
            {
                newId = new Guid(sqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return newId;
        }

        /// <summary>
        /// Looks up one day by its Guid and returns null when the procedure yields no row. If
        /// several rows come back, only the first is mapped.
        /// </summary>
        public static CalenderModel Select(Guid GCalenderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            CalenderModel CalenderModel = null;

            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlCommand.CommandText = "usp_CalenderSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            sqlCommand.Parameters.AddWithValue("@CalenderId", GCalenderId);

            IDataReader iDataReader = sqlCommand.ExecuteReader();
            if (iDataReader.Read())
                CalenderModel = ConvertDataRowToObject(iDataReader);
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return CalenderModel;
        }

        /// <summary>
        /// Returns every row usp_CalenderSelectAll produces, in the procedure's order. An empty
        /// result gives an empty list, never null.
        /// </summary>
        public static List<CalenderModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")

        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CalenderSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var lstCalenderModel = new List<CalenderModel>();
            var iDataReader = sqlCommand.ExecuteReader();
            while (iDataReader.Read())
                lstCalenderModel.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return lstCalenderModel;
        }

        /// <summary>
        /// Uses the same mapping loop as SelectAll. Every column ConvertDataRowToObject reads must
        /// be in this procedure's result, or the reader's indexer throws IndexOutOfRangeException.
        /// </summary>
        public static List<CalenderModel> SelectDistinct(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CalenderSelectDistinct";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var lstCalenderModelDistinct = new List<CalenderModel>();
            var iDataReader = sqlCommand.ExecuteReader();
            while (iDataReader.Read())
                lstCalenderModelDistinct.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return lstCalenderModelDistinct;
        }

        /// <summary>
        /// Returns the days of one year and month. Both filters are sent as Int32 parameters, while
        /// Insert and Update send CalenderYear as short.
        /// </summary>
        public static List<CalenderModel> SelectByCalenderYear_And_CalenderMounth(Int32 calenderYear, Int32 calenderMonth, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CalenderSelectByCalenderYear_And_CalenderMounth";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var lstCalenderModel = new List<CalenderModel>();
            sqlCommand.Parameters.AddWithValue("@CalenderYear", calenderYear);
            sqlCommand.Parameters.AddWithValue("@CalenderMonth", calenderMonth);

            var iDataReader = sqlCommand.ExecuteReader();
            while (iDataReader.Read())
                lstCalenderModel.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return lstCalenderModel;
        }

        /// <summary>
        /// Overwrites the row identified by GCalenderId with all six values. ExecuteNonQuery's
        /// affected-row count is discarded, so the method does not check whether any row matched.
        /// </summary>
        public static void Update(Guid GCalenderId, short calenderYear, int calenderMonth, DateTime dateOfYear, string dayOfWeek, bool holiday, string descriptopn, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlCommand.CommandText = "usp_CalenderUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            sqlCommand.Parameters.AddWithValue("@GCalenderId", GCalenderId);
            sqlCommand.Parameters.AddWithValue("@CalenderYear", calenderYear);
            sqlCommand.Parameters.AddWithValue("@CalenderMonth", calenderMonth);
            sqlCommand.Parameters.AddWithValue("@DateOfYear", dateOfYear);
            sqlCommand.Parameters.AddWithValue("@DayOfWeek", dayOfWeek);
            sqlCommand.Parameters.AddWithValue("@Holiday", holiday);
            sqlCommand.Parameters.AddWithValue("@Descriptopn", descriptopn);

            sqlCommand.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }

        /// <summary>
        /// Removes the day with the given Guid through usp_CalenderDelete. As in Update, the
        /// affected-row count is not checked.
        /// </summary>
        public static void Delete(Guid GCalenderId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CalenderDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            sqlCommand.Parameters.AddWithValue("@GCalenderId", GCalenderId);


            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
    }
}
