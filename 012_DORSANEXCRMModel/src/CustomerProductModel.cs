/*
 * Records one product held by a customer, with purchase values, status and the sale factor master
 * and detail Guids it refers to.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerProductModel
    {
        public Guid GCustomerProductID { get; set; }
        public Guid GCustomerID { get; set; }
        public Guid GProductID { get; set; }
        public string ProductNo { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// BuyDate is a string, BuyPrice and Quantity are decimals, and StatusCode is a byte
        /// limited to 0 to 255.
        /// </summary>
        public string BuyDate { get; set; }
        public decimal BuyPrice { get; set; }
        public byte StatusCode { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public Guid GSaleFactorDetailID { get; set; }
        public Guid GSaleFactorMasterID { get; set; }
    }
}
