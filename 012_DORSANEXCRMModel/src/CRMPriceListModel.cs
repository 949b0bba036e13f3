/*
 * Holds a price list header with a code, a name, a description and its rows.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMPriceListModel
    {
        public int CRMPriceListID { get; set; }
        public Guid GCRMPriceListID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The row list starts empty rather than null, so it can be added to or enumerated at once.
        /// </summary>
        public List<CRMPriceListDetailModel> lstCRMPriceListDetail { get; set; } = new List<CRMPriceListDetailModel>();
    }
}
