/*
 * Saves customers for the business layer. Each write stores the customer row, its budget extension
 * and its full set of Customer2CrmKalaService links in one connection transaction. Insert and
 * Update replace the links: they delete every link of the customer, then insert each item of
 * lstKalaService, so the stored set matches the list passed in. On any exception the transaction
 * is rolled back, the connection closed and the exception rethrown, so no partial customer is
 * kept. Select, Delete and Report call the DAL with a null connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{

    [System.ComponentModel.DataObject]
    public class TblCustomerBLL
    {
        public TblCustomerBLL()
        {
        }

        public Guid Insert(TblCustomerModel Cust, string DatabaseName = "")
        {

            Guid generatedKey = new Guid();

            System.Data.SqlClient.SqlConnection conn;
            // A null or empty DatabaseName opens the connection on the empty name. The DAL calls
            // below pass an empty name either way.
            if (string.IsNullOrEmpty(DatabaseName))
                 conn = DorsanexConnectionManager.GetConnection("");
            else
                 conn = DorsanexConnectionManager.GetConnection(DatabaseName);

            var tran = conn.BeginTransaction();

            try
            {
                // The key from this insert ties together the extension and link rows that follow,
                // so this call must come first.
                generatedKey = TblCustomerDAL.Insert(Cust, conn, tran, "");
                TblCustomerDAL.InsertExt(generatedKey, Cust.CrmCustomerBudjectID, conn, tran, "");
                // Clearing the links before inserting means they are replaced, not duplicated.
                Customer2CrmKalaServiceDAL.DeleteByCustomer(generatedKey, conn, tran,"");
                foreach (Customer2CrmKalaServiceModel item in Cust.lstKalaService)
                {
                    // Each list item is changed in place to carry the new key; with two items, two
                    // link rows are inserted for that GCustomerID. A null lstKalaService throws in
                    // the foreach and rolls everything back.
                    item.GCustomerID = generatedKey;
                   Customer2CrmKalaServiceDAL.Insert(item, conn, tran,"");
                }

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

            return generatedKey;
        }

        public TblCustomerModel Select(TblCustomerModel tblcustomerModel, string DatabaseName = "")
        {
            if ((tblcustomerModel != null))
                return TblCustomerDAL.Select(tblcustomerModel.GCustomerID, null, null, "");
            return null;
        }

        public void Update(TblCustomerModel Cust, string DatabaseName = "")
        {
            var conn = DorsanexConnectionManager.GetConnection("");
            var tran = conn.BeginTransaction();

            try
            {
                TblCustomerDAL.Update(Cust, conn, tran, "");
                // InsertExt runs on update too, using the existing GCustomerID and the current
                // CrmCustomerBudjectID.
                TblCustomerDAL.InsertExt(Cust.GCustomerID, Cust.CrmCustomerBudjectID, conn, tran, "");
                Customer2CrmKalaServiceDAL.DeleteByCustomer(Cust.GCustomerID, conn, tran,"");
                foreach (Customer2CrmKalaServiceModel item in Cust.lstKalaService)
                {
                    item.GCustomerID = Cust.GCustomerID;
                    Customer2CrmKalaServiceDAL.Insert(item, conn, tran,"");
                }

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

        public void Delete(TblCustomerModel tblcustomerModel, string DatabaseName = "")
        {

            // Deletes by GCustomerID without a transaction from this class.
            TblCustomerDAL.Delete(tblcustomerModel.GCustomerID, null, null, "");
        }

        public List<TblCustomerModel> Report(Guid GCustomerGroupID, int ActivityKindID, string fromDate, string toDate, string DatabaseName = "")
        {
            return TblCustomerDAL.Report(GCustomerGroupID, ActivityKindID, fromDate, toDate, null, null, "");
        }
    }
}
