/*
 * Stores and loads price lists, each a header row plus detail rows of item and price, through
 * CRMPriceListDAL and CRMPriceListDetailDAL. Insert, Update and Delete each open one connection
 * via DorsanexConnectionManager, start a SqlTransaction on it and pass both to every DAL call, so
 * header and detail changes commit or roll back together. Update does not compare old and new
 * details: it deletes all detail rows of the list and inserts the model's current detail list
 * again. Reads pass null connection and transaction to the DAL, and Select is the only read here
 * that also loads details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.ComponentModel; //برای متد شیء داده
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMBLL
{
    /// <summary>
    /// DataObject marks the class for design-time data-source tools such as ObjectDataSource; the
    /// class holds no state, so each call stands alone.
    /// </summary>
    [DataObject()]
    public class CRMPriceListBLL
    {
        public CRMPriceListBLL()
        {
        }

        /// <summary>
        /// Returns the new header ID from CRMPriceListDAL.Insert, or rethrows if any step fails.
        /// Example: a model with three detail items makes one header insert and three detail
        /// inserts on the same transaction; if the third detail insert throws, all four are rolled
        /// back.
        /// </summary>
        public Guid Insert(CRMPriceListModel CrmPriceList, string DatabaseName = "")
        {
            Guid returnValue = Guid.Empty;
            // GetConnection and BeginTransaction sit outside the try, so a failure here propagates
            // without any rollback attempt.
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                returnValue = CRMPriceListDAL.Insert(CrmPriceList.Code,CrmPriceList.Name,CrmPriceList.Description,myConnection, myTransaction, "");
                foreach (CRMPriceListDetailModel item in CrmPriceList.lstCRMPriceListDetail)
                {
                    // Each detail row is keyed to returnValue, the header ID just created; a null
                    // lstCRMPriceListDetail throws here and rolls back the header insert.
                    CRMPriceListDetailDAL.Insert(returnValue,item.GKalaID,item.Price,item.Description, myConnection, myTransaction, "");
                }
                myTransaction.Commit();
                // The reference is cleared first, so CloseConnection receives null instead of the
                // finished transaction.
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
            

            }
            catch
            {
                // After the rollback, the bare throw rethrows the original exception with its
                // stack trace.
                myTransaction.Rollback();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Loads by GCRMPriceListID: the parameter is replaced by the object CRMPriceListDAL.Select
        /// returns, whose detail list is then filled, so the caller's object is not changed. Null
        /// input gives null without a database call.
        /// </summary>
        public CRMPriceListModel Select(CRMPriceListModel crmpricelistModel, string DatabaseName = "")
        {
            if (crmpricelistModel != null)
            {
                crmpricelistModel = CRMPriceListDAL.Select(crmpricelistModel.GCRMPriceListID, null, null, "");
                crmpricelistModel.lstCRMPriceListDetail = CRMPriceListDetailDAL.SelectByCRMPriceListID(crmpricelistModel.GCRMPriceListID, null, null, "");
                return crmpricelistModel;
            }
            else
                return null;
        }
        /// <summary>
        /// Returns headers only; no detail lists are loaded.
        /// </summary>
        public List<CRMPriceListModel> SelectAll(string DatabaseName = "")
        {
            return CRMPriceListDAL.SelectAll(null, null, "");
        }

        public void Update(CRMPriceListModel CrmPriceList, string DatabaseName = "")
        {
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                // Order is header update, then removal of every detail row, then reinsertion from
                // the model, all on one transaction. An empty detail list leaves the price list
                // with no details; a failure at any point restores the previous header and
                // details.
                CRMPriceListDAL.Update(CrmPriceList.GCRMPriceListID, CrmPriceList.Code,CrmPriceList.Name,CrmPriceList.Description, myConnection, myTransaction, "");
                CRMPriceListDetailDAL.DeleteByCRMPriceListID(CrmPriceList.GCRMPriceListID, myConnection, myTransaction, "");
                foreach (CRMPriceListDetailModel item in CrmPriceList.lstCRMPriceListDetail)
                {
                    CRMPriceListDetailDAL.Insert(CrmPriceList.GCRMPriceListID, item.GKalaID, item.Price, item.Description, myConnection, myTransaction, "");
                }
                myTransaction.Commit();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
            }
            catch
            {
                myTransaction.Rollback();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
                throw;
            }
        }


        public void Delete(CRMPriceListModel CrmPriceList, string DatabaseName = "")
        {
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                // Header and details are deleted in one transaction, so neither deletion persists
                // unless both succeed.
                CRMPriceListDAL.Delete(CrmPriceList.GCRMPriceListID, myConnection, myTransaction, "");
                CRMPriceListDetailDAL.DeleteByCRMPriceListID(CrmPriceList.GCRMPriceListID, myConnection, myTransaction, "");
                myTransaction.Commit();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
            }
            catch
            {
                myTransaction.Rollback();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
                throw;
            }
        }

        /// <summary>
        /// Passes the model's Code and GCRMPriceListID to the DAL method of the same name and
        /// returns its result unchanged; null input gives null without a database call.
        /// </summary>
        public CRMPriceListModel Tekrarinabudanekod(CRMPriceListModel mdl, string DatabaseName = "")
        {
            if (mdl != null)
            {             
                return CRMPriceListDAL.Tekrarinabudanekod(mdl.Code,mdl.GCRMPriceListID, null, null, "");
            }
            else
                return null;
        }


        /// <summary>
        /// Returns the DAL's string result as is; no parsing or incrementing happens here.
        /// </summary>
        public string MaxNumber(string DatabaseName = "")
        {
            return CRMPriceListDAL.MaxNumber(null, null, "");
        }

    }//end class

}//end namespace
