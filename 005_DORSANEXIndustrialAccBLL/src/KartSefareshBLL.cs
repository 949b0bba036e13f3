/*
 * Passes KartSefaresh records between callers and KartSefareshDAL. Insert, Update and Delete each
 * open a connection for DatabaseName and run a single DAL call inside their own SqlTransaction.
 * They then commit and close, or on failure roll back, close and rethrow. The select methods pass
 * null for connection and transaction and hand their filters to the DAL unchanged: HavePaymankar,
 * FinancialYear, GuCode and, for SelectAllByDate, a date range.
 */
namespace DORSANEX.IndustrialAccBLL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;
    using DORSANEX.IndustrialAccDAL;

    [System.ComponentModel.DataObject()]
    public class KartSefareshBLL
    {
        #region Constructor
        public KartSefareshBLL()
        {
        }
        #endregion

        #region Insert   
        /// <summary>
        /// Returns the ID produced by KartSefareshDAL.Insert. The return is reached only after the
        /// commit, since any failure rolls back and rethrows.
        /// </summary>
        public Guid Insert(KartSefareshModel PM
            , string DatabaseName = "")
        {
            Guid gKartSefareshId = new Guid();
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                gKartSefareshId = DORSANEX.IndustrialAccDAL.KartSefareshDAL.Insert(PM, SqlCon, SqlTran);
                SqlTran.Commit();
                // After Commit the transaction is finished, so CloseConnection receives null
                // instead.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
            return gKartSefareshId;
        }

        #endregion Insert
        #region Select
        /// <summary>
        /// A null model yields null without a database call. Otherwise only GKartSefareshId is used
        /// for the lookup.
        /// </summary>
        public KartSefareshModel Select(KartSefareshModel KartSefareshModel, string DatabaseName = "")
        {
            if (KartSefareshModel != null)
                return DORSANEX.IndustrialAccDAL.KartSefareshDAL.Select(KartSefareshModel.GKartSefareshId, null, null, DatabaseName);
            else
                return null;
        }


        /// <summary>
        /// HavePaymankar, FinancialYear and GuCode go to the DAL as given.
        /// </summary>
        public List<KartSefareshModel> SelectAll(bool HavePaymankar, int FinancialYear, Guid GuCode, string DatabaseName = "")
        {
            return DORSANEX.IndustrialAccDAL.KartSefareshDAL.SelectAll(HavePaymankar, FinancialYear, GuCode, null, null, DatabaseName);
        }

        #endregion Select
        #region Update
        /// <summary>
        /// Writes the whole model through KartSefareshDAL.Update in its own transaction and returns
        /// nothing, so callers must re-select to see stored values.
        /// </summary>
        public void Update(KartSefareshModel PM
            , string DatabaseName = "")
        {

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                DORSANEX.IndustrialAccDAL.KartSefareshDAL.Update(PM, SqlCon, SqlTran);

                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }
        #endregion Update
        #region Delete
        /// <summary>
        /// Only PM.GKartSefareshId is read, so the rest of the model may be stale.
        /// </summary>
        public void Delete(KartSefareshModel PM, string DatabaseName = "")
        {

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                DORSANEX.IndustrialAccDAL.KartSefareshDAL.Delete(PM.GKartSefareshId, SqlCon, SqlTran);

                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }
        #endregion Delete
        #region Function

        /// <summary>
        /// Uses the same filters as SelectAll, plus FromDate and ToDate passed through to the DAL.
        /// </summary>
        public List<KartSefareshModel> SelectAllByDate(bool HavePaymankar, int FinancialYear, Guid GuCode, DateTime FromDate, DateTime ToDate, string DatabaseName = "")
        {
            return DORSANEX.IndustrialAccDAL.KartSefareshDAL.SelectAllByDate(HavePaymankar, FinancialYear, GuCode, FromDate, ToDate, null, null, DatabaseName);
        }
        /// <summary>
        /// Unlike SelectAll, this takes no HavePaymankar flag, only FinancialYear and GuCode.
        /// </summary>
        public List<KartSefareshModel> SelectAllWithotQualityControl(int FinancialYear, Guid GuCode, string DatabaseName = "")
        {
            return DORSANEX.IndustrialAccDAL.KartSefareshDAL.SelectAllWithotQualityControl(FinancialYear, GuCode, null, null, DatabaseName);
        }

        #endregion Function
    }
}
