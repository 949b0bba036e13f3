/*
 * Plain data holder of a contract type: a title and a Guid key, with creator and updater Guids and
 * text dates.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractTypeModel
    {
        public string PeymanContractTypeTitle { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GPeymanContractTypeID { get; set; }
    }
}
