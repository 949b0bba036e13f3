/*
 * Collects customer orders under one number and date, with a visitor and an Inv reference along
 * with their codes and names.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class OrderGroupModel
    {
        public int OrderGroupID { get; set; }
        public Guid GOrderGroupID { get; set; }
        public string OrderGroupNo { get; set; }
        public string OrderGroupDate { get; set; }
        public string AtfNo { get; set; }
        public Guid GVisitorID { get; set; }
        public Guid GInvID { get; set; }
        public string VizitorCode { get; set; }
        public string VizitorName { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        /// <summary>
        /// Each entry carries only a GCustomerOrderID. The list is null until assigned, and nothing
        /// here prevents the same order from appearing twice.
        /// </summary>
        public List<OrderGroupDetailModel> lstOrderGroupDetail { get; set; }
    }
}
