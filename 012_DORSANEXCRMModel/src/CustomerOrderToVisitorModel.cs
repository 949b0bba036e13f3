/*
 * Links one GCustomerOrderID to one GVisitorID, and holds the visitor's code and name as strings
 * that are not refreshed here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerOrderToVisitorModel
    {
        public int CustomerOrderToVisitorID { get; set; }
        public Guid GCustomerOrderToVisitorID { get; set; }
        public Guid GVisitorID { get; set; }
        public Guid GCustomerOrderID { get; set; }
        public string VizitorCode { get; set; }
        public string VizitorName { get; set; }
    }
}
