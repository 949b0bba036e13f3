/*
 * Wraps the SMS template data-access calls for the business layer. Insert, Update and Delete each
 * open a connection on the named database, begin a transaction, run one DAL call on that
 * connection and transaction, then commit and close. Reads pass a null connection and transaction,
 * so the DAL runs them on its own. On any exception a write rolls back, closes the connection and
 * rethrows with `throw;`, so callers see the DAL failure unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{

    [System.ComponentModel.DataObject]
    public class SMSTemplateBLL
    {
        public SMSTemplateBLL()
        {
        }

        /// <summary>
        /// Returns the key produced by SMSTemplateDAL.Insert. The empty Guid this starts with never
        /// reaches the caller, because a failure rethrows instead of returning.
        /// </summary>
        public Guid Insert(SMSTemplateModel SMSTemplate, string DatabaseName = "")
        {

            var generatedKey = new Guid();

            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                generatedKey = SMSTemplateDAL.Insert(SMSTemplate, conn, tran, DatabaseName);

                tran.Commit();
                // tran is set to null before CloseConnection, so the committed transaction is not
                // passed on to it.
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {
                // A failed Commit also lands here, because tran is nulled only after Commit
                // returns. The rollback undoes the DAL write before the exception is rethrown.
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                throw;
            }

            return generatedKey;
        }

        public SMSTemplateModel Select(SMSTemplateModel SMSTemplate, string DatabaseName = "")
        {
            // Only GTemplateID is read from the passed model, so the caller need fill just that
            // key. A null model throws NullReferenceException here.
            return SMSTemplateDAL.Select(SMSTemplate.GTemplateID, null, null, DatabaseName);
        }

        public List<SMSTemplateModel> SelectAll(string DatabaseName = "")
        {
            return SMSTemplateDAL.SelectAll(null, null, DatabaseName);
        }

        /// <summary>
        /// Forwards the template id string unchanged for an existence check, outside any
        /// transaction.
        /// </summary>
        public bool ExistsTemplateId(string TemplateId, string DatabaseName = "")
        {
            return SMSTemplateDAL.ExistsTemplateId(TemplateId,null, null, DatabaseName);
        }

        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            // Passes DatabaseName through, so the requested database is read without a
            // transaction.
            return SMSTemplateDAL.SelectAllByDataSet(null, null, DatabaseName);
        }

        public void Update(SMSTemplateModel SMSTemplate, string DatabaseName = "")
        {
            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateDAL.Update(SMSTemplate, conn, tran, DatabaseName);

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

        private bool CanDelete(SMSTemplateModel SMSTemplate, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// CanDelete returns true, so this guard never stops a delete. The delete is keyed by
        /// GTemplateID alone.
        /// </summary>
        public void Delete(SMSTemplateModel SMSTemplate, string DatabaseName = "")
        {
            if (!(CanDelete(SMSTemplate, "")))
                return;
            var conn = DorsanexConnectionManager.GetConnection(DatabaseName);
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateDAL.Delete(SMSTemplate.GTemplateID, conn, tran, DatabaseName);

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
