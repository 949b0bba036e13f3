/*
 * Wraps the CRMActivityResultDAL static calls for activity result records behind a class marked as
 * a data object, offering insert by title, select one by GCRMActivityResultID, select all, update
 * of the title, and delete. Each method passes null for the two middle DAL arguments and an empty
 * string as the last, so every DAL call runs on its own with no shared connection or transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.ComponentModel;
using System.Transactions;
using System.Data.SqlClient;

namespace DORSANEX.CRMBLL
{
    #region Class CRMActivityResultBLL
    [DataObject(true)]
    public class CRMActivityResultBLL
    {
        public CRMActivityResultBLL()
        {
        }
        public Guid Insert(CRMActivityResultModel model, string DatabaseName = "")
        {
            Guid id = Guid.Empty;
            try
            {
                // Only the title is sent, and the DAL supplies the new GCRMActivityResultID that
                // is returned.
                id = CRMActivityResultDAL.Insert(model.CRMActivityResultTitle, null, null, "");
            }
            catch
            {
                throw;
            }
            return id;
        }


        public CRMActivityResultModel Select(CRMActivityResultModel model, string DatabaseName = "")
        {
            // A null model yields null without touching the DAL; otherwise only its ID is used for
            // the lookup.
            if (model != null)
                return CRMActivityResultDAL.Select(model.GCRMActivityResultID, null, null, "");
            else
                return null;
        }

        public List<CRMActivityResultModel> SelectAll(string DatabaseName = "")
        {
            return CRMActivityResultDAL.SelectAll(null, null, "");
        }
        public void Update(CRMActivityResultModel model, string DatabaseName = "")
        {
            try
            {
                CRMActivityResultDAL.Update(model.GCRMActivityResultID, model.CRMActivityResultTitle, null, null, "");
            }
            catch
            {
                throw;
            }
        }

        public void Delete(CRMActivityResultModel model, string DatabaseName = "")
        {
            try
            {
                CRMActivityResultDAL.Delete(model.GCRMActivityResultID, null, null, "");
            }
            catch
            {
                throw;
            }

        }
    }
    #endregion
}
