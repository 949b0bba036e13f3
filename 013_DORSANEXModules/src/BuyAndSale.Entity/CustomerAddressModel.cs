using System;

namespace BuyAndSale.Entity
{
    /// <summary>The four further addresses of a customer (dbo.CustomerAddress).</summary>
    public class CustomerAddressModel
    {
        public Guid GCustomerID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
    }
}
