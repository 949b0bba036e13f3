/*
 * Moves reception-status records between callers and ReceptionStatusDAL, wrapping each write in a
 * System.Transactions TransactionScope. Connections the DAL opens inside the scope enlist in the
 * ambient transaction. Reaching Complete commits, and any exception before it rolls back when the
 * scope is disposed, then propagates. Select and SelectAll call the DAL directly.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System.Transactions;

namespace DORSANEX.Bussiness
{
    #region ReceptionStatusBLL
    [System.ComponentModel.DataObject]
    public class ReceptionStatusBLL
    {
        #region constructor/...
        public ReceptionStatusBLL()
        {
        }

        #endregion


        /// <summary>
        /// Returns the Guid produced by ReceptionStatusDAL.Insert. If the insert throws, the scope
        /// is not completed and the exception propagates.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.ReceptionStatusModel crmreceptionstatusModel, string DatabaseName = "")
        {
            Guid gResult = new Guid();

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    gResult = DORSANEX.CRMDAL.ReceptionStatusDAL.Insert(crmreceptionstatusModel);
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
        /// A null model yields null without a database call. Otherwise the lookup uses
        /// GReceptionStatusID.
        /// </summary>
        public DORSANEX.CRMModel.ReceptionStatusModel Select(DORSANEX.CRMModel.ReceptionStatusModel crmreceptionstatusModel, string DatabaseName = "")
        {
            if (crmreceptionstatusModel != null)
                return DORSANEX.CRMDAL.ReceptionStatusDAL.Select(crmreceptionstatusModel.GReceptionStatusID);
            else
                return null;
        }

        public List<DORSANEX.CRMModel.ReceptionStatusModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.ReceptionStatusDAL.SelectAll();
        }

        /// <summary>
        /// Commits only when ReceptionStatusDAL.Update returns normally, because Complete is
        /// reached only then.
        /// </summary>
        public void Update(DORSANEX.CRMModel.ReceptionStatusModel crmreceptionstatusModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.ReceptionStatusDAL.Update(crmreceptionstatusModel);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(DORSANEX.CRMModel.ReceptionStatusModel crmreceptionstatusModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Deletes only after CanDelete returns true. The row is chosen by GReceptionStatusID, so a
        /// null model fails before any scope is opened.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.ReceptionStatusModel crmreceptionstatusModel, string DatabaseName = "")
        {
            if (!CanDelete(crmreceptionstatusModel))
                return;

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.ReceptionStatusDAL.Delete(crmreceptionstatusModel.GReceptionStatusID);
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
