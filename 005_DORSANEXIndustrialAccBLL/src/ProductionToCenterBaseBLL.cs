/*
 * Business-layer wrapper that passes production-to-center-base rows to ProductionToCenterBaseDAL.
 * Insert, Update and Delete each wrap a single DAL call in a TransactionScope and call Complete
 * only after that call returns. If the call throws, Complete is skipped and disposing the scope
 * rolls the work back. The read methods call the DAL directly, with no scope. Every DAL call
 * passes two null arguments followed by the caller's database name. Delete asks CanDelete first,
 * but CanDelete returns true, so it never blocks a delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionToCenterBaseBLL
    {


        public ProductionToCenterBaseBLL() 
        { 
		}

        /// <summary>
        /// Sends eight model fields to ProductionToCenterBaseDAL.Insert by position, then two nulls
        /// and DatabaseName, and returns the Guid the DAL produces. GProductionToCenterBaseId is
        /// not read from the model, so the new row's id comes only from the DAL.
        /// </summary>
        public Guid Insert(ProductionToCenterBaseModel productiontocenterbaseModel,string DatabaseName = "")
        {
            // Starts as Guid.Empty. Every exception is rethrown, so this method returns a value
            // only after the DAL call has replaced it.
            Guid rv = new Guid();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    rv = ProductionToCenterBaseDAL.Insert(
						productiontocenterbaseModel.GProductionId,
						productiontocenterbaseModel.GCbId,
						productiontocenterbaseModel.PersonelFunction,
                        productiontocenterbaseModel.MachineFunction,
                        productiontocenterbaseModel.GSaleRequestID,
                        productiontocenterbaseModel.CenterProjectId1,
                        productiontocenterbaseModel.CenterProjectId2,
                        productiontocenterbaseModel.MasrafUnitId
                ,null
                ,null
                ,DatabaseName					
						);

                    // Complete only marks the scope as successful; the commit happens when the
                    // using block disposes it. If the DAL throws, this line is skipped and
                    // disposal rolls back.
                    transactionScope.Complete();
                }
            }
            catch
            {
                // The using block has already disposed the scope when this runs, so the bare throw
                // only passes the original exception up with its stack trace intact.
                throw;
            }
            return rv;
        }

        /// <summary>
        /// A null model returns null without touching the DAL. Otherwise only
        /// GProductionToCenterBaseId is used to look up the row.
        /// </summary>
        public ProductionToCenterBaseModel Select(ProductionToCenterBaseModel productiontocenterbaseModel, string DatabaseName = "")
        {
            if (productiontocenterbaseModel != null)
                return ProductionToCenterBaseDAL.Select(
                productiontocenterbaseModel.GProductionToCenterBaseId
                ,null
                , null,
                DatabaseName
                );
            else
                return null;
        }

        /// <summary>
        /// Returns productiontocenterbase as a list of
        /// ProductionToCenterBaseModel objects.
        /// </summary>
        public List<ProductionToCenterBaseModel> SelectAll(string DatabaseName = "")
        {
            return ProductionToCenterBaseDAL.SelectAll( null, null, DatabaseName);
        }

        /// <summary>
        /// Updates the fields of an existing productiontocenterbase.
        /// </summary>
        public void Update(ProductionToCenterBaseModel productiontocenterbaseModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    // Sends only the id plus GProductionId, GCbId, PersonelFunction and
                    // MachineFunction. GSaleRequestID, CenterProjectId1, CenterProjectId2 and
                    // MasrafUnitId on the model do not reach this call.
                    ProductionToCenterBaseDAL.Update(
                        productiontocenterbaseModel.GProductionToCenterBaseId,
                        productiontocenterbaseModel.GProductionId,
						productiontocenterbaseModel.GCbId,
						productiontocenterbaseModel.PersonelFunction,
                        productiontocenterbaseModel.MachineFunction
                        , null,
                        null
                         , DatabaseName
                        );

                    transactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///Runs business rules required to validate the delete process. (Referential Integrity)
        /// </summary>
        private bool CanDelete(ProductionToCenterBaseModel productiontocenterbaseModel, string DatabaseName = "")
        {
            // Returns true for any input, including null, so Delete never stops here.
            return true;
        }

        /// <summary>
        /// Deletes productiontocenterbase.
        /// </summary>
        /// <param name="productiontocenterbaseModel">productiontocenterbase to delete.</param>
        public void Delete(ProductionToCenterBaseModel productiontocenterbaseModel, string DatabaseName = "")
        {
            // CanDelete is given an empty database name rather than DatabaseName. Since it returns
            // true, control always reaches the transaction below.
            if (!CanDelete(productiontocenterbaseModel,""))
                return;
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    // Only the id is read from the model, so the model must be non-null; its other
                    // fields play no part in the delete.
                    ProductionToCenterBaseDAL.Delete(
                        productiontocenterbaseModel.GProductionToCenterBaseId
                      , null,null,
                      DatabaseName
                        );			

                transactionScope.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the DAL's list for one production id, with no transaction scope.
        /// </summary>
        public List<ProductionToCenterBaseModel> SelectAllByProductionId(Guid GProductionId, string DatabaseName = "")
        {
            return ProductionToCenterBaseDAL.SelectAllByProductionId(GProductionId,null,null, DatabaseName);
        }

    }
}
