using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// This class provided fundamental operation for WeeklyScheduleSubDetail
    /// User CANNOT invoke any method in this class
    /// Methods in this class has SIMILAR name to BusinessLogic layer also to DataAccess layer
    /// This class is part of Data Access Layer
    /// operation in these method is work on DataBase
    /// </summary>
    public sealed class WeeklyScheduleSubDetailDAL
    {
        /// <summary>
        /// The private constructor stops instances being created; all members are static.
        /// </summary>
        private WeeklyScheduleSubDetailDAL()
        {
        }
        /// <summary>
        /// Maps one break entry row, including PauseTitle and PauseCode. Every select procedure
        /// that uses this mapper must return those pause columns as well.
        /// </summary>
        private static WeeklyScheduleSubDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            WeeklyScheduleSubDetailModel weeklyScheduleSubDetail = new WeeklyScheduleSubDetailModel();

            // The id and the three Guid columns must be non-null. An empty string from DBNull
            // makes int.Parse or new Guid throw.
            weeklyScheduleSubDetail.WeeklyScheduleSubDetailId = int.Parse(iDataReader["WeeklyScheduleSubDetailId"].ToString());
            weeklyScheduleSubDetail.GWeeklyScheduleSubDetailId = new Guid(iDataReader["GWeeklyScheduleSubDetailId"].ToString());
            weeklyScheduleSubDetail.GWeeklyScheduleDetailId = new Guid(iDataReader["GWeeklyScheduleDetailId"].ToString());
            weeklyScheduleSubDetail.GPauseId = new Guid(iDataReader["GPauseId"].ToString());
            // FromHour, ToHour and TimeCount are kept as text exactly as stored; no time parsing
            // is done here.
            weeklyScheduleSubDetail.FromHour = iDataReader["FromHour"].ToString();
            weeklyScheduleSubDetail.ToHour = iDataReader["ToHour"].ToString();
            weeklyScheduleSubDetail.TimeCount = iDataReader["TimeCount"].ToString();
            weeklyScheduleSubDetail.PauseTitle = iDataReader["PauseTitle"].ToString();
            weeklyScheduleSubDetail.PauseCode = iDataReader["PauseCode"].ToString();

            return weeklyScheduleSubDetail;


        }
        /// <summary>
        /// this method Insert a new row in WeeklyScheduleSubDetail table
        /// </summary>
        /// <param name="fromHour">WeeklyScheduleSubDetail fromHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="toHour">WeeklyScheduleSubDetail toHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="timeCount">WeeklyScheduleSubDetail timeCount (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static Guid Insert(Guid GWeeklyScheduleDetailId, Guid GPauseId, string fromHour, string toHour, string timeCount, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // A break entry belongs to one WeeklyScheduleDetail and one pause. Both Guids are
            // passed through without a check in this class.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            sqlcmd.Parameters.AddWithValue("@GPauseId", GPauseId);
            sqlcmd.Parameters.AddWithValue("@FromHour", fromHour);
            sqlcmd.Parameters.AddWithValue("@ToHour", toHour);
            sqlcmd.Parameters.AddWithValue("@TimeCount", timeCount);

            // The procedure must return the new Guid in the first column of the first row; no row
            // means null and then a NullReferenceException.
            Guid iID;
            try
            {
                iID = new Guid(sqlcmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }

            return iID;
        }

        /// <summary>
        /// This method select one row of WeeklyScheduleSubDetail 
        /// This method find row using primary key 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static WeeklyScheduleSubDetailModel Select(Guid GWeeklyScheduleSubDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Stays null when no row matches the id.
            WeeklyScheduleSubDetailModel weeklyScheduleSubDetail = null;
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;


            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleSubDetailId", GWeeklyScheduleSubDetailId);
            try
            {
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                {
                    // Only the first returned row is mapped.
                    if (iDataReader.Read()) weeklyScheduleSubDetail = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }

            return weeklyScheduleSubDetail;
        }
        /// <summary>
        /// This method select the rows of WeeklyScheduleSubDetail 
        /// that belong to one WeeklyScheduleDetail 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static List<WeeklyScheduleSubDetailModel> SelectByWeeklyScheduleDetailId(Guid GWeeklyScheduleDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelectByWeeklyScheduleDetailId";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);

            // An empty list, not null, is returned when the detail has no break entries.
            List<WeeklyScheduleSubDetailModel> colWeeklyScheduleSubDetail = new List<WeeklyScheduleSubDetailModel>();
            // All rows are read before CloseConnection, because the reader depends on the open
            // connection.
            try
            {
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                {
                    while (iDataReader.Read()) colWeeklyScheduleSubDetail.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return colWeeklyScheduleSubDetail;
        }

        /// <summary>
        /// This method select the rows of WeeklyScheduleSubDetail 
        /// that use one pause 
        /// </summary>
        public static DataSet SelectByPauseId(Guid GPauseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelectByPauseId";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // The parameter is sent as @PauseId, while the other pause methods here send
            // @GPauseId. The procedure's parameter name must match this one.
            sqlcmd.Parameters.AddWithValue("@PauseId", GPauseId);

            DataSet dataSet = null;
            // The rows come back as a DataSet filled through the helper, not as models, so the
            // caller reads columns by name.
            dataSet = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return dataSet;
        }
        /// <summary>
        /// This method returns the first value found for one WeeklyScheduleDetail 
        /// </summary>
        public static object SelectByWeeklyScheduleDetailIdTop(Guid GWeeklyScheduleDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returns whatever scalar the procedure yields: the first column of the first row, or
            // null when no row exists. The value may also be DBNull if the column holds null.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelectByWeeklyScheduleDetailIdTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // Sent as @WeeklyScheduleDetailId, without the G prefix used by the other detail-id
            // methods here.
            sqlcmd.Parameters.AddWithValue("@WeeklyScheduleDetailId", GWeeklyScheduleDetailId);

            object scalar = null;
            scalar = sqlcmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return scalar;
        }
        /// <summary>
        /// This method returns the first value found for one pause 
        /// </summary>
        public static object SelectByPauseIdTop(Guid GPauseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelectByPauseIdTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // Callers can test the result for null to find whether any break entry uses this
            // pause.
            sqlcmd.Parameters.AddWithValue("@GPauseId", GPauseId);

            object scalar = sqlcmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return scalar;
        }
        /// <summary>
        /// this method select all of rows in WeeklyScheduleSubDetail 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static List<WeeklyScheduleSubDetailModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            
            // Holds every break entry across all details, each mapped with its pause columns.
            List<WeeklyScheduleSubDetailModel> colWeeklyScheduleSubDetail = new List<WeeklyScheduleSubDetailModel>();
            try
            {
                using (IDataReader iDataReader = sqlcmd.ExecuteReader())
                {
                    while (iDataReader.Read())
                        colWeeklyScheduleSubDetail.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return colWeeklyScheduleSubDetail;
        }


        /// <summary>
        /// this method update a row in WeeklyScheduleSubDetail 
        /// </summary>
        public static void Update(Guid GWeeklyScheduleSubDetailId, Guid GWeeklyScheduleDetailId, Guid GPauseId, string fromHour, string toHour, string timeCount, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // Every column is replaced on update, including the parent detail and the pause.
            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleSubDetailId", GWeeklyScheduleSubDetailId);
            // The detail Guid is sent as @WeeklyScheduleDetailId, while Insert sends
            // @GWeeklyScheduleDetailId; each must match its own procedure.
            sqlcmd.Parameters.AddWithValue("@WeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            sqlcmd.Parameters.AddWithValue("@GPauseId", GPauseId);
            sqlcmd.Parameters.AddWithValue("@FromHour", fromHour);
            sqlcmd.Parameters.AddWithValue("@ToHour", toHour);
            sqlcmd.Parameters.AddWithValue("@TimeCount", timeCount);

            // The affected row count is ignored, so an unknown id raises no error.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// This method delete one row of WeeklyScheduleSubDetail
        /// This method find row using primary key
        /// </summary>
        public static void Delete(Guid GWeeklyScheduleSubDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleSubDetailId", GWeeklyScheduleSubDetailId);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
        /// <summary>
        /// This method delete the rows of WeeklyScheduleSubDetail
        /// that belong to one WeeklyScheduleDetail
        /// </summary>
        public static void DeleteByWeeklyScheduleDetailId(Guid GWeeklyScheduleDetailId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes every break entry of one detail in a single call. Zero matching rows is not
            // an error.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailDeleteByWeeklyScheduleDetailId";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleDetailId", GWeeklyScheduleDetailId);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
        /// <summary>
        /// This method delete the rows of WeeklyScheduleSubDetail
        /// that use one pause
        /// </summary>
        public static void DeleteByPauseId(Guid GPauseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes every break entry that uses this pause, whichever detail it belongs to.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleSubDetailDeleteByPauseId";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GPauseId", GPauseId);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
    }
}
