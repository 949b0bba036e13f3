/*
 * Handles month records keyed by MonthCode. Insert sends only MonthName and returns the Guid the
 * DAL produces. Update and Delete run their DAL call inside a TransactionScope that is completed
 * only if the call succeeds, and Select and SelectAll call the DAL directly. Every DAL call gets a
 * null connection and transaction plus the caller's database name.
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
    public class MonthBLL
    {
        public MonthBLL()
        {
        }

        public Guid Insert(MonthModel monthModel, string DatabaseName = "")
        {
            Guid GMonth;
            GMonth = new Guid();
            try
            {
                // If MonthDAL.Insert throws, Complete is skipped, disposing the scope rolls back,
                // and the exception is rethrown unchanged.
                using (TransactionScope Tran = new TransactionScope())
                {
                    GMonth = MonthDAL.Insert(monthModel.MonthName, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GMonth;
        }

        public MonthModel Select(MonthModel monthModel, string DatabaseName = "")
        {
            // A null model returns null without touching the DAL.
            if (monthModel != null)
                return MonthDAL.Select(monthModel.MonthCode, null, null, DatabaseName);
            else
                return null;
        }

        public List<MonthModel> SelectAll(string DatabaseName = "")
        {
            return MonthDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(MonthModel monthModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // MonthCode picks the row and MonthName is the only value written.
                    MonthDAL.Update(monthModel.MonthCode, monthModel.MonthName, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true for any month, so Delete never stops early.
        /// </summary>
        private bool CanDelete(MonthModel monthModel, string DatabaseName = "")
        {
            return true;
        }

        public void Delete(MonthModel monthModel, string DatabaseName = "")
        {
            if (!CanDelete(monthModel, ""))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // Only MonthCode is read. A null model throws NullReferenceException inside
                    // the try, and the catch rethrows it.
                    MonthDAL.Delete(monthModel.MonthCode, null, null, DatabaseName);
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
