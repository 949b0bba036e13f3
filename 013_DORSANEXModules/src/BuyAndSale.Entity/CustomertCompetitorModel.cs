/*
 * Holds one competitor row of a customer: its key, the customer's key, the company, phone, staff,
 * parts, buying price and a description.
 */
using System;

namespace BuyAndSale.Entity
{
    /// <summary>A competitor that also sells to the customer (dbo.CustomertCompetitor).</summary>
    public class CustomertCompetitorModel
    {
        /// <summary>
        /// FormCustomertCompet passes this key when it deletes the row.
        /// </summary>
        public Guid GCCID { get; set; }
        public Guid GCustomerID { get; set; }
        public string CompanyName { get; set; }
        public string CompTel { get; set; }
        public string CompStaf { get; set; }
        public string CompPartsType { get; set; }
        public decimal CompBuyPrice { get; set; }
        public string CompDesc { get; set; }
    }
}
