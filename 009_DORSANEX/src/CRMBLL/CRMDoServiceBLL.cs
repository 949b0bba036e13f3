/*
 * Coordinates saving, loading and deleting a service record together with its three kinds of child
 * rows: service elements, details and detail elements. Reads go straight to the data layer with no
 * transaction. Delete and Insert_Update each open one connection and one transaction for
 * DatabaseName and run every data-layer call on that pair. They then commit and close, or roll
 * back, close and rethrow. Insert_Update rebuilds all child rows from the model's lists on every
 * save instead of patching them, so those lists must describe the complete set of children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.Transactions;
using System.Data.SqlClient;
using System.Data;
namespace DORSANEX.CRMBLL
{
    /// <summary>
    /// DataObject marks the class for design-time data-binding tools such as ObjectDataSource.
    /// </summary>
    [DataObject]
    public class CRMDoServiceBLL
    {
        public CRMDoServiceBLL()
        {
        }
        /// <summary>
        /// A null argument yields a new empty model rather than null. Otherwise the result is
        /// whatever the data layer returns for GCRMDoServiceID alone.
        /// </summary>
        public CRMDoServiceModel Select(CRMDoServiceModel CRMDoServiceModel,string DatabaseName = "")
        {
            CRMDoServiceModel selectedModel=new CRMDoServiceModel();
            if (CRMDoServiceModel!=null)
                selectedModel = CRMDoServiceDAL.Select(CRMDoServiceModel.GCRMDoServiceID, null, null, DatabaseName);
            return selectedModel;
        }
        public  List<CRMDoServiceModel> SelectAll(int accYear,string DatabaseName = "")
        {
            return CRMDoServiceDAL.SelectAll(accYear, new Guid(),null, null, DatabaseName);
        }
        public DataSet SelectAllByDataSet(int accYear,string DatabaseName = "")
        {
            return null;
        }
        bool CanDelete(CRMDoServiceModel CRMDoServiceModel,string DatabaseName = "")
        {
            return true;
        }
        public void Delete(CRMDoServiceModel CRMDoService,string DatabaseName="")
        {
            // Delete returns without action whenever CanDelete reports false.
            if (!CanDelete(CRMDoService, DatabaseName)) return;
            // The connection is opened for DatabaseName, which is also
            // passed to each data call.
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction(); ;
            try
            {
                // Child rows keyed by the service ID are removed before the service row itself.
                // Detail-element rows go before the detail rows whose IDs they carry. All four
                // calls share one transaction, so a failure in any of them undoes the others.
                CRMDoServiceElementDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                CRMDoServiceDetailElementDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                CRMDoServiceDetailDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                CRMDoServiceDAL.Delete(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                mySqlTransaction.Commit();
                // The committed transaction reference is cleared, so CloseConnection receives null
                // instead of a finished transaction.
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // Rollback undoes any deletes already run on this transaction. The bare throw then
                // rethrows the original exception with its stack trace.
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
        }
        /// <summary>
        /// FactType 1 means insert: the new ID from the data layer is written back to the model so
        /// the child rows can reference it. Any other value updates the existing row by its current
        /// ID. The same model instance is returned, now carrying the IDs of the inserted child
        /// rows.
        /// </summary>
        public CRMDoServiceModel Insert_Update(CRMDoServiceModel CRMDoService,byte FactType,string DatabaseName = "")
        {
            SqlConnection mySqlConnection = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction mySqlTransaction = mySqlConnection.BeginTransaction();
            try
            {
                if (FactType == 1)
                    CRMDoService.GCRMDoServiceID = CRMDoServiceDAL.Insert(CRMDoService, mySqlConnection, mySqlTransaction, DatabaseName);                    
                else
                    CRMDoServiceDAL.Update(CRMDoService, mySqlConnection, mySqlTransaction, DatabaseName);
                // Existing children are wiped before the lists are re-inserted. An element removed
                // from the list therefore disappears from the database on the next save.
                CRMDoServiceElementDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                CRMDoServiceDetailElementDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                CRMDoServiceDetailDAL.DeleteByGCRMDoServiceID(CRMDoService.GCRMDoServiceID, mySqlConnection, mySqlTransaction, DatabaseName);
                foreach (CRMDoServiceElementModel el in CRMDoService.LstCRMDoServiceElement)
                {
                    // Only elements priced exactly 0 are skipped; negative prices are still
                    // stored.
                    if (el.ElementPrice == 0)
                        continue;
                    el.GCRMDoServiceID = CRMDoService.GCRMDoServiceID;
                    el.GCRMDoServiceElementID = CRMDoServiceElementDAL.Insert(el, mySqlConnection, mySqlTransaction, DatabaseName);
                }
                foreach(CRMDoServiceDetailModel Detail in CRMDoService.LstCRMDoServiceDetail)
                {
                    // Details with Quantity 0 or less are skipped along with both of their element
                    // lists, because the continue comes before those loops. For example, a detail
                    // with Quantity 0 and three priced elements writes no rows at all.
                    if (Detail.Quantity <= 0)
                        continue;
                    Detail.GCRMDoServiceID = CRMDoService.GCRMDoServiceID;
                    // The detail's new ID has to be assigned before its element loops, which copy
                    // it into each element.
                    Detail.GCRMDoServiceDetailID = CRMDoServiceDetailDAL.Insert(Detail, mySqlConnection, mySqlTransaction, DatabaseName);
                    foreach (CRMDoServiceDetailElementModel el in Detail.ListCRMDoServiceElementModel3)
                    {
                        if (el.ElementPrice == 0)
                            continue;
                        el.GCRMDoServiceDetailID = Detail.GCRMDoServiceDetailID;
                        // The element takes the service ID from its detail, which was set from the
                        // parent just above.
                        el.GCRMDoServiceID = Detail.GCRMDoServiceID;
                        el.GCRMDoServiceDetailElementID = CRMDoServiceDetailElementDAL.Insert(el, mySqlConnection, mySqlTransaction, DatabaseName);
                    }
                    // The second element list is handled exactly like the first and goes to the
                    // same detail-element table.
                    foreach (CRMDoServiceDetailElementModel el in Detail.ListCRMDoServiceElementModel4)
                    {
                        if (el.ElementPrice == 0)
                            continue;
                        el.GCRMDoServiceDetailID = Detail.GCRMDoServiceDetailID;
                        el.GCRMDoServiceID = Detail.GCRMDoServiceID;
                        el.GCRMDoServiceDetailElementID = CRMDoServiceDetailElementDAL.Insert(el, mySqlConnection, mySqlTransaction, DatabaseName);
                    }
                }
                mySqlTransaction.Commit();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
            }
            catch
            {
                // Any data-layer failure, or a null child list hit by foreach, lands here. The
                // header insert or update and all deletes are then rolled back together.
                mySqlTransaction.Rollback();
                mySqlTransaction = null;
                DorsanexConnectionManager.CloseConnection(mySqlConnection, mySqlTransaction);
                throw;
            }
            return CRMDoService;
        }
    }
}
