/*
 * Record of one Garanty buyer: name, location and contact details, registration and warranty start
 * dates, and the QR code, serial, Kala and seller references.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class GarantyBuyersModel
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Guid ProvinceId { get; set; }
        public string ProvinceName { get; set; }
        public Guid CityId { get; set; }
        public string CityName { get; set; }
        public string PostalCode { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// RegDate and StartWarrantyDate are non-nullable DateTime values that read as
        /// DateTime.MinValue when unset, and no order between them is enforced here.
        /// </summary>
        public DateTime RegDate { get; set; }
        public DateTime StartWarrantyDate { get; set; }
        public Guid QRCodeId { get; set; }
        public string SerialNo { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public Guid GSellersId { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }
        /// <summary>
        /// ShopKey and RegCode are plain strings with no format check.
        /// </summary>
        public string ShopKey { get; set; }
        public string RegCode { get; set; }
    }
}
