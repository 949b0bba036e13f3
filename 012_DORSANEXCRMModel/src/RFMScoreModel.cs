/*
 * One scoring band: a kind label, a Score and a FromAmount to ToAmount range whose order is not
 * checked here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class RFMScoreModel
    {
        public string kind { get; set; }
        public int Score { get; set; }
        public decimal FromAmount { get; set; }
        public decimal ToAmount { get; set; }
    }
}
