/*
 * Stores links between SMS actions and parameters, one row per SMSActionToParameterID, with an
 * extra lookup by parameter ID. Every write follows one pattern: a connection from the
 * two-argument GetConnection, with null first and DatabaseName second, and one transaction around
 * a single data-layer call. That transaction is committed and the connection closed, or it is
 * rolled back, closed and the exception rethrown. Reads get no connection or transaction from this
 * class.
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
    public class SMSActionToParameterBLL
    {
        public SMSActionToParameterBLL() //Sınıfı Başlatıyoruz.
        {
            //Constructor(Kurucu.)
        }
        //Insert Methodumuz;
        public void Insert(SMSActionToParameterModel SMSActionToParameter, string DatabaseName = "")
        {
            Guid identity = Guid.Empty;
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(null, DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                // The whole model goes to the data layer on the same connection and transaction.
                SMSActionToParameterDAL.Insert(SMSActionToParameter, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // A failed insert is rolled back before the connection is closed and the exception
                // rethrown.
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }

        public SMSActionToParameterModel Select(SMSActionToParameterModel SMSActionToParameter, string DatabaseName = "")
        {
            // A null model returns null; otherwise only SMSActionToParameterID is used for the
            // lookup.
            if (SMSActionToParameter != null)
                return SMSActionToParameterDAL.Select(SMSActionToParameter.SMSActionToParameterID, null, null, DatabaseName);
            else
                return null;
        }

        /// <summary>
        /// Guid.Empty returns null without a query. Any other ID returns a single model, not a
        /// list, for that parameter.
        /// </summary>
        public SMSActionToParameterModel SelectByGParameterID(Guid GParameterID, string DatabaseName = "")
        {
            if (GParameterID != Guid.Empty)
                return SMSActionToParameterDAL.SelectByGParameterID(GParameterID, null, null, DatabaseName);
            else
                return null;
        }
        public List<SMSActionToParameterModel> SelectAll(string DatabaseName="")
        {
            return SMSActionToParameterDAL.SelectAll(null, null, DatabaseName);
        }
        public DataSet SelectAllByDataSet(string DatabaseName="")
        {
            // Returns the full listing as a DataSet instead of models.
            return SMSActionToParameterDAL.SelectAllByDataSet(null, null, DatabaseName);
        }
        public void Update(SMSActionToParameterModel SMSActionToParameter, string DatabaseName = "")
        {
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(null, DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                // The whole model is passed to the data layer, which matches and rewrites the row.
                SMSActionToParameterDAL.Update(SMSActionToParameter, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
        bool CanDelete(SMSActionToParameterModel SMSActionToParameter, string DatabaseName = "")
        {

            return true;
        }
        public void Delete(SMSActionToParameterModel SMSActionToParameter, string DatabaseName = "")
        {
            // Returns early if CanDelete reports false; otherwise the row is removed by
            // SMSActionToParameterID.
            if (!CanDelete(SMSActionToParameter, DatabaseName)) return;
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(null, DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                SMSActionToParameterDAL.Delete(SMSActionToParameter.SMSActionToParameterID, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
    }
}
