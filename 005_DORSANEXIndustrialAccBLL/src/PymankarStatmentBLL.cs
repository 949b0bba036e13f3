/*
 * Saves a statement header together with its detail lines as one unit, using an explicit
 * SqlTransaction. The connection comes from DorsanexConnectionManager.GetConnection(DatabaseName).
 * All header and detail DAL calls share that connection and transaction, so either all the rows
 * commit or none do. Update replaces the detail lines rather than merging them. Delete removes the
 * details before the header. After a commit or a rollback, SqlTran is set to null before
 * CloseConnection is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    public class PymankarStatmentBLL
    {
        public PymankarStatmentBLL() { }

        public Guid Insert(PymankarStatementModel PymankarStatement, string DatabaseName = "")
        {
            Guid rv = new Guid();
            // The database is chosen here. The DAL calls below get the open connection and
            // transaction, with an empty database-name argument.
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                rv = PymankarStatmentDAL.Insert(PymankarStatement, SqlCon, SqlTran, "");

                foreach (PymankarStatmentDetailModel item in PymankarStatement.LstDetail)
                {
                    // Each detail is stamped with the header id just returned, so a detail's own
                    // GPymankarStatementID value is overwritten. An empty LstDetail saves a header
                    // with no details.
                    item.GPymankarStatementID = rv;
                    PymankarStatmentDetailDAL.Insert(item, SqlCon, SqlTran, "");
                }
                SqlTran.Commit();
                // CloseConnection is handed a null transaction once the commit has finished.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                // After the rollback, the connection is closed the same way as on success, and the
                // original exception is rethrown.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }

            return rv;

        }
        public PymankarStatementModel Select(PymankarStatementModel PymankarStatementModel, string DatabaseName = "")
        {
            if (PymankarStatementModel != null)
                return PymankarStatmentDAL.Select(PymankarStatementModel.GPymankarStatementID,null, null, DatabaseName);
            else
                return null;
        }

        public List<PymankarStatementModel> SelectAll(string DatabaseName = "")
        {
            return PymankarStatmentDAL.SelectAll( null,null, DatabaseName);
        }

        public void Update(PymankarStatementModel PymankarStatement, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();

            try
            {
                PymankarStatmentDAL.Update(
                        PymankarStatement,
                        SqlCon, SqlTran, ""
                        );

                // All existing details for the statement are deleted, then LstDetail is inserted
                // again. For example, three stored lines and two lines in the model leave two
                // lines after commit.
                PymankarStatmentDetailDAL.DeleteByGPymankarStatementID(PymankarStatement.GPymankarStatementID, SqlCon, SqlTran, "");

                // If LstDetail is null, the foreach throws and the catch rolls back the header
                // update and the detail delete.
                foreach (PymankarStatmentDetailModel dr in PymankarStatement.LstDetail)
                {
                    dr.GPymankarStatementID = PymankarStatement.GPymankarStatementID;
                    PymankarStatmentDetailDAL.Insert(dr, SqlCon, SqlTran, "");
                }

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

        public void Delete(PymankarStatementModel ServiceStatement, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();

            try
            {
                // The details go first, then the header row they refer to by GPymankarStatementID,
                // both in the same transaction.
                PymankarStatmentDetailDAL.DeleteByGPymankarStatementID(ServiceStatement.GPymankarStatementID, SqlCon, SqlTran, "");
                PymankarStatmentDAL.Delete(ServiceStatement.GPymankarStatementID, SqlCon, SqlTran, "");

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
