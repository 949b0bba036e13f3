/*
 * Saves CrmForsatForosh records and their optional price-list file. Insert and Update share one
 * connection and SqlTransaction between the main write and the price-list write, so both commit or
 * both roll back. Delete uses a TransactionScope, and the reads and Report call the DAL directly.
 * Each model field is passed to the DAL as a separate argument, so adding a field means changing
 * both the call here and the DAL signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CrmForsatForoshBLL
    {
        public CrmForsatForoshBLL()
        {
        }

        public Guid Insert(CrmForsatForoshModel CrmForsatForosh, string DatabaseName="")
        {
            Guid rslt = Guid.Empty;

            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try 
            {
                // The new key returned here is the one UpdatePriceList writes against and the
                // value Insert returns.
                rslt = CrmForsatForoshDAL.Insert(CrmForsatForosh.Topic, CrmForsatForosh.GCustomerID, CrmForsatForosh.Ehtemal, CrmForsatForosh.Ranking, CrmForsatForosh.TakhminTimeCode, CrmForsatForosh.TakhminPrice, CrmForsatForosh.Description, CrmForsatForosh.CreatedBy, CrmForsatForosh.CreatedDate, CrmForsatForosh.LastUpdatedBy, CrmForsatForosh.LastUpdatedDate, CrmForsatForosh.uID, con, tran, "");
                // The price-list step runs only when PriceList is set. FileName is passed as it is
                // and may be null.
                if (CrmForsatForosh.PriceList != null)
                    CrmForsatForoshDAL.UpdatePriceList(rslt, CrmForsatForosh.PriceList, CrmForsatForosh.FileName, con, tran, "");
                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch 
            {
                // Rollback has its own empty catch, so a failing rollback cannot replace the
                // original exception. The connection is still closed, and throw rethrows the first
                // error.
                try { tran.Rollback(); } catch { }
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

            return rslt;
        }

        public CrmForsatForoshModel Select(CrmForsatForoshModel CrmForsatForosh,string DatabaseName="")
        {
            if (CrmForsatForosh != null)
                return
                CrmForsatForoshDAL.Select(CrmForsatForosh.GCrmForsatForoshID, null, null, "");
            else
                return null;
        }

        public List<CrmForsatForoshModel> SelectAll(string DatabaseName="")
        {
            return
            CrmForsatForoshDAL.SelectAll(null,null,"");
        }

        /// <summary>
        /// Works like Insert but keys both writes on the model's existing GCrmForsatForoshID. When
        /// PriceList is null, UpdatePriceList is not called.
        /// </summary>
        public void Update(CrmForsatForoshModel CrmForsatForosh,string DatabaseName="")
        {
            SqlConnection con = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = con.BeginTransaction();
            try
            {
                CrmForsatForoshDAL.Update(CrmForsatForosh.GCrmForsatForoshID, CrmForsatForosh.Topic, CrmForsatForosh.GCustomerID, CrmForsatForosh.Ehtemal, CrmForsatForosh.Ranking, CrmForsatForosh.TakhminTimeCode, CrmForsatForosh.TakhminPrice, CrmForsatForosh.Description, CrmForsatForosh.CreatedBy, CrmForsatForosh.CreatedDate, CrmForsatForosh.LastUpdatedBy, CrmForsatForosh.LastUpdatedDate, CrmForsatForosh.uID, con, tran, "");
                if (CrmForsatForosh.PriceList != null)
                    CrmForsatForoshDAL.UpdatePriceList(CrmForsatForosh.GCrmForsatForoshID, CrmForsatForosh.PriceList, CrmForsatForosh.FileName, con, tran, "");
                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
            }
            catch
            {
                // The same guarded rollback as in Insert keeps the original exception as the one
                // that reaches the caller.
                try { tran.Rollback(); } catch { }
                tran = null;
                DorsanexConnectionManager.CloseConnection(con, tran);
                throw;
            }

        }

       /// <summary>
       /// Deletes by GCrmForsatForoshID inside a TransactionScope. It makes no separate call for
       /// the price list.
       /// </summary>
       public void Delete(CrmForsatForoshModel CrmForsatForosh,string DatabaseName="")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CrmForsatForoshDAL.Delete(CrmForsatForosh.GCrmForsatForoshID,null,null,"");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

       /// <summary>
       /// The percent and price bounds arrive as strings and are passed to the DAL without
       /// conversion.
       /// </summary>
       public List<CrmForsatForoshModel> Report(Guid GcustomerID, string uID, string fromPercent, string toPercent, string fromPrice, string toPrice , string DatabaseName="")
       {
           return
           CrmForsatForoshDAL.Report(GcustomerID, uID, fromPercent, toPercent, fromPrice, toPrice, null, null, "");
       }
    }
}
