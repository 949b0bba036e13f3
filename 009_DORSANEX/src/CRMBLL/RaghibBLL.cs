/*
 * Creates, reads, updates and deletes Raghib records through RaghibDAL. Insert, Update and Delete
 * run their single data-layer call inside a TransactionScope and call Complete only after that
 * call returns. Select and SelectAll read without a scope. Insert hands back the GUID the data
 * layer assigns.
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
    [DataObject]
    public class RaghibBLL
    {
        public RaghibBLL()
        {
        }
        public Guid Insert(RaghibModel raghibModel,string DatabaseName="")
        {
            Guid identity = Guid.Empty;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // Eight model fields go to the data layer in a fixed positional order, from
                    // name through weakness. Update repeats that order after the ID, so a new
                    // field has to be placed consistently in both calls.
                    identity = RaghibDAL.Insert(raghibModel.RaghibName, raghibModel.RaghibPhone,raghibModel.RaghibAddress,raghibModel.RaghibWebsite,raghibModel.RaghibEmail, raghibModel.ManagerName,raghibModel.Strength, raghibModel.Weakness, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
            return identity;
        }
        /// <summary>
        /// A null model returns null; otherwise the lookup uses only GRaghibID.
        /// </summary>
        public RaghibModel Select(RaghibModel raghibModel,string DatabaseName = "")
        {
            if (raghibModel != null)
                return RaghibDAL.Select(raghibModel.GRaghibID, null, null, "");
            else
                return null;
        }
        public  List<RaghibModel> SelectAll(string DatabaseName = "")
        {
            return RaghibDAL.SelectAll(null, null, "");
        }
        /// <summary>
        /// Every listed field is sent from the model and matched by GRaghibID. If the call throws,
        /// Complete is skipped and the scope rolls back on disposal.
        /// </summary>
        public void Update(RaghibModel raghibModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    RaghibDAL.Update(raghibModel.GRaghibID, raghibModel.RaghibName, raghibModel.RaghibPhone, raghibModel.RaghibAddress,raghibModel.RaghibWebsite,raghibModel.RaghibEmail, raghibModel.ManagerName, raghibModel.Strength, raghibModel.Weakness, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        bool CanDelete(RaghibModel raghibModel, string DatabaseName = "")
        {
             
            return true;
        }
        /// <summary>
        /// Returns early if CanDelete reports false; otherwise the row is removed by GRaghibID and
        /// Complete lets the scope commit.
        /// </summary>
        public void Delete(RaghibModel raghibModel, string DatabaseName = "")
        {
            if (!CanDelete(raghibModel, "")) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    RaghibDAL.Delete(raghibModel.GRaghibID, null, null, "");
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
