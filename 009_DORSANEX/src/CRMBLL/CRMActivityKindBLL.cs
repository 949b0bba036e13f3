/*
 * Exposes activity kinds, which have an integer key and a name, through thin wrappers over
 * CRMActivityKindDAL. Every call passes null for the connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Transactions;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CRMActivityKindBLL
    {
        public CRMActivityKindBLL()
        {
        }

        /// <summary>
        /// Only the name is sent, and the DAL returns the new Int32 key. The catch only rethrows,
        /// which keeps the original stack trace.
        /// </summary>
        public Int32 Insert(CRMActivityKindModel crmactivitykindModel,string DatabaseName="")
        {
            try
            {
                return
                CRMActivityKindDAL.Insert(crmactivitykindModel.CRMActivityKindName,null,null,"");
            }
            catch
            {
                throw;
            }
            
        }

        /// <summary>
        /// A null argument returns null. Otherwise the lookup uses only CRMActivityKindID.
        /// </summary>
        public CRMActivityKindModel Select(CRMActivityKindModel crmactivitykindModel,string DatabaseName="")
        {
            if (crmactivitykindModel != null)
                return
                CRMActivityKindDAL.Select(crmactivitykindModel.CRMActivityKindID,null,null,"");
            else
                return null;
        }

        public List<CRMActivityKindModel> SelectAll(string DatabaseName="")
        {
            return
            CRMActivityKindDAL.SelectAll(null,null,"");
        }

        public void Update(CRMActivityKindModel crmactivitykindModel,string DatabaseName="")
        {
            try
            {
                // Only the ID and the name are passed to the DAL.
                CRMActivityKindDAL.Update(crmactivitykindModel.CRMActivityKindID, crmactivitykindModel.CRMActivityKindName, null, null,"");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns true, so Delete never returns early because of this check.
        /// </summary>
        private  bool CanDelete(CRMActivityKindModel crmactivitykindModel, string DatabaseName="")
        {
            return true;
        }

        /// <summary>
        /// A null model passes CanDelete and then throws NullReferenceException when its ID is
        /// read.
        /// </summary>
        public void Delete(CRMActivityKindModel crmactivitykindModel,string DatabaseName="")
        {
            if (!CanDelete(crmactivitykindModel, DatabaseName)) return;
            try
            {
                CRMActivityKindDAL.Delete(crmactivitykindModel.CRMActivityKindID,null,null,"");
            }
            catch
            {
                throw;
            }
            
        }
    }
}
