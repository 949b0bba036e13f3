/*
 * Moves geographic-area records between callers and AreaGeographyDAL. Writes unpack the model into
 * separate fields and run inside a System.Transactions TransactionScope, which the DAL's
 * connections join as the ambient transaction. Complete commits, and an exception that skips it
 * rolls back on disposal. Lookups, including Tekrarinabudanekod, pass the model's key fields to
 * the DAL and return its result.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    #region AreaGeographyBLL
    [System.ComponentModel.DataObject]
    public class AreaGeographyBLL
    {
        #region constructor/...
        public AreaGeographyBLL()
        {
        }

        #endregion
        /// <summary>
        /// The model's own GAreaGeographyID is not passed; the DAL receives only the parent id,
        /// Code and Name. The returned Guid therefore comes from AreaGeographyDAL.Insert.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.AreaGeographyModel areageographyModel, string DatabaseName = "")
        {
            Guid gResult = Guid.Empty;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {

                    gResult = DORSANEX.CRMDAL.AreaGeographyDAL.Insert(
                     areageographyModel.GAreaGeographyParentID,
                     areageographyModel.Code,
                     areageographyModel.Name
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
        /// A null model returns null. Otherwise the area is read by GAreaGeographyID.
        /// </summary>
        public DORSANEX.CRMModel.AreaGeographyModel Select(DORSANEX.CRMModel.AreaGeographyModel areageographyModel, string DatabaseName = "")
        {
            if (areageographyModel != null)
                return DORSANEX.CRMDAL.AreaGeographyDAL.Select(areageographyModel.GAreaGeographyID);
            else
                return null;
        }
        /// <summary>
        /// Sends the model's Code together with its own GAreaGeographyID to the DAL method of the
        /// same name and returns whatever it yields. A null model returns null without a call.
        /// </summary>
        public DORSANEX.CRMModel.AreaGeographyModel Tekrarinabudanekod(DORSANEX.CRMModel.AreaGeographyModel AreaGeographyM, string DatabaseName = "")
        {
            if (AreaGeographyM != null)
            {
                return DORSANEX.CRMDAL.AreaGeographyDAL.Tekrarinabudanekod(AreaGeographyM.Code, AreaGeographyM.GAreaGeographyID);
            }
            else
                return null;
        }


        /// <summary>
        /// Calls the DAL with two nulls followed by DatabaseName.
        /// </summary>
        public List<DORSANEX.CRMModel.AreaGeographyModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.AreaGeographyDAL.SelectAll(null, null, DatabaseName);
        }


        /// <summary>
        /// Sends the id, parent id, Code and Name as separate arguments. The change is kept only if
        /// the call returns and Complete runs.
        /// </summary>
        public void Update(DORSANEX.CRMModel.AreaGeographyModel areageographyModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.AreaGeographyDAL.Update(
                        areageographyModel.GAreaGeographyID,
                        areageographyModel.GAreaGeographyParentID,
                        areageographyModel.Code,
                        areageographyModel.Name
                        );
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(DORSANEX.CRMModel.AreaGeographyModel areageographyModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Deletes only when CanDelete returns true. The row is identified by GAreaGeographyID
        /// inside its own scope.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.AreaGeographyModel areageographyModel, string DatabaseName = "")
        {
            if (!CanDelete(areageographyModel))
                return;

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    DORSANEX.CRMDAL.AreaGeographyDAL.Delete(areageographyModel.GAreaGeographyID);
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
