/*
 * Wraps SMSTemplateParameterDAL for the business layer, covering template parameters and their
 * links. Insert, Update and Delete each open a connection on the named database, run one DAL call
 * inside a transaction, then commit and close. On an exception they roll back, close and rethrow.
 * Reads and the two bulk delete helpers pass a null connection and transaction, so they run
 * outside any transaction opened here. Single parameters are keyed by GParameterID, while
 * SelectByGTemplateID and DeleteByGTemplateID act on every parameter of one template through
 * GTemplateID.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{

    [System.ComponentModel.DataObject]
    public class SMSTemplateParameterBLL
    {
        public SMSTemplateParameterBLL()
        {
        }

        public void Insert(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {

            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateParameterDAL.Insert(SMSTemplateParameter, conn, tran, DatabaseName);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {

                // Rollback also runs when Commit itself fails, because tran is nulled only after
                // Commit returns. The original exception is then rethrown.
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);              
                throw;
            }
        }

        /// <summary>
        /// A null model yields null instead of an exception. Otherwise only GParameterID is used
        /// for the lookup.
        /// </summary>
        public SMSTemplateParameterModel Select(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            if ((SMSTemplateParameter != null))
                return SMSTemplateParameterDAL.Select(SMSTemplateParameter.GParameterID, null, null, DatabaseName);
            return null;
        }

        public List<SMSTemplateParameterModel> SelectAll(string DatabaseName = "")
        {
            return SMSTemplateParameterDAL.SelectAll(null, null, DatabaseName);
        }

        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return SMSTemplateParameterDAL.SelectAllByDataSet(null, null, DatabaseName);
        }

        public void Update(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateParameterDAL.Update(SMSTemplateParameter, conn, tran, DatabaseName);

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

        /// <summary>
        /// Reads by the model's GTemplateID, so pmdl must be non-null. The databaseName argument is
        /// the one handed to the DAL.
        /// </summary>
        public List<SMSTemplateParameterModel> SelectByGTemplateID(SMSTemplateParameterModel pmdl, string databaseName, string DatabaseName = "")
        {
            
            return SMSTemplateParameterDAL.SelectByGTemplateID(pmdl.GTemplateID, null, null, databaseName);
            
        }

        private bool CanDelete(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Deletes by the model's GTemplateID with no connection or transaction from this class. It
        /// is therefore not rolled back together with any write made through the transactional
        /// methods here.
        /// </summary>
        public void DeleteByGTemplateID(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            SMSTemplateParameterDAL.DeleteByGTemplateId(SMSTemplateParameter.GTemplateID, null, null, DatabaseName);
        }

        /// <summary>
        /// Calls the DAL's action-to-parameter delete for the model's GParameterID, also outside
        /// any transaction opened by this class.
        /// </summary>
        public void DeleteSMSActionToParameterByGParameterID(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            SMSTemplateParameterDAL.DeleteSMSActionToParameterByGParameterID(SMSTemplateParameter.GParameterID, null, null, DatabaseName);
        }

        /// <summary>
        /// CanDelete returns true, so the delete below always runs for the model's GParameterID.
        /// </summary>
        public void Delete(SMSTemplateParameterModel SMSTemplateParameter, string DatabaseName = "")
        {
            if (!(CanDelete(SMSTemplateParameter, "")))
                return;
            // The connection is opened on DatabaseName, which is also
            // passed to the DAL call.
            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateParameterDAL.Delete(SMSTemplateParameter.GParameterID, conn, tran, DatabaseName);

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
