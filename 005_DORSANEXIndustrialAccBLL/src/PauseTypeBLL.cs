/*
 * Manages pause types keyed by an int PauseTypeCode that the caller supplies on Insert. Writes run
 * in a TransactionScope that completes only after the DAL returns. Delete is guarded by CanDelete,
 * which calls PauseBLL.SelectByPauseTypeCodeTop. For example, if the pause DAL returns 1, that
 * check returns true, CanDelete returns false, and Delete returns without removing the type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class PauseTypeBLL
    {
        public PauseTypeBLL()
        {
        }

        public int Insert(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            // Holds the int the DAL returns for the inserted type. It stays 0 only until the DAL
            // call assigns it.
            int GPauseType;
            GPauseType = 0;
            try
            {
                // On an exception from the DAL, Complete is skipped, the scope rolls back on
                // dispose, and the bare throw rethrows.
                using (TransactionScope Tran = new TransactionScope())
                {
                    // PauseTypeCode is sent together with the title, so the caller chooses the
                    // key.
                    GPauseType = PauseTypeDAL.Insert(pausetypeModel.PauseTypeCode, pausetypeModel.PauseTypeTitle, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GPauseType;
        }

        public PauseTypeModel Select(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            // A null model returns null. Otherwise PauseTypeCode is the lookup key.
            if (pausetypeModel != null)
                return PauseTypeDAL.Select(pausetypeModel.PauseTypeCode, null, null, DatabaseName);
            else
                return null;
        }

        public List<PauseTypeModel> SelectAll(string DatabaseName = "")
        {
            return PauseTypeDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // PauseTypeCode selects the row and PauseTypeTitle is the value written.
                    PauseTypeDAL.Update(pausetypeModel.PauseTypeCode, pausetypeModel.PauseTypeTitle, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        private bool CanDelete(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            // Returns false, keeping the type, when PauseBLL reports a scalar of 1 for this
            // PauseTypeCode.
            PauseBLL _Pause = new PauseBLL();
                if (_Pause.SelectByPauseTypeCodeTop(pausetypeModel, DatabaseName))
                    return false;
                else
                    return true;
        }
        public void Delete(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            // A refused delete returns quietly with no exception.
            if (!CanDelete(pausetypeModel, DatabaseName))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    PauseTypeDAL.Delete(pausetypeModel.PauseTypeCode, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
