using System;

namespace ArgessAccModel
{
    /// <summary>An account of the chart of accounts (dbo.tblCoding).</summary>
    public class AccountCodeModel
    {
        public Guid GAccID { get; set; }
        public string AccCode { get; set; }
        public string AccName { get; set; }
    }
}
