/*
 * Holds only the GCustomerOrderID of one order in an order group.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class OrderGroupDetailModel
    {
        public Guid GCustomerOrderID { get; set; }
    }
}
