/*
 * One customer row of an RFM calculation that holds RDay, FCount and MPrice beside RScore, FScore
 * and MScore, along with the CalcDate.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class RFMReportModel
    {
        public Guid RFMCustomerID { get; set; }
        public Guid ParentID { get; set; }
        public Guid GCustID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public DateTime CalcDate { get; set; }
        public string RDate { get; set; }
        /// <summary>
        /// Each score is an int stored beside its measure, and this type does not derive one from
        /// the other.
        /// </summary>
        public int RDay { get; set; }
        public int RScore { get; set; }
        public int FCount { get; set; }
        public int FScore { get; set; }
        public decimal MPrice { get; set; }
        public int MScore { get; set; }
        /// <summary>
        /// CustKind is an int and CName is a separate string, and neither is derived from the other
        /// here.
        /// </summary>
        public int CustKind { get; set; }
        public string CName { get; set; }
    }
}
