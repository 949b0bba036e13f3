/*
 * Plain data holder for one contract, with Guid keys, text fields, dates kept as strings and one
 * decimal price; it has no logic.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractModel
    {
        public Guid GPeymanContractID { get; set; }
        public string PeymanContractNo { get; set; }
        public string AtfNo { get; set; }
        public string PeymanContractSubject { get; set; }
        public string PeymanContractDesc { get; set; }
        /// <summary>
        /// Each Guid key here sits beside text fields of the same stem (code, name or title), and
        /// this class never keeps them in step with the key.
        /// </summary>
        public Guid GSubDetailID { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }
        public Guid GKarfarmaID { get; set; }
        public string KarfarmaCode { get; set; }
        public string KarfarmaName { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings, so nothing here checks their format or that one comes
        /// before the other.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public decimal ContractPrice { get; set; }
        public Guid GContractTypeID { get; set; }
        public string MonaghesehNo { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GContractStatusCodeID { get; set; }
        public string ContractStatusTitle { get; set; }
    }
}
