/*
 * Defines a work shift by Guid and int ids, a code, a title and FromHour and ToHour strings, all
 * plainly stored. WeeklyScheduleDetailModel refers to a shift through GWorkShiftId and keeps its
 * own copy of WorkShiftTitle. Because the hours are strings, nothing here parses or orders them.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class WorkShiftModel
    {
        private int _WorkShiftId;
        private string _WorkShiftCode;
        private string _WorkShiftTitle;
        private string _FromHour;
        private string _ToHour;
        public WorkShiftModel()
        {

        }
        public Guid GWorkShiftId { get; set; }

        public int WorkShiftId
        {
            get { return _WorkShiftId; }
            set { _WorkShiftId = value; }
        }
        public string WorkShiftCode
        {
            get { return _WorkShiftCode; }
            set { _WorkShiftCode = value; }
        }

        public string WorkShiftTitle
        {
            get { return _WorkShiftTitle; }
            set { _WorkShiftTitle = value; }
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
    }
}
