/*
 * Holds a sale request's header, its customer's key, number and name, and its lines.
 */
using System;
using System.Collections.Generic;

namespace BuyAndSale.Entity
{
    /// <summary>A sale request (dbo.SaleRequestMaster) with its customer and lines.</summary>
    public class SaleRequestMasterModel
    {
        public Guid GSaleRequestMasterID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleRequestDate { get; set; }
        public byte SaleRequestStatusCode { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// Starts as an empty list, unlike the invoice lists, so lines can be added to a new
        /// request without a null check.
        /// </summary>
        public List<SaleRequestDetailModel> LstSaleRequestDetail { get; set; } = new List<SaleRequestDetailModel>();
    }
}
