/*
 * Manages production order status rows keyed by a byte ProductionOrderStatusCode. Each write wraps
 * one data-layer call in a TransactionScope that is completed only after the call returns, so a
 * throwing call leaves the scope uncompleted and the exception is rethrown unchanged. Delete first
 * asks CanDelete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using JalnovoAccModel;
using JalnovoAccModel;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionOrderStatusBLL
    {
        public ProductionOrderStatusBLL() { }

        /// <summary>
        /// The initial 0 is never returned on its own: either the data layer's value comes back or
        /// the exception propagates.
        /// </summary>
        public byte Insert(ProductionOrderStatusModel productionorderstatusModel, string DatabaseName="")
        {
            byte _NewCode=0;
            try
            {
                using(TransactionScope _TransactionScope=new TransactionScope())
                {
                    // Only the name is passed, so the new code comes from the data layer. The code
                    // it returns is handed back as is.
                    _NewCode=ProductionOrderStatusDAL.Insert(productionorderstatusModel.ProductionOrderStatusName, null, null, DatabaseName);
                    _TransactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
            return _NewCode;
            
        }

        /// <summary>
        /// A null model gives null; otherwise the lookup uses ProductionOrderStatusCode alone.
        /// </summary>
        public ProductionOrderStatusModel Select(ProductionOrderStatusModel productionorderstatusModel, string DatabaseName="")
        {
            if (productionorderstatusModel != null)
                return ProductionOrderStatusDAL.Select(productionorderstatusModel.ProductionOrderStatusCode, null, null, DatabaseName);
            else
                return null;
        }

        public List<ProductionOrderStatusModel> SelectAll(string DatabaseName="")
        {
            return ProductionOrderStatusDAL.SelectAll(null, null, DatabaseName);
        }

        /// <summary>
        /// The row is picked by ProductionOrderStatusCode and its name set to
        /// ProductionOrderStatusName; no other field is passed.
        /// </summary>
        public void Update(ProductionOrderStatusModel productionorderstatusModel, string DatabaseName="")
        {
            try
            {
                using(TransactionScope _TransactionScope=new TransactionScope())
                {
                    ProductionOrderStatusDAL.Update(productionorderstatusModel.ProductionOrderStatusCode,productionorderstatusModel.ProductionOrderStatusName, null, null, DatabaseName);
                    _TransactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
            
        }
        /// <summary>
        /// Returns true for every input, so the guard in Delete never stops a delete.
        /// </summary>
        private bool CanDelete(ProductionOrderStatusModel productionorderstatusModel, string DatabaseName="")
        {
            return true;
        }

        public void Delete(ProductionOrderStatusModel productionorderstatusModel, string DatabaseName="")
        {
            // CanDelete is called without DatabaseName, so it gets the default empty string while
            // the delete itself uses the caller's name.
            if (CanDelete(productionorderstatusModel))
            {
                try
                {
                    using(TransactionScope _TransactionScope=new TransactionScope())
                    {
                        ProductionOrderStatusDAL.Delete(productionorderstatusModel.ProductionOrderStatusCode, null, null, DatabaseName);
                        _TransactionScope.Complete();
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

    }
}
