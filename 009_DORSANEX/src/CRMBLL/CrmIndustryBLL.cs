/*
 * Wraps CrmIndustryDAL for industry records, which carry a key and CrmIndustryTitle. Insert,
 * Update and Delete each run one DAL call inside a TransactionScope that commits only if Complete
 * is reached. Select and SelectAll read directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class CrmIndustryBLL
    {
        public CrmIndustryBLL()
        {
        }

        /// <summary>
        /// Only the title is sent, and the DAL returns the key. rslt starts as Guid.Empty, but it
        /// is returned only after the DAL call succeeds, since any exception is rethrown.
        /// </summary>
        public Guid Insert(CrmIndustryModel crmindustryModel,string DatabaseName="")
        {
            Guid rslt = new Guid();
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    rslt = CrmIndustryDAL.Insert(crmindustryModel.CrmIndustryTitle, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }

            return rslt;
        }

        /// <summary>
        /// A null argument returns null. Otherwise the lookup uses only GCrmIndustryID.
        /// </summary>
        public CrmIndustryModel Select(CrmIndustryModel crmindustryModel,string DatabaseName="")
        {
            if (crmindustryModel != null)
                return
                CrmIndustryDAL.Select(crmindustryModel.GCrmIndustryID, null, null, "");
            else
                return null;
        }

        public List<CrmIndustryModel> SelectAll(string DatabaseName="")
        {
            return
            CrmIndustryDAL.SelectAll(null,null, "");
        }

        /// <summary>
        /// Passes only the ID and the title.
        /// </summary>
        public void Update(CrmIndustryModel crmindustryModel,string DatabaseName="")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CrmIndustryDAL.Update(crmindustryModel.GCrmIndustryID, crmindustryModel.CrmIndustryTitle, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns true, so Delete always continues.
        /// </summary>
        private bool CanDelete(CrmIndustryModel crmindustryModel, string DatabaseName="")
        {
            return true;
        }

        /// <summary>
        /// A null model throws NullReferenceException inside the try, and the catch rethrows it.
        /// </summary>
        public void Delete(CrmIndustryModel crmindustryModel,string DatabaseName="")
        {
            if (!CanDelete(crmindustryModel, DatabaseName)) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    CrmIndustryDAL.Delete(crmindustryModel.GCrmIndustryID,null,null,"");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
