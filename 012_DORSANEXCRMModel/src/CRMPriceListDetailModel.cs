/*
 * Holds one price row, linked to its price list by GCRMPriceListID and to a Kala by GKalaID, with
 * a decimal Price and display strings.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMPriceListDetailModel
    {
        public int CRMPriceListDetailID { get; set; }
        public Guid GCRMPriceListDetailID { get; set; }
        public Guid GCRMPriceListID { get; set; }
        public Guid GKalaID { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
    }
}
