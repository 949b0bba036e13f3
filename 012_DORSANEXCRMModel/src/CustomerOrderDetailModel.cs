/*
 * One item line linked to an order through GCustomerOrderID. It carries Kala and secondary-unit
 * values for display.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerOrderDetailModel
    {
        public int CustomerOrderDetailID { get; set; }
        public Guid GCustomerOrderDetailID { get; set; }
        public Guid GCustomerOrderID { get; set; }
        public Guid GKalaID { get; set; }
        /// <summary>
        /// TedadBaste, SecUnitAmt and Quantity are separate decimals. None of them is computed from
        /// the others here, so each holds whatever value is assigned to it.
        /// </summary>
        public decimal TedadBaste { get; set; }
        public Guid GSecUnitID { get; set; }
        public decimal SecUnitAmt { get; set; }
        public decimal Quantity { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public Guid GGroupID { get; set; }
        public string vahed1 { get; set; }
        public string SecUnitName { get; set; }
    }
}
