/*
 * Data holder for one CrmForsatForosh record, together with display values such as CustName,
 * CompanyName and CustNo. It has no behaviour beyond auto-implemented properties.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmForsatForoshModel
    {
        public int CrmForsatForoshID { get; set; }
        public Guid GCrmForsatForoshID { get; set; }
        public string Topic { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustName { get; set; }
        /// <summary>
        /// Ehtemal, Ranking and TakhminTimeCode are bytes, so each can hold only 0 to 255.
        /// RankingTitle and TakhminTimeTitle are separate strings and are not derived from the
        /// codes here.
        /// </summary>
        public byte Ehtemal { get; set; }
        public byte Ranking { get; set; }
        public string RankingTitle { get; set; }
        public byte TakhminTimeCode { get; set; }
        public string TakhminTimeTitle { get; set; }
        public decimal TakhminPrice { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string FileName { get; set; }
        public string uID { get; set; }
        public string uName { get; set; }
        public string CompanyName { get; set; }
        public string CustNo { get; set; }
        /// <summary>
        /// PriceList is null until set. The setter keeps a reference to the array it is given, so
        /// later changes to that array show through this property.
        /// </summary>
        public byte[] PriceList { get; set; }
    }
}
