/*
 * Persists weekly schedule detail rows through stored procedures; each row ties a schedule master
 * to a day value, a work shift, and a date and hour range. Unlike the model-based DAL classes,
 * Insert and Update take each field as a separate argument and pass it straight through, with no
 * null or Guid.Empty substitution. Reads go through ConvertDataRowToObject, which parses every key
 * and date column without DBNull checks. Each method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and returns the connection through CloseConnection
 * with sqlTran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class WeeklyScheduleDetailDAL
    {
        #region Constructors
        private WeeklyScheduleDetailDAL()
        {
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Parses each column from its text form with no DBNull guard, so a NULL in any ID or date
        /// column makes int.Parse, new Guid or DateTime.Parse throw FormatException. Only the
        /// string columns tolerate NULL, which they turn into empty strings.
        /// </summary>
        private static WeeklyScheduleDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var  weeklyScheduleDetail = new WeeklyScheduleDetailModel();
                      weeklyScheduleDetail.WeeklyScheduleDetailId = int.Parse(iDataReader["WeeklyScheduleDetailId"].ToString());
                      weeklyScheduleDetail.GWeeklyScheduleDetailId = new Guid(iDataReader["GWeeklyScheduleDetailId"].ToString());
                      weeklyScheduleDetail.GWeeklyScheduleMasterId = new Guid(iDataReader["GWeeklyScheduleMasterId"].ToString());
                      weeklyScheduleDetail.DayWeek =  iDataReader["DayWeek"].ToString();
                      weeklyScheduleDetail.GWorkShiftId = new Guid(iDataReader["GWorkShiftId"].ToString());
                      weeklyScheduleDetail.WorkShiftTitle =  iDataReader["WorkShiftTitle"].ToString();
                      // The dates go through ToString and DateTime.Parse under the current
                      // culture. The default text form keeps only whole seconds, so a stored
                      // 08:30:15.250 comes back as 08:30:15.
                      weeklyScheduleDetail.FromDate = DateTime.Parse(iDataReader["FromDate"].ToString());
                      weeklyScheduleDetail.ToDate = DateTime.Parse(iDataReader["ToDate"].ToString());
                      weeklyScheduleDetail.FromHour =  iDataReader["FromHour"].ToString();
                      weeklyScheduleDetail.ToHour =  iDataReader["ToHour"].ToString();
                      weeklyScheduleDetail.TimeCount =  iDataReader["TimeCount"].ToString();
                      return weeklyScheduleDetail;
            
        }
        #endregion

        /// <summary>
        /// Every argument is added as given. A null string leaves the parameter's Value null, which
        /// ADO.NET does not send, so either the procedure's own default applies or the call fails
        /// for a missing parameter. Guid.Empty is sent as an actual empty Guid rather than NULL.
        /// </summary>
        public static Guid Insert(Guid GWeeklyScheduleMasterId , string dayWeek , Guid GWorkShiftId , DateTime fromDate , DateTime toDate , string fromHour , string toHour , string timeCount, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailInsert";

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
                              cmd.Parameters.AddWithValue("@DayWeek", dayWeek);
                              cmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
                              cmd.Parameters.AddWithValue("@FromDate", fromDate);
                              cmd.Parameters.AddWithValue("@ToDate", toDate);
                              cmd.Parameters.AddWithValue("@FromHour", fromHour);
                              cmd.Parameters.AddWithValue("@ToHour", toHour);
                              cmd.Parameters.AddWithValue("@TimeCount", timeCount);
            
            // The new detail's Guid is parsed from the scalar's text. A null result throws
            // NullReferenceException, and a DBNull result yields an empty string that new Guid
            // rejects.
            Guid retOut= new Guid( cmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return retOut;
        }

		/// <summary>
		/// Returns null when no row matches. The reader is closed explicitly here, before
		/// CloseConnection is called.
		/// </summary>
		public static WeeklyScheduleDetailModel Select(Guid GWeeklyScheduleDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelect";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            
			WeeklyScheduleDetailModel paramOut = null;

			IDataReader iDataReader = cmd.ExecuteReader();
			if (iDataReader.Read())
				paramOut = ConvertDataRowToObject(iDataReader);

            // Closing the connection also ends the reader. With a caller-owned sqlTran, though,
            // the connection stays open, so the reader is closed here first.
			iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return paramOut;
		}

		/// <summary>
		/// Returns all detail rows of one master as models, or an empty list when there are none.
		/// </summary>
		public static List<WeeklyScheduleDetailModel> SelectByWeeklyScheduleMasterId(Guid GWeeklyScheduleMasterId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelectByWeeklyScheduleMasterId";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            
			var paramOut = new List<WeeklyScheduleDetailModel>();

			IDataReader iDataReader = cmd.ExecuteReader();
			while (iDataReader.Read())
				paramOut.Add(ConvertDataRowToObject(iDataReader));

			iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return paramOut;
		}

        

		/// <summary>
		/// Returns the rows for one work shift as a DataSet rather than as models, so NULL columns
		/// stay DBNull.
		/// </summary>
		public static DataSet SelectByWorkShiftId(Guid GWorkShiftId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelectByWorkShiftId";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            var dsOut = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return dsOut;
		}

		/// <summary>
		/// Returns ExecuteScalar's raw value from the Top procedure: the first column of the first
		/// row, null when there are no rows, or DBNull for a NULL cell.
		/// </summary>
		public static object SelectByWeeklyScheduleMasterIdTop(Guid GWeeklyScheduleMasterId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelectByWeeklyScheduleMasterIdTop";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            
			object countOutput = cmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return countOutput;
		}

		/// <summary>
		/// Has the same return contract as SelectByWeeklyScheduleMasterIdTop, keyed on the work
		/// shift.
		/// </summary>
		public static object SelectByWorkShiftIdTop(Guid GWorkShiftId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelectByWorkShiftIdTop";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            
			object countOutput = cmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return countOutput;
		}

		

		/// <summary>
		/// Loads every detail row as a model. A single row with a NULL ID or date column makes the
		/// whole call throw, because ConvertDataRowToObject has no DBNull handling.
		/// </summary>
		public static List<WeeklyScheduleDetailModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailSelectAll";

            cmd.CommandType = CommandType.StoredProcedure;
            
			var paramOut = new List<WeeklyScheduleDetailModel>();

			IDataReader iDataReader = cmd.ExecuteReader();
			while (iDataReader.Read())
				paramOut.Add(ConvertDataRowToObject(iDataReader));

			iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return paramOut;
		}

		/// <summary>
		/// Sends the detail key first, then the same fields as Insert, all passed through
		/// unchanged. Insert's rule for null strings therefore applies here too.
		/// </summary>
		public static void Update(Guid GWeeklyScheduleDetailId, Guid GWeeklyScheduleMasterId , string dayWeek , Guid GWorkShiftId , DateTime fromDate , DateTime toDate , string fromHour , string toHour , string timeCount, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailUpdate";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            cmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
                              cmd.Parameters.AddWithValue("@DayWeek", dayWeek);
                              cmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
                              cmd.Parameters.AddWithValue("@FromDate", fromDate);
                              cmd.Parameters.AddWithValue("@ToDate", toDate);
                              cmd.Parameters.AddWithValue("@FromHour", fromHour);
                              cmd.Parameters.AddWithValue("@ToHour", toHour);
                              cmd.Parameters.AddWithValue("@TimeCount", timeCount);
            
			cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);;
		}

		/// <summary>
		/// Deletes one detail by its Guid. The affected-row count is discarded, so this method does
		/// not report whether any row matched.
		/// </summary>
		public static void Delete(Guid GWeeklyScheduleDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailDelete";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            
			cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
		}

		/// <summary>
		/// Removes every detail the procedure deletes for one master. DeleteByWorkShiftId below
		/// does the same, keyed on the work shift.
		/// </summary>
		public static void DeleteByWeeklyScheduleMasterId(Guid GWeeklyScheduleMasterId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailDeleteByWeeklyScheduleMasterId";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
		}

		public static void DeleteByWorkShiftId(Guid GWorkShiftId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_WeeklyScheduleDetailDeleteByWorkShiftId";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            
			cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
		}

   }
}
