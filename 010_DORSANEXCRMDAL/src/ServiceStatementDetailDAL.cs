/*
 * Stores and reads ServiceStatementDetail rows, each linked to a parent statement by
 * GServiceStatementID, using stored procedures only. Insert turns each empty reference GUID into
 * SQL NULL before calling its procedure. The reads pass every returned row through one mapper that
 * skips NULL keys and a NULL price. Rows can be fetched singly by their own GUID, or listed and
 * deleted per parent statement. Each method releases its command through
 * DorsanexConnectionManager.CloseConnection in a finally block, with the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// All members are static and the class has no fields, so no state is shared between calls.
    /// </summary>
    public sealed class ServiceStatementDetailDAL
    {
        /// <summary>
        /// GUID, integer and price columns are checked for DBNull and left at their defaults when
        /// absent. ServiceName, ServiceCode, GroupName and EshterakTypeName are copied as text, so
        /// a NULL there becomes an empty string. Every column named here must be present in the
        /// result set, or the lookup by name throws.
        /// </summary>
        static ServiceStatementDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ServiceStatementDetailModel model = new ServiceStatementDetailModel();
            if (iDataReader["GServiceStatementDetailID"] != System.DBNull.Value)
                model.GServiceStatementDetailID = new Guid(iDataReader["GServiceStatementDetailID"].ToString());
            if (iDataReader["ServiceStatementDetailID"] != System.DBNull.Value)
                model.ServiceStatementDetailID = int.Parse(iDataReader["ServiceStatementDetailID"].ToString());

            if (iDataReader["GServiceStatementID"] != System.DBNull.Value)
                model.GServiceStatementID = new Guid(iDataReader["GServiceStatementID"].ToString());
            if (iDataReader["GServiceID"] != System.DBNull.Value)
                model.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
            

            model.ServiceName = iDataReader["ServiceName"].ToString();
            model.ServiceCode = iDataReader["ServiceCode"].ToString();
            if (iDataReader["GCustomerGroupID"] != System.DBNull.Value)
                model.GCustomerGroupID = new Guid(iDataReader["GCustomerGroupID"].ToString()); 
            
            model.GroupName = iDataReader["GroupName"].ToString();
            if (iDataReader["GEshterakTypeId"] != System.DBNull.Value)
                model.GEshterakTypeId = new Guid(iDataReader["GEshterakTypeId"].ToString());

            model.EshterakTypeName = iDataReader["EshterakTypeName"].ToString();

            // The price is turned into text and parsed back with decimal.Parse, both under the
            // current culture.
            if (iDataReader["ServiceStatementPrice"] != System.DBNull.Value)                
                model.ServiceStatementPrice = decimal.Parse(iDataReader["ServiceStatementPrice"].ToString());

            if (iDataReader["GCompanyID"] != System.DBNull.Value)
                model.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());

            return model;
        }
        #region
        /// <summary>
        /// Returns the GUID that usp_ServiceStatementDetailInsert yields as its first value, read
        /// through Convert.ToString and the Guid constructor.
        /// </summary>
        public static Guid Insert(ServiceStatementDetailModel servicestatementModel,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText = @"usp_ServiceStatementDetailInsert";
            command.CommandType = CommandType.StoredProcedure;
            
            // Each of the four reference GUIDs follows the same rule: Guid.Empty is sent as NULL,
            // and any other value is sent as given. ServiceStatementPrice and GCompanyID are sent
            // without that check.
            if (servicestatementModel.GServiceStatementID == default(Guid))
                command.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GServiceStatementID", servicestatementModel.GServiceStatementID);
            if (servicestatementModel.GServiceID == default(Guid))
                command.Parameters.AddWithValue("@GServiceID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GServiceID", servicestatementModel.GServiceID);
            if (servicestatementModel.GCustomerGroupID == default(Guid))
                command.Parameters.AddWithValue("@GCustomerGroupID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCustomerGroupID", servicestatementModel.GCustomerGroupID);
            if (servicestatementModel.GEshterakTypeId == default(Guid))
                command.Parameters.AddWithValue("@GEshterakTypeId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GEshterakTypeId", servicestatementModel.GEshterakTypeId);
            command.Parameters.AddWithValue("@ServiceStatementPrice", servicestatementModel.ServiceStatementPrice);

            command.Parameters.AddWithValue("@GCompanyID", servicestatementModel.GCompanyID);

            Guid NewGid;
            try
            {
                NewGid = new Guid(System.Convert.ToString(command.ExecuteScalar()));
            }
            finally
            {
                // Runs whether or not the scalar could be parsed, so the connection is always
                // handed back with the caller's transaction.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return NewGid;
        }


        public static ServiceStatementDetailModel Select(Guid gServiceStatementID,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementDetailSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementID);
            IDataReader ireader = null;
            ServiceStatementDetailModel ServiceStatement = null;
            try
            {
                ireader = command.ExecuteReader();
                if (ireader.Read())
                    ServiceStatement = ConvertDataRowToObject(ireader);
            }
            finally
            {
                if (ireader != null)
                    ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return ServiceStatement;
        }
        /// <summary>
        /// Lists the detail rows for one parent statement. Guid.Empty is sent as NULL, and what
        /// comes back for NULL depends on the procedure's own filter. No rows gives an empty list.
        /// </summary>
        public static List<ServiceStatementDetailModel> SelectByGServiceStatementID(Guid gServiceStatementID, 
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementDetailSelectByGServiceStatementID";
            command.CommandType = CommandType.StoredProcedure;
            if(gServiceStatementID == default(Guid))
                command.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);

            List<ServiceStatementDetailModel> lstServiceStatement = new List<ServiceStatementDetailModel>();
            IDataReader ireader = null;
            try
            {
                ireader = command.ExecuteReader();
                while (ireader.Read())
                    lstServiceStatement.Add(ConvertDataRowToObject(ireader));
            }
            finally
            {
                // Closing the reader before CloseConnection frees the connection from the open
                // result set first.
                if (ireader != null)
                    ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstServiceStatement;
        }
        
        /// <summary>
        /// Removes the detail rows of one statement, with Guid.Empty mapped to NULL as in the
        /// select above. The row count is discarded, so a statement with no details raises no
        /// error.
        /// </summary>
        public static void DeleteByGServiceStatementID(Guid gServiceStatementID, SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName="")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon,sqlTran, DatabaseName);
            command.CommandText =
                @"usp_ServiceStatementDetailDeleteByGServiceStatementID";
            command.CommandType = CommandType.StoredProcedure;
            if (gServiceStatementID == default(Guid))
                command.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                // Called even when the delete throws, passing the same transaction the command was
                // configured with.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
        #endregion
    }
}
