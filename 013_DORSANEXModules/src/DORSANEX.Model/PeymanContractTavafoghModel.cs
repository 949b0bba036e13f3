/*
 * Plain data holder tied to a contract by GPeymanContractID, with person, description and date as
 * text.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractTavafoghModel
    {
        public Guid GPeymanContractID { get; set; }
        public string TavafoghDesc { get; set; }
        public string TavafoghPerson { get; set; }
        public string TavafoghDate { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        /// <summary>
        /// Its own key comes last, which doesn't matter to ModuleRows.Read because it matches
        /// columns by name.
        /// </summary>
        public Guid GPeymanContractTavafoghID { get; set; }
    }
}
