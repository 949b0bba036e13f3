/*
 * Creates, reads, updates and deletes SMS action tables through SMSActionTableDAL. Each write
 * takes a connection from DorsanexConnectionManager, wraps one data-layer call in a
 * SqlTransaction, and commits and closes. On any exception it rolls back, closes and rethrows.
 * Reads pass a null connection and transaction and return either models or a DataSet.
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
    public class SMSActionTableBLL
    {
        public SMSActionTableBLL() //Sınıfı Başlatıyoruz.
        {
            //Constructor(Kurucu.)
        }
        //Insert Methodumuz;
        public Guid Insert(SMSActionTableModel SMSActionTable,string DatabaseName="")
        {
            Guid identity = Guid.Empty;
            // Begun outside the try so the catch block has it to roll back.
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                identity = SMSActionTableDAL.Insert(SMSActionTable,mySqlConnection,mySqlTransaction,DatabaseName);
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // On failure the insert is undone and the exception rethrown, so no identity is
                // returned.
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
            return identity;
        }
        public  SMSActionTableModel Select(SMSActionTableModel SMSActionTable,string DatabaseName = "")
        {
            // A null model returns null; otherwise only ActionTableID is used for the lookup.
            if (SMSActionTable != null)
                return SMSActionTableDAL.Select(SMSActionTable.ActionTableID, null, null, DatabaseName);
            else
                return null;
        }
        public List<SMSActionTableModel> SelectAll(string DatabaseName="")
        {
            return SMSActionTableDAL.SelectAll(null, null, DatabaseName);
        }
        public DataSet SelectAllByDataSet(string DatabaseName="")
        {
            // Returns the same listing as a DataSet instead of a list of models.
            return SMSActionTableDAL.SelectAllByDataSet(null, null, DatabaseName);
        }
        public void Update(SMSActionTableModel SMSActionTable, string DatabaseName = "")
        {
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                // The whole model is handed to the data layer, which decides which columns it
                // writes.
                SMSActionTableDAL.Update(SMSActionTable, mySqlConnection, mySqlTransaction,DatabaseName);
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
        bool CanDelete(SMSActionTableModel SMSActionTable,string DatabaseName = "")
        {
             
            return true;
        }
        public void Delete(SMSActionTableModel SMSActionTable, string DatabaseName = "")
        {
            // Returns early if CanDelete reports false. No call here touches the table's fields;
            // those are removed through SMSActionFieldBLL.DeleteByActionTableID.
            if (!CanDelete(SMSActionTable, DatabaseName)) return;
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                SMSActionTableDAL.Delete(SMSActionTable.ActionTableID, mySqlConnection, mySqlTransaction, DatabaseName);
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
