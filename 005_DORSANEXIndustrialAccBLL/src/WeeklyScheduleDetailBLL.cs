/*
 * Reports whether WeeklyScheduleDetailDAL.SelectByWorkShiftIdTop returns 1 for a work shift id.
 * The method is internal, so only code in this assembly can call it.
 */
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WeeklyScheduleDetailBLL
    {
        #region Constructor
        public WeeklyScheduleDetailBLL()
        {
        }
        #endregion

        internal bool SelectByWorkShiftIdTop(DORSANEX.IndustrialAccModel.WorkShiftModel workshiftModel, string DatabaseName = "")
        {
            object count;
            count = WeeklyScheduleDetailDAL.SelectByWorkShiftIdTop(workshiftModel.GWorkShiftId,  null, null, DatabaseName);
            // True only when the value is not null and parses to exactly 1. A value of 1 gives
            // true, 0 or 2 give false, and non-numeric text makes int.Parse throw.
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }
    }
}
