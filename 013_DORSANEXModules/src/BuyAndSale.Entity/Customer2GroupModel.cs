using System;

namespace BuyAndSale.Entity
{
    /// <summary>The group of a customer (dbo.Customer2Group).</summary>
    public class Customer2GroupModel
    {
        public Guid GCustomerID { get; set; }
        public Guid GCustomerGroupID { get; set; }
    }
}
