/*
 * Maintains service records, each with ServiceCode, ServiceName, DoTime and Price, by passing
 * model fields to CrmServiceDAL. Each write wraps its single DAL call in a TransactionScope
 * completed after the call returns. A thrown exception leaves the scope incomplete, its disposal
 * rolls back enlisted work, and the catch rethrows the exception unchanged. The DAL calls get null
 * connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel; //برای متد شیء داده
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CrmServiceBLL
    {
        public CrmServiceBLL()
        {
        }
        /// <summary>
        /// Returns the new ID from CrmServiceDAL.Insert; the four fields go by position, so their
        /// order must match the DAL signature.
        /// </summary>
        public Guid Insert(CrmServiceModel crmserviceModel, string DatabaseName = "")
        {

            Guid returnValue = Guid.Empty;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    returnValue = CrmServiceDAL.Insert(crmserviceModel.ServiceCode, crmserviceModel.ServiceName, crmserviceModel.DoTime, crmserviceModel.Price, null, null, "");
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
        /// Null input returns null; otherwise the lookup is by GCrmServiceID.
        /// </summary>
        public CrmServiceModel Select(CrmServiceModel crmserviceModel, string DatabaseName = "")
        {
            if (crmserviceModel == null)
                return null;
            else
                return CrmServiceDAL.Select(crmserviceModel.GCrmServiceID, null, null, "");
        }

        public List<CrmServiceModel> SelectAll(string DatabaseName = "")
        {
            return CrmServiceDAL.SelectAll(null, null, "");
        }


        public void Update(CrmServiceModel crmserviceModel, string DatabaseName = "")
        {

            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    // The ID precedes the same four fields Insert sends, in the same order.
                    CrmServiceDAL.Update(crmserviceModel.GCrmServiceID, crmserviceModel.ServiceCode, crmserviceModel.ServiceName, crmserviceModel.DoTime, crmserviceModel.Price, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns true for all input, so the guard in Delete never stops a deletion.
        /// </summary>
        private bool CanDelete(CrmServiceModel crmserviceModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// Deletes by GCrmServiceID only; a null model throws inside the try and propagates.
        /// </summary>
        public void Delete(CrmServiceModel crmserviceModel, string DatabaseName = "")
        {
            if (CanDelete(crmserviceModel, "") == false) return;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmServiceDAL.Delete(crmserviceModel.GCrmServiceID, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }

    }//end class


}//end namespace
