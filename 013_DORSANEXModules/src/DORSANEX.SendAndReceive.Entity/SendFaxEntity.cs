using System;

namespace DORSANEX.SendAndReceive.Entity
{
    /// <summary>A document to fax and the operation it belongs to (a row of SendFax).</summary>
    public class SendFaxEntity
    {
        public string FaxFileName { get; set; }
        public string FaxNumber { get; set; }
        public string FaxSubject { get; set; }
        public int FinancialYear { get; set; }
        public Guid GCustomerID { get; set; }
        public Guid GOperID { get; set; }
        public byte OperKind { get; set; }
        public Guid GuCode { get; set; }
    }
}
