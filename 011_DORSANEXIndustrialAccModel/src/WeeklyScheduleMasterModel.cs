/*
 * Holds a weekly schedule program's Guid and int ids, code and title, with its rows in
 * LstWeeklyScheduleDetail. The constructor starts that list empty, so detail rows can be added to
 * a new instance at once. Each WeeklyScheduleDetailModel refers back to its program through
 * GWeeklyScheduleMasterId.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class WeeklyScheduleMasterModel
    {
        private int _WeeklyScheduleMasterId;
        private string _ProgramCode;
        private string _ProgramTitle;
        public WeeklyScheduleMasterModel()
        {
            this.LstWeeklyScheduleDetail = new List<WeeklyScheduleDetailModel>();
        }

        public Guid GWeeklyScheduleMasterId { get; set; }

        public int WeeklyScheduleMasterId
        {
            get { return _WeeklyScheduleMasterId; }
            set { _WeeklyScheduleMasterId = value; }
        }

        public string ProgramCode
        {
            get { return _ProgramCode; }
            set { _ProgramCode = value; }
        }

        public string ProgramTitle
        {
            get { return _ProgramTitle; }
            set { _ProgramTitle = value; }
        }

        public List<WeeklyScheduleDetailModel> LstWeeklyScheduleDetail { get; set; }
    }
}
