/*
 * Saves, loads and removes an estimate planning header together with its detail rows and each
 * detail's inventory rows. Insert, Update and Delete each take one connection from the connection
 * manager, begin a transaction on it and pass both to every DAL call, so the header and all child
 * rows commit or roll back together. Ids flow downward: the header id is stamped on each detail,
 * and each detail id on its inventory rows. Update replaces the children by deleting them and
 * inserting the lists again. Select and SelectAll pass no connection, only the database name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class EstimatePlanningBLL
    {

        public EstimatePlanningBLL() { }
        /// <summary>
        /// Returns the header id and also writes every generated id back into the passed model
        /// graph, so the caller's objects hold database keys afterwards; an empty detail list
        /// leaves a header with no children.
        /// </summary>
        public Guid Insert(EstimatePlanningModel EstimatePlanning, string DatabaseName = "")
        {
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                // The header goes in first because its returned id is the key stamped onto every
                // detail and inventory row below.
                EstimatePlanning.GEstimatePlanningID= EstimatePlanningDAL.Insert(EstimatePlanning, cn, trans);
                
                foreach (var det in EstimatePlanning.LstEstimatePlanningDetail)
                {
                    det.GEstimatePlanningID = EstimatePlanning.GEstimatePlanningID;
                    det.GEstimatePlanningDetailID = EstimatePlanningDetailDAL.Insert(det, cn, trans);

                    foreach(var inv in det.LstEstimatePlanningDetailInv)
                    {
                        inv.GEstimatePlanningId = EstimatePlanning.GEstimatePlanningID;
                        // Each inventory row carries both the header id and its parent detail's
                        // id, which exists only after the detail insert just above.
                        inv.GEstimatePlanningDetailId = det.GEstimatePlanningDetailID;
                        inv.GEstimatePlanningDetailInvId = EstimatePlanningDetailInvDAL.Insert(inv, cn, trans);
                    }

                }

                // After Commit the variable is cleared, so CloseConnection receives null for the
                // transaction on both the success and failure paths.
                trans.Commit();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

            }
            catch
            {
                // A failure anywhere in the header or child inserts undoes every row written so
                // far in this transaction, and the exception is then rethrown to the caller.
                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
            return EstimatePlanning.GEstimatePlanningID;
        }

        /// <summary>
        /// A null model returns null without touching the database; otherwise only the model's id
        /// is used for the lookup.
        /// </summary>
        public EstimatePlanningModel Select(EstimatePlanningModel indestimateplanningModel, string DatabaseName = "")
        {
            if (indestimateplanningModel != null)
                return EstimatePlanningDAL.Select(indestimateplanningModel.GEstimatePlanningID, null, null, DatabaseName);
            return null;
        }

        public List<EstimatePlanningModel> SelectAll(string DatabaseName = "")
        {
            return EstimatePlanningDAL.SelectAll(null, null, DatabaseName);
        }
        public void Update(EstimatePlanningModel EstimatePlanning, string DatabaseName = "")
        {
            //// در صورت بروز خطا باید عملیات بازگشت به حالت اولیه صورت گیرد
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {

                // This call passes the connection and transaction begun above, so a later failure
                // rolls back this header update together with the child rows.
                EstimatePlanningDAL.Update(EstimatePlanning, cn, trans, DatabaseName);
                // Inventory rows are removed before details, the same child-first order Delete
                // uses; the lists are then inserted again, and the ids the inserts return
                // overwrite those held on the models before the call.
                EstimatePlanningDetailInvDAL.DeleteByGEstimatePlanningId(EstimatePlanning.GEstimatePlanningID, cn, trans);

                EstimatePlanningDetailDAL.DeleteByGEstimatePlanningID(EstimatePlanning.GEstimatePlanningID, cn, trans);

                foreach (var det in EstimatePlanning.LstEstimatePlanningDetail)
                {
                    det.GEstimatePlanningID = EstimatePlanning.GEstimatePlanningID;
                    det.GEstimatePlanningDetailID = EstimatePlanningDetailDAL.Insert(det, cn, trans);

                    foreach (var inv in det.LstEstimatePlanningDetailInv)
                    {
                        inv.GEstimatePlanningId = EstimatePlanning.GEstimatePlanningID;
                        inv.GEstimatePlanningDetailId = det.GEstimatePlanningDetailID;
                        inv.GEstimatePlanningDetailInvId = EstimatePlanningDetailInvDAL.Insert(inv, cn, trans);
                    }

                }
                     trans.Commit();
                     trans = null;
                     DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

            }
            catch
            {

                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
        }
        public void Delete(EstimatePlanningModel EstimatePlanning, string DatabaseName = "")
        {
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                // Inventory rows go first and detail rows second, both matched by the header id
                // rather than detail by detail.
                EstimatePlanningDetailInvDAL.DeleteByGEstimatePlanningId(EstimatePlanning.GEstimatePlanningID,cn,trans);

                EstimatePlanningDetailDAL.DeleteByGEstimatePlanningID(EstimatePlanning.GEstimatePlanningID,cn, trans);

                // این قسمت در حذف باید حتما آخرین عمل باشد
                EstimatePlanningDAL.Delete(EstimatePlanning.GEstimatePlanningID,cn, trans);
                trans.Commit();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

            }
            catch
            {

                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
        }
    }

}
