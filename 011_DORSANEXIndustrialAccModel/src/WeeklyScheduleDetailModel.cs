/*
 * Holds one detail row of a weekly schedule: the day, the work shift, a FromDate and ToDate range,
 * hour strings and a time count. GWeeklyScheduleMasterId ties the row to a
 * WeeklyScheduleMasterModel, and GWorkShiftId ties it to a WorkShiftModel. ShamsiFromDate and
 * ShamsiToDate are computed on each read by passing the DateTime properties to
 * CommonLibrary.AHelper.ToShamsi.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class WeeklyScheduleDetailModel
    {
        private int _WeeklyScheduleDetailId;
        private string _DayWeek;
        private string _WorkShiftTitle;
        private DateTime _FromDate;
        private DateTime _ToDate;
        private string _ShamsiFromDate;
        private string _ShamsiToDate;
        private string _FromHour;
        private string _ToHour;
        private string _TimeCount;

        public WeeklyScheduleDetailModel()
        {

        }

        public Guid GWeeklyScheduleDetailId { get; set; }

        public int WeeklyScheduleDetailId
        {
            get { return _WeeklyScheduleDetailId; }
            set { _WeeklyScheduleDetailId = value; }
        }
        public Guid GWeeklyScheduleMasterId { get; set; }

        public string DayWeek
        {
            get { return _DayWeek; }
            set { _DayWeek = value; }
        }

        public Guid GWorkShiftId { get; set; }

        public string WorkShiftTitle
        {
            get { return _WorkShiftTitle; }
            set { _WorkShiftTitle = value; }
        }

        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }

        public string ShamsiFromDate
        {
            set { _ShamsiFromDate = value; }
            // Reads FromDate on every call, so changing FromDate changes this text. An unset
            // FromDate is DateTime.MinValue and is passed to ToShamsi as it is.
            get { return CommonLibrary.AHelper.ToShamsi(this.FromDate); }
        }

        public string ShamsiToDate
        {
            set { _ShamsiToDate = value; }
            // Works like ShamsiFromDate but reads ToDate on each call.
            get { return CommonLibrary.AHelper.ToShamsi(this.ToDate); }
        }

        public string FromHour
        {
            get { return _FromHour; }
            set { _FromHour = value; }
        }

        public string ToHour
        {
            get { return _ToHour; }
            set { _ToHour = value; }
        }

        /// <summary>
        /// TimeCount is stored as a string and is not computed from FromHour and ToHour.
        /// </summary>
        public string TimeCount
        {
            get { return _TimeCount; }
            set { _TimeCount = value; }
        }
    }
}
