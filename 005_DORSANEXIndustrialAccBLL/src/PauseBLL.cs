/*
 * Manages pause records keyed by GPauseId and linked to a pause type through PauseTypeCode. Writes
 * run inside a TransactionScope that completes only when the DAL call returns. Delete first calls
 * CanDelete, which asks WeeklyScheduleSubDetailBLL.SelectByPauseIdTop about the pause and skips
 * the delete when that returns true. SelectByPauseTypeCodeTop is what PauseTypeBLL uses to decide
 * whether a pause type may be deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class PauseBLL
    {
        public PauseBLL()
        {
        }

        public Guid Insert(PauseModel pauseModel, string DatabaseName = "")
        {
            Guid GPause;
            GPause = new Guid();
            try
            {
                // If PauseDAL.Insert throws, Complete is never reached and the scope rolls back
                // when disposed. The exception is then rethrown.
                using (TransactionScope Tran = new TransactionScope())
                {
                    // PauseCode, PauseTitle and PauseTypeCode are sent. The new GPauseId comes
                    // back from the DAL.
                    GPause = PauseDAL.Insert(pauseModel.PauseCode, pauseModel.PauseTitle, pauseModel.PauseTypeCode, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GPause;
        }

        public PauseModel Select(PauseModel pauseModel, string DatabaseName = "")
        {
            // A null model returns null. Otherwise GPauseId is the only key used.
            if (pauseModel != null)
                return PauseDAL.Select(pauseModel.GPauseId, null, null, DatabaseName);
            else
                return null;
        }

        public List<PauseModel> SelectAll(string DatabaseName = "")
        {
            return PauseDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(PauseModel pauseModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // GPauseId picks the row, and the other three fields follow in the same order
                    // as in Insert.
                    PauseDAL.Update(pauseModel.GPauseId, pauseModel.PauseCode, pauseModel.PauseTitle, pauseModel.PauseTypeCode, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false, which keeps the pause, when the schedule check answers true. Otherwise it
        /// returns true.
        /// </summary>
        private bool CanDelete(PauseModel pauseModel, string DatabaseName = "")
        {
            WeeklyScheduleSubDetailBLL _WeeklyScheduleSubDetail = new WeeklyScheduleSubDetailBLL();
            // The check uses the caller's database name.
            if (_WeeklyScheduleSubDetail.SelectByPauseIdTop(pauseModel, DatabaseName))
                return false;
            else
                return true;
        }

        public void Delete(PauseModel pauseModel, string DatabaseName = "")
        {
            // A blocked delete returns without any exception, so the caller sees the same outcome
            // as a successful delete.
            if (!CanDelete(pauseModel, DatabaseName))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    PauseDAL.Delete(pauseModel.GPauseId, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// PauseTypeBLL.CanDelete relies on this check. A scalar that parses to 1 gives true, which
        /// makes that delete stop. Null or 0 give false, and non-numeric text makes int.Parse
        /// throw.
        /// </summary>
        internal bool SelectByPauseTypeCodeTop(PauseTypeModel pausetypeModel, string DatabaseName = "")
        {
            object i = PauseDAL.SelectByPauseTypeCodeTop(pausetypeModel.PauseTypeCode, null, null, DatabaseName);
            if (i != null && int.Parse(i.ToString()) == 1)
                return true;
            else
                return false;
        }
    }
}
