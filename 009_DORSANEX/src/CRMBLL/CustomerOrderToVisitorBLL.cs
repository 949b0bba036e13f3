#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for CustomerOrderToVisitor
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region CustomerOrderToVisitor BusinessLogic

    /// <summary>
    /// Business methods for the links between customer orders and visitors, each write wrapped in
    /// its own TransactionScope.
    /// </summary>
    [DataObject(true)]
    public class CustomerOrderToVisitorBLL
    {
        #region Constructor

        public CustomerOrderToVisitorBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in CustomerOrderToVisitor.
        /// </summary>
        /// <returns>returns inserted GCustomerOrderToVisitorID</returns>
        public Guid Insert(CustomerOrderToVisitorModel customerordertovisitorModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {
                // The scope commits only when Complete runs; an exception skips it and disposing
                // the scope rolls the insert back.
                using (TransactionScope _trans = new TransactionScope())
                {
                    _Result = CustomerOrderToVisitorDAL.Insert(customerordertovisitorModel.GVisitorID, customerordertovisitorModel.GCustomerOrderID);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                // The catch only rethrows, so callers see the same exception as from the data
                // layer.
                throw;
            }

            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from CustomerOrderToVisitor.
        /// </summary>
        /// <returns>returns CustomerOrderToVisitorObject</returns>
        public CustomerOrderToVisitorModel Select(CustomerOrderToVisitorModel customerordertovisitorModel, string DatabaseName = "")
        {
            // A null model yields null rather than an exception.
            if (customerordertovisitorModel != null)
                return CustomerOrderToVisitorDAL.Select(customerordertovisitorModel.GCustomerOrderToVisitorID);
            else
                return null;
        }

        /// <summary>
        /// This method is used to select all records from CustomerOrderToVisitor.
        /// </summary>
        /// <returns>returns a list of CustomerOrderToVisitor</returns>
        public List<CustomerOrderToVisitorModel> SelectAll(string DatabaseName = "")
        {
            return CustomerOrderToVisitorDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in CustomerOrderToVisitor.
        /// </summary>
        public void Update(CustomerOrderToVisitorModel customerordertovisitorModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    CustomerOrderToVisitorDAL.Update(customerordertovisitorModel.GCustomerOrderToVisitorID, customerordertovisitorModel.GVisitorID, customerordertovisitorModel.GCustomerOrderID);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to check whether the
        /// CustomerOrderToVisitor can be deleted.
        /// </summary>
        private bool CanDelete(CustomerOrderToVisitorModel customerordertovisitorModel, string DatabaseName = "")
        {
            // Always true, so Delete never skips a record.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from CustomerOrderToVisitor.
        /// </summary>
        public void Delete(CustomerOrderToVisitorModel customerordertovisitorModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(customerordertovisitorModel)) return;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Deletes a single link by its own ID; to clear every link of an order,
                    // CustomerOrderBLL.Update or Delete is used instead.
                    CustomerOrderToVisitorDAL.Delete(customerordertovisitorModel.GCustomerOrderToVisitorID);
                    //completing transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        public List<CustomerOrderToVisitorModel> SelectByCustomerOrderID2(Guid GCustomerOrderID, string DatabaseName = "")
        {
            return CustomerOrderToVisitorDAL.SelectByCustomerOrderID2(GCustomerOrderID);
        }
        #endregion
    }

    #endregion
}
