#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for CustomerProduct
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region CustomerProduct BusinessLogic

    /// <summary>
    /// Business methods for customer purchases; unlike the other single-table classes here, writes
    /// run without a TransactionScope.
    /// </summary>
    [DataObject(true)]
    public class CustomerProductBLL
    {
        #region Constructor

        public CustomerProductBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in CustomerProduct.
        /// </summary>

        /// <returns>returns inserted CustomerProductID</returns>
        public Guid Insert(CustomerProductModel customerproductModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {


                // Each write is one data-layer call with no surrounding transaction, so it stands
                // or fails on its own.
                _Result = CustomerProductDAL.Insert(customerproductModel.GCustomerID, customerproductModel.GProductID, customerproductModel.BuyDate, customerproductModel.BuyPrice, customerproductModel.StatusCode, customerproductModel.Description, customerproductModel.Quantity, customerproductModel.GSaleFactorDetailID, customerproductModel.GSaleFactorMasterID);

            }
            catch
            {
                // Rethrows unchanged; the try block adds no handling.
                throw;
            }

            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from CustomerProduct.
        /// </summary>
        /// <returns>returns CustomerProductObject</returns>
        public CustomerProductModel Select(CustomerProductModel customerproductModel, string DatabaseName = "")
        {
            // A null model is returned as null without a query.
            if (customerproductModel != null)
                return CustomerProductDAL.Select(customerproductModel.GCustomerProductID);
            else
                return null;
        }

        /// <summary>
        /// This method is used to select all records from CustomerProduct.
        /// </summary>
        /// <returns>returns a list of CustomerProduct</returns>
        public List<CustomerProductModel> SelectAll(string DatabaseName = "")
        {
            return CustomerProductDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in CustomerProduct.
        /// </summary>
        public void Update(CustomerProductModel customerproductModel, string DatabaseName = "")
        {
            try
            {


                CustomerProductDAL.Update(customerproductModel.GCustomerProductID, customerproductModel.GCustomerID, customerproductModel.GProductID, customerproductModel.BuyDate, customerproductModel.BuyPrice, customerproductModel.StatusCode, customerproductModel.Description, customerproductModel.Quantity, customerproductModel.GSaleFactorDetailID, customerproductModel.GSaleFactorMasterID);

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// This method is used to check whether the
        /// CustomerProduct can be deleted.
        /// </summary>
        private bool CanDelete(CustomerProductModel customerproductModel, string DatabaseName = "")
        {
            // Always true, so no purchase is ever blocked from deletion.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from CustomerProduct.
        /// </summary>
        public void Delete(CustomerProductModel customerproductModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(customerproductModel)) return;

            try
            {


                // Removes the row by GCustomerProductID only; the other fields of the model are
                // ignored.
                CustomerProductDAL.Delete(customerproductModel.GCustomerProductID);

            }
            catch
            {
                throw;
            }

        }

        #endregion
    }

    #endregion
}
