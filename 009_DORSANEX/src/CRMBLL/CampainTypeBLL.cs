/*
 * Moves campaign-type records between callers and CampainTypeDAL, wrapping each write in a
 * System.Transactions TransactionScope. The DAL's connections join the ambient transaction.
 * Reaching scope.Complete commits it, and an exception that skips Complete rolls it back when the
 * scope is disposed, after which the exception propagates. Select and SelectAll go to the DAL
 * without a scope.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    #region CampainTypeBLL
    [System.ComponentModel.DataObject]
    public class CampainTypeBLL
    {
        #region constructor/...
        public CampainTypeBLL()
        {
        }

        #endregion
        /// <summary>
        /// Only CampainTypeName is sent, so the returned Guid is the one CampainTypeDAL.Insert
        /// creates. A failure rethrows rather than returning Guid.Empty.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.CampainTypeModel campaintypeModel, string DatabaseName = "")
        {
            Guid gResult = Guid.Empty;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {

                    gResult = DORSANEX.CRMDAL.CampainTypeDAL.Insert(
                     campaintypeModel.CampainTypeName
                     );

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
        /// A null model returns null without a DAL call. Otherwise the lookup uses GCampainTypeID.
        /// </summary>
        public DORSANEX.CRMModel.CampainTypeModel Select(DORSANEX.CRMModel.CampainTypeModel campaintypeModel, string DatabaseName = "")
        {
            if (campaintypeModel != null)
                return DORSANEX.CRMDAL.CampainTypeDAL.Select(campaintypeModel.GCampainTypeID);
            else
                return null;
        }

        public List<DORSANEX.CRMModel.CampainTypeModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.CampainTypeDAL.SelectAll();
        }

        /// <summary>
        /// Passes the id and CampainTypeName to the DAL. The rename is kept only when Complete runs
        /// after the call returns.
        /// </summary>
        public void Update(DORSANEX.CRMModel.CampainTypeModel campaintypeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.CampainTypeDAL.Update(
                        campaintypeModel.GCampainTypeID,
                        campaintypeModel.CampainTypeName
                        );
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(DORSANEX.CRMModel.CampainTypeModel campaintypeModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Deletes only when CanDelete returns true. The row is chosen by GCampainTypeID, so the
        /// model must not be null.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.CampainTypeModel campaintypeModel, string DatabaseName = "")
        {
            if (!CanDelete(campaintypeModel))
                return;

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.CampainTypeDAL.Delete(campaintypeModel.GCampainTypeID);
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
