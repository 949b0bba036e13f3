/*
 * Wraps SMSTemplateValueDAL for the business layer; a value record is keyed by GCRMActivityID.
 * Insert, Update and Delete open a connection with an empty database name, begin a transaction and
 * forward the caller's DatabaseName to the DAL along with that connection and transaction. They
 * then commit and close, or on an exception roll back, close and rethrow. Select forwards
 * DatabaseName, while SelectAll and SelectAllByDataSet pass an empty name to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{

    [System.ComponentModel.DataObject]
    public class SMSTemplateValueBLL
    {
        public SMSTemplateValueBLL()
        {
        }

        public void Insert(SMSTemplateValueModel SMSTemplateValue, string DatabaseName = "")
        {

            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                // Unlike the other DAL calls here, Insert takes DatabaseName before the connection
                // and transaction arguments.
                SMSTemplateValueDAL.Insert(SMSTemplateValue, DatabaseName, conn, tran);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {
                tran.Rollback();
                tran =null;
                DorsanexConnectionManager.CloseConnection(conn, tran);              
                throw;
            }
        }

        public SMSTemplateValueModel Select(SMSTemplateValueModel SMSTemplateValue, string DatabaseName = "")
        {
            // Looks up one value by GCRMActivityID, so the model must be non-null.
            return SMSTemplateValueDAL.Select(SMSTemplateValue.GCRMActivityID, null, null, DatabaseName);
        }

        public List<SMSTemplateValueModel> SelectAll(string DatabaseName = "")
        {
            return SMSTemplateValueDAL.SelectAll(null, null, "");
        }

        public DataSet SelectAllByDataSet(string DatabaseName = "")
        {
            return SMSTemplateValueDAL.SelectAllByDataSet(null, null, "");
        }

        public void Update(SMSTemplateValueModel SMSTemplateValue, string DatabaseName = "")
        {
            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateValueDAL.Update(SMSTemplateValue, conn, tran, DatabaseName);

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

        private bool CanDelete(SMSTemplateValueModel SMSTemplateValue, string DatabaseName = "")
        {
            return true;
        }

        public void Delete(SMSTemplateValueModel SMSTemplateValue, string DatabaseName = "")
        {
            // CanDelete returns true, so only a DAL or commit failure stops the delete.
            if (!(CanDelete(SMSTemplateValue, "")))
                return;
            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                SMSTemplateValueDAL.Delete(SMSTemplateValue.GCRMActivityID, conn, tran, DatabaseName);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);
                
            }
            catch (Exception)
            {
                // This rollback also covers a failed Commit, because tran is nulled only after
                // Commit succeeds.
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(conn, tran);                
                throw;
            }
        }
    }
}
