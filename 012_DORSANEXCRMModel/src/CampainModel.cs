/*
 * Plain data holder for one Campain record, with only auto-implemented properties and no
 * behaviour.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CampainModel
    {
        public int CampainID { get; set; }
        public Guid GCampainID { get; set; }
        public string Name { get; set; }
        public Guid GCampainTypeID { get; set; }
        public string CampainTypeName { get; set; }
        public Guid GCRMPriceListID { get; set; }
        /// <summary>
        /// status is a bare int with no enum or range check, so any value can be stored.
        /// </summary>
        public int status { get; set; }
        public int AnswerCount { get; set; }
        public string Suggest { get; set; }
        /// <summary>
        /// All four start and finish times are strings, and nothing here checks that a finish comes
        /// after its start.
        /// </summary>
        public string AlmostStartTime { get; set; }
        public string AlmostFinishTime { get; set; }
        public string RealStartTime { get; set; }
        public string RealFinishTime { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// CostPishBini and Budje are decimals with no sign or range check.
        /// </summary>
        public decimal CostPishBini { get; set; }
        public decimal Budje { get; set; }
        public string CRMPriceListName { get; set; }
        public string CRMPriceListCode { get; set; }
    }
}
