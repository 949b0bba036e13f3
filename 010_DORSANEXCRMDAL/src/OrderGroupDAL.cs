/*
 * Reads and writes order-group rows. Inserts, updates and deletes go through stored procedures.
 * The single and full reads use inline SQL that left-joins the visitor and inventory tables to add
 * their codes and names, and both reads feed each row to ConvertDataRowToObjectFull. NextCode
 * proposes the next zero-padded group number from the highest one stored. Each public method gets
 * its command from DorsanexConnectionManager.ConfigureCommand, passing the optional connection,
 * transaction and database name. It then hands the command's connection and the same transaction
 * to CloseConnection in a finally block, whether or not the call succeeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for order groups.
    /// </summary>
	public sealed class OrderGroupDAL
	{
        /// <summary>
        /// Maps the current reader row by column name, so both select statements below must keep
        /// these eleven column names, though they may list them in any order. Each value goes
        /// through ToString first, and NULL becomes an empty string. That leaves the visitor and
        /// inventory codes and names empty when a left join finds no match. For OrderGroupID,
        /// GOrderGroupID, GVisitorID or GInvID, the empty text makes int.Parse or new Guid throw a
        /// FormatException.
        /// </summary>
        private static OrderGroupModel ConvertDataRowToObjectFull(IDataReader iDataReader)
        {
            OrderGroupModel orderGroupModel = new OrderGroupModel();

            orderGroupModel.OrderGroupID = int.Parse(iDataReader["OrderGroupID"].ToString());
            orderGroupModel.GOrderGroupID = new Guid(iDataReader["GOrderGroupID"].ToString());
            orderGroupModel.OrderGroupNo = iDataReader["OrderGroupNo"].ToString();
            orderGroupModel.OrderGroupDate = iDataReader["OrderGroupDate"].ToString();
            orderGroupModel.AtfNo = iDataReader["AtfNo"].ToString();
            orderGroupModel.GVisitorID = new Guid(iDataReader["GVisitorID"].ToString());
            orderGroupModel.GInvID = new Guid(iDataReader["GInvID"].ToString());
            orderGroupModel.VizitorCode = iDataReader["VizitorCode"].ToString();
            orderGroupModel.VizitorName = iDataReader["VizitorName"].ToString();
            orderGroupModel.InvCode = iDataReader["InvCode"].ToString();
            orderGroupModel.InvName = iDataReader["InvName"].ToString();

            return orderGroupModel;
        }
        /// <summary>
        /// Insert
        /// </summary>
        public static Guid Insert(string orderGroupNo, string orderGroupDate, string atfNo, Guid GVisitorID, Guid GInvID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // No Guid is passed in; the returned value is whatever the procedure yields as its
            // first column.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OrderGroupInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@OrderGroupNo", orderGroupNo);
            sqlCmd.Parameters.AddWithValue("@OrderGroupDate", orderGroupDate);
            sqlCmd.Parameters.AddWithValue("@AtfNo", atfNo);
            sqlCmd.Parameters.AddWithValue("@GVisitorID", GVisitorID);
            sqlCmd.Parameters.AddWithValue("@GInvID", GInvID);

            // The procedure must return the new group's Guid as its first column; a NULL result
            // throws here.
            Guid varScopeIdentity;
            try
            {
                varScopeIdentity = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs even when ExecuteScalar or the Guid conversion throws, so the exception
                // leaves the method only after the connection has been handed back.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return varScopeIdentity;
        }
        /// <summary>
        /// Select
        /// </summary>
        public static OrderGroupModel Select(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The left outer joins keep the order group even when its visitor or inventory row is
            // missing; only the joined code and name columns are then NULL.
            sqlCmd.CommandText = "SELECT     dbo.OrderGroup.GOrderGroupID,dbo.OrderGroup.OrderGroupID, dbo.OrderGroup.OrderGroupNo, dbo.OrderGroup.OrderGroupDate, dbo.OrderGroup.AtfNo, dbo.OrderGroup.GVisitorID, \r\n                      dbo.OrderGroup.GInvID, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName\r\n                    FROM         dbo.OrderGroup LEFT OUTER JOIN\r\n                                          dbo.Vizitor ON dbo.OrderGroup.GVisitorID = dbo.Vizitor.GVisitorID LEFT OUTER JOIN\r\n                                          dbo.tblInv ON dbo.OrderGroup.GInvID = dbo.tblInv.GInvID\r\n                    WHERE GOrderGroupID = @GOrderGroupID";


            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);
           
            IDataReader iDataReader = null;
            OrderGroupModel orderGroupModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Only the first matching row is read; no match returns null. The reader is closed
                // before the connection, also when the row fails to map.
                if (iDataReader.Read())
                    orderGroupModel = ConvertDataRowToObjectFull(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return orderGroupModel;
        }
        /// <summary>
        /// Select All
        /// </summary>
        public static List<OrderGroupModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Uses the same column list and joins as Select, but with no WHERE and no ORDER BY, so
            // every order group comes back in whatever order the server produces.
            sqlCmd.CommandText = "SELECT     dbo.OrderGroup.GOrderGroupID,dbo.OrderGroup.OrderGroupID, dbo.OrderGroup.OrderGroupNo, dbo.OrderGroup.OrderGroupDate, dbo.OrderGroup.AtfNo, dbo.OrderGroup.GVisitorID, \r\n                                              dbo.OrderGroup.GInvID, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName\r\n                        FROM         dbo.OrderGroup LEFT OUTER JOIN\r\n                                              dbo.Vizitor ON dbo.OrderGroup.GVisitorID = dbo.Vizitor.GVisitorID LEFT OUTER JOIN\r\n                                              dbo.tblInv ON dbo.OrderGroup.GInvID = dbo.tblInv.GInvID";
           
            List<OrderGroupModel> lst = new List<OrderGroupModel>();
            
            IDataReader iDataReader = null;
            try
            {
                // Rows are mapped one by one while the reader is open. If one fails to map, the
                // exception leaves the method and the partly filled list is never returned.
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) lst.Add(ConvertDataRowToObjectFull(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            
            return lst;
        }
        /// <summary>
        /// Update
        /// </summary>
        public static void Update(Guid GOrderGroupID, string orderGroupNo, string orderGroupDate, string atfNo, Guid GVisitorID, Guid GInvID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Every editable field is sent as a parameter. ExecuteNonQuery's affected-row count is
            // discarded, so an unknown GOrderGroupID raises nothing here.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OrderGroupUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);
            sqlCmd.Parameters.AddWithValue("@OrderGroupNo", orderGroupNo);
            sqlCmd.Parameters.AddWithValue("@OrderGroupDate", orderGroupDate);
            sqlCmd.Parameters.AddWithValue("@AtfNo", atfNo);
            sqlCmd.Parameters.AddWithValue("@GVisitorID", GVisitorID);
            sqlCmd.Parameters.AddWithValue("@GInvID", GInvID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Delete
        /// </summary>
        public static void Delete(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Only the key is sent to usp_OrderGroupDelete. As with Update, a key that matches no
            // row is not reported.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_OrderGroupDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
       /// <summary>
       /// NextCode
       /// </summary>
        public static String NextCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Casts every OrderGroupNo to bigint, takes the largest and adds one; ISNULL turns an
            // empty table's NULL maximum into 0. For example, stored numbers 000007 and 000041
            // give 42, and an empty table gives 1. Any OrderGroupNo that cannot convert to bigint
            // makes the query fail.
            sqlCmd.CommandText = "SELECT ISNULL(MAX(CAST(OrderGroupNo AS BigInt)),0) + 1 AS MaxNo FROM OrderGroup";
           
            string max;
            try
            {
                // PadLeft widens the result to six characters with leading zeros, so 42 becomes
                // "000042". A number that already has six or more digits is returned unchanged.
                max = sqlCmd.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return max;
        }
        
    }
}
