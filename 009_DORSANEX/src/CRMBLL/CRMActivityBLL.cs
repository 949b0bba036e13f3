/*
 * Groups the CRM activity data-access calls so that a save touching several tables succeeds or
 * fails as one unit. Insert and Update open one connection and SqlTransaction from
 * DorsanexConnectionManager and pass both to each CRMActivityDAL call in turn. They then commit,
 * or roll back and rethrow if a step throws. The read, delete and report methods call
 * CRMActivityDAL directly, passing null for the connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Transactions;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CRMActivityBLL
    {
        public CRMActivityBLL()
        {
        }

        /// <summary>
        /// Saves the activity row, then the optional destination address, the optional letter link
        /// and the optional attachment. Each optional step runs only when its input is present, and
        /// none of them is committed if any step throws.
        /// </summary>
        public Guid Insert(CRMActivityModel CRMActivity,string gLetterID="",string DatabaseName="")
        {
            Guid rslt = Guid.Empty;

            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try 
            {
                // The key returned here is the one each follow-up call writes against and the
                // value Insert returns.
                rslt = CRMActivityDAL.Insert(CRMActivity, con, tran, DatabaseName);

                if (CRMActivity.DestinationAddress != null)
                    CRMActivityDAL.UpdateDestAdd(rslt, CRMActivity.DestinationAddress, con, tran, DatabaseName);

                // Skipped when gLetterID is empty or equals Guid.Empty in its default hyphenated
                // text form. This is a plain string comparison, so an empty Guid written with
                // braces does not match and is passed on.
                if (gLetterID != string.Empty && gLetterID != Guid.Empty.ToString())
                    CRMActivityDAL.InsertActivity2Letter(rslt, gLetterID, con, tran, DatabaseName);

                // Both the file name and the content must be set. DestinationAddress is passed
                // along even when it is null.
                if (CRMActivity.FileName != null && CRMActivity.Attachment != null)
                    CRMActivityDAL.UpdateAttach(rslt, CRMActivity.Attachment, CRMActivity.FileName, CRMActivity.DestinationAddress, con, tran, DatabaseName);

                tran.Commit();
                // The transaction variable is cleared after Commit, so CloseConnection receives
                // null instead of a transaction that has already ended.
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch
            {
                // Rollback undoes every step already run on this transaction. A bare throw then
                // rethrows the original exception with its stack trace.
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

            return rslt;
        }

        /// <summary>
        /// A null argument returns null instead of throwing. Otherwise the lookup uses only
        /// GCRMActivityID.
        /// </summary>
        public CRMActivityModel Select(CRMActivityModel crmactivityModel,string DatabaseName="")
        {
            if (crmactivityModel != null)
                return
                CRMActivityDAL.Select(crmactivityModel.GCRMActivityID, null, null, "");
            else
                return null;
        }

        public List<CRMActivityModel> SelectAll(string DatabaseName="")
        {
            return
            CRMActivityDAL.SelectAll(null, null, "");
        }

        /// <summary>
        /// Writes the main row and, when given, the destination address in one transaction. Unlike
        /// Insert, it does not touch the letter link or the attachment.
        /// </summary>
        public void Update(CRMActivityModel CRMActivity,string DatabaseName = "")
        {
            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try
            {
                CRMActivityDAL.Update(CRMActivity, con, tran, DatabaseName);

                if (CRMActivity.DestinationAddress != null)
                    CRMActivityDAL.UpdateDestAdd(CRMActivity.GCRMActivityID, CRMActivity.DestinationAddress, con, tran, DatabaseName);

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

        }

        /// <summary>
        /// Has no transaction of its own. A null model throws NullReferenceException when its key
        /// is read, and the catch rethrows it unchanged.
        /// </summary>
        public void Delete(CRMActivityModel crmactivityModel, string DatabaseName = "")
        {
            try
            {
                CRMActivityDAL.Delete(crmactivityModel.GCRMActivityID,null,null,"");
            }
            catch
            {
                throw;
            }
            
        }

        public string SelectFromDate(Guid GCustomerID, string DatabaseName="")
        {
            return
            CRMActivityDAL.SelectFromDate(GCustomerID, null, null, "");
        }

        public string SelectToDate(Guid GCustomerID, string DatabaseName="")
        {
            return
            CRMActivityDAL.SelectToDate(GCustomerID, null, null, "");
        }

        /// <summary>
        /// mdl supplies GCustomerID, uId and DueDate, and ToDate comes separately. mdl must not be
        /// null.
        /// </summary>
        public List<CRMActivityModel> Report(CRMActivityModel mdl, string ToDate, bool ShowAllActivities, string DatabaseName="")
        {
            return
            CRMActivityDAL.Report(mdl.GCustomerID, mdl.uId, mdl.DueDate, ToDate, ShowAllActivities, null, null, "");
        }

        public List<CRMActivityModel> ReportCampainResponse(Guid GcampainID, Guid GresponseTypeID, int activityKindID, string fromDate, string toDate,string DatabaseName="")
        {
            return
            CRMActivityDAL.ReportCampainResponse(GcampainID,GresponseTypeID,activityKindID,fromDate,toDate, null, null, "");
        }

        public List<SaleFactorMasterModel> ReportForSaleFactorWithoutActivity(Guid GcustomerGroupID, int activityKindID, string fromDate, string toDate, string DatabaseName="")
        {
            return
            CRMActivityDAL.ReportForSaleFactorWithoutActivity(GcustomerGroupID, activityKindID, fromDate, toDate, null, null, "");
        }

        /// <summary>
        /// Unlike the other readers in this class, this one passes DatabaseName on to the DAL.
        /// </summary>
        public List<CRMActivityModel> ReportWithCartabl(Guid GcustomerID, string uId, string fromDate, string toDate, bool ShowAllActivities,Guid GReceiverID, int CommunicationReasonId, string DatabaseName = "")
        {
           return 
           CRMActivityDAL.ReportWithCartabl(GcustomerID, uId, fromDate, toDate, ShowAllActivities, GReceiverID, CommunicationReasonId, null, null, DatabaseName);
        }
    }
}
