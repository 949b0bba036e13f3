/*
 * Creates, reads, updates and deletes response types, which carry only a name besides their ID.
 * Each write runs its single ResponseTypeDAL call inside a TransactionScope that is completed
 * after the call returns, so a thrown exception leaves it uncommitted. Reads call the data layer
 * directly.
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
    public class ResponseTypeBLL
    {
        public ResponseTypeBLL()
        {
        }
        public Guid Insert(ResponseTypeModel responsetypeModel,string DatabaseName="")
        {
            Guid identity = Guid.Empty;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // Only ResponseTypeName is stored; the returned GUID is the ID the data layer
                    // assigns.
                    identity = ResponseTypeDAL.Insert(responsetypeModel.ResponseTypeName, null, null, "");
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
        /// A null model returns null; otherwise only GResponseTypeID is used for the lookup.
        /// </summary>
        public ResponseTypeModel Select(ResponseTypeModel responsetypeModel,string DatabaseName = "")
        {
            if (responsetypeModel != null)
                return ResponseTypeDAL.Select(responsetypeModel.GResponseTypeID, null, null, "");
            else
                return null;
        }
        public  List<ResponseTypeModel> SelectAll(string DatabaseName = "")
        {
            return ResponseTypeDAL.SelectAll(null, null, "");
        }
        public void Update(ResponseTypeModel responsetypeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // The name is replaced on the row matched by GResponseTypeID.
                    ResponseTypeDAL.Update(responsetypeModel.GResponseTypeID, responsetypeModel.ResponseTypeName, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        bool CanDelete(ResponseTypeModel responsetypeModel, string DatabaseName = "")
        {
             
            return true;
        }
        public void Delete(ResponseTypeModel responsetypeModel, string DatabaseName = "")
        {
            // Returns early if CanDelete reports false; otherwise the row is removed by
            // GResponseTypeID inside its own scope.
            if (!CanDelete(responsetypeModel, "")) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    ResponseTypeDAL.Delete(responsetypeModel.GResponseTypeID, null, null, "");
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
