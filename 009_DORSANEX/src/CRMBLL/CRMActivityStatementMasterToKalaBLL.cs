/*
 * Wraps CRMActivityStatementMasterToKalaDAL for one link row at a time. Insert, Update and Delete
 * each run one DAL call inside their own TransactionScope, and the reads go straight to the DAL.
 * Unlike CRMActivityStatementMasterBLL, these methods do not share a connection or transaction
 * with the master's writes.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CRMActivityStatementMasterToKalaBLL
    {
        public CRMActivityStatementMasterToKalaBLL()
        {
        }


        /// <summary>
        /// Returns true only when the scalar the DAL returns for this master parses to exactly 1.
        /// Null gives false, and text that is not an integer makes int.Parse throw FormatException.
        /// A null argument throws NullReferenceException when the master ID is read.
        /// </summary>
        internal bool SelectByGCRMActivityStatementMasterIDTop(CRMActivityStatementMasterModel crmactivitystatementmasterModel, string DatabaseName="")
        {
            Object myObject = CRMActivityStatementMasterToKalaDAL.SelectByGCRMActivityStatementMasterIDTop(crmactivitystatementmasterModel.GCRMActivityStatementMasterID, null, null, "");
            if (myObject != null)
            {
                if (int.Parse(myObject.ToString()) == 1)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        public Guid Insert(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel,string DatabaseName="")
        {
            Guid rslt = new Guid();
            try
            {
                // Disposing the scope commits only if Complete was reached. If the insert throws,
                // the scope rolls back and the catch rethrows.
                using (TransactionScope ts = new TransactionScope())
                {
                    rslt = CRMActivityStatementMasterToKalaDAL.Insert(crmactivitystatementmastertokalaModel, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }

            return rslt;
        }

        /// <summary>
        /// A null argument returns null. Otherwise the lookup uses only
        /// GCRMActivityStatementMasterToKalaID.
        /// </summary>
        public CRMActivityStatementMasterToKalaModel Select(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel,string DatabaseName="")
        {
            if (crmactivitystatementmastertokalaModel != null)
                return
                CRMActivityStatementMasterToKalaDAL.Select(crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterToKalaID, null, null, "");
            else
                return null;
        }

        public List<CRMActivityStatementMasterToKalaModel> SelectAll(string DatabaseName="")
        {
            return
            CRMActivityStatementMasterToKalaDAL.SelectAll(null,null,"");
        }

        public void Update(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel,string DatabaseName="")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CRMActivityStatementMasterToKalaDAL.Update(crmactivitystatementmastertokalaModel, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns true, so Delete always continues.
        /// </summary>
        private bool CanDelete(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel, string DatabaseName="")
        {
            return true;
        }

        public void Delete(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel,string DatabaseName="")
        {
            if (!CanDelete(crmactivitystatementmastertokalaModel, DatabaseName)) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // Removes a single row by its own key. CRMActivityStatementMasterBLL removes
                    // all the rows of a master through DeleteByGCRMActivityStatementMasterID
                    // instead.
                    CRMActivityStatementMasterToKalaDAL.Delete(crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterToKalaID,null,null,"");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
