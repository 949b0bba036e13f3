using System;

namespace BuyAndSale.Entity
{
    /// <summary>A kind of subscription of customers (dbo.EshterakType).</summary>
    public class EshterakTypeModel
    {
        public Guid GEshterakTypeId { get; set; }
        public string EshterakTypeName { get; set; }
    }
}
