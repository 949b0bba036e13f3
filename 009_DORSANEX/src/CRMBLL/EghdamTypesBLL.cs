#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for EghdamTypes
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region EghdamTypes BusinessLogic

    /// <summary>
    /// Business methods for activity types, which carry a parent ID and a code; writes run in their
    /// own TransactionScope.
    /// </summary>
    [DataObject(true)]
    public class EghdamTypesBLL
    {
        #region Constructor

        public EghdamTypesBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in EghdamTypes.
        /// </summary>
        /// <returns>returns inserted GEghdamTypesID</returns>
        public Guid Insert(EghdamTypesModel eghdamtypesModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // The parent ID is stored as given; no check here keeps the parent chain free
                    // of cycles.
                    _Result = EghdamTypesDAL.Insert(eghdamtypesModel.GEghdamTypesParentID, eghdamtypesModel.Code, eghdamtypesModel.Name);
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
        /// This method is used to select a record from EghdamTypes.
        /// </summary>
        /// <returns>returns EghdamTypesObject</returns>
        public EghdamTypesModel Select(EghdamTypesModel eghdamtypesModel, string DatabaseName = "")
        {
            if (eghdamtypesModel != null) return EghdamTypesDAL.Select(eghdamtypesModel.GEghdamTypesID);
            else return null;
        }
        /// <summary>
        /// Returns null for a null model; otherwise looks up by Code together with the type's own
        /// GEghdamTypesID.
        /// </summary>
        public EghdamTypesModel Tekrarinabudanekod(EghdamTypesModel EghdamTypesM, string DatabaseName = "")
        {
            if (EghdamTypesM != null)
            {

                return EghdamTypesDAL.Tekrarinabudanekod(EghdamTypesM.Code, EghdamTypesM.GEghdamTypesID);
            }
            else
                return null;
        }

        /// <summary>
        /// This method is used to select all records from EghdamTypes.
        /// </summary>
        /// <returns>returns a list of EghdamTypes</returns>
        public List<EghdamTypesModel> SelectAll(string DatabaseName = "")
        {
            return EghdamTypesDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in EghdamTypes.
        /// </summary>
        public void Update(EghdamTypesModel eghdamtypesModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Code and parent are overwritten without the Tekrarinabudanekod lookup, so
                    // callers that need that check run it first.
                    EghdamTypesDAL.Update(eghdamtypesModel.GEghdamTypesID, eghdamtypesModel.GEghdamTypesParentID, eghdamtypesModel.Code, eghdamtypesModel.Name);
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
        /// EghdamTypes can be deleted.
        /// </summary>
        private bool CanDelete(EghdamTypesModel eghdamtypesModel, string DatabaseName = "")
        {
            // Always true, so even a type that other rows point to as parent reaches the delete
            // call.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from EghdamTypes.
        /// </summary>
        public void Delete(EghdamTypesModel eghdamtypesModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(eghdamtypesModel)) return;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Deletes one type by ID; child types are not removed here.
                    EghdamTypesDAL.Delete(eghdamtypesModel.GEghdamTypesID);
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
