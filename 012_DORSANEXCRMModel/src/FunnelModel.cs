/*
 * Snapshot of sales funnel figures: lead, opportunity, won and lost counts with their values,
 * three rates and the period they cover.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class FunnelModel
    {
        public int TotalLeads { get; set; }
        public int NewLeadsThisMonth { get; set; }
        public int ActiveOpportunities { get; set; }
        public decimal TotalOpportunityValue { get; set; }
        public int WonDeals { get; set; }
        public decimal TotalWonValue { get; set; }
        public int LostDeals { get; set; }
        public decimal TotalLostValue { get; set; }
        /// <summary>
        /// The three rates are stored as given. Nothing here computes them from the counts, so they
        /// can disagree with the counts if they are filled inconsistently.
        /// </summary>
        public decimal OpportunityToWinRate { get; set; }
        public decimal OverallConversionRate { get; set; }
        public decimal LeadToOpportunityRate { get; set; }
        /// <summary>The sales period of the figures (yyyy/MM/dd).</summary>
        public string FromDateShamsi { get; set; }
        /// <summary>
        /// ToDateShamsi is a string like FromDateShamsi, and no check keeps it on or after the
        /// start date.
        /// </summary>
        public string ToDateShamsi { get; set; }
    }
}
