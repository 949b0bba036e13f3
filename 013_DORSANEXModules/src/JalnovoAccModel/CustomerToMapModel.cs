using System;

namespace JalnovoAccModel
{
    /// <summary>A place of a customer on the map (dbo.CustomerToMap): latitude and longitude as text.</summary>
    public class CustomerToMapModel
    {
        public Guid GCustomerToMapID { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustName { get; set; }
        public string Lat { get; set; }
        public string Lng { get; set; }
    }
}
