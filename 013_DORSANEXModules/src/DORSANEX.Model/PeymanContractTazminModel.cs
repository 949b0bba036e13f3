/*
 * Plain data holder that links a contract to a record by GTazminID and carries that record's
 * number, type, price and text dates.
 */
using System;

namespace DORSANEX.Model
{
    public class PeymanContractTazminModel
    {
        public Guid GPeymanContractID { get; set; }
        public Guid GTazminID { get; set; }
        public Guid GTazminBabatID { get; set; }
        public Guid GCreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GPeymanContractTazminID { get; set; }
        public string TazminNo { get; set; }
        public string AtfNo { get; set; }
        /// <summary>
        /// The type is an int code with its title in separate text, and the decimal TazminPrice
        /// stays 0 when unset.
        /// </summary>
        public int TazminTypeCode { get; set; }
        public string TazminTypeTitle { get; set; }
        public decimal TazminPrice { get; set; }
        public string TazminDarParDate { get; set; }
        public string TazminSarDate { get; set; }
        public string TazminDesc { get; set; }
    }
}
