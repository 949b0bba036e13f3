#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for FailReason
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region FailReason BusinessLogic

    /// <summary>
    /// Business methods for loss reasons, a single name per row, each write in its own
    /// TransactionScope.
    /// </summary>
    [DataObject(true)]
    public class FailReasonBLL
    {
        #region Constructor

        public FailReasonBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in FailReason.
        /// </summary>
        /// <returns>returns inserted GFailReasonID</returns>
        public Guid Insert(FailReasonModel failreasonModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Only the name is stored; the returned GUID is the new row's ID, or
                    // Guid.Empty if the call returns it.
                    _Result = FailReasonDAL.Insert(failreasonModel.FailReasonName);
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
        /// This method is used to select a record from FailReason.
        /// </summary>
        /// <returns>returns FailReasonObject</returns>
        public FailReasonModel Select(FailReasonModel failreasonModel, string DatabaseName = "")
        {
            // A null model yields null.
            if (failreasonModel != null) return FailReasonDAL.Select(failreasonModel.GFailReasonID);
            else return null;
        }

        /// <summary>
        /// This method is used to select all records from FailReason.
        /// </summary>
        /// <returns>returns a list of FailReason</returns>
        public List<FailReasonModel> SelectAll(string DatabaseName = "")
        {
            return FailReasonDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in FailReason.
        /// </summary>
        public void Update(FailReasonModel failreasonModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // The row is matched by GFailReasonID and only the name changes.
                    FailReasonDAL.Update(failreasonModel.GFailReasonID, failreasonModel.FailReasonName);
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
        /// FailReason can be deleted.
        /// </summary>
        private bool CanDelete(FailReasonModel failreasonModel, string DatabaseName = "")
        {
            // Always true, so Delete never returns early.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from FailReason.
        /// </summary>
        public void Delete(FailReasonModel failreasonModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(failreasonModel)) return;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Deletes by GFailReasonID only.
                    FailReasonDAL.Delete(failreasonModel.GFailReasonID);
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
