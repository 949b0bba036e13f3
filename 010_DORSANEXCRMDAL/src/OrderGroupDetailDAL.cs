/*
 * Adds and removes rows of the OrderGroupDetail table, each linking one customer order to one
 * order group by their Guids. It uses inline SQL and the same ConfigureCommand and
 * finally-CloseConnection pattern as the other data-access classes.
 */
using System;
using System.Data.SqlClient;


namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for the customer orders of an order group.
    /// </summary>
	public sealed class OrderGroupDetailDAL
	{
        /// <summary>
        /// Insert
        /// </summary>
        public static Guid Insert(Guid GCustomerOrderID, Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Only the two Guids are written, with no check for an existing pair. The method
            // returns Guid.Empty in every case.
            sqlCmd.CommandText = @"INSERT INTO [OrderGroupDetail] (
	[GCustomerOrderID],
	[GOrderGroupID]
) VALUES (
	@GCustomerOrderID,
	@GOrderGroupID
)";

            sqlCmd.Parameters.AddWithValue("@GCustomerOrderID", GCustomerOrderID);
            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return Guid.Empty;
        }

        /// <summary>
        /// DeleteByOrderGroup 
        /// </summary>
        public static void DeleteByOrderGroupID(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            // Removes every link row of the group at once. A group with no links deletes nothing
            // and raises no error.
            sqlCmd.CommandText = @"DELETE FROM [OrderGroupDetail] WHERE [GOrderGroupID] = @GOrderGroupID";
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
    }
}
