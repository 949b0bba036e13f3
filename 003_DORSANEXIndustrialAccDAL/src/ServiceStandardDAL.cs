using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// This class provided fundamental operation for ServiceStandard
    /// User CANNOT invoke any method in this class
    /// Methods in this class has SIMILAR name to BusinessLogic layer also to DataAccess layer
    /// This class is part of Data Access Layer
    /// operation in these method is work on DataBase
    /// </summary>
    public sealed class ServiceStandardDAL
    {
        /// <summary>
        /// This class declares no constructor, so a public parameterless one exists, but every
        /// member is static. Each select procedure must return the service columns ServiceCode,
        /// ServiceName, vahed1 and Barcode together with the standard.
        /// </summary>
        private static ServiceStandardModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ServiceStandardModel ServiceStandard = new ServiceStandardModel();

            // Both Guid columns must be non-null, or new Guid throws on the empty string produced
            // from DBNull.
            ServiceStandard.GServiceStandardId = new Guid(iDataReader["GServiceStandardId"].ToString());
            ServiceStandard.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
            ServiceStandard.ServiceCode = iDataReader["ServiceCode"].ToString();
            ServiceStandard.ServiceName = iDataReader["ServiceName"].ToString();
            ServiceStandard.vahed1 = iDataReader["vahed1"].ToString();
            ServiceStandard.Barcode = iDataReader["Barcode"].ToString();
            // AmountPerHour is printed to text and parsed back with decimal.Parse, both in the
            // current culture. A DBNull value gives an empty string and throws FormatException.
            ServiceStandard.AmountPerHour = decimal.Parse(iDataReader["AmountPerHour"].ToString());
            return ServiceStandard;
        }


        /// <summary>
        /// this method Insert a new row in ServiceStandard table
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static Guid Insert(ServiceStandardModel ServiceStandard, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Only the service Guid and the hourly amount are stored. The service name, code, unit
            // and barcode on the model are read-only here and are not sent.
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GServiceID", ServiceStandard.GServiceID);
            // AddWithValue infers the SQL type from the decimal; precision and scale are decided
            // by the procedure's parameter.
            sqlcmd.Parameters.AddWithValue("@AmountPerHour", ServiceStandard.AmountPerHour);

            // The procedure must return the new standard's Guid as the first scalar, or ToString
            // on null throws.
            Guid iID = new Guid(sqlcmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return iID;
        }

        /// <summary>
        /// This method select one row of ServiceStandard 
        /// This method find row using primary key 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static ServiceStandardModel Select(Guid GServiceStandardId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GServiceStandardId", GServiceStandardId);
            IDataReader iDataReader = sqlcmd.ExecuteReader();
            // Stays null when no row matches.
            ServiceStandardModel ServiceStandard = null;
            if (iDataReader.Read()) ServiceStandard = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return ServiceStandard;
        }
        /// <summary>
        /// This method select the row of ServiceStandard 
        /// that belongs to one service 
        /// </summary>
        /// <param name="GServiceId">Service id (type Guid)</param>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static ServiceStandardModel SelectByGServiceId(Guid GServiceId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardSelectByGServiceId";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // Looks the standard up by its service rather than by its own id. Only the first row
            // is mapped, so if a service has several standards, which one returns depends on the
            // procedure's ordering.
            sqlcmd.Parameters.AddWithValue("@GServiceId", GServiceId);

            IDataReader iDataReader = sqlcmd.ExecuteReader();
            // Null means the service has no standard row.
            ServiceStandardModel ServiceStandard = null;
            if (iDataReader.Read()) ServiceStandard = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return ServiceStandard;
        }

        /// <summary>
        /// this method select all of rows in ServiceStandard 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static List<ServiceStandardModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            IDataReader iDataReader = sqlcmd.ExecuteReader();
            // The list is created before the loop, so no rows give an empty list.
            List<ServiceStandardModel> colServiceStandard = new List<ServiceStandardModel>();
            while (iDataReader.Read())
                colServiceStandard.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return colServiceStandard;
        }


        /// <summary>
        /// this method update a row in ServiceStandard 
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Update(ServiceStandardModel ServiceStandard, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // The standard's own Guid selects the row. The service Guid and amount are both
            // overwritten, so changing GServiceID moves the standard to another service.
            sqlcmd.Parameters.AddWithValue("@GServiceStandardId", ServiceStandard.GServiceStandardId);
            sqlcmd.Parameters.AddWithValue("@GServiceID", ServiceStandard.GServiceID);
            sqlcmd.Parameters.AddWithValue("@AmountPerHour", ServiceStandard.AmountPerHour);

            // The affected row count is ignored, so an unknown id raises no error.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// This method delete one row of ServiceStandard
        /// This method find row using primary key
        /// </summary>
        /// <param name="sqlcon">SqlConnection object. Not mondatory parameter</param>
        /// <param name="sqlTran">SqlTransaction object. Not mondatory parameter</param>
        /// <param name="DatabaseName">Database name to execute command. Not mondatory parameter</param>
        public static void Delete(Guid GServiceStandardId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ServiceStandardDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GServiceStandardId", GServiceStandardId);
            // A missing id is not reported.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
    }
}
