/*
 * Manages SMS action field rows, each tied to an action table by ActionTableID. Insert, Update and
 * Delete each take a connection from DorsanexConnectionManager, begin one SqlTransaction and make
 * one data-layer call. They then commit and close, or roll back, close and rethrow. Reads and
 * DeleteByActionTableID pass a null connection and transaction to the data layer instead. Insert
 * guards its failure path the most: errors raised while rolling back or closing are swallowed, so
 * the original exception still reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using System.Data;
namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class SMSActionFieldBLL
    {
        public SMSActionFieldBLL() //Sınıfı Başlatıyoruz.
        {
            //Constructor(Kurucu.)
        }
        //Insert Methodumuz;
        public Guid Insert(SMSActionFieldModel SMSActionField,string DatabaseName="")
        {
            Guid identity = Guid.Empty;
            // The transaction begins before the try, so the catch can roll it back. A failure in
            // GetConnection or BeginTransaction propagates with nothing to undo.
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                identity = SMSActionFieldDAL.Insert(SMSActionField,mySqlConnection,mySqlTransaction,DatabaseName);
                mySqlTransaction.Commit();
                // Clearing the reference after commit lets the catch tell that the transaction
                // already finished.
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                try
                {
                    // The null check covers a failure thrown by CloseConnection after commit, when
                    // the reference was already cleared. A rollback error is swallowed so it
                    // cannot replace the original exception.
                    if (mySqlTransaction != null) mySqlTransaction.Rollback();
                }
                catch { }
                mySqlTransaction = null;
                // Close errors are swallowed for the same reason, and the bare throw rethrows the
                // first exception with its stack trace.
                try { DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction); }
                catch { }
                throw;
            }
            return identity;
        }
        public  SMSActionFieldModel Select(SMSActionFieldModel SMSActionField,string DatabaseName = "")
        {
            // A null model returns null; otherwise only ActionFieldID is used for the lookup.
            if (SMSActionField != null)
                return SMSActionFieldDAL.Select(SMSActionField.ActionFieldID, null, null, DatabaseName);
            else
                return null;
        }
        public List<SMSActionFieldModel> SelectAll(string DatabaseName="")
        {
            return SMSActionFieldDAL.SelectAll(null, null, DatabaseName);
        }
        /// <summary>
        /// Returns the fields belonging to one action table.
        /// </summary>
        public List<SMSActionFieldModel> SelectByActionTableID(Guid ActionTableID, string DatabaseName = "")
        {
            return SMSActionFieldDAL.SelectByActionTableID(ActionTableID, null, null, DatabaseName);
        }
        public DataSet SelectAllByDataSet(string DatabaseName="")
        {
            return SMSActionFieldDAL.SelectAllByDataSet(null, null, DatabaseName);
        }
        public void Update(SMSActionFieldModel SMSActionField, string DatabaseName = "")
        {
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                SMSActionFieldDAL.Update(SMSActionField, mySqlConnection, mySqlTransaction,DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // In this method only the rollback is wrapped; CloseConnection runs without its
                // own try here.
                try { mySqlTransaction.Rollback(); }
                catch { }
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
        bool CanDelete(SMSActionFieldModel SMSActionField,string DatabaseName = "")
        {
             
            return true;
        }
        public void Delete(SMSActionFieldModel SMSActionField, string DatabaseName = "")
        {
            // Returns early if CanDelete reports false; otherwise the field is removed by
            // ActionFieldID in its own transaction.
            if (!CanDelete(SMSActionField, DatabaseName)) return;
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                SMSActionFieldDAL.Delete(SMSActionField.ActionFieldID, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                try { mySqlTransaction.Rollback(); }
                catch { }
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
        /// <summary>
        /// Removes the fields of one action table in a single call with a null connection and
        /// transaction. It is therefore not part of any transaction opened by this class.
        /// </summary>
        public void DeleteByActionTableID(Guid actionTableID, string DatabaseName = "")
        {
            SMSActionFieldDAL.DeleteByActionTableID(actionTableID, null, null, DatabaseName);
        }
    }
}
