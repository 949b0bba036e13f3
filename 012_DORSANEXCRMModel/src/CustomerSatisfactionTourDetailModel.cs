/*
 * One customer row of a satisfaction tour that points back through GCustomerSatisfactionTourID. It
 * carries the customer's contact fields along with LastBedehiPrice and LastFactorDate.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CustomerSatisfactionTourDetailModel
    {
        public Guid GCSTourDetailID { get; set; }
        public string CSTourNumber { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        public string EshterakNo { get; set; }
        public string Address { get; set; }
        public string CityNameFarsi { get; set; }
        public string CityTelCode { get; set; }
        public string CompanyName { get; set; }
        public string FaxNo { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string PostCode { get; set; }
        public string PreName { get; set; }
        public string ProvinceName { get; set; }
        public string RegistNo { get; set; }
        public string TourDate { get; set; }
        /// <summary>
        /// RowNo is stored as given, because this type does not number rows itself, so any ordering
        /// within a tour depends on whoever fills it.
        /// </summary>
        public int RowNo { get; set; }
        public decimal LastBedehiPrice { get; set; }
        public string LastFactorDate { get; set; }
        /// <summary>
        /// CSTourDetailStatusCode is an int and CSTourDetailStatusTitle is a separate string, and
        /// the title is not derived from the code here.
        /// </summary>
        public int CSTourDetailStatusCode { get; set; }
        public string CSTourDetailStatusTitle { get; set; }
        public Guid GCustomerSatisfactionTourID { get; set; }
    }
}
