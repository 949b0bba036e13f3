/*
 * Carries one posting row of a voucher: the account, its debit and credit amounts, the sub-detail
 * keys and the currency amounts, tied to its voucher by GSanadID.
 */
using System;

namespace ArgessAccModel
{
    /// <summary>A row of a voucher (dbo.tblSanadrad).</summary>
    public class SanadradModel
    {
        public Guid GSanadID { get; set; }
        public Guid GAccID { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        /// <summary>
        /// Stored as a byte; AccKindEnum and SanadradType give named values 1 and 0 for it.
        /// </summary>
        public byte AccKind { get; set; }
        public string Description { get; set; }
        public int SerialId { get; set; }
        public Guid GSubDetailID { get; set; }
        public Guid GSubDetailID5 { get; set; }
        public Guid GSubDetailID6 { get; set; }
        public Guid GCurrencyTypeID { get; set; }
        public decimal CurrencyPrice { get; set; }
        public decimal CurrencyRate { get; set; }
        public decimal DebitCurrency { get; set; }
        public decimal CreditCurrency { get; set; }
    }
}
