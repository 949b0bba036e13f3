/*
 * Forwards loss-product lines of an aggregate production master to
 * IndAggregateProductionLossProductDAL. Each call passes null for connection and transaction, plus
 * the given DatabaseName. Only Insert runs inside a TransactionScope; select and delete call the
 * DAL directly.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

#endregion Using

namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObject]
    public class IndAggregateProductionLossProductBLL
    {
        #region Constructor

        public IndAggregateProductionLossProductBLL()
        {
        }
        #endregion Constructor
        #region متدهای مربوط به مواد عامل تشکیل دهنده درگیر در تولید

        #region Insert
        /// <summary>
        /// Complete is reached only when the DAL call returns. Otherwise the scope is disposed
        /// uncompleted and the exception is rethrown.
        /// </summary>
        public Guid Insert(IndAggregateProductionLossProductModel IndAggregateProductionlossproductModel,string DatabaseName = "")
        {
            Guid GId;
            GId = new Guid();
            try
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    GId = IndAggregateProductionLossProductDAL.Insert(IndAggregateProductionlossproductModel, null, null, DatabaseName);
                    tr.Complete();
                }
            }
            catch
            {
                throw;
            }
            return GId;
        }
        #endregion Insert

        #region Select
        /// <summary>
        /// Forwards the master ID to the DAL's SelectAllByIndAggregateProductionId.
        /// </summary>
        public List<IndAggregateProductionLossProductModel> SelectAllByIndAggregateProductionMasterId(Guid GIndAggregateProductionMasterId,string DatabaseName = "")
        {
            return IndAggregateProductionLossProductDAL.SelectAllByIndAggregateProductionId(GIndAggregateProductionMasterId, null, null, DatabaseName);
        }
        #endregion Select

        #region Delete
        /// <summary>
        /// Deletes by the given Guid without a TransactionScope.
        /// </summary>
        public void DeleteByIndAggregateProductionId(Guid GIndAggregateProductionId,string DatabaseName = "")
        {
            IndAggregateProductionLossProductDAL.DeleteByIndAggregateProductionId(GIndAggregateProductionId, null, null, DatabaseName);
        }

        #endregion Delete

        #endregion متدهای مربوط به تولید
    }
}
