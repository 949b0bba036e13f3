/*
 * Saves a reception header and its detail rows as one unit on a SQL transaction from
 * DorsanexConnectionManager, and reads headers back through the DAL. Insert, Update and Delete
 * each open a connection for the given database name and begin a transaction. They make every
 * header and detail DAL call on that same connection and transaction, and commit only when all of
 * them succeed. On any exception they roll back, hand the connection to CloseConnection and
 * rethrow. Select and SelectAll read without a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.Bussiness
{
    #region CRMReceptionBLL
    /// <summary>
    /// The DataObject attribute lets design-time data-source tooling offer this class as a data
    /// object.
    /// </summary>
    [System.ComponentModel.DataObject]
    public class CRMReceptionBLL
    {

        public CRMReceptionBLL()
        {

        }
        #region Insert/...

        /// <summary>
        /// Returns the Guid produced by CRMReceptionDAL.Insert. Each item in LstCRMReceptionDetail
        /// is stamped with that Guid before it is inserted, so the details point at the new header.
        /// The list must not be null. An empty list inserts the header alone.
        /// </summary>
        public Guid Insert(CRMReceptionModel CRMReception, string DatabaseName = "")
        {
            Guid gResult = new Guid();

            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

                gResult = CRMReceptionDAL.Insert(CRMReception, s_Conn, s_Trans);

                foreach (CRMReceptionDetailModel item in CRMReception.LstCRMReceptionDetail)
                {
                    item.GCRMReceptionID = gResult;
                    CRMReceptionDetailDAL.Insert(item, s_Conn, s_Trans);
                }


                // The commit comes before the reference is cleared. CloseConnection therefore
                // receives null, and the catch block never tries to roll back a committed
                // transaction.
                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                // The rollback is wrapped so that a failing rollback cannot replace the original
                // exception. The bare throw below rethrows that exception with its stack trace.
                try
                {
                    if (s_Trans != null)
                        s_Trans.Rollback();
                }
                catch
                {
                }
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }

            return gResult;
        }
        #endregion

        #region Select/...
        /// <summary>
        /// Looks up by the passed model's GCRMReceptionID. A null model yields null without
        /// touching the database.
        /// </summary>
        public CRMReceptionModel Select(CRMReceptionModel CRMReception, string DatabaseName = "")
        {
            if (CRMReception != null)
                return CRMReceptionDAL.Select(CRMReception.GCRMReceptionID);
            else
                return null;
        }
        #endregion

        #region SelectAll/...
        /// <summary>
        /// FinancialYear and EndWorking go straight to the DAL as filters on the returned list.
        /// </summary>
        public List<CRMReceptionModel> SelectAll(int FinancialYear, bool EndWorking, string DatabaseName = "")
        {
            return CRMReceptionDAL.SelectAll(FinancialYear, EndWorking);
        }
        #endregion

        #region Update/...
        /// <summary>
        /// Details are replaced, not merged. After the header update, all detail rows for this
        /// GCRMReceptionID are deleted and the current list is reinserted. A detail dropped from
        /// LstCRMReceptionDetail therefore disappears, and an empty list leaves the header with
        /// none. Because everything runs in one transaction, a failed reinsert brings the old
        /// details back on rollback.
        /// </summary>
        public void Update(CRMReceptionModel CRMReception, string DatabaseName = "")
        {
            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

                CRMReceptionDAL.Update(CRMReception, s_Conn, s_Trans);

                CRMReceptionDetailDAL.DeleteByGCRMReceptionID(CRMReception.GCRMReceptionID, s_Conn, s_Trans);
                foreach (CRMReceptionDetailModel item in CRMReception.LstCRMReceptionDetail)
                {
                    item.GCRMReceptionID = CRMReception.GCRMReceptionID;
                    CRMReceptionDetailDAL.Insert(item, s_Conn, s_Trans);
                }




                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                try
                {
                    if (s_Trans != null)
                        s_Trans.Rollback();
                }
                catch
                {
                }
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }
        }
        #endregion
        #region Delete/...
        /// <summary>
        /// Details are deleted before the header, so no detail row is left pointing at a removed
        /// reception. Both deletes commit or roll back together.
        /// </summary>
        public void Delete(CRMReceptionModel CRMReception, string DatabaseName = "")
        {
            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

                CRMReceptionDetailDAL.DeleteByGCRMReceptionID(CRMReception.GCRMReceptionID, s_Conn, s_Trans);
                CRMReceptionDAL.Delete(CRMReception.GCRMReceptionID, s_Conn, s_Trans);


                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                try
                {
                    if (s_Trans != null)
                        s_Trans.Rollback();
                }
                catch
                {
                }
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }
        }
        #endregion


    }
    #endregion


}
