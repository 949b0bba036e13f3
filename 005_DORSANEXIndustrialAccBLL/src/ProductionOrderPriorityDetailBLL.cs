/*
 * Gives single-row access to production order priority details, apart from the master-detail flow
 * of ProductionOrderPriorityBLL. Each write wraps one data-layer call in a TransactionScope,
 * passing null for connection and transaction plus the database name, and calls Complete only
 * after that call returns.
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
    public class ProductionOrderPriorityDetailBLL
    {
        public ProductionOrderPriorityDetailBLL() { }

        public Guid Insert(ProductionOrderPriorityDetailModel productionorderprioritydetailModel, string DatabaseName="")
        {
            Guid _NewCode=new Guid();
            try
            {
                // Work enlisted in the ambient transaction commits when the scope is disposed
                // after Complete; if Insert throws, Complete is skipped and disposal rolls it
                // back. The catch only rethrows the exception unchanged.
                using(TransactionScope _TransactionScope=new TransactionScope())
                {
                    _NewCode=ProductionOrderPriorityDetailDAL.Insert(productionorderprioritydetailModel, null, null, DatabaseName);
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
        /// A null model gives null; otherwise only GProductionOrderPriorityDetailID is used.
        /// </summary>
        public ProductionOrderPriorityDetailModel Select(ProductionOrderPriorityDetailModel productionorderprioritydetailModel, string DatabaseName="")
        {
            if (productionorderprioritydetailModel != null)
                return ProductionOrderPriorityDetailDAL.Select(productionorderprioritydetailModel.GProductionOrderPriorityDetailID, null, null, DatabaseName);
            else
                return null;
        }

        public List<ProductionOrderPriorityDetailModel> SelectAll(string DatabaseName="")
        {
            return ProductionOrderPriorityDetailDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(ProductionOrderPriorityDetailModel productionorderprioritydetailModel, string DatabaseName="")
        {
            try
            {
                // Same pattern as Insert: the update counts only if the data-layer call returns
                // and Complete runs.
                using(TransactionScope _TransactionScope=new TransactionScope())
                {
                    ProductionOrderPriorityDetailDAL.Update(productionorderprioritydetailModel, null, null, DatabaseName);
                    _TransactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
            
        }

        /// <summary>
        /// Needs a non-null model: reading GProductionOrderPriorityDetailID from null throws
        /// NullReferenceException, which the catch passes on.
        /// </summary>
        public void Delete(ProductionOrderPriorityDetailModel productionorderprioritydetailModel, string DatabaseName="")
        {
            try
            {
                using(TransactionScope _TransactionScope=new TransactionScope())
                {
                    ProductionOrderPriorityDetailDAL.Delete(productionorderprioritydetailModel.GProductionOrderPriorityDetailID, null, null, DatabaseName);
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
