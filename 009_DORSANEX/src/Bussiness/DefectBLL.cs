/*
 * Passes defect records between callers and DefectDAL, running each write inside a
 * System.Transactions TransactionScope. Connections the DAL opens inside the scope enlist in the
 * ambient transaction. scope.Complete marks the transaction to commit, and leaving the using block
 * without reaching Complete rolls it back. Select and SelectAll go to the DAL with no scope.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System.Transactions;

namespace DORSANEX.Bussiness
{
    #region DefectBLL
    [System.ComponentModel.DataObject]
    public class DefectBLL
    {
        #region constructor/...
        public DefectBLL()
        {
        }

        #endregion


        /// <summary>
        /// Returns the Guid produced by DefectDAL.Insert. The Guid.Empty starting value is never
        /// handed back on failure, because the exception is rethrown instead.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.DefectModel crmdefectModel, string DatabaseName = "")
        {
            Guid gResult = new Guid();

            try
            {
                // A default TransactionScope runs at Serializable isolation. Complete must be the
                // last step in the block, since disposing an uncompleted scope rolls back.
                using (TransactionScope scope = new TransactionScope())
                {
                    gResult = DORSANEX.CRMDAL.DefectDAL.Insert(crmdefectModel);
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
        /// A null model returns null without a DAL call. Otherwise the row is found by GDefectID.
        /// </summary>
        public DORSANEX.CRMModel.DefectModel Select(DORSANEX.CRMModel.DefectModel crmdefectModel, string DatabaseName = "")
        {
            if (crmdefectModel != null)
                return DORSANEX.CRMDAL.DefectDAL.Select(crmdefectModel.GDefectID);
            else
                return null;
        }

        public List<DORSANEX.CRMModel.DefectModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.DefectDAL.SelectAll();
        }

        /// <summary>
        /// The update commits only if DefectDAL.Update returns normally. An exception skips
        /// Complete, so disposal rolls the work back before it propagates.
        /// </summary>
        public void Update(DORSANEX.CRMModel.DefectModel crmdefectModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.DefectDAL.Update(crmdefectModel);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(DORSANEX.CRMModel.DefectModel crmdefectModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Proceeds only when CanDelete returns true, then deletes the row keyed by GDefectID
        /// inside its own scope.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.DefectModel crmdefectModel, string DatabaseName = "")
        {
            if (!CanDelete(crmdefectModel))
                return;

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.DefectDAL.Delete(crmdefectModel.GDefectID);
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
