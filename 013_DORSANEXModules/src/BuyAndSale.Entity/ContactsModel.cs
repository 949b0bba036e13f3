/*
 * Carries one contact person of a customer, linked by GCustomerID, with phones, address, province
 * and city keys, a goods group and a status flag.
 */
using System;

namespace BuyAndSale.Entity
{
    /// <summary>A contact person of a customer (dbo.Contacts).</summary>
    public class ContactsModel
    {
        public Guid GContactsID { get; set; }
        public Guid GCustomerID { get; set; }
        public string ContactCode { get; set; }
        public string ContactName { get; set; }
        public string Semat { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string FaxNo { get; set; }
        public string Email { get; set; }
        public string PostCode { get; set; }
        public string Address { get; set; }
        public Guid GProvinceID { get; set; }
        public Guid GCityID { get; set; }
        /// <summary>
        /// The group's name sits beside its key as a separate property, and nothing here keeps the
        /// two in step.
        /// </summary>
        public Guid GKalaGroupID { get; set; }
        public string KalaGroupName { get; set; }
        public bool Status { get; set; }
    }
}
