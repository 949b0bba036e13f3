using System;

namespace BuyAndSale.Entity
{
    /// <summary>A service of the catalog (dbo.ServiceInfo).</summary>
    public class ServiceInfoModel
    {
        public Guid GServiceID { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string vahed { get; set; }
        /// <summary>The same unit as vahed.</summary>
        public string vahed1 { get { return vahed; } set { vahed = value; } }
        public decimal Price { get; set; }
    }
}
