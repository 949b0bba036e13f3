/*
 * Reads and writes rows of the CustomerOrder table through static methods that each take an
 * optional connection, transaction and database name. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, runs either a stored procedure or inline SQL, and
 * calls DorsanexConnectionManager.CloseConnection in a finally block, closing any open reader
 * first. The read paths join CustomerOrder with tblCustomer, PaymentMode and, in most queries,
 * Vizitor. They then map each row to a CustomerOrderModel through one of two private converters.
 * The second converter also looks up the order's visitors through CustomerOrderToVisitorDAL and
 * joins their names into one string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// This class deals with CRUD of CustomerOrder
    /// </summary>
    public sealed class CustomerOrderDAL
    {
        /// <summary>
        /// This method converts a DataRow to a CustomerOrder entity
        /// </summary>
        /// <param name="iDataReader"> iDataReader </param>
        /// <returns> CustomerOrderModel </returns>
        static private CustomerOrderModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Maps the current reader row by column name, so the query must return every column
            // read here, including Name and Code from PaymentMode and CustName and CustNo from
            // tblCustomer; a missing column makes the indexer throw. String columns go through
            // ToString, so a database NULL becomes an empty string rather than null.
            var model = new CustomerOrderModel();

            // GCustomerOrderID and CustomerOrderID are parsed without a DBNull check, so they must
            // be non-null: a NULL turns into an empty string, which the Guid constructor and
            // int.Parse reject.
            model.GCustomerOrderID = new Guid(iDataReader["GCustomerOrderID"].ToString());
            model.CustomerOrderID = int.Parse(iDataReader["CustomerOrderID"].ToString());
            // Nullable foreign keys are assigned only when present; on NULL the model property
            // keeps whatever default CustomerOrderModel gives it.
            if (iDataReader["GCustomerID"] != System.DBNull.Value)
                model.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            if (iDataReader["GVisitorID"] != System.DBNull.Value)
                model.GVisitorID = new Guid(iDataReader["GVisitorID"].ToString());
            if (iDataReader["GPaymentModeID"] != System.DBNull.Value)
                model.GPaymentModeID = new Guid(iDataReader["GPaymentModeID"].ToString());
            model.CustomerOrderDate = iDataReader["CustomerOrderDate"].ToString();
            model.CustomerOrderNumber = iDataReader["CustomerOrderNumber"].ToString();
            model.CustomerOrderAtf = iDataReader["CustomerOrderAtf"].ToString();
            // Both status columns are parsed as byte, so a stored value outside 0 to 255 makes
            // byte.Parse throw OverflowException.
            if (iDataReader["CustomerOrderStatus"] != System.DBNull.Value)
                model.CustomerOrderStatus = byte.Parse(iDataReader["CustomerOrderStatus"].ToString());
            model.CustomerOrderDesc = iDataReader["CustomerOrderDesc"].ToString();
            model.CreatedBy = iDataReader["CreatedBy"].ToString();
            model.CreatedDate = iDataReader["CreatedDate"].ToString();
            model.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            model.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            model.OkBy = iDataReader["OkBy"].ToString();
            model.OkDate = iDataReader["OkDate"].ToString();
            if (iDataReader["Status"] != System.DBNull.Value)
                model.Status = byte.Parse(iDataReader["Status"].ToString());
            // Name and Code come from the left-joined PaymentMode row, so an order with no
            // matching payment mode gets empty strings here; CustName and CustNo behave the same
            // way for tblCustomer.
            model.PaymentModeName = iDataReader["Name"].ToString();
            model.PaymentModeCode = iDataReader["Code"].ToString();
            model.CustName = iDataReader["CustName"].ToString();
            model.CustNo = iDataReader["CustNo"].ToString();
            return model;
        }

        /// <summary>
        /// This method converts a DataRow to a CustomerOrder entity
        /// </summary>
        /// <param name="iDataReader"> iDataReader </param>
        /// <returns> CustomerOrderModel </returns>
        static private CustomerOrderModel ConvertDataRowToObjectNew(IDataReader iDataReader)
        {
            // Fills the same fields from the same column set as ConvertDataRowToObject, then adds
            // VizitorName built from a call to CustomerOrderToVisitorDAL, so every row it maps
            // costs one extra lookup.
            var model = new CustomerOrderModel();
            model.CustomerOrderID = int.Parse(iDataReader["CustomerOrderID"].ToString());
            model.GCustomerOrderID = new Guid(iDataReader["GCustomerOrderID"].ToString());
            if (iDataReader["GCustomerID"] != System.DBNull.Value)
                model.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            if (iDataReader["GVisitorID"] != System.DBNull.Value)
                model.GVisitorID = new Guid(iDataReader["GVisitorID"].ToString());
            if (iDataReader["GPaymentModeID"] != System.DBNull.Value)
                model.GPaymentModeID = new Guid(iDataReader["GPaymentModeID"].ToString());
            model.CustomerOrderDate = iDataReader["CustomerOrderDate"].ToString();
            model.CustomerOrderNumber = iDataReader["CustomerOrderNumber"].ToString();
            model.CustomerOrderAtf = iDataReader["CustomerOrderAtf"].ToString();
            if (iDataReader["CustomerOrderStatus"] != System.DBNull.Value)
                model.CustomerOrderStatus = byte.Parse(iDataReader["CustomerOrderStatus"].ToString());
            model.CustomerOrderDesc = iDataReader["CustomerOrderDesc"].ToString();
            model.CreatedBy = iDataReader["CreatedBy"].ToString();
            model.CreatedDate = iDataReader["CreatedDate"].ToString();
            model.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            model.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            model.OkBy = iDataReader["OkBy"].ToString();
            model.OkDate = iDataReader["OkDate"].ToString();
            if (iDataReader["Status"] != System.DBNull.Value)
                model.Status = byte.Parse(iDataReader["Status"].ToString());
            model.PaymentModeName = iDataReader["Name"].ToString();
            model.PaymentModeCode = iDataReader["Code"].ToString();
            model.CustName = iDataReader["CustName"].ToString();
            model.CustNo = iDataReader["CustNo"].ToString();
            var outList = new List<CustomerOrderToVisitorModel>();
            // The lookup is keyed by the GCustomerOrderID just parsed and receives null for
            // connection and transaction and an empty database name, not the values given to the
            // method that is reading rows.
            outList =  CustomerOrderToVisitorDAL.SelectByCustomerOrderID2(model.GCustomerOrderID, null, null, "");
            var vizitorName = "";
            // Every visitor name is followed by " / ": visitors A and B give "A / B / ", and an
            // order with no visitor rows gives an empty string.
            foreach (var l in outList)
            {
                vizitorName = vizitorName + l.VizitorName + " / ";
            }
            model.VizitorName = vizitorName;
            return model;
        }

        /// <summary>
        /// This method inserts a CustomerOrder
        /// </summary>
        /// <param name="GcustomerID"> GcustomerID </param>
        /// <param name="GVisitorID"> GVisitorID </param>
        /// <param name="GpaymentModeID"> GpaymentModeID </param>
        /// <param name="customerOrderDate"> customerOrderDate </param>
        /// <param name="customerOrderNumber"> customerOrderNumber </param>
        /// <param name="customerOrderAtf"> customerOrderAtf </param>
        /// <param name="customerOrderStatus"> customerOrderStatus </param>
        /// <param name="customerOrderDesc"> customerOrderDesc </param>
        /// <param name="createdBy"> createdBy </param>
        /// <param name="createdDate"> createdDate </param>
        /// <param name="lastUpdatedBy"> lastUpdatedBy </param>
        /// <param name="lastUpdatedDate"> lastUpdatedDate </param>
        /// <param name="okBy"> okBy </param>
        /// <param name="okDate"> okDate </param>
        public static Guid Insert(Guid GcustomerID, Guid GVisitorID, Guid GpaymentModeID, string customerOrderDate, string customerOrderNumber, string customerOrderAtf, byte customerOrderStatus, string customerOrderDesc, string createdBy, string createdDate, string lastUpdatedBy, string lastUpdatedDate, string okBy, string okDate, byte status, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The three optional arguments are forwarded unchanged to ConfigureCommand and later
            // to CloseConnection; how a null connection or transaction is handled is up to
            // DorsanexConnectionManager.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CustomerOrderInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // Parameters go by name to usp_CustomerOrderInsert; AddWithValue infers the SQL type
            // from the .NET type, so the date fields are sent as nvarchar text and the two byte
            // values as tinyint.
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID); 
            cmd.Parameters.AddWithValue("@GVisitorID", GVisitorID); 
            cmd.Parameters.AddWithValue("@GPaymentModeID", GpaymentModeID); 
            cmd.Parameters.AddWithValue("@CustomerOrderDate", customerOrderDate); 
            cmd.Parameters.AddWithValue("@CustomerOrderNumber", customerOrderNumber); 
            cmd.Parameters.AddWithValue("@CustomerOrderAtf", customerOrderAtf); 
            cmd.Parameters.AddWithValue("@CustomerOrderStatus", customerOrderStatus); 
            cmd.Parameters.AddWithValue("@CustomerOrderDesc", customerOrderDesc); 
            cmd.Parameters.AddWithValue("@CreatedBy", createdBy); 
            cmd.Parameters.AddWithValue("@CreatedDate", createdDate); 
            cmd.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy); 
            cmd.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate); 
            cmd.Parameters.AddWithValue("@OkBy", okBy); 
            cmd.Parameters.AddWithValue("@OkDate", okDate); 
            cmd.Parameters.AddWithValue("@Status", status); 
            Guid l;
            try
            {
                // The procedure must return the new order's key as its first result value:
                // ExecuteScalar's value is turned into a string and parsed as a Guid, so an empty
                // result or a value that is not a Guid throws and nothing is returned.
                l = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // CloseConnection is reached whether or not execution succeeds.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return l;
        }

        /// <summary>
        /// This method selects a CustomerOrder
        /// </summary>
        /// <param name="GcustomerOrderID"> GcustomerOrderID </param>
        /// <returns> CustomerOrderModel </returns>
        public static CustomerOrderModel Select(Guid GcustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

          // Reads one order by its key with the same joins as SelectAll; only the first row read
          // is mapped.
          SqlCommand    cmd= DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT     dbo.CustomerOrder.GCustomerOrderID,dbo.CustomerOrder.CustomerOrderID, dbo.CustomerOrder.GCustomerID, dbo.CustomerOrder.GVisitorID, dbo.CustomerOrder.GPaymentModeID, \r\n                                                  dbo.CustomerOrder.OkDate, dbo.CustomerOrder.Status, dbo.CustomerOrder.OkBy, dbo.CustomerOrder.LastUpdatedDate, \r\n                                                  dbo.CustomerOrder.LastUpdatedBy, dbo.CustomerOrder.CreatedDate, dbo.CustomerOrder.CustomerOrderDesc, dbo.CustomerOrder.CreatedBy, \r\n                                                  dbo.CustomerOrder.CustomerOrderStatus, dbo.CustomerOrder.CustomerOrderAtf, dbo.CustomerOrder.CustomerOrderNumber, \r\n                                                  dbo.CustomerOrder.CustomerOrderDate, dbo.PaymentMode.Code, dbo.PaymentMode.Name, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n                                                  dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName\r\n                            FROM         dbo.CustomerOrder LEFT OUTER JOIN\r\n                                                  dbo.tblCustomer ON dbo.CustomerOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n                                                  dbo.PaymentMode ON dbo.CustomerOrder.GPaymentModeID = dbo.PaymentMode.GPaymentModeID LEFT OUTER JOIN\r\n                                                  dbo.Vizitor ON dbo.CustomerOrder.GVisitorID = dbo.Vizitor.GVisitorID\r\n                            WHERE     (dbo.CustomerOrder.GCustomerOrderID = @GCustomerOrderID)"; 
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GcustomerOrderID); 
            IDataReader reader = null;
            // model starts as null and stays null when no row matches, so callers must check for
            // null.
            CustomerOrderModel model = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                    model = ConvertDataRowToObject(reader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, because a connection
                // allows only one open reader at a time unless multiple active result sets are
                // enabled.
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }

        /// <summary>
        /// This method selects all CustomerOrders
        /// </summary>
        /// <returns> CustomerOrderModel List </returns>
        public static List<CustomerOrderModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // There is no WHERE clause, so every order is returned. Each order is mapped with
            // ConvertDataRowToObjectNew and so triggers its own visitor lookup while this reader
            // is still open.
            cmd.CommandText = "SELECT     dbo.CustomerOrder.GCustomerOrderID,dbo.CustomerOrder.CustomerOrderID, dbo.CustomerOrder.GCustomerID, dbo.CustomerOrder.GVisitorID, dbo.CustomerOrder.GPaymentModeID, \r\n                                          dbo.CustomerOrder.OkDate, dbo.CustomerOrder.Status, dbo.CustomerOrder.OkBy, dbo.CustomerOrder.LastUpdatedDate, \r\n                                          dbo.CustomerOrder.LastUpdatedBy, dbo.CustomerOrder.CreatedDate, dbo.CustomerOrder.CustomerOrderDesc, dbo.CustomerOrder.CreatedBy, \r\n                                          dbo.CustomerOrder.CustomerOrderStatus, dbo.CustomerOrder.CustomerOrderAtf, dbo.CustomerOrder.CustomerOrderNumber, \r\n                                          dbo.CustomerOrder.CustomerOrderDate, dbo.PaymentMode.Code, dbo.PaymentMode.Name, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n                                          dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName\r\n                    FROM         dbo.CustomerOrder LEFT OUTER JOIN\r\n                                          dbo.tblCustomer ON dbo.CustomerOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n                                          dbo.PaymentMode ON dbo.CustomerOrder.GPaymentModeID = dbo.PaymentMode.GPaymentModeID LEFT OUTER JOIN\r\n                                          dbo.Vizitor ON dbo.CustomerOrder.GVisitorID = dbo.Vizitor.GVisitorID"; 
            // An empty table yields an empty list, never null.
            var outList = new List<CustomerOrderModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                    outList.Add(ConvertDataRowToObjectNew(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return outList;
        }

        /// <summary>
        /// This method updates a CustomerOrder
        /// </summary>
        /// <param name="GcustomerOrderID"> GcustomerOrderID </param>
        /// <param name="GcustomerID"> GcustomerID </param>
        /// <param name="GVisitorID"> GVisitorID </param>
        /// <param name="GpaymentModeID"> GpaymentModeID </param>
        /// <param name="customerOrderDate"> customerOrderDate </param>
        /// <param name="customerOrderNumber"> customerOrderNumber </param>
        /// <param name="customerOrderAtf"> customerOrderAtf </param>
        /// <param name="customerOrderStatus"> customerOrderStatus </param>
        /// <param name="customerOrderDesc"> customerOrderDesc </param>
        /// <param name="createdBy"> createdBy </param>
        /// <param name="createdDate"> createdDate </param>
        /// <param name="lastUpdatedBy"> lastUpdatedBy </param>
        /// <param name="lastUpdatedDate"> lastUpdatedDate </param>
        /// <param name="okBy"> okBy </param>
        /// <param name="okDate"> okDate </param>
        public static void Update(Guid GcustomerOrderID, Guid GcustomerID, Guid GVisitorID, Guid GpaymentModeID, string customerOrderDate, string customerOrderNumber, string customerOrderAtf, byte customerOrderStatus, string customerOrderDesc, string createdBy, string createdDate, string lastUpdatedBy, string lastUpdatedDate, string okBy, string okDate, byte status, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends the order key plus the full set of fields to usp_CustomerOrderUpdate, so
            // callers must pass every value, not just the changed ones; which columns are written
            // is decided by the procedure.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CustomerOrderUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GcustomerOrderID); 
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID); 
            cmd.Parameters.AddWithValue("@GVisitorID", GVisitorID); 
            cmd.Parameters.AddWithValue("@GPaymentModeID", GpaymentModeID); 
            cmd.Parameters.AddWithValue("@CustomerOrderDate", customerOrderDate); 
            cmd.Parameters.AddWithValue("@CustomerOrderNumber", customerOrderNumber); 
            cmd.Parameters.AddWithValue("@CustomerOrderAtf", customerOrderAtf); 
            cmd.Parameters.AddWithValue("@CustomerOrderStatus", customerOrderStatus); 
            cmd.Parameters.AddWithValue("@CustomerOrderDesc", customerOrderDesc); 
            cmd.Parameters.AddWithValue("@CreatedBy", createdBy); 
            cmd.Parameters.AddWithValue("@CreatedDate", createdDate); 
            cmd.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy); 
            cmd.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate); 
            cmd.Parameters.AddWithValue("@OkBy", okBy); 
            cmd.Parameters.AddWithValue("@OkDate", okDate); 
            cmd.Parameters.AddWithValue("@Status", status); 
            try
            {
                // The affected-row count is discarded, so a key that matches no order returns
                // without any error raised here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// This method deletes a CustomerOrder
        /// </summary>
        /// <param name="GcustomerOrderID"> GcustomerOrderID </param>
        public static void Delete(Guid GcustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Deletion is left to usp_CustomerOrderDelete with only the order key; this method
            // issues no statement against CustomerOrderDetail itself.
            cmd.CommandText = "usp_CustomerOrderDelete";
            cmd.CommandType = CommandType.StoredProcedure;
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
        /// Looks for a different order that already uses CustomerOrderNumber. Rows whose
        /// GCustomerOrderID equals the given one are excluded, so an order being edited does not
        /// match itself. For example, checking number 000123 for order X returns order Y when Y
        /// also has 000123, and finds nothing when only X has it.
        /// </summary>
        public static CustomerOrderModel Tekrarinabudanekod(string CustomerOrderNumber, Guid GCustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The left joins supply Name, Code, CustName and CustNo, which ConvertDataRowToObject
            // also reads.
            cmd.CommandText = "SELECT dbo.CustomerOrder.*, dbo.PaymentMode.Code, dbo.PaymentMode.Name, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName FROM dbo.CustomerOrder LEFT OUTER JOIN dbo.tblCustomer ON dbo.CustomerOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN dbo.PaymentMode ON dbo.CustomerOrder.GPaymentModeID = dbo.PaymentMode.GPaymentModeID WHERE dbo.CustomerOrder.CustomerOrderNumber = @CustomerOrderNumber AND dbo.CustomerOrder.GCustomerOrderID != @GCustomerOrderID";
            cmd.Parameters.AddWithValue("@CustomerOrderNumber", CustomerOrderNumber); 
            cmd.Parameters.AddWithValue("@GCustomerOrderID", GCustomerOrderID); 
            IDataReader reader = null;
            // The result starts as a new, empty CustomerOrderModel rather than null, so when no
            // duplicate exists the caller receives that empty model and must inspect its fields to
            // tell the two cases apart.
            var model = new CustomerOrderModel();
            try
            {
                reader = cmd.ExecuteReader();
                // Only the first matching row is mapped, even if several other orders share the
                // number.
                if (reader.Read())
                    model = ConvertDataRowToObject(reader);
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }

        public static string MaxNumber(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The next number is one more than the largest existing number read as BIGINT; ISNULL
            // turns the empty-table case into 0, so the first number is 1. Every stored
            // CustomerOrderNumber must convert to BIGINT, or the CAST fails for the whole query.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(CustomerOrderNumber AS BIGINT)),0) + 1 AS CustomerOrderNumber "
                              + "FROM CustomerOrder";

            IDataReader reader = null;
            var outCode = "";

            try
            {
                reader = cmd.ExecuteReader();
                // An aggregate without GROUP BY yields exactly one row, which is padded to six
                // digits with leading zeros: a maximum of 41 gives 42 and then 000042. PadLeft
                // never truncates, so 1234567 stays seven digits.
                if (reader.Read())
                    outCode = reader["CustomerOrderNumber"].ToString().PadLeft(6, '0');
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return outCode;
        }

        public static void UpdateStatus(Guid GcustomerOrderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Sets CustomerOrderStatus to the fixed value 1 for one order and leaves every other
            // column, including the separate Status column, unchanged; an unknown key updates zero
            // rows without error.
            cmd.CommandText = "Update CustomerOrder set CustomerOrderStatus = 1 where GCustomerOrderID = @GCustomerOrderID";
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
        /// This method selects all CustomerOrders with orderGroupID
        /// </summary>
        /// <returns> CustomerOrderModel List </returns>
        public static List<CustomerOrderModel> SelectByOrderGroupID(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
             SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
             // Starts from OrderGroupDetail through a RIGHT OUTER JOIN and filters on its
             // GOrderGroupID, so an order appears once for each OrderGroupDetail row in the group
             // that references it. ConvertDataRowToObjectNew parses GCustomerOrderID without a
             // NULL check, so each such row must reference an existing order for the read to
             // succeed.
             cmd.CommandText = "SELECT     dbo.CustomerOrder.GCustomerOrderID,dbo.CustomerOrder.CustomerOrderID, dbo.CustomerOrder.GCustomerID, dbo.CustomerOrder.GVisitorID, dbo.CustomerOrder.GPaymentModeID, \r\n                      dbo.CustomerOrder.OkDate, dbo.CustomerOrder.Status, dbo.CustomerOrder.OkBy, dbo.CustomerOrder.LastUpdatedDate, \r\n                      dbo.CustomerOrder.LastUpdatedBy, dbo.CustomerOrder.CreatedDate, dbo.CustomerOrder.CustomerOrderDesc, dbo.CustomerOrder.CreatedBy, \r\n                      dbo.CustomerOrder.CustomerOrderStatus, dbo.CustomerOrder.CustomerOrderAtf, dbo.CustomerOrder.CustomerOrderNumber, \r\n                      dbo.CustomerOrder.CustomerOrderDate, dbo.PaymentMode.Code, dbo.PaymentMode.Name, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n                      dbo.Vizitor.VizitorCode, dbo.Vizitor.VizitorName\r\n                    FROM         dbo.CustomerOrder RIGHT OUTER JOIN\r\n                                          dbo.OrderGroupDetail ON dbo.CustomerOrder.GCustomerOrderID = dbo.OrderGroupDetail.GCustomerOrderID LEFT OUTER JOIN\r\n                                          dbo.tblCustomer ON dbo.CustomerOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n                                          dbo.PaymentMode ON dbo.CustomerOrder.GPaymentModeID = dbo.PaymentMode.GPaymentModeID LEFT OUTER JOIN\r\n                                          dbo.Vizitor ON dbo.CustomerOrder.GVisitorID = dbo.Vizitor.GVisitorID\r\n                    WHERE     (dbo.OrderGroupDetail.GOrderGroupID = @GOrderGroupID)"; 
            cmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);
            var outList = new List<CustomerOrderModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                    outList.Add(ConvertDataRowToObjectNew(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return outList;
         
        }
    }
}
