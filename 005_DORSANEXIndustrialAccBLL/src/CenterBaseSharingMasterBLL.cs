/*
 * Manages master rows that tie a GCbID to a year and month, each owning a list of detail rows.
 * Single-record methods forward to IndustrialAccDAL.CenterBaseSharingMasterDAL with null
 * connection and transaction arguments. The list overload of Insert instead opens one connection
 * and starts one transaction. It then writes every master, each followed by its details, through
 * both DAL classes, so the whole batch commits or rolls back together. The Guid returned by each
 * master insert becomes the parent id of that master's detail rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;
namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObjectAttribute()]
    public class CenterBaseSharingMasterBLL
    {
        #region CenterBaseSharingMaster
        public CenterBaseSharingMasterBLL()
        {
        }
        public System.Guid Insert(CenterBaseSharingMasterModel centerbasesharingmasterModel, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseSharingMasterDAL.Insert(centerbasesharingmasterModel.GCbID, centerbasesharingmasterModel.yYear, centerbasesharingmasterModel.Month, null, null, DatabaseName);
        }
        /// <summary>
        /// Returns null for a null argument; otherwise only GCenterBaseSharingMasterId is used as
        /// the key.
        /// </summary>
        public CenterBaseSharingMasterModel Select(CenterBaseSharingMasterModel centerbasesharingmasterModel, string DatabaseName = "")
        {
            if(centerbasesharingmasterModel!=null)
            return IndustrialAccDAL.CenterBaseSharingMasterDAL.Select(centerbasesharingmasterModel.GCenterBaseSharingMasterId, null, null, DatabaseName);
            return null;
        }
        public List<CenterBaseSharingMasterModel> SelectAll(string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseSharingMasterDAL.SelectAll( null, null, DatabaseName);
        }
        public void Update(CenterBaseSharingMasterModel centerbasesharingmasterModel, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingMasterDAL.Update(centerbasesharingmasterModel.GCenterBaseSharingMasterId, centerbasesharingmasterModel.GCbID, centerbasesharingmasterModel.yYear, centerbasesharingmasterModel.Month, null, null, DatabaseName);
        }
        public void Delete(CenterBaseSharingMasterModel centerbasesharingmasterModel, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingMasterDAL.Delete(centerbasesharingmasterModel.GCenterBaseSharingMasterId, null, null, DatabaseName);
        }

        /// <summary>
        /// The DAL result is typed as object here, so callers must cast it to the concrete type
        /// they expect.
        /// </summary>
        public object SelectAllByData(int yYear, byte Month, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseSharingMasterDAL.SelectAllByData(yYear,Month , null, null, DatabaseName);
        }


        /// <summary>
        /// Year and months are strings forwarded to the DAL unparsed.
        /// </summary>
        public void DeleteByMonths(string yYear, string Months, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingMasterDAL.DeleteByMonths(yYear, Months, null, null, DatabaseName);
        }


        public void Insert(List<CenterBaseSharingMasterModel> lst, string DatabaseName = "")
        {

            // Uses the DatabaseName argument, so the caller's database choice applies here.
            SqlConnection cn = IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            // A single transaction on cn covers every insert below, and each DAL call receives cn
            // and tran so that it joins this transaction.
            SqlTransaction tran = cn.BeginTransaction();
            try
            {
                foreach (CenterBaseSharingMasterModel csm in lst)
                {
                    // The Guid returned by the master insert is written back onto the caller's
                    // model before its details are inserted, because each detail needs it as its
                    // parent id. After a rollback, models already processed keep these ids.
                    csm.GCenterBaseSharingMasterId = IndustrialAccDAL.CenterBaseSharingMasterDAL.Insert(csm.GCbID, csm.yYear, csm.Month, cn, tran, DatabaseName);
                    // A null LstCenterBaseSharingDetail throws here, which reaches the catch and
                    // rolls back the whole batch. An empty list inserts a master with no details.
                    foreach (CenterBaseSharingDetailModel csd in csm.LstCenterBaseSharingDetail)
                        IndustrialAccDAL.CenterBaseSharingDetailDAL.Insert(csd.GCbID, csd.cPercent, csm.GCenterBaseSharingMasterId, cn, tran, DatabaseName);

                }
                // Commit runs only after every master and detail insert has succeeded. An empty
                // lst commits an empty transaction.
                tran.Commit();
                // tran is cleared so CloseConnection receives null, since the transaction has
                // already been committed.
                tran = null;
                IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, tran);
            }
            catch
            {
                // Any failure, including one in a detail insert, undoes every row written in this
                // call.
                tran.Rollback();
                tran = null;
                IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, tran);

                // throw; rethrows the original exception with its stack trace once the connection
                // has been closed.
                throw;
            }
        }

        #endregion
    }
}
