/*
 * Saves a request header together with its detail lines, each naming an item, a request type, a
 * respond date and a Forcible flag, through CrmRequestDAL and CrmRequestDetailDAL. Writes open one
 * connection from DorsanexConnectionManager with a SqlTransaction and pass both to every DAL call,
 * so header and lines commit or roll back as one unit. Update replaces all lines by deleting them
 * and inserting the model's list again. Both Insert and Update stamp the header ID onto each
 * detail model, while Select and SelectAll read headers only.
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
    [DataObject()]
    public class CrmRequestBLL
    {
        public CrmRequestBLL()
        {
        }

        /// <summary>
        /// Returns the header ID from CrmRequestDAL.Insert. Example: a request with two lines makes
        /// three inserts on one transaction; if the second line fails, the header and first line
        /// are rolled back and the exception is rethrown.
        /// </summary>
        public Guid Insert(CrmRequestModel CrmRequest, string DatabaseName = "")
        {
            Guid returnValue = Guid.Empty;
            // Opened outside the try, so a connection or BeginTransaction failure surfaces without
            // a rollback.
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                returnValue = CrmRequestDAL.Insert(CrmRequest.CrmRequestNo, CrmRequest.RequestDate,CrmRequest.AtfNo,CrmRequest.DeclarationType,CrmRequest.GDeclarationTypeID,CrmRequest.DeclarationWay,CrmRequest.StartTime,CrmRequest.EndTime,myConnection, myTransaction, "");
                foreach (CrmRequestDetailModel item in CrmRequest.LstCrmRequestDetail)
                {
                    // Writes the new header ID into the caller's detail object before inserting
                    // it, so the caller's lines carry that ID afterwards, even when the
                    // transaction later rolls back.
                    item.GCrmRequestID = returnValue;
                    CrmRequestDetailDAL.Insert(item.GCrmRequestID,item.CrmRequestDetailNo,item.GKalaID,item.GCrmRequestTypeID,item.Description,item.RespondDate,item.Forcible,myConnection, myTransaction, "");
                }
                myTransaction.Commit();
                // Cleared before the call, so CloseConnection receives null rather than the
                // committed transaction.
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
            }
            catch
            {
                // Undoes every insert made so far on this transaction; the bare throw then keeps
                // the original exception and stack trace.
                myTransaction.Rollback();
                myTransaction = null;
                DorsanexConnectionManager.CloseConnection(myConnection, myTransaction);
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the header from CrmRequestDAL.Select only; LstCrmRequestDetail is not loaded
        /// here. Null input gives null.
        /// </summary>
        public CrmRequestModel Select(CrmRequestModel crmrequestModel, string DatabaseName = "")
        {
            if (crmrequestModel == null)
                return null;
            else
                return CrmRequestDAL.Select(crmrequestModel.GCrmRequestID, null, null, "");
        }
        public List<CrmRequestModel> SelectAll(string DatabaseName = "")
        {
            return CrmRequestDAL.SelectAll(null, null, "");
        }

        public void Update(CrmRequestModel CrmRequest, string DatabaseName = "")
        {
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                // Header update, then removal of all lines, then reinsertion from
                // LstCrmRequestDetail, all on one transaction. An empty list leaves the request
                // with no lines, and a null list throws and rolls back the first two steps.
                CrmRequestDAL.Update(CrmRequest.GCrmRequestID, CrmRequest.CrmRequestNo, CrmRequest.RequestDate,CrmRequest.AtfNo,CrmRequest.DeclarationType,CrmRequest.GDeclarationTypeID,CrmRequest.DeclarationWay,CrmRequest.StartTime,CrmRequest.EndTime, myConnection, myTransaction, "");
                CrmRequestDetailDAL.DeleteByCrmRequestID(CrmRequest.GCrmRequestID, myConnection, myTransaction, "");
                foreach (CrmRequestDetailModel item in CrmRequest.LstCrmRequestDetail)
                {
                    // Overwrites each line's GCrmRequestID with the header's, so whatever parent
                    // ID a line held before is ignored.
                    item.GCrmRequestID = CrmRequest.GCrmRequestID;
                    CrmRequestDetailDAL.Insert(item.GCrmRequestID,item.CrmRequestDetailNo,item.GKalaID, item.GCrmRequestTypeID, item.Description, item.RespondDate, item.Forcible, myConnection, myTransaction, "");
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

        public void Delete(CrmRequestModel CrmRequest, string DatabaseName = "")
        {
            SqlConnection myConnection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                // Lines go before the header; both deletions run on the same transaction, so
                // neither persists unless both succeed.
                CrmRequestDetailDAL.DeleteByCrmRequestID(CrmRequest.GCrmRequestID,myConnection, myTransaction, "");
                CrmRequestDAL.Delete(CrmRequest.GCrmRequestID,myConnection, myTransaction, "");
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

    }//end class

}//end namespace
