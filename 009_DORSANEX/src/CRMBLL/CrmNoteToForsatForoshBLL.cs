/*
 * Saves, loads and deletes notes attached to a GCrmForsatForoshID record by forwarding model
 * fields to CrmNoteToForsatForoshDAL. Insert, Update and Delete each wrap their single DAL call in
 * a TransactionScope that is completed only when the call returns. A thrown exception therefore
 * leaves the scope incomplete, its disposal rolls back enlisted work, and the catch blocks rethrow
 * unchanged. Every DAL call gets null connection and transaction.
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
    public class CrmNoteToForsatForoshBLL
    {
        public CrmNoteToForsatForoshBLL()
        {
        }
        /// <summary>
        /// Returns the ID from CrmNoteToForsatForoshDAL.Insert; only the parent ID and the Note
        /// text are sent.
        /// </summary>
        public Guid Insert(CrmNoteToForsatForoshModel crmnotetoforsatforoshModel, string DatabaseName = "")
        {

            Guid returnValue = Guid.Empty;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    returnValue = CrmNoteToForsatForoshDAL.Insert(crmnotetoforsatforoshModel.GCrmForsatForoshID, crmnotetoforsatforoshModel.Note, null, null, "");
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
        /// Null input returns null; otherwise the lookup uses GCrmNoteToForsatForoshID alone.
        /// </summary>
        public CrmNoteToForsatForoshModel Select(CrmNoteToForsatForoshModel crmnotetoforsatforoshModel, string DatabaseName = "")
        {
            if (crmnotetoforsatforoshModel == null)
                return null;
            else
                return CrmNoteToForsatForoshDAL.Select(crmnotetoforsatforoshModel.GCrmNoteToForsatForoshID, null, null, "");
        }

        public List<CrmNoteToForsatForoshModel> SelectAll(string DatabaseName = "")
        {
            return CrmNoteToForsatForoshDAL.SelectAll(null, null, "");
        }


        /// <summary>
        /// Sends the note's own ID followed by the same two fields Insert sends.
        /// </summary>
        public void Update(CrmNoteToForsatForoshModel crmnotetoforsatforoshModel, string DatabaseName = "")
        {

            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmNoteToForsatForoshDAL.Update(crmnotetoforsatforoshModel.GCrmNoteToForsatForoshID, crmnotetoforsatforoshModel.GCrmForsatForoshID, crmnotetoforsatforoshModel.Note, null, null, "");
                    tran.Complete();
                }
            }

            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Always true, so the check in Delete never stops a deletion.
        /// </summary>
        private bool CanDelete(CrmNoteToForsatForoshModel crmnotetoforsatforoshModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// A null model throws when its ID is read inside the try, and the exception propagates.
        /// </summary>
        public void Delete(CrmNoteToForsatForoshModel crmnotetoforsatforoshModel, string DatabaseName = "")
        {
            if (CanDelete(crmnotetoforsatforoshModel, "") == false) return;
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    CrmNoteToForsatForoshDAL.Delete(crmnotetoforsatforoshModel.GCrmNoteToForsatForoshID, null, null, "");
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
