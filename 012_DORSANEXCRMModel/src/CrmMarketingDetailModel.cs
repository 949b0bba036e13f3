/*
 * One row that belongs to a CrmMarketing record through GCrmMarketingID. It carries contact and
 * registration fields as plain strings and has no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmMarketingDetailModel
    {
        public int CrmMarketingDetailID { get; set; }
        public Guid GCrmMarketingDetailID { get; set; }
        public Guid GCrmMarketingID { get; set; }
        /// <summary>
        /// Both GCustomerID and GCrmPotentialCustomerID are present. Either one stays Guid.Empty
        /// when unset, and nothing here requires exactly one of them to be filled.
        /// </summary>
        public Guid GCustomerID { get; set; }
        public Guid GCrmPotentialCustomerID { get; set; }
        public string CustName { get; set; }
        public string CompanyName { get; set; }
        public string Phone { get; set; }
        public string FaxNo { get; set; }
        public string Semat { get; set; }
        public string Address { get; set; }
        public string CrmIndustryTitle { get; set; }
        public string CustNo { get; set; }
        public string Mobile { get; set; }
        public string EshterakNo { get; set; }
        public string EconomNo { get; set; }
        public string RegistNo { get; set; }
        public string PostCode { get; set; }
        public string Email { get; set; }
        public string WebSite { get; set; }
        public string CustDesc { get; set; }
        /// <summary>
        /// BirthDate and RegisterDate are strings here, unlike the DateTime RegisterDate on
        /// CrmMarketingModel, so any conversion between them happens outside this type.
        /// </summary>
        public string CityTelCode { get; set; }
        public string PreName { get; set; }
        public string BirthDate { get; set; }
        public string RegisterDate { get; set; }
    }
}
