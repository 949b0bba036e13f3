using System;

namespace BuyAndSale.Entity
{
    /// <summary>A group of customers (dbo.CustomerGroup).</summary>
    public class CustomerGroupModel
    {
        public Guid GCustomerGroupID { get; set; }
        public string GroupName { get; set; }
    }
}
