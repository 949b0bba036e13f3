using System;

namespace ArgessAccModel
{
    /// <summary>A group of detail accounts (dbo.tblDetailGroup).</summary>
    public class DetailGroupModel
    {
        public Guid GDetailID { get; set; }
        public string DetailName { get; set; }
    }
}
