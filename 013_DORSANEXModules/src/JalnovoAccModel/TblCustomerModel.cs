/*
 * Carries one customer row of dbo.tblCustomer, extending the accounting model's customer. It also
 * holds the names that TblCustomerDAL's query joins in for the lookups. TblCustomerBLL writes the
 * properties named in its Columns list by reflection. Properties outside that list, such as
 * ProvinceName, GDetailID and the *_1 user names, are only filled by reads and are never written
 * to the customer table.
 */
using System;

namespace JalnovoAccModel
{
    /// <summary>A customer of the accounting module (dbo.tblCustomer) with the names of its lookups, as the customer screen shows it.</summary>
    public class TblCustomerModel : ArgessAccModel.TblCustomerModel
    {
        public string PreName { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// When this is empty, SaveSubDetail names the sub-detail from CustName instead.
        /// </summary>
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public decimal CreditChkd { get; set; }
        public string CustDesc { get; set; }
        public string EconomNo { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Kept as text. SelectNextCustomer casts the stored values to numbers to suggest the next
        /// one.
        /// </summary>
        public string EshterakNo { get; set; }
        public string FaxNo { get; set; }
        public string Mobile { get; set; }
        public string Mobile2 { get; set; }
        public string Mobile3 { get; set; }
        public string Mobile4 { get; set; }
        public string BirthDate { get; set; }
        public byte CustomerTaxType { get; set; }
        public byte CustomerTypeCode { get; set; }
        public string CardNo { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string PostCode { get; set; }
        public string RegistNo { get; set; }
        public string Semat { get; set; }
        public int UserCount { get; set; }
        public string WebSite { get; set; }
        public int VisitPriod { get; set; }
        public string NationalID { get; set; }
        public Guid GProvinceID { get; set; }
        public string ProvinceName { get; set; }
        public Guid GCityID { get; set; }
        /// <summary>
        /// Filled from the city's Latin name; the Farsi name goes to CityNameFarsi.
        /// </summary>
        public string CityName { get; set; }
        public string CityNameFarsi { get; set; }
        public string CityTelCode { get; set; }
        public Guid GKnowModeID { get; set; }
        public string KnowModeTitle { get; set; }
        public Guid GCampainID { get; set; }
        public string CampainName { get; set; }
        public string uID { get; set; }
        public string UserName { get; set; }
        public Guid GEshterakTypeID { get; set; }
        public string EshterakTypeName { get; set; }
        public Guid GRouteID { get; set; }
        public string RouteName { get; set; }
        public Guid GAreaGeoghrafiID { get; set; }
        public string AreaGeoghrafiName { get; set; }
        /// <summary>
        /// Compared as text in the customer query, where "3" stands for any status rather than a
        /// stored value.
        /// </summary>
        public string Status { get; set; }
        public byte CustTypeCode { get; set; }
        public byte SaleStatus { get; set; }
        public Guid GCompanyID { get; set; }
        /// <summary>The detail group of the customer's sub-detail (dbo.tblSubDetailGroup.GDetailID).</summary>
        public Guid GDetailID { get; set; }
        public Guid CreatedBy { get; set; }
        /// <summary>
        /// The name of the user in CreatedBy, filled by the join in the customer query.
        /// </summary>
        public string CreatedBy_1 { get; set; }
        /// <summary>
        /// Kept as text here and written as text by TblCustomerBLL through its Columns list.
        /// </summary>
        public string CreatedDate { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string LastUpdatedBy_1 { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid OkBy { get; set; }
        public string OkDate { get; set; }
    }
}
