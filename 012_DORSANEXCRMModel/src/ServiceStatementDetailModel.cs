using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for one price row of a service statement. It holds the parent
    /// GServiceStatementID, the service, customer group and GEshterakTypeId links with their
    /// display names, and a decimal price.
    /// </summary>
    public class ServiceStatementDetailModel
    {
        public Guid GServiceStatementID { get; set; }
        public Guid GServiceID { get; set; }
        public Guid GCustomerGroupID { get; set; }
        public Guid GEshterakTypeId { get; set; }
        public decimal ServiceStatementPrice { get; set; }
        public Guid GCompanyID { get; set; }
        /// <summary>
        /// The row has both a Guid id and an int id, and nothing here keeps the two consistent.
        /// </summary>
        public Guid GServiceStatementDetailID { get; set; }
        public int ServiceStatementDetailID { get; set; }
        public string ServiceName { get; set; }
        public string ServiceCode { get; set; }
        public string GroupName { get; set; }
        public string EshterakTypeName { get; set; }
    }
}
