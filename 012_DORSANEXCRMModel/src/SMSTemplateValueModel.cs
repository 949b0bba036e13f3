/*
 * Plain data holder for up to ten string values, P1 through P10, for one activity identified by
 * GCRMActivityID.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSTemplateValueModel
    {
        public Guid GCRMActivityID { get; set; }
        /// <summary>
        /// Each slot is independent, and any slot that is never set stays null.
        /// </summary>
        public string P1 { get; set; }
        public string P2 { get; set; }
        public string P3 { get; set; }
        public string P4 { get; set; }
        public string P5 { get; set; }
        public string P6 { get; set; }
        public string P7 { get; set; }
        public string P8 { get; set; }
        public string P9 { get; set; }
        public string P10 { get; set; }
    }
}
