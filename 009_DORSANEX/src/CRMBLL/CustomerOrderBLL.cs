/*
 * Handles customer orders in the business layer by passing each call on to static data-access
 * methods. Insert, Update and Delete open one SqlConnection with one SqlTransaction and pass both
 * to every data-access call, so the order header, its detail lines and its visitor links commit or
 * roll back together. Insert writes the header first and uses its new ID for the child rows.
 * Update rewrites the header, then deletes and re-inserts both child sets, and Delete removes the
 * children before the header. Reads and the remaining helpers call the data layer directly,
 * without a transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for CustomerOrder
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region CustomerOrder BusinessLogic

    /// <summary>
    /// DataObject(true) from System.ComponentModel marks this class as a data source that
    /// design-time tools such as ObjectDataSource can list.
    /// </summary>
    [DataObject(true)]
    public class CustomerOrderBLL
    {
        #region Constructor

        /// <summary>
        /// The class holds no fields, so every instance behaves the same; each method works only
        /// through static data-access calls.
        /// </summary>
        public CustomerOrderBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in CustomerOrder.
        /// </summary>

        /// <returns>returns inserted CustomerOrderID</returns>
        public Guid Insert(CustomerOrderModel CustomerOrder, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            // Getting the connection and beginning the transaction happen before the try block, so
            // a failure here propagates without any Rollback call.
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();

            try
            {
                // The header row goes in first because its returned Guid becomes the order ID for
                // every child row inserted below.
                _Result = CustomerOrderDAL.Insert(CustomerOrder.GCustomerID, CustomerOrder.GVisitorID, CustomerOrder.GPaymentModeID,
                    CustomerOrder.CustomerOrderDate, CustomerOrder.CustomerOrderNumber, CustomerOrder.CustomerOrderAtf, CustomerOrder.CustomerOrderStatus, CustomerOrder.CustomerOrderDesc, CustomerOrder.CreatedBy, CustomerOrder.CreatedDate, CustomerOrder.LastUpdatedBy, CustomerOrder.LastUpdatedDate, CustomerOrder.OkBy, CustomerOrder.OkDate, CustomerOrder.Status, _connection, _transaction);


                // Each detail row is tied to _Result, the new header ID, so details are never
                // written without their header. An empty list inserts no detail rows, and the
                // header still commits.
                foreach (CustomerOrderDetailModel itemCustomerOrderDetail in CustomerOrder.lstCustomerOrderDetail)
                    CustomerOrderDetailDAL.Insert(_Result
                        , itemCustomerOrderDetail.GKalaID, itemCustomerOrderDetail.TedadBaste, itemCustomerOrderDetail.GSecUnitID, itemCustomerOrderDetail.SecUnitAmt, itemCustomerOrderDetail.Quantity, _connection, _transaction);

                // The visitor link takes the order ID from _Result, not from the item, so the
                // items do not need to carry the order's ID.
                foreach (CustomerOrderToVisitorModel itemCustomerOrderToVisitor in CustomerOrder.lstCustomerOrderToVisitor)
                    CustomerOrderToVisitorDAL.Insert(itemCustomerOrderToVisitor.GVisitorID, _Result, _connection, _transaction);
                // Commite the transaction if everything is fine.
                _transaction.Commit();
                // After Commit the transaction reference is cleared, so CloseConnection receives
                // null instead of a committed transaction.
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
            }
            catch
            {
                // Rollback transaction if exception occured
                _transaction.Rollback();
                // On failure the same cleanup runs after Rollback, so the connection is closed on
                // both the success path and the failure path.
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
                // The bare throw rethrows the original exception with its stack trace intact, and
                // the caller gets no ID.
                throw;
            }
            // This is reached only after a successful commit, so the returned Guid belongs to a
            // stored order.
            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from CustomerOrder.
        /// </summary>
        /// <returns>returns CustomerOrderObject</returns>
        public CustomerOrderModel Select(CustomerOrderModel CustomerOrder, string DatabaseName = "")
        {
            // A null argument is returned as null without touching the database.
            if (CustomerOrder != null)
            {
                // Only GCustomerOrderID is read from the argument. The reference is then replaced
                // by a freshly loaded object, so any other values the caller set on the argument
                // are dropped.
                CustomerOrder = CustomerOrderDAL.Select(CustomerOrder.GCustomerOrderID);
                // Each child list is filled by its own query, outside any transaction.
                CustomerOrder.lstCustomerOrderDetail = CustomerOrderDetailDAL.SelectByCustomerOrderID(CustomerOrder.GCustomerOrderID);
                CustomerOrder.lstCustomerOrderToVisitor = CustomerOrderToVisitorDAL.SelectByCustomerOrderID2(CustomerOrder.GCustomerOrderID);
            }
            return CustomerOrder;
        }

        /// <summary>
        /// This method is used to select all records from CustomerOrder.
        /// </summary>
        /// <returns>returns a list of CustomerOrder</returns>
        public List<CustomerOrderModel> SelectAll(string DatabaseName= "")
        {
            // Unlike Select, this layer does not fill the child lists here.
            return CustomerOrderDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in CustomerOrder.
        /// </summary>
        public void Update(CustomerOrderModel CustomerOrder, string DatabaseName = "")
        {
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();
            try
            {
                // The header is updated in place, keyed by GCustomerOrderID, and its ID does not
                // change.
                CustomerOrderDAL.Update(CustomerOrder.GCustomerOrderID, CustomerOrder.GCustomerID, CustomerOrder.GVisitorID, CustomerOrder.GPaymentModeID,
                    CustomerOrder.CustomerOrderDate, CustomerOrder.CustomerOrderNumber, CustomerOrder.CustomerOrderAtf, CustomerOrder.CustomerOrderStatus, CustomerOrder.CustomerOrderDesc, CustomerOrder.CreatedBy, CustomerOrder.CreatedDate, CustomerOrder.LastUpdatedBy, CustomerOrder.LastUpdatedDate, CustomerOrder.OkBy, CustomerOrder.OkDate, CustomerOrder.Status, _connection, _transaction);


                // Details are replaced rather than merged. For example, if the stored order has 3
                // lines and the model has 2, the order holds exactly those 2 after commit, and an
                // empty list leaves none.
                CustomerOrderDetailDAL.DeleteByMasterID(CustomerOrder.GCustomerOrderID, _connection, _transaction);

                foreach (CustomerOrderDetailModel itemCustomerOrderDetail in CustomerOrder.lstCustomerOrderDetail)
                    CustomerOrderDetailDAL.Insert(CustomerOrder.GCustomerOrderID
                        , itemCustomerOrderDetail.GKalaID, itemCustomerOrderDetail.TedadBaste, itemCustomerOrderDetail.GSecUnitID, itemCustomerOrderDetail.SecUnitAmt, itemCustomerOrderDetail.Quantity, _connection, _transaction);


                // Visitor links use the same delete-then-reinsert replacement inside the same
                // transaction, so an error midway restores the old links.
                CustomerOrderToVisitorDAL.DeleteByCustomerOrderID(CustomerOrder.GCustomerOrderID, _connection, _transaction);

                // Like Insert, this uses the order's own GCustomerOrderID, so items need not
                // carry the order's ID.
                foreach (CustomerOrderToVisitorModel itemCustomerOrderToVisitor in CustomerOrder.lstCustomerOrderToVisitor)
                    CustomerOrderToVisitorDAL.Insert(itemCustomerOrderToVisitor.GVisitorID, CustomerOrder.GCustomerOrderID, _connection, _transaction);
                // Commite the transaction if everything is fine.
                _transaction.Commit();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
            }
            catch
            {
                // Rollback transaction if exception occured
                _transaction.Rollback();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
                throw;
            }

        }

        /// <summary>
        /// This method is used to delete a record from CustomerOrder.
        /// </summary>
        public void Delete(CustomerOrderModel CustomerOrder, string DatabaseName = "")
        {
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();
            try
            {
                // Child rows are removed before the header, the reverse of Insert's order, and all
                // three deletes commit together.
                CustomerOrderToVisitorDAL.DeleteByCustomerOrderID(CustomerOrder.GCustomerOrderID, _connection, _transaction);
                CustomerOrderDetailDAL.DeleteByMasterID(CustomerOrder.GCustomerOrderID, _connection, _transaction);

                // The header row is deleted only after both child sets have been removed in the
                // same transaction.
                CustomerOrderDAL.Delete(CustomerOrder.GCustomerOrderID, _connection, _transaction);
                // Commite the transaction if everything is fine.
                _transaction.Commit();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
            }
            catch
            {
                // Rollback transaction if exception occured
                _transaction.Rollback();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
                throw;
            }

        }

        /// <summary>
        /// Sends the model's CustNo and GCustomerID to the data layer and returns its result. A
        /// null model returns null without a query.
        /// </summary>
        public CustomerOrderModel Tekrarinabudanekod(CustomerOrderModel mdl, string DatabaseName = "")
        {
            if (mdl != null)
                return CustomerOrderDAL.Tekrarinabudanekod(mdl.CustNo, mdl.GCustomerID);
            else
                return null;

        }
        /// <summary>
        /// Returns the data layer's string result as-is, with no transaction.
        /// </summary>
        public string MaxNumber(string DatabaseName= "")
        {
            return CustomerOrderDAL.MaxNumber();
        }

        /// <summary>
        /// Only the ID is passed, so the new status value is chosen inside the data layer.
        /// </summary>
        public void UpdateStatus(Guid GcustomerOrderID, string DatabaseName = "")
        {
            CustomerOrderDAL.UpdateStatus(GcustomerOrderID);
        }

        /// <summary>
        /// Returns the orders for one order group straight from the data layer, without loading
        /// their child lists here.
        /// </summary>
        public List<CustomerOrderModel> SelectByOrderGroupID(Guid GOrderGroupID, string DatabaseName = "")
        {
            return CustomerOrderDAL.SelectByOrderGroupID(GOrderGroupID);
        }
        #endregion
    }

    #endregion
}
