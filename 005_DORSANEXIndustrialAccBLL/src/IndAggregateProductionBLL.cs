/*
 * Forwards aggregate production rows and their master records to IndAggregateProductionDAL. Each
 * call passes null for connection and transaction, plus the given DatabaseName. Insert and
 * DeleteByGIndAggregateProductionMasterId run their DAL call inside a TransactionScope. The master
 * methods and the selects call the DAL directly. Row-level SelectAll and the row delete both work
 * by GIndAggregateProductionMasterId.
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
    public class IndAggregateProductionBLL
    {
        #region Constructor

        public IndAggregateProductionBLL()
        {
        }

        #endregion Constructor

        #region متدهای مربوط به تولید

        #region Insert

        /// <summary>
        /// Returns the ID produced by the DAL. Complete runs only after the DAL call returns, so an
        /// exception disposes the scope uncompleted and is rethrown without reaching the return.
        /// </summary>
        public Guid Insert(IndAggregateProductionModel IndAggregateProductionModel,string DatabaseName ="")
        {
            Guid GId;
            GId = new Guid();
            try
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    GId = IndAggregateProductionDAL.Insert(IndAggregateProductionModel,null,null,DatabaseName);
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

        public List<IndAggregateProductionModel> SelectAll(Guid GIndAggregateProductionMasterId,string DatabaseName = "")
        {
            return IndAggregateProductionDAL.SelectAll(GIndAggregateProductionMasterId,null,null,DatabaseName);
        }

        #endregion Select

        #region Delete

        /// <summary>
        /// Passes the master ID to IndAggregateProductionDAL.Delete inside a scope that is
        /// completed only if the call returns normally.
        /// </summary>
        public void DeleteByGIndAggregateProductionMasterId(Guid GIndAggregateProductionMasterId,string DatabaseName ="")
        {
            try
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    IndAggregateProductionDAL.Delete(GIndAggregateProductionMasterId,null,null,DatabaseName);
                    tr.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        public void DeleteMaster(Guid IndAggregateProductionMasterId, string DatabaseName = "")
        {
                    IndAggregateProductionDAL.DeleteMaster(IndAggregateProductionMasterId, null, null, DatabaseName);

        }
        #endregion Delete

        #region Update

        public void UpdateMaster(IndAggregateProductionMasterModel IndAggregateProductionMaster, string DatabaseName = "")
        {
                    IndAggregateProductionDAL.UpdateMaster(IndAggregateProductionMaster, null, null, DatabaseName);

        }

        #endregion Update

        #region IndAggregateProductionMaster

        /// <summary>
        /// Unlike Insert, the master-level calls run without a TransactionScope, and InsertMaster
        /// returns whatever Guid the DAL gives back.
        /// </summary>
        public Guid InsertMaster(IndAggregateProductionMasterModel IndAggregateProductionMaster,string DatabaseName = "")
        {
            return IndAggregateProductionDAL.InsertMaster(IndAggregateProductionMaster,null,null, DatabaseName);

        }

        /// <summary>
        /// Returns the DAL's result for ProductNo within FinancialYear, with
        /// GIndAggregateProductionMasterId passed along unchanged.
        /// </summary>
        public bool HaveDuplicateCode(string ProductNo, Guid GIndAggregateProductionMasterId, int FinancialYear, string DatabaseName="")
        {
            return IndAggregateProductionDAL.HaveDuplicateCode(ProductNo, GIndAggregateProductionMasterId, FinancialYear,null, null, DatabaseName);
        }

        public List<IndAggregateProductionMasterModel> SelectAllMaster(int FinancialYear,string DatabaseName = "")
        {
            return IndAggregateProductionDAL.SelectAllMaster(FinancialYear,null,null,DatabaseName);
        }

        #endregion IndAggregateProductionMaster

        #endregion متدهای مربوط به تولید


    }
}
