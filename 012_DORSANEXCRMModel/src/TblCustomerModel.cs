using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for one customer record. It carries both an int CustomerID and a Guid
    /// GCustomerID, contact and address fields, decimal balances, byte status codes,
    /// contact-channel flags and audit fields. Related lookups are stored as an id plus its display
    /// text, such as GCityID with CityNameFarsi, GCrmIndustryID with CrmIndustryTitle, GKnowModeID
    /// with KnowModeTitle and GRouteID with RouteName.
    /// </summary>
    public class TblCustomerModel
    {
        public int CustomerID { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string FaxNo { get; set; }
        public Guid GSubDetailID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// SaleStatus and the other byte codes (CallStatus, Ranking, CustTypeCode) each hold a
        /// value from 0 to 255.
        /// </summary>
        public byte SaleStatus { get; set; }
        public string EshterakNo { get; set; }
        /// <summary>
        /// Credit, Debit and CreditChkd are independent decimals, and this class computes no
        /// balance from them.
        /// </summary>
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public string CompanyName { get; set; }
        public string EconomNo { get; set; }
        public string RegistNo { get; set; }
        public string PostCode { get; set; }
        public Guid GProvinceID { get; set; }
        public Guid GCityID { get; set; }
        public string CityNameFarsi { get; set; }
        public string Email { get; set; }
        public string WebSite { get; set; }
        public string CustDesc { get; set; }
        public string CityTelCode { get; set; }
        public decimal CreditChkd { get; set; }
        public string Semat { get; set; }
        public int UserCount { get; set; }
        public byte CallStatus { get; set; }
        public byte Ranking { get; set; }
        /// <summary>
        /// The four contact-channel flags are independent, so any number of them can be true at
        /// once.
        /// </summary>
        public bool CallWithEmailSend { get; set; }
        public bool CallWithTel { get; set; }
        public bool CallWithFax { get; set; }
        public bool CallWithLetter { get; set; }
        public Guid GCrmIndustryID { get; set; }
        public string CrmIndustryTitle { get; set; }
        public byte CustTypeCode { get; set; }
        /// <summary>
        /// Audit users and dates are plain strings, not typed ids or DateTime values.
        /// </summary>
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GKnowModeID { get; set; }
        public string KnowModeTitle { get; set; }
        public Guid GCampainID { get; set; }
        public string CampainName { get; set; }
        public string uID { get; set; }
        public string UserName { get; set; }
        public Guid CrmCustomerBudjectID { get; set; }
        public Guid GAreaGeoghrafiID { get; set; }
        public string AreaGeoghrafiName { get; set; }
        public Guid GRouteID { get; set; }
        public string RouteName { get; set; }
        public string VizitorName { get; set; }
        /// <summary>
        /// There is no initializer, so this list is null until assigned, and readers have to check
        /// it before iterating.
        /// </summary>
        public List<Customer2CrmKalaServiceModel> lstKalaService { get; set; }
    }
}
