using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// This class provided fundamental operation for WeeklyScheduleMaster
    /// User CANNOT invoke any method in this class
    /// Methods in this class has SIMILAR name to BusinessLogic layer also to DataAccess layer
    /// This class is part of Data Access Layer
    /// operation in these method is work on DataBase
    /// </summary>
    public sealed class WeeklyScheduleMasterDAL
    {
        /// <summary>
        /// The private constructor stops instances being created; every member is static and is
        /// called through the class name.
        /// </summary>
        private WeeklyScheduleMasterDAL()
        {
        }
        /// <summary>
        /// Maps the current reader row to a model. Every column named here must be in the
        /// procedure's result set, or the indexer throws.
        /// </summary>
        private static WeeklyScheduleMasterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            WeeklyScheduleMasterModel weeklyScheduleMaster = new WeeklyScheduleMasterModel();

            // The id is parsed from text. A value outside the int range throws OverflowException.
            weeklyScheduleMaster.WeeklyScheduleMasterId = int.Parse(iDataReader["WeeklyScheduleMasterId"].ToString());
            weeklyScheduleMaster.GWeeklyScheduleMasterId = new Guid(iDataReader["GWeeklyScheduleMasterId"].ToString());
            // The text columns accept DBNull and come through as empty strings, not null.
            weeklyScheduleMaster.ProgramCode = iDataReader["ProgramCode"].ToString();
            weeklyScheduleMaster.ProgramTitle = iDataReader["ProgramTitle"].ToString();
            return weeklyScheduleMaster;


        }
        /// <summary>
        /// this method Insert a new row in WeeklyScheduleMaster table
        /// </summary>
        /// <param name="programCode">WeeklyScheduleMaster programCode (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="programTitle">WeeklyScheduleMaster programTitle (type string)
        /// size: 50.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = true.</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static Guid Insert(string programCode, string programTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ConfigureCommand supplies the connection, the transaction and the database name. The
            // same connection and sqlTran go back to CloseConnection once the command has run.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleMasterInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@ProgramCode", programCode);
            sqlcmd.Parameters.AddWithValue("@ProgramTitle", programTitle);

            // The insert procedure must return the new row's Guid as the first column of the first
            // row. If it returns no row, ExecuteScalar gives null and ToString throws.
            Guid iID;
            try
            {
                iID = new Guid(sqlcmd.ExecuteScalar().ToString());
            }
            finally
            {
                // The connection is handed back after the result has been read, and also when
                // ExecuteScalar or the Guid parse throws.
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return iID;
        }

        /// <summary>
        /// This method select one row of WeeklyScheduleMaster 
        /// This method find row using primary key 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static WeeklyScheduleMasterModel Select(Guid GWeeklyScheduleMasterId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Stays null when no row matches, so callers get null rather than an exception for an
            // unknown id.
            WeeklyScheduleMasterModel weeklyScheduleMaster = null;
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleMasterSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            IDataReader iDataReader = sqlcmd.ExecuteReader();
            // Only the first row is mapped; any further rows from the procedure are ignored.
            if (iDataReader.Read()) weeklyScheduleMaster = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            // The reader needs the connection open, so it has to be consumed before this call.
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return weeklyScheduleMaster;
        }

        /// <summary>
        /// this method select all of rows in WeeklyScheduleMaster 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static List<WeeklyScheduleMasterModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleMasterSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            
            // The list is created before reading, so an empty table gives an empty list, not null.
            List<WeeklyScheduleMasterModel> colWeeklyScheduleMaster = new List<WeeklyScheduleMasterModel>();
            IDataReader iDataReader = sqlcmd.ExecuteReader();
            while (iDataReader.Read())
                colWeeklyScheduleMaster.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);	
            return colWeeklyScheduleMaster;
        }


        /// <summary>
        /// this method update a row in WeeklyScheduleMaster 
        /// </summary>
        /// <param name="programCode">WeeklyScheduleMaster programCode (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="programTitle">WeeklyScheduleMaster programTitle (type string)
        /// size: 50.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = true.</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Update(Guid GWeeklyScheduleMasterId, string programCode, string programTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Every column is sent on each update, so a null or stale title replaces the stored
            // value.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleMasterUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            sqlcmd.Parameters.AddWithValue("@ProgramCode", programCode);
            sqlcmd.Parameters.AddWithValue("@ProgramTitle", programTitle);

            // The affected row count is not checked, so an unknown id passes without an error.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// This method delete one row of WeeklyScheduleMaster
        /// This method find row using primary key
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Delete(Guid GWeeklyScheduleMasterId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WeeklyScheduleMasterDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            // Deleting an id that does not exist does nothing and raises no error here.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
        #region - IsDuplicate 
        /// <summary>
        /// بررسی تکراری بودن رکورد
        /// </summary>
        public static bool IsDuplicate(Guid GWeeklyScheduleMasterId, string WeeklyScheduleMasterCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The row being checked is excluded by its own Guid, so saving a record under its
            // unchanged code does not count as a duplicate. For a new record, pass an id that
            // belongs to no row so that every existing code is compared. TOP 1 stops at the first
            // match, because only whether a row exists matters.
            string commandText = "SELECT Top 1 1 FROM WeeklyScheduleMaster WHERE GWeeklyScheduleMasterId <> @GWeeklyScheduleMasterId AND ProgramCode = @ProgramCode";
            // With no matching row the reader returns nothing, and the flag stays false.
            bool duplicate = false;

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // This is plain text run as a parameterised query; CommandType is left at its Text
            // default.
            sqlcmd.CommandText = commandText;
            sqlcmd.Parameters.AddWithValue("@GWeeklyScheduleMasterId", GWeeklyScheduleMasterId);
            // The value is bound to @ProgramCode, so the comparison is against ProgramCode even
            // though the argument is named WeeklyScheduleMasterCode.
            sqlcmd.Parameters.AddWithValue("@ProgramCode", WeeklyScheduleMasterCode);

            IDataReader iDataReader = sqlcmd.ExecuteReader();
            if (iDataReader.Read()) duplicate = true;
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return duplicate;
        }
        #endregion
        #region - GetNewCode 
        /// <summary>
        /// returns the next program code, padded to six digits
        /// </summary>
        public static string GetNewCode( SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // MAX of the codes plus 1 yields a number, and ISNULL makes an empty table start at 1.
            // For example, a largest code of "000041" gives 42.
            string commandText = "SELECT ISNULL(MAX(ProgramCode), 0) + 1 FROM WeeklyScheduleMaster";
            

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = commandText;

            // The number is left-padded with zeros to six characters: 42 becomes "000042", and an
            // empty table gives "000001". A value that already has six or more digits is returned
            // as is.
            string code = sqlcmd.ExecuteScalar().ToString().PadLeft(6, '0');

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return code;
        }
        #endregion
    }
}
