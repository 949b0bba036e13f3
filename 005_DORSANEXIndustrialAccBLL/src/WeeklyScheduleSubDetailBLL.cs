/*
 * Forwards weekly schedule sub detail records to WeeklyScheduleSubDetailDAL. Insert, Update and
 * Delete each wrap their single DAL call in a TransactionScope and complete it only after the call
 * returns, while Select and SelectAll call the DAL directly. Every DAL call gets null for
 * connection and transaction, plus the given DatabaseName. Two internal lookups report whether the
 * DAL's Top query returns 1 for a pause id or for a weekly schedule detail id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Transactions;
using System.Linq;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WeeklyScheduleSubDetailBLL
    {
        #region Constructor
        public WeeklyScheduleSubDetailBLL()
        {
        }
        #endregion

        #region Public Methods
        [DataObjectMethod(DataObjectMethodType.Insert, false)]
        public System.Guid Insert(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel weeklyschedulesubdetailModel, string DatabaseName = "")
        {
            System.Guid result = default(System.Guid);

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // The new id comes from the DAL's return value. GWeeklyScheduleSubDetailId on
                    // the passed model is neither read nor set.
                    result = WeeklyScheduleSubDetailDAL.Insert(weeklyschedulesubdetailModel.GWeeklyScheduleDetailId,
                                            weeklyschedulesubdetailModel.GPauseId, weeklyschedulesubdetailModel.FromHour,
                                             weeklyschedulesubdetailModel.ToHour, weeklyschedulesubdetailModel.TimeCount, null, null, DatabaseName);
                    // If the DAL throws, Complete is skipped, and disposing the scope at the end
                    // of the using block rolls the transaction back. The catch only rethrows the
                    // same exception.
                    scope.Complete();
                }

            }
            catch
            {
                throw;
            }

            return result;
        }
        public DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel Select(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel weeklyschedulesubdetailModel, string DatabaseName = "")
        {
            // A null model returns null without a DAL call.
            if (!(weeklyschedulesubdetailModel == null))
            {
                return WeeklyScheduleSubDetailDAL.Select(weeklyschedulesubdetailModel.GWeeklyScheduleSubDetailId, null, null, DatabaseName);
            }
            else
            {
                return null;
            }
        }
        public List<DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel> SelectAll(string DatabaseName = "")
        {
            return WeeklyScheduleSubDetailDAL.SelectAll(null,null,DatabaseName);
        }
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void Update(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel weeklyschedulesubdetailModel, string DatabaseName = "")
        {
                try
                {
                    using (TransactionScope scope = new TransactionScope())
                    {
                        // The row is chosen by GWeeklyScheduleSubDetailId. Its detail id, pause
                        // id, hours and TimeCount are overwritten with the model's values.
                        WeeklyScheduleSubDetailDAL.Update(weeklyschedulesubdetailModel.GWeeklyScheduleSubDetailId,
                                                        weeklyschedulesubdetailModel.GWeeklyScheduleDetailId, weeklyschedulesubdetailModel.GPauseId, weeklyschedulesubdetailModel.FromHour,
                                                 weeklyschedulesubdetailModel.ToHour, weeklyschedulesubdetailModel.TimeCount, null, null, DatabaseName);
                        scope.Complete();
                    }

                }
                catch
                {
                    throw;
                }
        }

        private bool CanDelete(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel weeklyschedulesubdetailModel, string DatabaseName = "")
        {
            // Returns true for every model, so Delete always goes on to the DAL call.
            return true;
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public void Delete(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel weeklyschedulesubdetailModel, string DatabaseName = "")
        {
            // When CanDelete returns false, Delete returns silently, giving the caller no sign
            // that the row was kept.
            if (!CanDelete(weeklyschedulesubdetailModel, DatabaseName)) return;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    WeeklyScheduleSubDetailDAL.Delete(weeklyschedulesubdetailModel.GWeeklyScheduleSubDetailId, null, null, DatabaseName);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region Internal Methods
        internal bool SelectByPauseIdTop(DORSANEX.IndustrialAccModel.PauseModel pauseModel, string DatabaseName = "")
        {
            object count;
            count = WeeklyScheduleSubDetailDAL.SelectByPauseIdTop(pauseModel.GPauseId, null, null, DatabaseName);
            // True only when the DAL value is not null and parses to exactly 1. A value of 1 gives
            // true, 0 or 2 give false, and non-numeric text throws from int.Parse.
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }
        
        internal bool SelectByWeeklyScheduleDetailIdTop(DORSANEX.IndustrialAccModel.WeeklyScheduleDetailModel weeklyscheduledetailModel, string DatabaseName = "")
        {
            object count;
            // Uses the same 1-only rule as SelectByPauseIdTop, keyed on GWeeklyScheduleDetailId. A
            // null model throws NullReferenceException here.
            count = WeeklyScheduleSubDetailDAL.SelectByWeeklyScheduleDetailIdTop(weeklyscheduledetailModel.GWeeklyScheduleDetailId, null, null, DatabaseName);
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }
       
        #endregion
    }
}
