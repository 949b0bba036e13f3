/*
 * Wraps the estimate planning detail data-access calls for the business layer. Each write (insert,
 * update, delete) runs inside its own TransactionScope, while reads go straight to the DAL without
 * one. Callers pass whole models, but Select and Delete forward only the detail's ID, and the
 * top-check method turns a scalar from the DAL into a boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.Data;
using DORSANEX.Entity;
using DORSANEX.Model;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.ComponentModel;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    /// <summary>
    /// DataObject marks the class for design-time data source tooling such as ObjectDataSource.
    /// </summary>
    [DataObject]
    public class EstimatePlanningDetailBLL
    {
        public EstimatePlanningDetailBLL()
        {
        }

        public Guid Insert(EstimatePlanningDetailModel indestimateplanningdetailModel)
        {
            Guid ReturnValue = default(Guid);
            try
            {
                // The scope is completed only after the DAL call returns, so if that call throws,
                // disposal without Complete rolls back whatever enlisted in the ambient
                // transaction.
                using (var scope = new TransactionScope())
                {
                    ReturnValue = EstimatePlanningDetailDAL.Insert(indestimateplanningdetailModel);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
            return ReturnValue;
        }

        public EstimatePlanningDetailModel Select(EstimatePlanningDetailModel indestimateplanningdetailModel)
        {
            // A null model yields null without touching the DAL; otherwise only
            // GEstimatePlanningDetailID is used for the lookup.
            return indestimateplanningdetailModel != null ? EstimatePlanningDetailDAL.Select(indestimateplanningdetailModel.GEstimatePlanningDetailID) : null;
        }

        public List<EstimatePlanningDetailModel> SelectAll()
        {
            return EstimatePlanningDetailDAL.SelectAll();
        }

        public void Update(EstimatePlanningDetailModel indestimateplanningdetailModel)
        {
            try
            {
                using (var scope = new TransactionScope())
                {
                    EstimatePlanningDetailDAL.Update(indestimateplanningdetailModel);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(EstimatePlanningDetailModel indestimateplanningdetailModel)
        {
            return true;
        }

        public void Delete(EstimatePlanningDetailModel indestimateplanningdetailModel)
        {
            // When CanDelete answers false, Delete returns silently with no exception, so a caller
            // can't tell a skipped delete from a completed one.
            bool Candelete = CanDelete(indestimateplanningdetailModel);
            if (!Candelete)
                return;
            try
            {
                using (var scope = new TransactionScope())
                {
                    EstimatePlanningDetailDAL.Delete(indestimateplanningdetailModel.GEstimatePlanningDetailID);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        internal bool SelectByGEstimatePlanningIDTop(EstimatePlanningModel indestimateplanningModel)
        {
            // The result is true only when the scalar's text parses to exactly 1. For example, "1"
            // gives true and "0" or "2" gives false. Null gives false without parsing, and text
            // that isn't an integer makes int.Parse throw.
            object num1 = EstimatePlanningDetailDAL.SelectByGEstimatePlanningIDTop(indestimateplanningModel.GEstimatePlanningID);
            if (num1 != null && int.Parse(num1.ToString()) == 1)
                return true;
            else
                return false;
        }
    }
}
