/*
 * Passes marketing-detail rows, which link GCrmMarketingID to a customer ID and a
 * potential-customer ID, straight to CrmMarketingDetailDAL. Each write runs inside a
 * TransactionScope that is completed only after the DAL call returns. An exception skips Complete,
 * so disposing the scope rolls back enlisted work, and the catch rethrows it unchanged. The DAL
 * calls get null connection and transaction, leaving connection handling to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel; //برای متد شیء داده
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CrmMarketingDetailBLL
    {
        public CrmMarketingDetailBLL()
        {
        }
        /// <summary>
        /// Returns the ID produced by CrmMarketingDetailDAL.Insert; a null model throws a
        /// NullReferenceException while its properties are read, before any insert.
        /// </summary>
        public Guid Insert(CrmMarketingDetailModel crmmarketingdetailModel, string DatabaseName = "")
        {

            Guid returnValue = Guid.Empty;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    returnValue = CrmMarketingDetailDAL.Insert(crmmarketingdetailModel.GCrmMarketingID, crmmarketingdetailModel.GCustomerID, crmmarketingdetailModel.GCrmPotentialCustomerID, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Looks up by GCrmMarketingDetailID only; null input returns null without a database call.
        /// </summary>
        public CrmMarketingDetailModel Select(CrmMarketingDetailModel crmmarketingdetailModel, string DatabaseName = "")
        {
            if (crmmarketingdetailModel == null)
                return null;
            else
                return CrmMarketingDetailDAL.Select(crmmarketingdetailModel.GCrmMarketingDetailID, null, null, "");
        }

        public List<CrmMarketingDetailModel> SelectAll(string DatabaseName = "")
        {
            return CrmMarketingDetailDAL.SelectAll(null, null, "");
        }


        /// <summary>
        /// The DAL receives the row ID first, followed by the same three link fields Insert sends.
        /// </summary>
        public void Update(CrmMarketingDetailModel crmmarketingdetailModel, string DatabaseName = "")
        {

            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmMarketingDetailDAL.Update(crmmarketingdetailModel.GCrmMarketingDetailID, crmmarketingdetailModel.GCrmMarketingID, crmmarketingdetailModel.GCustomerID, crmmarketingdetailModel.GCrmPotentialCustomerID, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns true for every input, so Delete always goes on to the DAL.
        /// </summary>
        private bool CanDelete(CrmMarketingDetailModel crmmarketingdetailModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// Deletes by GCrmMarketingDetailID; no other field of the model is read, and a null model
        /// throws inside the try and propagates.
        /// </summary>
        public void Delete(CrmMarketingDetailModel crmmarketingdetailModel, string DatabaseName = "")
        {
            if (CanDelete(crmmarketingdetailModel, "") == false) return;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmMarketingDetailDAL.Delete(crmmarketingdetailModel.GCrmMarketingDetailID, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }

    }//end class

}//end nameSpace
