/*
 * Wraps CRMActivityStatementDAL for one statement row at a time. Insert, Update and Delete each
 * run their single DAL call inside a TransactionScope and mark it complete only after the call
 * returns. The reads call the DAL directly. SelectByGCRMActivityStatementMasterIDTop turns a
 * scalar result from the DAL into a flag for other classes in the assembly.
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
    public class CRMActivityStatementBLL
    {
        public CRMActivityStatementBLL()
        {
        }

        public Guid Insert(CRMActivityStatementModel crmactivitystatementModel, string DatabaseName="")
        {
            Guid rslt = new Guid();
            try
            {
                // Complete marks the scope to commit when it is disposed. If the DAL call throws,
                // Complete is skipped, and disposing the scope rolls back whatever was enlisted in
                // it.
                using (TransactionScope ts = new TransactionScope())
                {
                    rslt = CRMActivityStatementDAL.Insert(crmactivitystatementModel, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }

            return rslt;
        }

        public CRMActivityStatementModel Select(CRMActivityStatementModel crmactivitystatementModel,string DatabaseName="")
        {
            // A null argument returns null. Otherwise the lookup uses only
            // GCRMActivityStatementID.
            if (crmactivitystatementModel != null)
                return
                CRMActivityStatementDAL.Select(crmactivitystatementModel.GCRMActivityStatementID, null, null, "");
            else
                return null;
        }

        public List<CRMActivityStatementModel> SelectAll(string DatabaseName="")
        {
            return
            CRMActivityStatementDAL.SelectAll(null,null,"");
        }

        public void Update(CRMActivityStatementModel crmactivitystatementModel,string DatabaseName="")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CRMActivityStatementDAL.Update(crmactivitystatementModel, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns true, so Delete always goes on to the DAL call.
        /// </summary>
        private bool CanDelete(CRMActivityStatementModel crmactivitystatementModel, string DatabaseName="")
        {
            return true;
        }

        public void Delete(CRMActivityStatementModel crmactivitystatementModel,string DatabaseName="")
        {
            if (!CanDelete(crmactivitystatementModel, DatabaseName)) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CRMActivityStatementDAL.Delete(crmactivitystatementModel.GCRMActivityStatementID,null,null,"");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the scalar from the DAL, read as text and parsed as an int,
        /// equals 1. A result of 1 gives true, 0 or 2 give false, and null gives false. A value
        /// whose text is not an integer, such as DBNull with its empty text, makes int.Parse throw
        /// FormatException.
        /// </summary>
        internal bool SelectByGCRMActivityStatementMasterIDTop(CRMActivityStatementMasterModel crmactivitystatementmasterModel, string DatabaseName="")
        {
            Object myObject = CRMActivityStatementDAL.SelectByGCRMActivityStatementMasterIDTop(crmactivitystatementmasterModel.GCRMActivityStatementMasterID, null, null, "");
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
    }
}
