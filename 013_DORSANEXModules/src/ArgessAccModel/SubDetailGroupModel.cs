using System;

namespace ArgessAccModel
{
    /// <summary>A sub-detail (tafzili) of the accounts (dbo.tblSubDetailGroup).</summary>
    public class SubDetailGroupModel
    {
        public Guid GSubDetailID { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }
    }
}
