/*
 * Stores and reads kartable form records through KartableFormsDAL. Insert, Update and Delete each
 * take a connection from DorsanexConnectionManager, begin a SqlTransaction and pass both to a
 * single DAL call. They commit on success, and on an exception they roll back, close and rethrow.
 * Reads return either typed models or a DataSet.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRMBLL
{
    #region KartableFormsBLL
    [System.ComponentModel.DataObject]
    public class KartableFormsBLL
    {
        public KartableFormsBLL()
        {
        }


        /// <summary>
        /// Returns the Guid produced by KartableFormsDAL.Insert under the local transaction. The
        /// transaction is committed before the connection is closed.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.KartableFormsModel KartableForms, string DatabaseName = "")
        {
            Guid gResult = new Guid();


            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {
                gResult = DORSANEX.CRMDAL.KartableFormsDAL.Insert(KartableForms, s_Conn, s_Trans);

                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                // SqlTransaction.Connection becomes null once the transaction has completed, so
                // this check rolls back only a transaction that is still live.
                if (s_Trans.Connection != null)
                    s_Trans.Rollback();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }

            return gResult;
        }
        /// <summary>
        /// Looks up by KartableFormsId with null as the DAL's second argument. A null model returns
        /// null.
        /// </summary>
        public DORSANEX.CRMModel.KartableFormsModel Select(DORSANEX.CRMModel.KartableFormsModel KartableForms, string DatabaseName = "")
        {
            if (KartableForms != null)
                return DORSANEX.CRMDAL.KartableFormsDAL.Select(KartableForms.KartableFormsId, null);
            else
                return null;
        }

        public List<DORSANEX.CRMModel.KartableFormsModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.KartableFormsDAL.SelectAll();
        }

        /// <summary>
        /// Returns the same listing as a DataSet for callers that bind to tables rather than to
        /// models.
        /// </summary>
        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.KartableFormsDAL.SelectAllByDataSet();
        }
        /// <summary>
        /// One DAL update on the local transaction. It commits and closes on success, and rolls
        /// back and rethrows on failure.
        /// </summary>
        public void Update(DORSANEX.CRMModel.KartableFormsModel KartableForms, string DatabaseName = "")
        {

            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

            DORSANEX.CRMDAL.KartableFormsDAL.Update(KartableForms, s_Conn, s_Trans);

            s_Trans.Commit();
            s_Trans = null;
            DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
            s_Trans.Rollback();
            s_Trans = null;
            DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
            throw;
            }
        }
        /// <summary>
        /// Deletes by KartableFormsId on the local transaction, so the model must not be null.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.KartableFormsModel KartableForms, string DatabaseName = "")
        {

            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {
                DORSANEX.CRMDAL.KartableFormsDAL.Delete(KartableForms.KartableFormsId, s_Conn, s_Trans);

            s_Trans.Commit();
            s_Trans = null;
            DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
            s_Trans.Rollback();
            s_Trans = null;
            DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
            throw;
            }
             
        }
    }
    #endregion
}
