#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for KnowMode
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region KnowMode BusinessLogic

    /// <summary>
    /// Business methods for lead sources; unlike its siblings, SelectAll forwards DatabaseName to
    /// the data layer.
    /// </summary>
    [DataObject(true)]
    public class KnowModeBLL
    {
        #region Constructor

        public KnowModeBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in KnowMode.
        /// </summary>
        /// <returns>returns inserted GKnowModeID</returns>
        public Guid Insert(KnowModeModel knowmodeModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Title and description are stored as given, with no uniqueness check here.
                    _Result = KnowModeDAL.Insert(knowmodeModel.KnowModeTitle, knowmodeModel.Description);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }

            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from KnowMode.
        /// </summary>
        /// <returns>returns KnowModeObject</returns>
        public KnowModeModel Select(KnowModeModel knowmodeModel, string DatabaseName = "")
        {
            // A null model yields null.
            if (knowmodeModel != null)
                return KnowModeDAL.Select(knowmodeModel.GKnowModeID);
            else
                return null;
        }

        /// <summary>
        /// This method is used to select all records from KnowMode.
        /// </summary>
        /// <returns>returns a list of KnowMode</returns>
        public List<KnowModeModel> SelectAll(string DatabaseName = "")
        {
            // Passes null for the first two arguments and the caller's DatabaseName, the only call
            // in these classes that uses that parameter.
            return KnowModeDAL.SelectAll(null, null, DatabaseName);
        }

        /// <summary>
        /// This method is used to update a record in KnowMode.
        /// </summary>
        public void Update(KnowModeModel knowmodeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    KnowModeDAL.Update(knowmodeModel.GKnowModeID, knowmodeModel.KnowModeTitle, knowmodeModel.Description);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to check whether the
        /// KnowMode can be deleted.
        /// </summary>
        private bool CanDelete(KnowModeModel knowmodeModel, string DatabaseName = "")
        {
            // Always true, so deletion always proceeds.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from KnowMode.
        /// </summary>
        public void Delete(KnowModeModel knowmodeModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(knowmodeModel)) return;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Deletes by GKnowModeID only.
                    KnowModeDAL.Delete(knowmodeModel.GKnowModeID);
                    //completing transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }

    #endregion
}
