/*
 * Wide customer record that combines contact details, registration numbers, credit amounts and
 * location references with their display names. It holds data only and has no behaviour, so every
 * field stays at its type default until assigned.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerPhoneModel
    {
        public int CustomerPhoneID { get; set; }
        public Guid GCustomerPhoneID { get; set; }
        public string CustomerPhoneNo { get; set; }
        public string PreName { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string CityTelCode { get; set; }
        public string MainPhone { get; set; }
        public string Mobile { get; set; }
        public string FaxNo { get; set; }
        /// <summary>
        /// Status is a bool here and defaults to false.
        /// </summary>
        public bool Status { get; set; }
        public string EshterakNo { get; set; }
        public string PersonName { get; set; }
        public string EconomNo { get; set; }
        public string RegistNo { get; set; }
        public string PostCode { get; set; }
        public string Email { get; set; }
        public string WebSite { get; set; }
        public string CustDesc { get; set; }
        /// <summary>
        /// Credit and CreditChkd are independent decimals, and this class does not compare them or
        /// derive one from the other.
        /// </summary>
        public decimal Credit { get; set; }
        public decimal CreditChkd { get; set; }
        public string Semat { get; set; }
        /// <summary>
        /// CustTypeCode is a byte, so it can hold only 0 to 255.
        /// </summary>
        public byte CustTypeCode { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdatedDate { get; set; }
        public Guid GProvinceID { get; set; }
        public string ProvinceName { get; set; }
        public Guid GCityID { get; set; }
        public string CityName { get; set; }
        public Guid GCompanyID { get; set; }
        public string NationalID { get; set; }
        public Guid GEshterakTypeID { get; set; }
        public string EshterakTypeCode { get; set; }
        public string EshterakTypeName { get; set; }
        public Guid GRouteID { get; set; }
        public string RouteName { get; set; }
        public Guid GAreaGeoghrafiID { get; set; }
        public string AreaGeoghrafiName { get; set; }
        public string BirthDate { get; set; }
        /// <summary>
        /// RegisterDate is a DateTime and ShamsiRegisterDate is a string. Neither is computed from
        /// the other here, so setting one leaves the other unchanged.
        /// </summary>
        public DateTime RegisterDate { get; set; }
        public string ShamsiRegisterDate { get; set; }
        /// <summary>
        /// VisitPriod is a plain int with no range check.
        /// </summary>
        public int VisitPriod { get; set; }
    }
}
