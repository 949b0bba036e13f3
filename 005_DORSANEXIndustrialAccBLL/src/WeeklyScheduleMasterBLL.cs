/*
 * Saves and removes a weekly schedule master together with its detail rows as one unit. Insert,
 * Update and Delete each get a connection from DorsanexConnectionManager, begin a SqlTransaction
 * on it and pass both to every DAL call, so the master and its details commit or roll back
 * together. Select, SelectAll and IsDuplicate instead pass null connection and transaction to the
 * DAL. Update replaces the detail set rather than merging it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Transactions;
using System.Linq;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WeeklyScheduleMasterBLL
    {
        public WeeklyScheduleMasterBLL()
        {
        }
        public Guid Insert(WeeklyScheduleMasterModel WeeklyScheduleMaster, string DatabaseName = "")
        {
            // The caller only gets this value back if every step succeeds, because any failure
            // rethrows before the return.
            Guid result = default(Guid);
            SqlConnection Conn = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = Conn.BeginTransaction();

            try
            {
                result = WeeklyScheduleMasterDAL.Insert(WeeklyScheduleMaster.ProgramCode, WeeklyScheduleMaster.ProgramTitle, Conn, tran, "");


                WeeklyScheduleDetailDAL.DeleteByWeeklyScheduleMasterId(result, Conn, tran, "");
                foreach (WeeklyScheduleDetailModel weeklyscheduledetail in WeeklyScheduleMaster.LstWeeklyScheduleDetail)
                {
                    // Each new detail id is written back onto the caller's model, and a rollback
                    // does not undo these writes. If, say, the third detail insert fails, the
                    // first two models still hold ids of rows that were rolled back.
                    weeklyscheduledetail.GWeeklyScheduleDetailId = WeeklyScheduleDetailDAL.Insert(result, weeklyscheduledetail.DayWeek, weeklyscheduledetail.GWorkShiftId, weeklyscheduledetail.FromDate, weeklyscheduledetail.ToDate, weeklyscheduledetail.FromHour, weeklyscheduledetail.ToHour, weeklyscheduledetail.TimeCount, Conn, tran, "");
                }



                tran.Commit();
                // Nulling tran after Commit means CloseConnection is given null for the
                // transaction along with the connection.
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);
            }
            catch
            {

                // Any exception from the DAL calls or Commit lands here. Rollback undoes the
                // master and detail writes made so far, the connection is closed, and the bare
                // throw rethrows the original exception with its stack trace.
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);
                throw;
            }
            return result;
        }
        public WeeklyScheduleMasterModel Select(WeeklyScheduleMasterModel weeklyschedulemasterModel, string DatabaseName = "")
        {
            // A null model returns null instead of reaching the DAL.
            if ((weeklyschedulemasterModel != null))
            {
                return WeeklyScheduleMasterDAL.Select(weeklyschedulemasterModel.GWeeklyScheduleMasterId, null, null, DatabaseName);
            }
            else
            {
                return null;
            }
        }
        public List<WeeklyScheduleMasterModel> SelectAll(string DatabaseName = "")
        {
            return WeeklyScheduleMasterDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(WeeklyScheduleMasterModel WeeklyScheduleMaster, string DatabaseName = "")
        {
            SqlConnection Conn = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = Conn.BeginTransaction();

            try
            {
                WeeklyScheduleMasterDAL.Update(WeeklyScheduleMaster.GWeeklyScheduleMasterId, WeeklyScheduleMaster.ProgramCode, WeeklyScheduleMaster.ProgramTitle, Conn, tran, "");

                // The existing details are removed and the list is re-inserted inside the same
                // transaction, so a failure part way restores the old detail rows. An empty
                // LstWeeklyScheduleDetail leaves the master with no details.
                WeeklyScheduleDetailDAL.DeleteByWeeklyScheduleMasterId(WeeklyScheduleMaster.GWeeklyScheduleMasterId, Conn, tran, "");
                foreach (WeeklyScheduleDetailModel weeklyscheduledetail in WeeklyScheduleMaster.LstWeeklyScheduleDetail)
                {
                    weeklyscheduledetail.GWeeklyScheduleDetailId = WeeklyScheduleDetailDAL.Insert(WeeklyScheduleMaster.GWeeklyScheduleMasterId, weeklyscheduledetail.DayWeek, weeklyscheduledetail.GWorkShiftId, weeklyscheduledetail.FromDate, weeklyscheduledetail.ToDate, weeklyscheduledetail.FromHour, weeklyscheduledetail.ToHour, weeklyscheduledetail.TimeCount, Conn, tran, "");
                }

                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);
            }
            catch
            {

                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);
                throw;
            }
        }
        

        public void Delete(WeeklyScheduleMasterModel WeeklyScheduleMaster, string DatabaseName = "")
        {
            SqlConnection Conn = DorsanexConnectionManager.GetConnection("");
            SqlTransaction tran = Conn.BeginTransaction();
            
            try
            {
                // Details go first, so no detail row is left under a master id that no longer
                // exists. Both deletes share the transaction.
                WeeklyScheduleDetailDAL.DeleteByWeeklyScheduleMasterId(WeeklyScheduleMaster.GWeeklyScheduleMasterId, Conn, tran, "");
                WeeklyScheduleMasterDAL.Delete(WeeklyScheduleMaster.GWeeklyScheduleMasterId, Conn, tran, "");


                tran.Commit();
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);

            }
            catch
            {
                tran.Rollback();
                tran = null;
                DorsanexConnectionManager.CloseConnection(Conn, tran);
                throw;
            }
        }
        public bool IsDuplicate(Guid GWeeklyScheduleMasterId, string WeeklyScheduleMasterCode, string DatabaseName = "")
        {
            return WeeklyScheduleMasterDAL.IsDuplicate(GWeeklyScheduleMasterId, WeeklyScheduleMasterCode, null, null, DatabaseName);
        }
    }
}
