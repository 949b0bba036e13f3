/*
 * Create, read, update and delete for QCIndexModel rows, with writes each run in their own
 * SqlTransaction. Insert, Update and Delete open their connection with GetConnection(""), so
 * DatabaseName only reaches the read methods. Delete first asks QualityControlBLL whether any
 * quality-control row uses this index. If one does, Delete returns silently without deleting.
 */
using System;
using System.Collections.Generic;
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
    public class QCIndexBLL  //سرفصل آزمون 
    {


        public QCIndexBLL()
        {
        }

        public Guid Insert(QCIndexModel QCIndex, string DatabaseName = "")
        {
            Guid rv = new Guid();
            // An empty database name is passed here whatever DatabaseName holds, and the DAL call
            // also gets "".
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // The returned Guid becomes rv, which is returned only after the commit succeeds.
                rv = QCIndexDAL.Insert(QCIndex, SqlCon, SqlTran, "");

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

        public QCIndexModel Select(QCIndexModel QCIndex, string DatabaseName = "")
        {
            if (QCIndex != null)
                return QCIndexDAL.Select(QCIndex.QCIndexID,null,null, DatabaseName);
            else
                return null;
        }

        public List<QCIndexModel> SelectAll(string DatabaseName = "")
        {
            return QCIndexDAL.SelectAll(null,null, DatabaseName);
        }
        /// <summary>
        /// Same DAL source as SelectAll, but returned as a DataSet rather than a list of models.
        /// </summary>
        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return QCIndexDAL.SelectAllByDataSet(null,null, DatabaseName);
        }

        public void Update(QCIndexModel QCIndex, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                QCIndexDAL.Update(QCIndex, SqlCon, SqlTran, "");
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

        private bool CanDelete(QCIndexModel QCIndex, string DatabaseName = "")
        {
            QualityControlBLL QualityControlBLL = new QualityControlBLL();
            // SelectByQCIndexIDTop is true only when the DAL returns a value that parses to
            // exactly 1. For example, 1 means the index is in use and cannot be deleted, while
            // null or 0 lets the delete go ahead.
            if (QualityControlBLL.SelectByQCIndexIDTop(QCIndex, ""))
                return false;
            return true;
        }

        public void Delete(QCIndexModel QCIndex, string DatabaseName = "")
        {
            // When CanDelete is false the method returns with no exception and no signal, so the
            // caller cannot tell that nothing was deleted.
            if (!CanDelete(QCIndex, ""))
                return;			

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Reads only QCIndexID, so the model must be non-null.
                QCIndexDAL.Delete(QCIndex.QCIndexID, SqlCon, SqlTran, "");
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
