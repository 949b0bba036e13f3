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
    /// <summary>
    /// Work shifts with their hour range. A shift that any weekly schedule detail refers to cannot
    /// be deleted.
    /// </summary>
    [DataObject]
    public class WorkShiftBLL
    {
        #region Constructor
        public WorkShiftBLL()
        {
        }
        #endregion

        #region Public Methods
        [DataObjectMethod(DataObjectMethodType.Insert, false)]
        public System.Guid Insert(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
            System.Guid result = default(System.Guid);

            try
            {
                // Default TransactionScope is Required with Serializable isolation. The DAL
                // receives a null connection and transaction.
                using (TransactionScope scope = new TransactionScope())
                {
                    result = WorkShiftDAL.Insert(
            workshiftModel.WorkShiftCode, workshiftModel.WorkShiftTitle, workshiftModel.FromHour, workshiftModel.ToHour,
                                            null, null, DatabaseName);
                    scope.Complete();
                }

            }
            catch
            {
                throw;
            }

            return result;
        }
        public DORSANEX.IndustrialAccModel.WorkShiftModel Select(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
            // A null model returns null without a query.
            if (!(workshiftModel == null))
            {
                return WorkShiftDAL.Select(workshiftModel.GWorkShiftId, null, null, DatabaseName);
            }
            else
            {
                return null;
            }
        }
        public List<DORSANEX.IndustrialAccModel.WorkShiftModel> SelectAll(string DatabaseName = "")
        {
            return WorkShiftDAL.SelectAll(null,null,DatabaseName);
        }
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void Update(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
                try
                {
                    using (TransactionScope scope = new TransactionScope())
                    {
                        WorkShiftDAL.Update(workshiftModel.GWorkShiftId,
                                            workshiftModel.WorkShiftCode, workshiftModel.WorkShiftTitle, workshiftModel.FromHour, workshiftModel.ToHour,
                                                 null, null, DatabaseName);
                        scope.Complete();
                    }

                }
                catch
                {
                    throw;
                }
        }

        /// <summary>
        /// False when WeeklyScheduleDetailBLL finds the shift in a schedule.
        /// </summary>
        private bool CanDelete(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
            WeeklyScheduleDetailBLL weeklyScheduleDetailBLL = new WeeklyScheduleDetailBLL();
            if (weeklyScheduleDetailBLL.SelectByWorkShiftIdTop(workshiftModel))
                return false;
            else
                return true;
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public void Delete(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
            // A shift in use makes Delete throw a plain Exception with a fixed user-facing
            // message, and nothing is deleted. The check runs before the scope opens, so it is not
            // part of the delete's transaction.
            if (!CanDelete(workshiftModel, DatabaseName)) throw new Exception("این شیفت به دلیل داشتن گردش، قابل حذف نمیباشد.");
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    WorkShiftDAL.Delete(workshiftModel.GWorkShiftId, null, null, DatabaseName);
                    // Without Complete, disposing the scope rolls the delete back.
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
