/*
 * Saves a formula together with its detail rows and their ingredient rows as one unit. It uses a
 * single SqlConnection from DorsanexConnectionManager and an explicit SqlTransaction instead of a
 * TransactionScope. Insert writes the formula, then each detail stamped with the formula id, then
 * each ingredient stamped with both ids. Update rebuilds the children, and Delete removes them
 * before the formula. On any failure the transaction is rolled back, the connection is handed
 * back, and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;
using System.Data.SqlClient;
using System.Data;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class PinpFormulaBLL
    {
        public PinpFormulaBLL()
        {
        }

        public Guid Insert(PinpFormulaModel PinpFormula, string DatabaseName = "")
        {
            // Receives the id the DAL returns for the formula row. It is then copied onto every
            // detail.
            Guid GPinpFormula = new Guid();
            // Connection and DAL calls use the caller's DatabaseName.
            SqlConnection cnn = DorsanexConnectionManager.GetConnection(DatabaseName);
            // BeginTransaction needs the connection from GetConnection to be open already. Because
            // this line sits outside the try, the catch only covers work done after the
            // transaction exists.
            SqlTransaction SqlTran = cnn.BeginTransaction();
            try
            {
                GPinpFormula = PinpFormulaDAL.Insert(PinpFormula, cnn, SqlTran, DatabaseName);
                // A null LstPinpFormulaDetail or LstPinpFormulaIng makes foreach throw
                // NullReferenceException, which reaches the catch and rolls back everything
                // inserted so far.
                foreach (var itemDetail in PinpFormula.LstPinpFormulaDetail)
                {
                    itemDetail.GPinpFormulaID = GPinpFormula;
                    // The returned detail id is written back onto the model so its ingredients can
                    // reference it. For example, two details with three ingredients each give one
                    // formula insert, two detail inserts and six ingredient inserts, all in one
                    // commit.
                    itemDetail.GPinpFormulaDetailID = PinpFormulaDetailDAL.Insert(itemDetail, cnn, SqlTran, DatabaseName);
                    foreach (var itemIng in itemDetail.LstPinpFormulaIng)
                    {
                        itemIng.GPinpFormulaDetailID = itemDetail.GPinpFormulaDetailID;
                        itemIng.GPinpFormulaID = itemDetail.GPinpFormulaID;
                        PinpFormulaIngDAL.Insert(itemIng, cnn, SqlTran, DatabaseName);
                    }
                }
                SqlTran.Commit();
                // The transaction is finished once committed, so null is passed to CloseConnection
                // together with the connection.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
            }
            catch
            {
                // Undoes every insert made so far on this transaction before the exception is
                // rethrown.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
                throw;
            }
            return GPinpFormula;
        }

        public PinpFormulaModel Select(PinpFormulaModel PinpFormula, string DatabaseName = "")
        {
            if (PinpFormula != null)
                return PinpFormulaDAL.Select(PinpFormula.GPinpFormulaID, null, null, DatabaseName);
            else
                return null;
        }

        /// <summary>
        /// Passes GcCode and FormulaStatusCode straight to the DAL as filters. It uses a null
        /// connection and transaction.
        /// </summary>
        public List<PinpFormulaModel> SelectAll(Guid GcCode, byte FormulaStatusCode,string DatabaseName= "")
        {
            return PinpFormulaDAL.SelectAll(GcCode, FormulaStatusCode, null, null, DatabaseName);
        }

        public void Update(PinpFormulaModel PinpFormula, string DatabaseName = "")
        {
            SqlConnection cnn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = cnn.BeginTransaction();
            try
            {
                PinpFormulaDAL.Update(PinpFormula, cnn, SqlTran, DatabaseName);
                // Children are removed before being rebuilt. Ingredients go first because they
                // carry detail ids, then details by formula id. The formula row itself is updated
                // in place, not replaced.
                PinpFormulaIngDAL.DeleteByPinpFormulaID(PinpFormula.GPinpFormulaID, cnn, SqlTran, DatabaseName);
                PinpFormulaDetailDAL.Delete(PinpFormula.GPinpFormulaID, cnn, SqlTran, DatabaseName);

                foreach (var itemDetail in PinpFormula.LstPinpFormulaDetail)
                {
                    itemDetail.GPinpFormulaID = PinpFormula.GPinpFormulaID;
                    // Every detail is inserted again and gets a fresh id from the DAL, so detail
                    // ids change on each update. The model is updated to match before its
                    // ingredients are inserted.
                    itemDetail.GPinpFormulaDetailID = PinpFormulaDetailDAL.Insert(itemDetail, cnn, SqlTran, DatabaseName);
                    foreach (var itemIng in itemDetail.LstPinpFormulaIng)
                    {
                        itemIng.GPinpFormulaDetailID = itemDetail.GPinpFormulaDetailID;
                        itemIng.GPinpFormulaID = itemDetail.GPinpFormulaID;
                        PinpFormulaIngDAL.Insert(itemIng, cnn, SqlTran, DatabaseName);
                    }
                }
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
            }
            catch
            {
                // Rolls back the formula update, the child deletes and any re-inserts together, so
                // a failure leaves the earlier children in place.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
                throw;
            }
        }

        public void Delete(PinpFormulaModel PinpFormula, string DatabaseName = "")
        {
            SqlConnection cnn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = cnn.BeginTransaction();
            try
            {
                // Deletes in child-to-parent order, ingredients then details then the formula, all
                // under one transaction.
                PinpFormulaIngDAL.DeleteByPinpFormulaID(PinpFormula.GPinpFormulaID, cnn, SqlTran, DatabaseName);
                PinpFormulaDetailDAL.Delete(PinpFormula.GPinpFormulaID, cnn, SqlTran, DatabaseName);
                PinpFormulaDAL.Delete(PinpFormula.GPinpFormulaID, cnn, SqlTran, DatabaseName);
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
            }
            catch
            {
                // Rolls back every delete so far, so a failure partway leaves the formula and all
                // its children as they were.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(cnn, SqlTran);
                throw;
            }
        }
    }
}
