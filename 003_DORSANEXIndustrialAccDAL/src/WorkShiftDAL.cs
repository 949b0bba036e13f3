using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// This class provided fundamental operation for WorkShift
    /// User CANNOT invoke any method in this class
    /// Methods in this class has SIMILAR name to BusinessLogic layer also to DataAccess layer
    /// This class is part of Data Access Layer
    /// operation in these method is work on DataBase
    /// </summary>
    public sealed class WorkShiftDAL
    {
        /// <summary>
        /// The private constructor stops instances being created; all members are static.
        /// </summary>
        private WorkShiftDAL()
        {
        }
        /// <summary>
        /// Maps one shift row. GWorkShiftId and WorkShiftId must be non-null, because DBNull
        /// becomes an empty string and then new Guid or int.Parse throws.
        /// </summary>
        private static WorkShiftModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            WorkShiftModel workShift = new WorkShiftModel();

            workShift.GWorkShiftId = new Guid(iDataReader["GWorkShiftId"].ToString());
            workShift.WorkShiftId = int.Parse(iDataReader["WorkShiftId"].ToString());
            workShift.WorkShiftCode = iDataReader["WorkShiftCode"].ToString();
            workShift.WorkShiftTitle = iDataReader["WorkShiftTitle"].ToString();
            // The shift hours stay as stored text. Any ordering of FromHour against ToHour, such
            // as a shift that runs past midnight, is not checked here.
            workShift.FromHour = iDataReader["FromHour"].ToString();
            workShift.ToHour = iDataReader["ToHour"].ToString();
            return workShift;


        }
        /// <summary>
        /// this method Insert a new row in WorkShift table
        /// </summary>
        /// <param name="workShiftCode">WorkShift workShiftCode (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="workShiftTitle">WorkShift workShiftTitle (type string)
        /// size: 30.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="fromHour">WorkShift fromHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="toHour">WorkShift toHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static Guid Insert(string workShiftCode, string workShiftTitle, string fromHour, string toHour, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Code, title and hours are passed as given. Length limits and null rules are enforced
            // only by the database.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkShiftInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;


            sqlcmd.Parameters.AddWithValue("@WorkShiftCode", workShiftCode);
            sqlcmd.Parameters.AddWithValue("@WorkShiftTitle", workShiftTitle);
            sqlcmd.Parameters.AddWithValue("@FromHour", fromHour);
            sqlcmd.Parameters.AddWithValue("@ToHour", toHour);

            // The procedure must return the new Guid as its first scalar; otherwise ExecuteScalar
            // yields null and ToString throws.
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
        /// This method select one row of WorkShift 
        /// This method find row using primary key 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DbName">Database name to execute command. Not mondatory parameter</param>
        public static WorkShiftModel Select(Guid GWorkShiftId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DbName = "")
        {
            // Stays null when the id matches no shift.
            WorkShiftModel workShift = null;
            // This method takes the database name as DbName; it is passed to ConfigureCommand in
            // the same position as DatabaseName elsewhere.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            sqlcmd.CommandText = "usp_WorkShiftSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            using (IDataReader iDataReader = sqlcmd.ExecuteReader())
            {
                // Only the first row is mapped.
                if (iDataReader.Read()) workShift = ConvertDataRowToObject(iDataReader);
            }
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return workShift;
        }

        /// <summary>
        /// this method select all of rows in WorkShift 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DbName">Database name to execute command. Not mondatory parameter</param>
        public static List<WorkShiftModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DbName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            sqlcmd.CommandText = "usp_WorkShiftSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            
            // An empty table gives an empty list, not null.
            List<WorkShiftModel> colWorkShift = new List<WorkShiftModel>();
            // All rows must be consumed before CloseConnection below.
            using (IDataReader iDataReader = sqlcmd.ExecuteReader())
            {
                while (iDataReader.Read())
                    colWorkShift.Add(ConvertDataRowToObject(iDataReader));
            }

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return colWorkShift;
        }


        /// <summary>
        /// this method update a row in WorkShift 
        /// </summary>
        /// <param name="workShiftCode">WorkShift workShiftCode (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="workShiftTitle">WorkShift workShiftTitle (type string)
        /// size: 30.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="fromHour">WorkShift fromHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="toHour">WorkShift toHour (type string)
        /// size: 12.
        /// data type in DataBase:nvarchar.
        /// AllowDBNull = false.</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Update(Guid GWorkShiftId,string workShiftCode, string workShiftTitle, string fromHour, string toHour, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // All four columns are overwritten on update, so callers must send the current values
            // of the fields they do not mean to change.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkShiftUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            sqlcmd.Parameters.AddWithValue("@WorkShiftCode", workShiftCode);
            sqlcmd.Parameters.AddWithValue("@WorkShiftTitle", workShiftTitle);
            sqlcmd.Parameters.AddWithValue("@FromHour", fromHour);
            sqlcmd.Parameters.AddWithValue("@ToHour", toHour);

            // The affected row count is not checked, so a missing shift id is silent.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// This method delete one row of WorkShift
        /// This method find row using primary key
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Delete(Guid GWorkShiftId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkShiftDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GWorkShiftId", GWorkShiftId);
            // Deleting an unknown id raises no error here.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

    }
}
