/*
 * Data holder for a potential customer: contact strings, city and industry references with their
 * display titles, and call-tracking flags.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmPotentialCustomerModel
    {
        public int CrmPotentialCustomerID { get; set; }
        public Guid GCrmPotentialCustomerID { get; set; }
        public string CustomerName { get; set; }
        public string CompanyName { get; set; }
        public string Post { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public Guid GCitiesID { get; set; }
        public string CityNameFarsi { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// CallStatus and Ranking are bytes, limited to 0 to 255, with no further range check.
        /// </summary>
        public byte CallStatus { get; set; }
        public byte Ranking { get; set; }
        /// <summary>
        /// The four CallWith flags are independent bools that are all false by default, so any
        /// combination, including none, can be stored.
        /// </summary>
        public bool CallWithEmailSend { get; set; }
        public bool CallWithTel { get; set; }
        public bool CallWithFax { get; set; }
        public bool CallWithLetter { get; set; }
        public string Description { get; set; }
        public Guid GCrmIndustryID { get; set; }
        public string CrmIndustryTitle { get; set; }
    }
}
