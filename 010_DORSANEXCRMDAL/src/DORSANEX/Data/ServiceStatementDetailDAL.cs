/*
 * Reads and writes service statement detail rows through stored procedures, using static methods
 * only. Each method gets a command from DorsanexConnectionManager.ConfigureCommand with the
 * caller's optional connection and transaction, then sets the procedure name and parameters and
 * runs it. In a finally block it passes the connection and transaction to CloseConnection. Read
 * methods turn each result row into a model through ConvertDataRowToObject. On input, Guid.Empty
 * foreign keys are sent as database NULL.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.Model;
namespace DORSANEX.Data
{
    public sealed class ServiceStatementDetailDAL
    {
        /// <summary>
        /// The private constructor stops instances from being created, so callers reach the class
        /// only through its static methods.
        /// </summary>
        private ServiceStatementDetailDAL()
        {

        }
        /// <summary>
        /// The reader must already be on a row, and the result set must contain every column named
        /// here. Guid, int and decimal columns that hold DBNull are skipped, so they keep the
        /// model's defaults. The name columns have no DBNull check and go straight through
        /// ToString.
        /// </summary>
        private static ServiceStatementDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var model = new ServiceStatementDetailModel();
            if (iDataReader["GServiceStatementDetailID"] != DBNull.Value)
                model.GServiceStatementDetailID = new Guid((iDataReader["GServiceStatementDetailID"].ToString()));
            if (iDataReader["ServiceStatementDetailID"] != DBNull.Value)
                model.ServiceStatementDetailID = Int32.Parse(iDataReader["ServiceStatementDetailID"].ToString());
            if (iDataReader["GServiceStatementID"] != DBNull.Value)
                model.GServiceStatementID = new Guid((iDataReader["GServiceStatementID"].ToString()));
            if (iDataReader["GServiceID"] != DBNull.Value)
                model.GServiceID = new Guid((iDataReader["GServiceID"].ToString()));
            model.ServiceName = (iDataReader["ServiceName"].ToString());
            model.ServiceCode = (iDataReader["ServiceCode"].ToString());
            if (iDataReader["GCustomerGroupID"] != DBNull.Value)
                model.GCustomerGroupID = new Guid((iDataReader["GCustomerGroupID"].ToString()));
            model.GroupName = (iDataReader["GroupName"].ToString());
            if (iDataReader["GEshterakTypeId"] != DBNull.Value)
                model.GEshterakTypeId = new Guid((iDataReader["GEshterakTypeId"].ToString()));
            model.EshterakTypeName = (iDataReader["EshterakTypeName"].ToString());
            // The price is converted to text and back with decimal.Parse, so both steps use the
            // current culture.
            if (iDataReader["ServiceStatementPrice"] != DBNull.Value)
                model.ServiceStatementPrice = decimal.Parse((iDataReader["ServiceStatementPrice"].ToString()));
            if (iDataReader["GCompanyID"] != DBNull.Value)
                model.GCompanyID = new Guid((iDataReader["GCompanyID"].ToString()));
            return model;
        }

        /// <summary>
        /// Returns the Guid produced by the procedure's scalar result. If that scalar is missing or
        /// isn't a Guid, the Guid constructor throws, and this happens after the connection has
        /// already been handed to CloseConnection.
        /// </summary>
        public static Guid Insert(ServiceStatementDetailModel servicestatementModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // new Guid() equals Guid.Empty, so an unset identifier is sent as NULL rather than as
            // an all-zero value.
            if (servicestatementModel.GServiceStatementID == new Guid())
                cmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GServiceStatementID", servicestatementModel.GServiceStatementID);
            if (servicestatementModel.GServiceID == new Guid())
                cmd.Parameters.AddWithValue("@GServiceID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GServiceID", servicestatementModel.GServiceID);
            if (servicestatementModel.GCustomerGroupID == new Guid())
                cmd.Parameters.AddWithValue("@GCustomerGroupID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCustomerGroupID", servicestatementModel.GCustomerGroupID);
            if (servicestatementModel.GEshterakTypeId == new Guid())
                cmd.Parameters.AddWithValue("@GEshterakTypeId", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GEshterakTypeId", servicestatementModel.GEshterakTypeId);
            // The price and GCompanyID get no empty check and are always sent exactly as they are
            // in the model.
            cmd.Parameters.AddWithValue("@ServiceStatementPrice", servicestatementModel.ServiceStatementPrice);
            cmd.Parameters.AddWithValue("@GCompanyID", servicestatementModel.GCompanyID);
            Guid q;
            try
            {
                q = new Guid((Convert.ToString(cmd.ExecuteScalar())));
            }
            finally
            {
                // The connection is closed whether or not ExecuteScalar or the conversion throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return q;
        }
        /// <summary>
        /// Returns null when no row matches; only the first row is read.
        /// </summary>
        public static ServiceStatementDetailModel Select(Guid gServiceStatementDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementDetailSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GServiceStatementDetailID", gServiceStatementDetailID);
            IDataReader dr = null;
            ServiceStatementDetailModel model = null;
            try
            {
                dr = cmd.ExecuteReader();
                // Read is called only once, so if the procedure returns more than one row, the
                // extra rows are ignored.
                if (dr.Read())
                    model = ConvertDataRowToObject(dr);
            }
            finally
            {
                // dr is still null if ExecuteReader threw. The reader is closed before the
                // connection is handed back.
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }
        /// <summary>
        /// Always returns a list, even when there are no rows, with one model per row in the order
        /// the procedure returns them.
        /// </summary>
        public static List<ServiceStatementDetailModel> SelectByGServiceStatementID(Guid gServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementDetailSelectByGServiceStatementID";
            cmd.CommandType = CommandType.StoredProcedure;
            // An empty Guid is sent as NULL. Which rows that matches depends on the procedure.
            if (gServiceStatementID == new Guid())
                cmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            var list = new List<ServiceStatementDetailModel>();
            IDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    list.Add(ConvertDataRowToObject(dr));
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return list;
        }
        /// <summary>
        /// Deletes the details belonging to one statement. The affected-row count from
        /// ExecuteNonQuery is discarded, so callers can't tell whether any rows were removed.
        /// </summary>
        public static void DeleteByGServiceStatementID(Guid gServiceStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_ServiceStatementDetailDeleteByGServiceStatementID";
            cmd.CommandType = CommandType.StoredProcedure;
            // Same Guid.Empty-to-NULL rule as in SelectByGServiceStatementID, so a delete and a
            // select with the same argument send the same parameter value.
            if (gServiceStatementID == new Guid())
                cmd.Parameters.AddWithValue("@GServiceStatementID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GServiceStatementID", gServiceStatementID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
    }
}
