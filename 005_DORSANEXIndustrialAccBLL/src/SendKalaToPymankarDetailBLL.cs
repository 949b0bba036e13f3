/*
 * Saves single SendKalaToPymankarDetailModel rows, each write in its own SqlTransaction on
 * GetConnection(""). These writes touch only SendKalaToPymankarDetailDAL. No SanadKalaData call is
 * made here, unlike SendKalaToPymankarBLL, whose Insert and Update rebuild those rows from the
 * full detail list. Delete checks CanDelete first, which returns true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class SendKalaToPymankarDetailBLL
    {
        public SendKalaToPymankarDetailBLL()
        {
        }

        /// <summary>
        /// Inserts one detail as given. GSendKalaToPymankarID must already be set on the model,
        /// because nothing here assigns it.
        /// </summary>
        public Guid Insert(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, string DatabaseName = "")
        {
            Guid rv = new Guid();
            // DatabaseName is not passed to the connection or the DAL, so every write here goes to
            // the database that an empty name selects.
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                rv = SendKalaToPymankarDetailDAL.Insert(SendKalaToPymankarDetail, SqlCon, SqlTran, "");
                // The commit happens only after the insert returns. On failure, the catch rolls
                // back, closes the connection and rethrows.
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
            return rv;

        }

        public SendKalaToPymankarDetailModel Select(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, string DatabaseName = "")
        {
            // A null model returns null. Otherwise the lookup uses GSendkalaToPymankarDetailID
            // with DatabaseName.
            if (SendKalaToPymankarDetail != null)
                return SendKalaToPymankarDetailDAL.Select(SendKalaToPymankarDetail.GSendkalaToPymankarDetailID, null, null, DatabaseName);
            else
                return null;
        }

        public void Update(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(""); 
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Updates one detail row from the whole model, in its own transaction.
                SendKalaToPymankarDetailDAL.Update(SendKalaToPymankarDetail, SqlCon, SqlTran, "");
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }

        }
        private bool CanDelete(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, string DatabaseName = "")
        {



            // Returns true for every input, so Delete always goes on.
            return true;
        }
        public void Delete(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, string DatabaseName = "")
        {

            if (!CanDelete(SendKalaToPymankarDetail, ""))
                return;

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(""); 
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Reads only GSendkalaToPymankarDetailID, so the model must be non-null.
                SendKalaToPymankarDetailDAL.Delete(SendKalaToPymankarDetail.GSendkalaToPymankarDetailID, SqlCon, SqlTran, "");
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }
    }
}
