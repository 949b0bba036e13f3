/*
 * Moves operator-contract records between callers and OperatorContractDAL, wrapping each write in
 * a System.Transactions TransactionScope. DAL connections opened inside the scope join the ambient
 * transaction. Complete marks it to commit, and an exception that skips Complete makes disposal
 * roll it back before the exception is rethrown. Reads go directly to the DAL.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System.Transactions;

namespace DORSANEX.Bussiness
{
    #region OperatorContractBLL
    [System.ComponentModel.DataObject]
    public class OperatorContractBLL
    {
        #region constructor/...
        public OperatorContractBLL()
        {
        }

        #endregion


        /// <summary>
        /// Returns the Guid from OperatorContractDAL.Insert once the scope has been completed. A
        /// failure propagates instead of returning the Guid.Empty start value.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.OperatorContractModel operatorcontractModel, string DatabaseName = "")
        {
            Guid gResult = new Guid();

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    gResult = DORSANEX.CRMDAL.OperatorContractDAL.Insert(operatorcontractModel);
                    scope.Complete();
                }

            }
            catch
            {
                throw;
            }

            return gResult;
        }
        /// <summary>
        /// A null model gives null. Otherwise the row is looked up by GOperatorContractID.
        /// </summary>
        public DORSANEX.CRMModel.OperatorContractModel Select(DORSANEX.CRMModel.OperatorContractModel operatorcontractModel, string DatabaseName = "")
        {
            if (operatorcontractModel != null)
                return DORSANEX.CRMDAL.OperatorContractDAL.Select(operatorcontractModel.GOperatorContractID);
            else
                return null;
        }

        public List<DORSANEX.CRMModel.OperatorContractModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.OperatorContractDAL.SelectAll();
        }

        /// <summary>
        /// The update is kept only when the DAL call returns and Complete runs. Otherwise the scope
        /// rolls back on disposal.
        /// </summary>
        public void Update(DORSANEX.CRMModel.OperatorContractModel operatorcontractModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.OperatorContractDAL.Update(operatorcontractModel);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(DORSANEX.CRMModel.OperatorContractModel operatorcontractModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Proceeds only when CanDelete returns true. The row to delete is chosen by
        /// GOperatorContractID, so the model must not be null.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.OperatorContractModel operatorcontractModel, string DatabaseName = "")
        {
            if (!CanDelete(operatorcontractModel))
                return;

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.OperatorContractDAL.Delete(operatorcontractModel.GOperatorContractID);
                    scope.Complete();
                }

            }
            catch
            {
                throw;
            }
        }

    }
    #endregion
}
