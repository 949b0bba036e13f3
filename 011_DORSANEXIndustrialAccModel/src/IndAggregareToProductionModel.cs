/*
 * Join row pairing one aggregate production master, by GIndAggregateProductionMasterId, with one
 * production, by GProductionId, under its own int and Guid keys.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IndAggregareToProductionModel
    {
        public IndAggregareToProductionModel()
        {

        }
        public int IndAggregareToProductionId { get; set; }
        public Guid GIndAggregareToProductionId { get; set; }
        public Guid GIndAggregateProductionMasterId { get; set; }
        public Guid GProductionId { get; set; }
    }
}
