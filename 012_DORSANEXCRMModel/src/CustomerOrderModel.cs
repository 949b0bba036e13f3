/*
 * Customer order header that carries two lists, its item lines and its visitor links. It also
 * holds display names for the customer, the payment mode and the visitor.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerOrderModel
    {
        public Guid GCustomerOrderID { get; set; }
        public int CustomerOrderID { get; set; }
        public Guid GCustomerID { get; set; }
        /// <summary>
        /// GVisitorID and VizitorName describe a single visitor, while lstCustomerOrderToVisitor
        /// can hold several. Nothing here keeps the two in agreement.
        /// </summary>
        public Guid GVisitorID { get; set; }
        public Guid GPaymentModeID { get; set; }
        public string CustomerOrderDate { get; set; }
        public string CustomerOrderNumber { get; set; }
        public string CustomerOrderAtf { get; set; }
        /// <summary>
        /// CustomerOrderStatus and Status are two independent byte fields, each limited to 0 to
        /// 255.
        /// </summary>
        public byte CustomerOrderStatus { get; set; }
        public string CustomerOrderDesc { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string OkBy { get; set; }
        public string OkDate { get; set; }
        public byte Status { get; set; }
        public string PaymentModeName { get; set; }
        public string PaymentModeCode { get; set; }
        public string CustName { get; set; }
        public string CustNo { get; set; }
        public string VizitorName { get; set; }
        /// <summary>
        /// Both lists are null until assigned, so code that reads them has to check for null before
        /// iterating.
        /// </summary>
        public List<CustomerOrderDetailModel> lstCustomerOrderDetail { get; set; }
        public List<CustomerOrderToVisitorModel> lstCustomerOrderToVisitor { get; set; }
    }
}
