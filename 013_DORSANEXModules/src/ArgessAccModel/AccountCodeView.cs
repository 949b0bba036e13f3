using System;

namespace ArgessAccModel
{
    /// <summary>An account (tblCoding) chosen in a list; GAccID is its key.</summary>
    public class AccountCodeView
    {
        public Guid GAccID { get; set; }
    }
}
