/*
 * Wraps UserToKartableFormsDAL for the business layer. Insert and Delete each open a connection
 * with an empty database name, run one DAL call in a transaction, then commit and close; on an
 * exception they roll back, close and rethrow. SelectAllByDataSet reads through the DAL with a
 * null connection and transaction and an empty name.
 */
using System;
using System.Data;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMBLL
{
    [System.ComponentModel.DataObject]
    public class UserToKartableFormsBLL
    {
        public UserToKartableFormsBLL()
        {
        }

        /// <summary>
        /// Returns the key generated by the DAL. The caller's DatabaseName is forwarded to the DAL,
        /// while the connection is opened on the empty name.
        /// </summary>
        public Guid Insert(UserToKartableFormsModel UserToKartableForms, string DatabaseName = "")
        {

            Guid generatedKey = new Guid();
            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                generatedKey = UserToKartableFormsDAL.Insert(UserToKartableForms, conn, tran, DatabaseName);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);              
        
                throw;
            }

            return generatedKey;
        }

        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return UserToKartableFormsDAL.SelectAllByDataSet(null, null, "");
        }

        public void Delete(UserToKartableFormsModel UserToKartableForms, string DatabaseName = "")
        {
            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                // Deletes by UserToKartableFormsId, so only that field of the model needs a value.
                UserToKartableFormsDAL.Delete(UserToKartableForms.UserToKartableFormsId, conn, tran, "");

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);              
                throw;
            }
        }
    }
}
