/*
 * Describes a pause inside a weekly schedule detail row. GWeeklyScheduleDetailId links it to a
 * WeeklyScheduleDetailModel, and GPauseId links it to the pause, whose title and code are copied
 * alongside. FromHour, ToHour and TimeCount are plain strings, so no duration is derived or
 * checked here.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class WeeklyScheduleSubDetailModel
    {
        private int _WeeklyScheduleSubDetailId;
        private string _FromHour;
        private string _ToHour;
        private string _TimeCount;

        public WeeklyScheduleSubDetailModel()
        {

        }
        public Guid GWeeklyScheduleSubDetailId { get; set; }

        public int WeeklyScheduleSubDetailId
        {
            get { return _WeeklyScheduleSubDetailId; }
            set { _WeeklyScheduleSubDetailId = value; }
        }

        public Guid GWeeklyScheduleDetailId { get; set; }

        public Guid GPauseId { get; set; }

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

        public string TimeCount
        {
            get { return _TimeCount; }
            set { _TimeCount = value; }
        }

        public string PauseTitle { get; set; }

        public string PauseCode { get; set; }
    }
}
