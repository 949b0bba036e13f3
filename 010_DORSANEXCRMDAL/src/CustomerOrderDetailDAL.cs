/*
 * Reads and writes the line items of customer orders in the CustomerOrderDetail table. Insert and
 * DeleteByMasterID change rows for one order, and the two select methods return the lines of one
 * order or of all orders in an order group. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand with the optional connection, transaction and
 * database name, and calls CloseConnection in a finally block. Both selects join tblSecondaryUnits
 * and View_KalaService and map rows through ConvertDataRowToObject, which relies on that column
 * set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// This class deals with CRUD of CustomerOrderDetail
    /// </summary>
    public sealed class CustomerOrderDetailDAL
    {
        /// <summary>
        /// This method converts a DataRow to a CustomerOrderDetail entity
        /// </summary>
        /// <param name="iDataReader"> iDataReader </param>
        /// <returns> CustomerOrderDetailModel </returns>
        static private CustomerOrderDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Maps one row by column name. The key columns, GKalaID, GSecUnitID and the three
            // decimal amounts are parsed without a DBNull check, so they must be non-null; a NULL
            // becomes an empty string that Guid and decimal.Parse reject. Only GGroupID is
            // guarded, since it comes from the left-joined View_KalaService.
            var model = new CustomerOrderDetailModel();

            model.CustomerOrderDetailID = int.Parse(iDataReader["CustomerOrderDetailID"].ToString());
            model.GCustomerOrderDetailID = new Guid(iDataReader["GCustomerOrderDetailID"].ToString());
            model.GCustomerOrderID = new Guid(iDataReader["GCustomerOrderID"].ToString());
            model.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            model.TedadBaste = decimal.Parse(iDataReader["TedadBaste"].ToString());
            model.GSecUnitID = new Guid(iDataReader["GSecUnitID"].ToString());
            model.SecUnitAmt = decimal.Parse(iDataReader["SecUnitAmt"].ToString());
            model.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            // KalaNo, KalaName, vahed1 and SecUnitName come from left joins, so a line with no
            // match in View_KalaService or tblSecondaryUnits gets empty strings.
            model.KalaNo = iDataReader["KalaNo"].ToString();
            model.KalaName = iDataReader["KalaName"].ToString();
            if (iDataReader["GGroupID"] != System.DBNull.Value)
                model.GGroupID = new Guid(iDataReader["GGroupID"].ToString());
            model.vahed1 = iDataReader["vahed1"].ToString();
            model.SecUnitName = iDataReader["SecUnitName"].ToString();
            return model;
        }

        /// <summary>
        /// This method inserts a CustomerOrderDetail
        /// </summary>
        /// <param name="GcustomerOrderID"> GcustomerOrderID </param>
        /// <param name="GkalaID"> GkalaID </param>
        /// <param name="tedadBaste"> tedadBaste </param>
        /// <param name="GsecUnitID"> GsecUnitID </param>
        /// <param name="secUnitAmt"> secUnitAmt </param>
        /// <param name="quantity"> quantity </param>
        public static Guid Insert(Guid GcustomerOrderID, Guid GkalaID, decimal tedadBaste, Guid GsecUnitID, decimal secUnitAmt, decimal quantity, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CustomerOrderDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GcustomerOrderID); 
            cmd.Parameters.AddWithValue("@GKalaID", GkalaID); 
            cmd.Parameters.AddWithValue("@TedadBaste", tedadBaste); 
            cmd.Parameters.AddWithValue("@GSecUnitID", GsecUnitID); 
            cmd.Parameters.AddWithValue("@SecUnitAmt", secUnitAmt); 
            cmd.Parameters.AddWithValue("@Quantity", quantity); 
            Guid l;
            try
            {
                // usp_CustomerOrderDetailInsert must return the new line's key as its first result
                // value; an empty result or a value that is not a Guid throws before anything is
                // returned.
                l = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return l;
        }

        public static void DeleteByMasterID(Guid GCustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // Removes all lines of one order in one statement; an order with no lines deletes zero
            // rows without error.
            cmd.CommandText = "DELETE FROM CustomerOrderDetail "
                              + "WHERE GCustomerOrderID = @GCustomerOrderID";
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GCustomerOrderID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static List<CustomerOrderDetailModel> SelectByCustomerOrderID(Guid GCustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // Left joins keep every line of the order even when its unit or its View_KalaService
            // row is missing; an order with no lines returns an empty list.
            cmd.CommandText = "SELECT     dbo.CustomerOrderDetail.GCustomerOrderDetailID,dbo.CustomerOrderDetail.CustomerOrderDetailID, dbo.CustomerOrderDetail.GCustomerOrderID, dbo.CustomerOrderDetail.GKalaID, \r\n                      dbo.CustomerOrderDetail.TedadBaste, dbo.CustomerOrderDetail.GSecUnitID, dbo.CustomerOrderDetail.SecUnitAmt, dbo.CustomerOrderDetail.Quantity, \r\n                      dbo.tblSecondaryUnits.SecUnitName, dbo.View_KalaService.KalaNo, dbo.View_KalaService.KalaName, dbo.View_KalaService.vahed1, dbo.View_KalaService.GGroupID\r\nFROM         dbo.CustomerOrderDetail LEFT OUTER JOIN\r\n                      dbo.tblSecondaryUnits ON dbo.CustomerOrderDetail.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n                      dbo.View_KalaService ON dbo.CustomerOrderDetail.GKalaID = dbo.View_KalaService.GKalaID\r\nWHERE     (dbo.CustomerOrderDetail.GCustomerOrderID = @GCustomerOrderID)";

            var outList = new List<CustomerOrderDetailModel>();
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GCustomerOrderID);
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                    outList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return outList;
        }

        public static List<CustomerOrderDetailModel> SelectByOrderGroupID(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The IN subquery limits the result to lines of orders listed in the group. It also
            // drops rows the RIGHT OUTER JOINs add without a detail line, since a NULL key is
            // never IN the list. The join to OrderGroupDetail is not itself limited to the group,
            // so a line appears once for each OrderGroupDetail row that references its order.
            cmd.CommandText = "SELECT     dbo.CustomerOrderDetail.Quantity, dbo.CustomerOrderDetail.SecUnitAmt, dbo.CustomerOrderDetail.GSecUnitID, dbo.CustomerOrderDetail.TedadBaste, \r\n                      dbo.CustomerOrderDetail.GKalaID, dbo.CustomerOrderDetail.GCustomerOrderID, dbo.CustomerOrderDetail.CustomerOrderDetailID, dbo.CustomerOrderDetail.GCustomerOrderDetailID, \r\n                      dbo.tblSecondaryUnits.SecUnitName, dbo.View_KalaService.KalaNo, dbo.View_KalaService.KalaName, dbo.View_KalaService.vahed1, dbo.View_KalaService.GGroupID\r\nFROM         dbo.View_KalaService RIGHT OUTER JOIN\r\n                      dbo.CustomerOrderDetail ON dbo.View_KalaService.GKalaID = dbo.CustomerOrderDetail.GKalaID LEFT OUTER JOIN\r\n                      dbo.tblSecondaryUnits ON dbo.CustomerOrderDetail.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID RIGHT OUTER JOIN\r\n                      dbo.OrderGroupDetail ON dbo.CustomerOrderDetail.GCustomerOrderID = dbo.OrderGroupDetail.GCustomerOrderID\r\nWHERE     (dbo.CustomerOrderDetail.GCustomerOrderID IN\r\n                          (SELECT     GCustomerOrderID\r\n                             FROM         dbo.OrderGroupDetail AS OrderGroupDetail_1\r\n                             WHERE     (GOrderGroupID = @GOrderGroupID)))";
            var outList = new List<CustomerOrderDetailModel>();
            cmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                    outList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return outList;
        }
    }
}
