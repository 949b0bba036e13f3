/*
 * Create, read, update and delete for TestMethodModel rows, following the same pattern as
 * QCIndexBLL. Insert, Update and Delete each open a connection with GetConnection("") and run one
 * DAL call in its own SqlTransaction, rolling back and rethrowing on error. The read methods pass
 * DatabaseName to the DAL. Delete is skipped without notice when QualityControlBLL reports that a
 * quality-control row uses the test method.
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
    public class TestMethodBLL  //شيوه آزمون 
    {
        public TestMethodBLL()
        {
        }

        /// <summary>
        /// Returns the Guid from TestMethodDAL.Insert, or throws after rolling back. DatabaseName
        /// plays no part in this method.
        /// </summary>
        public Guid Insert(TestMethodModel TestMethod, string DatabaseName = "")
        {
            Guid rv = new Guid();
            // An empty database name is passed here, and the DAL call also gets "".
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                rv = TestMethodDAL.Insert(TestMethod, SqlCon, SqlTran, "");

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

        public TestMethodModel Select(TestMethodModel TestMethod, string DatabaseName = "")
        {
            if (TestMethod != null)
                return TestMethodDAL.Select(TestMethod.TestMethodID, null,null, DatabaseName);
            else
                return null;
        }

        public List<TestMethodModel> SelectAll(string DatabaseName = "")
        {
            return TestMethodDAL.SelectAll(null,null, DatabaseName);
        }
        /// <summary>
        /// Returns the same source as SelectAll, as a DataSet.
        /// </summary>
        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return TestMethodDAL.SelectAllByDataSet(null, null, DatabaseName);
        }

        public void Update(TestMethodModel TestMethod, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                TestMethodDAL.Update(TestMethod, SqlCon, SqlTran, "");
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

        private bool CanDelete(TestMethodModel TestMethod, string DatabaseName = "")
        {
            QualityControlBLL QualityControlBLL = new QualityControlBLL();
            // True only when the DAL result parses to exactly 1. For example, 1 blocks the delete,
            // while null or 0 allows it.
            if (QualityControlBLL.SelectByTestMethodIDTop(TestMethod, ""))
                return false;
            return true;
        }

        public void Delete(TestMethodModel TestMethod, string DatabaseName = "")
        {
            // Returns quietly when the test method is in use, so the caller gets no error and the
            // row stays.
            if (!CanDelete(TestMethod, ""))
                return;			

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Reads only TestMethodID, so the model must be non-null.
                TestMethodDAL.Delete(TestMethod.TestMethodID, SqlCon, SqlTran, "");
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
