/*
 * Saves a production order priority together with its detail lines as one unit. Insert, Update and
 * Delete take a connection from DorsanexConnectionManager, start one SqlTransaction on it and pass
 * both to every data-layer call; on success the transaction is committed and the connection
 * closed, and on any exception it is rolled back, the connection closed and the exception
 * rethrown. Select and SelectAll pass null in place of a connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using JalnovoAccModel;
using JalnovoAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionOrderPriorityBLL
    {
        public ProductionOrderPriorityBLL() { }

        /// <summary>
        /// The master is inserted first because each detail needs its id, and each detail also
        /// takes its own new id from the data layer. Returns the master id, or rethrows after
        /// rollback.
        /// </summary>
        public Guid Insert(ProductionOrderPriorityModel ProductionOrderPriority, string DatabaseName="")
        {
            Guid _NewCode = new Guid();
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                _NewCode = ProductionOrderPriorityDAL.Insert(ProductionOrderPriority,cn,sqlTran);
                foreach(ProductionOrderPriorityDetailModel d in ProductionOrderPriority.LstProductionOrderPriorityDetail)
                {
                    d.GProductionOrderPriorityID = _NewCode;
                    d.GProductionOrderPriorityDetailID = ProductionOrderPriorityDetailDAL.Insert(d, cn, sqlTran);
                }
                sqlTran.Commit();
                // Clearing sqlTran after Commit means CloseConnection gets null instead of the
                // committed transaction; the catch path does the same after Rollback.
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }

            return _NewCode;
            
        }

        /// <summary>
        /// Looks up by the given model's GProductionOrderPriorityID; a null model gives null.
        /// </summary>
        public ProductionOrderPriorityModel Select(ProductionOrderPriorityModel productionorderpriorityModel, string DatabaseName="")
        {
            if (productionorderpriorityModel != null)
                return ProductionOrderPriorityDAL.Select(productionorderpriorityModel.GProductionOrderPriorityID, null, null, DatabaseName);
            else
                return null;
        }

        public List<ProductionOrderPriorityModel> SelectAll(string DatabaseName="")
        {
            return ProductionOrderPriorityDAL.SelectAll(null, null, DatabaseName);
        }

        /// <summary>
        /// Detail lines are replaced, not merged: all stored details of the priority are deleted,
        /// then each listed detail is inserted again with the master's id and a fresh detail id, so
        /// a detail left out of the list is gone after commit. An empty list leaves the priority
        /// with no details.
        /// </summary>
        public void Update(ProductionOrderPriorityModel ProductionOrderPriority, string DatabaseName="")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                ProductionOrderPriorityDAL.Update(ProductionOrderPriority,cn,sqlTran);
                ProductionOrderPriorityDetailDAL.DeleteByGProductionOrderPriorityID(ProductionOrderPriority.GProductionOrderPriorityID,cn,sqlTran);
                foreach (ProductionOrderPriorityDetailModel d in ProductionOrderPriority.LstProductionOrderPriorityDetail)
                {
                    d.GProductionOrderPriorityID = ProductionOrderPriority.GProductionOrderPriorityID;
                    d.GProductionOrderPriorityDetailID = ProductionOrderPriorityDetailDAL.Insert(d, cn, sqlTran);
                }
                sqlTran.Commit();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }
            
        }

        /// <summary>
        /// Details are deleted before the master row they point to, and both deletes succeed or
        /// neither does.
        /// </summary>
        public void Delete(ProductionOrderPriorityModel ProductionOrderPriority, string DatabaseName="")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                ProductionOrderPriorityDetailDAL.DeleteByGProductionOrderPriorityID(ProductionOrderPriority.GProductionOrderPriorityID,cn,sqlTran);
                ProductionOrderPriorityDAL.Delete(ProductionOrderPriority.GProductionOrderPriorityID,cn,sqlTran);
                sqlTran.Commit();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }
        }

    }
}
