/*
 * One daily work entry that refers to an EghdamTypes entry and a CRM activity. It holds times, a
 * Cost, a darsadpishraft value and the two display names.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class DailyWorkReportModel
    {
        public int DailyWorkReportID { get; set; }
        public Guid GDailyWorkReportID { get; set; }
        public string Date { get; set; }
        public Guid GEghdamTypesID { get; set; }
        public Guid GCRMActivityID { get; set; }
        /// <summary>
        /// StartTime, FinishTime and UsefullTime are separate strings, and UsefullTime is not
        /// computed from the other two here.
        /// </summary>
        public string StartTime { get; set; }
        public string FinishTime { get; set; }
        public string UsefullTime { get; set; }
        public string EghdamDescription { get; set; }
        public decimal Cost { get; set; }
        public decimal darsadpishraft { get; set; }
        public string EghdamTypesName { get; set; }
        public string CRMActivityTitle { get; set; }
    }
}
