using System;

namespace DORSANEX.SendAndReceive.Entity
{
    /// <summary>A document to mail and the operation it belongs to (a row of SendMail).</summary>
    public class SendMailEntity
    {
        public string MailFileName { get; set; }
        public string MailSubject { get; set; }
        public int FinancialYear { get; set; }
        public Guid GCustomerID { get; set; }
        public Guid GOperID { get; set; }
        public byte OperKind { get; set; }
        public Guid GuCode { get; set; }
    }
}
