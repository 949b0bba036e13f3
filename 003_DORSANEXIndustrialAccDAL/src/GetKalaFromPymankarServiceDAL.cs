/*
 * Stores and loads the service lines charged on a goods receipt from a contractor, each line
 * belonging to one receipt through GGetKalaFromPymankarID. Lines are inserted one at a time
 * through usp_GetKalaFromPymankarServiceInsert and deleted all together by receipt ID. Reads map
 * rows of View_GetKalaFromPymankarService into GetKalaFromPymankarServiceModel, computing the line
 * total in memory. Each method uses the connection and transaction passed in and calls
 * CloseConnection when done.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class GetKalaFromPymankarServiceDAL
    {
        /// <summary>
        /// Private constructor: all members are static, so no instance is needed.
        /// </summary>
        private GetKalaFromPymankarServiceDAL() { }

        /// <summary>
        /// Maps one view row into a service line model; Guid and decimal columns keep their
        /// defaults when DBNull, and ServiceCode and ServiceName become empty strings.
        /// </summary>
        private static GetKalaFromPymankarServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            GetKalaFromPymankarServiceModel getKalaFromPymankarService = new GetKalaFromPymankarServiceModel();
            if (iDataReader["GGetKalaFromPymankarServiceID"] != DBNull.Value) getKalaFromPymankarService.GGetKalaFromPymankarServiceID = new Guid(iDataReader["GGetKalaFromPymankarServiceID"].ToString());
            if (iDataReader["GGetKalaFromPymankarID"] != DBNull.Value) getKalaFromPymankarService.GGetKalaFromPymankarID = new Guid(iDataReader["GGetKalaFromPymankarID"].ToString());
            if (iDataReader["GCompanyID"] != DBNull.Value) getKalaFromPymankarService.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
            if (iDataReader["GServiceId"] != DBNull.Value) getKalaFromPymankarService.GServiceId = new Guid(iDataReader["GServiceId"].ToString());
            getKalaFromPymankarService.ServiceCode = iDataReader["ServiceCode"].ToString();
            getKalaFromPymankarService.ServiceName = iDataReader["ServiceName"].ToString();
            if (iDataReader["Quantity"] != DBNull.Value) getKalaFromPymankarService.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["UnitPrice"] != DBNull.Value) getKalaFromPymankarService.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());

            // TotalPrice is not read from the view but recomputed as Quantity times UnitPrice,
            // e.g. 3 × 2500 = 7500; if either column was DBNull its default 0 makes the total 0.
            getKalaFromPymankarService.TotalPrice = getKalaFromPymankarService.Quantity * getKalaFromPymankarService.UnitPrice;

            return getKalaFromPymankarService;
        }

        /// <summary>
        /// Inserts one service line and returns the ID the procedure returns as its first column.
        /// TotalPrice is not sent, since it is derived again on every read.
        /// </summary>
        public static Guid Insert(GetKalaFromPymankarServiceModel GetKalaFromPymankarService, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarServiceInsert";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GetKalaFromPymankarService.GGetKalaFromPymankarID);
            sqlcmd.Parameters.AddWithValue("@GServiceId", GetKalaFromPymankarService.GServiceId);
            sqlcmd.Parameters.AddWithValue("@UnitPrice", GetKalaFromPymankarService.UnitPrice);
            sqlcmd.Parameters.AddWithValue("@Quantity", GetKalaFromPymankarService.Quantity);
            sqlcmd.Parameters.AddWithValue("@GCompanyID", GetKalaFromPymankarService.GCompanyID);

            Guid tmpID;
            try
            {
                tmpID = new Guid(Convert.ToString(sqlcmd.ExecuteScalar()));
            }
            finally
            {
                // The connection is closed only when no transaction is given, whether or not the
                // call above throws.
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return tmpID;
        }

        /// <summary>
        /// Deletes every service line of the given receipt with
        /// usp_GetKalaFromPymankarServiceDeleteByGGetKalaFromPymankarID, so the lines can be
        /// written again as a full set.
        /// </summary>
        public static void DeleteByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarServiceDeleteByGGetKalaFromPymankarID";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GGetKalaFromPymankarID);

            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Returns all service lines of one receipt, or an empty list when it has none; the query
        /// sets no order, so the list order is not fixed.
        /// </summary>
        public static List<GetKalaFromPymankarServiceModel> SelectAllByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT * FROM View_GetKalaFromPymankarService WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            sqlcmd.Parameters.AddWithValue("GGetKalaFromPymankarID", GGetKalaFromPymankarID);
            IDataReader iDataReader = null;
            List<GetKalaFromPymankarServiceModel> GetKalaFromPymankarServices = new List<GetKalaFromPymankarServiceModel>();
            try
            {
                iDataReader = sqlcmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    GetKalaFromPymankarServices.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                // Closing the reader before CloseConnection frees a shared connection even when
                // mapping throws.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return GetKalaFromPymankarServices;
        }
    }
}
