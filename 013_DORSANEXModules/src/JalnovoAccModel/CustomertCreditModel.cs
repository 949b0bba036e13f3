using System;

namespace JalnovoAccModel
{
    /// <summary>A credit granted to a customer (dbo.CustomerCredit): cash and cheque credit, when and by whom.</summary>
    public class CustomertCreditModel
    {
        public Guid GCustomerCreditID { get; set; }
        public Guid GCustomerID { get; set; }
        public decimal CashCredit { get; set; }
        public decimal ChkdCredit { get; set; }
        public DateTime CreditDate { get; set; }
        public string ShamsiCreditDate { get; set; }
        public string CreditDesc { get; set; }
        public Guid CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ShamsiCreatedDate { get; set; }
    }
}
