/*
 * Reads and writes rows that link a customer order to a visitor. Five public methods call
 * usp_CustomerOrderToVisitor* stored procedures, and two run inline SQL keyed by the order Guid.
 * Every public method builds its command from the caller's optional connection, transaction and
 * database name, and runs it inside try/finally. On exit it closes any open reader before passing
 * the connection and transaction to CloseConnection. Rows become CustomerOrderToVisitorModel
 * objects through one of two converters. ConvertDataRowToObject handles the four-column link
 * shape. ConvertDataRowToObjectNew handles the visitor join, which swaps the int key for the
 * visitor's code and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Static data-access methods for the links between customer orders and visitors. Each method
    /// gets its command from DorsanexConnectionManager.ConfigureCommand and hands the connection
    /// back to CloseConnection together with the caller's transaction.
    /// </summary>
    public sealed class CustomerOrderToVisitorDAL
    {
        /// <summary>
        /// Maps the current row by column name and does not advance the reader. If any of the four
        /// columns is missing from the result set, the indexer throws. A DBNull value turns into an
        /// empty string through ToString, which int.Parse and the Guid constructor then reject with
        /// a FormatException.
        /// </summary>
        static CustomerOrderToVisitorModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerOrderToVisitorModel res = new CustomerOrderToVisitorModel();
            // The int key is read through its text form, so the column only has to print as a
            // plain integer: a stored 42 becomes "42" and parses back to 42.
            res.CustomerOrderToVisitorID = int.Parse(iDataReader["CustomerOrderToVisitorID"].ToString()); 
			res.GCustomerOrderToVisitorID = new Guid(iDataReader["GCustomerOrderToVisitorID"].ToString());
			res.GVisitorID = new Guid(iDataReader["GVisitorID"].ToString());
			res.GCustomerOrderID = new Guid(iDataReader["GCustomerOrderID"].ToString());
            return res;
        }
        /// <summary>
        /// Serves SelectByCustomerOrderID2's joined query, so it reads VizitorCode and VizitorName
        /// in place of the int key. Under a left outer join, a link whose visitor row is missing
        /// returns DBNull for both names. ToString turns that into empty strings rather than an
        /// error, but the three Guid columns must still be non-null.
        /// </summary>
        static CustomerOrderToVisitorModel ConvertDataRowToObjectNew(IDataReader iDataReader)
        {
            CustomerOrderToVisitorModel res = new CustomerOrderToVisitorModel();
            res.GCustomerOrderToVisitorID = new Guid(iDataReader["GCustomerOrderToVisitorID"].ToString());
            res.GVisitorID = new Guid(iDataReader["GVisitorID"].ToString());
            res.VizitorCode = iDataReader["VizitorCode"].ToString();
            res.VizitorName = iDataReader["VizitorName"].ToString();
            res.GCustomerOrderID = new Guid(iDataReader["GCustomerOrderID"].ToString());
            return res;
        }
        /// <summary>
        /// Returns the new link's Guid, which the stored procedure must give back as the first
        /// column of its first row. A null scalar would throw on ToString; the connection is closed
        /// all the same.
        /// </summary>
        public static Guid Insert(Guid GVisitorID, Guid GcustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerOrderToVisitorInsert";
			cmd.CommandType = CommandType.StoredProcedure;
			// Parameter names must match those the stored procedure declares. AddWithValue infers
			// uniqueidentifier from the Guid arguments.
			cmd.Parameters.AddWithValue("@GVisitorID", GVisitorID);
cmd.Parameters.AddWithValue("@GCustomerOrderID", GcustomerOrderID);
            Guid GcustomerOrderToVisitorID;
            try
            {
                // The scalar's text is parsed back into a Guid, so a non-null value that is not
                // Guid text throws FormatException before anything is returned.
                GcustomerOrderToVisitorID = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return GcustomerOrderToVisitorID;
		}
        /// <summary>
        /// Returns null when the procedure yields no row. When it yields several, only the first is
        /// mapped and the rest are discarded when the reader closes.
        /// </summary>
        public static CustomerOrderToVisitorModel Select(Guid GcustomerOrderToVisitorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerOrderToVisitorSelect";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerOrderToVisitorID", GcustomerOrderToVisitorID);
            IDataReader reader = null;
            CustomerOrderToVisitorModel res = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read()) res = ConvertDataRowToObject(reader);
            }
            finally
            {
                // The reader is closed before the connection is handed on, because an open reader
                // keeps the connection busy. The null check covers ExecuteReader throwing before
                // reader was assigned.
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        /// <summary>
        /// Returns an empty list, not null, when there are no rows. Because every row goes through
        /// ConvertDataRowToObject, one row with a null or malformed column aborts the whole call
        /// after the finally block has run.
        /// </summary>
        public static List<CustomerOrderToVisitorModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerOrderToVisitorSelectAll";
			cmd.CommandType = CommandType.StoredProcedure;
            List<CustomerOrderToVisitorModel> res = new List<CustomerOrderToVisitorModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        /// <summary>
        /// Overwrites both the visitor and the order Guid of the link named by
        /// GcustomerOrderToVisitorID. The affected-row count from ExecuteNonQuery is not returned
        /// to the caller.
        /// </summary>
        public static void Update(Guid GcustomerOrderToVisitorID, Guid GVisitorID,Guid GcustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerOrderToVisitorUpdate";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerOrderToVisitorID", GcustomerOrderToVisitorID);
cmd.Parameters.AddWithValue("@GVisitorID", GVisitorID);
cmd.Parameters.AddWithValue("@GCustomerOrderID", GcustomerOrderID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
		}
		/// <summary>
		/// Removes one link by its own Guid through the stored procedure. As with Update, the row
		/// count is discarded.
		/// </summary>
		public static void Delete(Guid GcustomerOrderToVisitorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerOrderToVisitorDelete";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerOrderToVisitorID", GcustomerOrderToVisitorID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
		}
        /// <summary>
        /// Runs inline SQL, and CommandType is not set here, so it keeps whatever ConfigureCommand
        /// leaves; that has to be Text for this statement to run. One call removes every link for
        /// the order, which may be zero rows or many.
        /// </summary>
        public static void DeleteByCustomerOrderID(Guid GCustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete from CustomerOrderToVisitor Where GCustomerOrderID = @GCustomerOrderID";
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
        /// <summary>
        /// Lists every link of one order together with the linked visitor's code and name. The left
        /// outer join keeps links whose GVisitorID matches no Vizitor row. The query also selects
        /// CustomerOrderToVisitorID, which ConvertDataRowToObjectNew does not read. With no ORDER
        /// BY, rows come back in whatever order the server picks.
        /// </summary>
        public static List<CustomerOrderToVisitorModel> SelectByCustomerOrderID2(Guid GCustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT     dbo.CustomerOrderToVisitor.GCustomerOrderToVisitorID,dbo.CustomerOrderToVisitor.CustomerOrderToVisitorID, dbo.CustomerOrderToVisitor.GVisitorID, dbo.CustomerOrderToVisitor.GCustomerOrderID, 
                                              dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName
                                        FROM         dbo.CustomerOrderToVisitor LEFT OUTER JOIN
                                                              dbo.Vizitor ON dbo.CustomerOrderToVisitor.GVisitorID = dbo.Vizitor.GVisitorID
                                        WHERE     (dbo.CustomerOrderToVisitor.GCustomerOrderID = @GCustomerOrderID)";
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GCustomerOrderID);
            List<CustomerOrderToVisitorModel> res = new List<CustomerOrderToVisitorModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObjectNew(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

    }
}
