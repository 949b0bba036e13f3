/*
 * Stores AmountPerHour for a service. The row is keyed by GServiceStandardId and linked to the
 * service by GServiceID, with the service's code, name, vahed1 and barcode copied alongside.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ServiceStandardModel
    {
        public ServiceStandardModel()
        {

        }

        public Guid GServiceStandardId { get; set; }
        public Guid GServiceID { get; set; }

        public string ServiceCode { get; set; }

        public string ServiceName { get; set; }

        public string vahed1 { get; set; }

        public string Barcode { get; set; }

        public decimal AmountPerHour { get; set; }
    }
}
