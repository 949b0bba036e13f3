/*
 * Ties GOperatorID to a service statement and one of its detail rows, with the price terms
 * ServicePrice, FixPrice and ServicePercent.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class OperatorContractModel
    {
        public Guid GOperatorContractID { get; set; }
        public int OperatorContractID { get; set; }
        public Guid GServiceStatementID { get; set; }
        public Guid GServiceStatementDetailID { get; set; }
        public Guid GOperatorID { get; set; }
        public decimal ServicePrice { get; set; }
        public decimal FixPrice { get; set; }
        /// <summary>
        /// ServicePercent is a decimal with no range check, and none of the three price fields is
        /// derived from another here.
        /// </summary>
        public decimal ServicePercent { get; set; }
        public string OperatorCode { get; set; }
        public string OperatorName { get; set; }
    }
}
