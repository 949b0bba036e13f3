/*
 * Forwards ingredient lines of an aggregate production master to
 * IndAggregateProductionIngredientsDAL. Each call passes null for connection and transaction, plus
 * the given DatabaseName. Only Insert wraps its call in a TransactionScope; select and delete call
 * the DAL directly.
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
    public class IndAggregateProductionIngredientsBLL
    {
        #region Constructor

        public IndAggregateProductionIngredientsBLL()
        {
        }
        #endregion Constructor
        #region متدهای مربوط به مواد عامل تشکیل دهنده درگیر در تولید

        #region Insert
        /// <summary>
        /// The scope is completed only after the DAL returns an ID. On an exception it is disposed
        /// uncompleted and the exception is rethrown to the caller.
        /// </summary>
        public Guid Insert(IndAggregateProductionIngredientsModel IndAggregateProductioningredientsModel, string DatabaseName = "")
        {
            Guid GId;
            GId = new Guid();
            try
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    GId = IndAggregateProductionIngredientsDAL.Insert(IndAggregateProductioningredientsModel,null,null,DatabaseName);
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
        /// Returns the lines the DAL finds for the given master ID.
        /// </summary>
        public List<IndAggregateProductionIngredientsModel> SelectAllByIndAggregateProductionMasterId(Guid GIndAggregateProductionMasterId, string DatabaseName = "")
        {
            return IndAggregateProductionIngredientsDAL.SelectAllByIndAggregateProductionMasterId(GIndAggregateProductionMasterId,null,null,DatabaseName);
        }

        #endregion Select
        #region Delete
        /// <summary>
        /// Passes its Guid argument to DeleteByIndAggregateProductionId without a TransactionScope.
        /// </summary>
        public void DeleteByIndAggregateProductionId(Guid GIndAggregateProductionMasterId, string DatabaseName = "")
        {
            IndAggregateProductionIngredientsDAL.DeleteByIndAggregateProductionId(GIndAggregateProductionMasterId,null,null,DatabaseName);
        }


        #endregion  Delete

        #endregion متدهای مربوط به مواد عامل درگیر تولید
    }
}
