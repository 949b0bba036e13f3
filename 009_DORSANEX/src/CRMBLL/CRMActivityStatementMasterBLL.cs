/*
 * Saves a statement master together with its two child lists, LstCRMActivityStatementMasterToKala
 * and LstCRMActivityStatement, as one unit. Each write method opens one connection and
 * SqlTransaction and hands both to every DAL call, so the master and all its children commit
 * together or roll back together, and the exception is rethrown. The children are tied to the
 * master through GCRMActivityStatementMasterID, which the methods write into the caller's child
 * models before inserting them. Update replaces the children entirely by deleting and reinserting
 * them, rather than matching rows one by one.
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
    public class CRMActivityStatementMasterBLL
    {
        public CRMActivityStatementMasterBLL()
        {
        }

        /// <summary>
        /// Both child lists must be non-null, because a foreach over null throws
        /// NullReferenceException, and that rolls back the whole insert. Empty lists save the
        /// master row alone.
        /// </summary>
        public Guid Insert(CRMActivityStatementMasterModel Crmactivitystatementmaster,string DatabaseName="")
        {
            Guid rslt = new Guid();
            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try 
            {
                rslt = CRMActivityStatementMasterDAL.Insert(Crmactivitystatementmaster, con, tran, DatabaseName);
                // The children are inserted after the master because they need its new key. The
                // loop overwrites any master ID a child model already held, and the caller's
                // objects keep that change.
                foreach (CRMActivityStatementMasterToKalaModel CrmActivityStatementMasterToKala in Crmactivitystatementmaster.LstCRMActivityStatementMasterToKala)
                {
                    CrmActivityStatementMasterToKala.GCRMActivityStatementMasterID = rslt;
                    CRMActivityStatementMasterToKalaDAL.Insert(CrmActivityStatementMasterToKala, con, tran, DatabaseName);
                }

                foreach (CRMActivityStatementModel Crmactivitystatement in Crmactivitystatementmaster.LstCRMActivityStatement)
                {
                    Crmactivitystatement.GCRMActivityStatementMasterID = rslt;
                    CRMActivityStatementDAL.Insert(Crmactivitystatement, con, tran, DatabaseName);
                }

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch 
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

            return rslt;
        }

        /// <summary>
        /// A null argument returns null. The DAL call gets null for the connection and transaction
        /// rather than a shared pair.
        /// </summary>
        public CRMActivityStatementMasterModel Select(CRMActivityStatementMasterModel crmactivitystatementmasterModel,string DatabaseName="")
        {
            if (crmactivitystatementmasterModel != null)
                return
                CRMActivityStatementMasterDAL.Select(crmactivitystatementmasterModel.GCRMActivityStatementMasterID, null, null, "");
            else
                return null;
        }

        public List<CRMActivityStatementMasterModel> SelectAll(string DatabaseName="")
        {
            return
            CRMActivityStatementMasterDAL.SelectAll(null,null,"");
        }

        /// <summary>
        /// The master keeps its existing GCRMActivityStatementMasterID, and every child in both
        /// lists is stamped with it before reinsertion.
        /// </summary>
        public void Update(CRMActivityStatementMasterModel Crmactivitystatementmaster,string DatabaseName="")
        {
            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try
            {
                CRMActivityStatementMasterDAL.Update(Crmactivitystatementmaster, con, tran, DatabaseName);

                // The old children are deleted before the new ones are inserted. A child in both
                // the old and the new list therefore ends up saved once, and a child left out of
                // the lists is removed. For example, if a master with three statements is updated
                // with a list of two, it ends with exactly those two.
                CRMActivityStatementMasterToKalaDAL.DeleteByGCRMActivityStatementMasterID(Crmactivitystatementmaster.GCRMActivityStatementMasterID,con,tran,DatabaseName);
                CRMActivityStatementDAL.DeleteByGCRMActivityStatementMasterID(Crmactivitystatementmaster.GCRMActivityStatementMasterID,con,tran,DatabaseName);

                foreach (CRMActivityStatementMasterToKalaModel CrmActivityStatementMasterToKala in Crmactivitystatementmaster.LstCRMActivityStatementMasterToKala)
                {
                    CrmActivityStatementMasterToKala.GCRMActivityStatementMasterID = Crmactivitystatementmaster.GCRMActivityStatementMasterID;
                    CRMActivityStatementMasterToKalaDAL.Insert(CrmActivityStatementMasterToKala, con, tran, DatabaseName);
                }

                foreach (CRMActivityStatementModel Crmactivitystatement in Crmactivitystatementmaster.LstCRMActivityStatement)
                {
                    Crmactivitystatement.GCRMActivityStatementMasterID = Crmactivitystatementmaster.GCRMActivityStatementMasterID;
                    CRMActivityStatementDAL.Insert(Crmactivitystatement, con, tran, DatabaseName);
                }

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

        }

        /// <summary>
        /// Only GCRMActivityStatementMasterID is read from the model, so its child lists are not
        /// needed here.
        /// </summary>
        public void Delete(CRMActivityStatementMasterModel Crmactivitystatementmaster,string DatabaseName="")
        {
            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try
            {
                // Both child sets are deleted before the master row, inside the same transaction,
                // so no child row is left referring to a master that has been removed.
                CRMActivityStatementMasterToKalaDAL.DeleteByGCRMActivityStatementMasterID(Crmactivitystatementmaster.GCRMActivityStatementMasterID, con, tran, DatabaseName);
                CRMActivityStatementDAL.DeleteByGCRMActivityStatementMasterID(Crmactivitystatementmaster.GCRMActivityStatementMasterID, con, tran, DatabaseName);

                CRMActivityStatementMasterDAL.Delete(Crmactivitystatementmaster.GCRMActivityStatementMasterID, con, tran, DatabaseName);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }
        }
    }
}
