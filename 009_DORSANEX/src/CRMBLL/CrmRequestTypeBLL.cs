/*
 * Maintains request types, records holding a single CrmRequestTypeTitle, by forwarding them to
 * CrmRequestTypeDAL. Insert, Update and Delete each run one DAL call inside a TransactionScope
 * that is completed only when the call returns. An exception skips Complete, so disposing the
 * scope rolls back enlisted work, and the catch rethrows it unchanged. All DAL calls receive null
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
    public class CrmRequestTypeBLL
    {
        public CrmRequestTypeBLL()
        {
        }
        /// <summary>
        /// Returns the new ID from the DAL; only the title is sent, and a null model throws when
        /// the title is read.
        /// </summary>
        public Guid Insert(CrmRequestTypeModel crmrequesttypeModel, string DatabaseName = "")
        {

            Guid returnValue = Guid.Empty;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    returnValue = CrmRequestTypeDAL.Insert(crmrequesttypeModel.CrmRequestTypeTitle, null, null, "");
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
        /// Null input returns null; otherwise the lookup is by GCrmRequestTypeID.
        /// </summary>
        public CrmRequestTypeModel Select(CrmRequestTypeModel crmrequesttypeModel, string DatabaseName = "")
        {
            if (crmrequesttypeModel == null)
                return null;
            else
                return CrmRequestTypeDAL.Select(crmrequesttypeModel.GCrmRequestTypeID, null, null, "");
        }

        public List<CrmRequestTypeModel> SelectAll(string DatabaseName = "")
        {
            return CrmRequestTypeDAL.SelectAll(null, null, "");
        }


        public void Update(CrmRequestTypeModel crmrequesttypeModel, string DatabaseName = "")
        {

            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    // Sends the type's own ID followed by the title, the only editable field.
                    CrmRequestTypeDAL.Update(crmrequesttypeModel.GCrmRequestTypeID, crmrequesttypeModel.CrmRequestTypeTitle, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns true for every input, so Delete never returns early.
        /// </summary>
        private bool CanDelete(CrmRequestTypeModel crmrequesttypeModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// Only GCrmRequestTypeID is used to delete; a null model throws inside the try and
        /// propagates.
        /// </summary>
        public void Delete(CrmRequestTypeModel crmrequesttypeModel, string DatabaseName = "")
        {
            if (CanDelete(crmrequesttypeModel, "") == false) return;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmRequestTypeDAL.Delete(crmrequesttypeModel.GCrmRequestTypeID, null, null, "");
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
