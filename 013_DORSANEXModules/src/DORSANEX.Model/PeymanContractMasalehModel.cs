/*
 * Plain data holder with Guid keys and text fields, dates included as strings, and no logic;
 * ModuleRows.Read can fill it by column name.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractMasalehModel
    {
        public Guid GPeymanContractMasalehID { get; set; }
        public Guid GPeymanContractID { get; set; }
        public string MasalehDesc { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
