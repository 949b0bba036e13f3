/*
 * Plain data holder of one record with a debit side and a credit side, a type, a status, a decimal
 * price and text dates; it has no logic. Each side has an account Guid and three sub-detail Guids
 * numbered 4 to 6, and each of these keys has code and name text fields further down.
 */
using System;

namespace Dorsanex.Core
{
    public class TazaminModel
    {
        /// <summary>
        /// On the debit side, keys left unset stay Guid.Empty, which is also what ModuleRows.Read
        /// leaves for NULL columns.
        /// </summary>
        public Guid DebitGAccID { get; set; }
        public Guid DebitGSubDetailID4 { get; set; }
        public Guid DebitGSubDetailID5 { get; set; }
        public Guid DebitGSubDetailID6 { get; set; }
        /// <summary>
        /// The credit side mirrors the debit side property for property.
        /// </summary>
        public Guid CreditGAccID { get; set; }
        public Guid CreditGSubDetailID4 { get; set; }
        public Guid CreditGSubDetailID5 { get; set; }
        public Guid CreditGSubDetailID6 { get; set; }
        public string TazminNo { get; set; }
        public string AtfNo { get; set; }
        public string TazminDarParDate { get; set; }
        public string TazminSarDate { get; set; }
        public string TazminDesc { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GTazminID { get; set; }
        public int TazminDarParKindCode { get; set; }
        /// <summary>
        /// Type and status are int codes whose titles are held separately as text.
        /// </summary>
        public int TazminTypeCode { get; set; }
        public string TazminTypeTitle { get; set; }
        public decimal TazminPrice { get; set; }
        public int TazminStatusCode { get; set; }
        public string TazminStatusTitle { get; set; }
        public string DebitAccCode { get; set; }
        public string DebitAccName { get; set; }
        public string DebitSubDetailCode4 { get; set; }
        public string DebitSubDetailName4 { get; set; }
        public string DebitSubDetailCode5 { get; set; }
        public string DebitSubDetailName5 { get; set; }
        public string DebitSubDetailCode6 { get; set; }
        public string DebitSubDetailName6 { get; set; }
        public string CreditAccCode { get; set; }
        public string CreditAccName { get; set; }
        public string CreditSubDetailCode4 { get; set; }
        public string CreditSubDetailName4 { get; set; }
        public string CreditSubDetailCode5 { get; set; }
        public string CreditSubDetailName5 { get; set; }
        public string CreditSubDetailCode6 { get; set; }
        public string CreditSubDetailName6 { get; set; }
        /// <summary>
        /// Each user Guid has a name as text beside it, and the two are not kept in step here.
        /// </summary>
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
    }
}
