/*
 * Maps the fields of a potential customer, such as contact details, city, industry, call status,
 * ranking and the four CallWith flags, onto CrmPotentialCustomerDAL calls. No validation happens
 * here: each write forwards the model inside a TransactionScope that is completed after the DAL
 * returns. An exception leaves the scope incomplete, so disposal rolls back enlisted work before
 * the catch rethrows it. Reads and writes all pass null connection and transaction to the DAL.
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
    public class CrmPotentialCustomerBLL
    {
        public CrmPotentialCustomerBLL()
        {
        }
        /// <summary>
        /// Returns the new ID from the DAL; a null model throws while its fields are read, before
        /// any insert.
        /// </summary>
        public Guid Insert(CrmPotentialCustomerModel crmpotentialcustomerModel, string DatabaseName = "")
        {

            Guid returnValue = Guid.Empty;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    // The eighteen fields are passed by position, from CustomerName to
                    // GCrmIndustryID; Update uses the same order after the ID, and swapping two
                    // arguments of the same type would still compile yet hand each value to the
                    // other parameter.
                    returnValue = CrmPotentialCustomerDAL.Insert(crmpotentialcustomerModel.CustomerName, crmpotentialcustomerModel.CompanyName, crmpotentialcustomerModel.Post, crmpotentialcustomerModel.Tel, crmpotentialcustomerModel.Fax, crmpotentialcustomerModel.Mobile, crmpotentialcustomerModel.GCitiesID, crmpotentialcustomerModel.Email, crmpotentialcustomerModel.Website, crmpotentialcustomerModel.Address, crmpotentialcustomerModel.CallStatus, crmpotentialcustomerModel.Ranking, crmpotentialcustomerModel.CallWithEmailSend, crmpotentialcustomerModel.CallWithTel, crmpotentialcustomerModel.CallWithFax, crmpotentialcustomerModel.CallWithLetter, crmpotentialcustomerModel.Description, crmpotentialcustomerModel.GCrmIndustryID, null, null, "");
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
        /// Null input returns null; otherwise the record is read by GCrmPotentialCustomerID.
        /// </summary>
        public CrmPotentialCustomerModel Select(CrmPotentialCustomerModel crmpotentialcustomerModel, string DatabaseName = "")
        {
            if (crmpotentialcustomerModel == null)
                return null;
            else
                return CrmPotentialCustomerDAL.Select(crmpotentialcustomerModel.GCrmPotentialCustomerID, null, null, "");
        }

        /// <summary>
        /// Returns the DAL's list unchanged, with no filtering here.
        /// </summary>
        public List<CrmPotentialCustomerModel> SelectAll(string DatabaseName = "")
        {
            return CrmPotentialCustomerDAL.SelectAll(null, null, "");
        }


        public void Update(CrmPotentialCustomerModel crmpotentialcustomerModel, string DatabaseName = "")
        {

            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    // GCrmPotentialCustomerID comes first, then the eighteen fields in Insert's
                    // order.
                    CrmPotentialCustomerDAL.Update(crmpotentialcustomerModel.GCrmPotentialCustomerID, crmpotentialcustomerModel.CustomerName, crmpotentialcustomerModel.CompanyName, crmpotentialcustomerModel.Post, crmpotentialcustomerModel.Tel, crmpotentialcustomerModel.Fax, crmpotentialcustomerModel.Mobile, crmpotentialcustomerModel.GCitiesID, crmpotentialcustomerModel.Email, crmpotentialcustomerModel.Website, crmpotentialcustomerModel.Address, crmpotentialcustomerModel.CallStatus, crmpotentialcustomerModel.Ranking, crmpotentialcustomerModel.CallWithEmailSend, crmpotentialcustomerModel.CallWithTel, crmpotentialcustomerModel.CallWithFax, crmpotentialcustomerModel.CallWithLetter, crmpotentialcustomerModel.Description, crmpotentialcustomerModel.GCrmIndustryID, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns true for all input, so Delete's guard never returns early.
        /// </summary>
        private bool CanDelete(CrmPotentialCustomerModel crmpotentialcustomerModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// Only GCrmPotentialCustomerID is read from the model; a null model throws inside the try
        /// and propagates.
        /// </summary>
        public void Delete(CrmPotentialCustomerModel crmpotentialcustomerModel, string DatabaseName = "")
        {
            if (CanDelete(crmpotentialcustomerModel, "") == false) return;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmPotentialCustomerDAL.Delete(crmpotentialcustomerModel.GCrmPotentialCustomerID, null, null, "");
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
