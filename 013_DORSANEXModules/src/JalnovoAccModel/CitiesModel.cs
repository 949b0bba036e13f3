/*
 * Holds one row of dbo.Cities, keyed by GCitiesID and tied to its province by GProvinceID.
 */
using System;

namespace JalnovoAccModel
{
    /// <summary>A city of a province (dbo.Cities).</summary>
    public class CitiesModel
    {
        public Guid GCitiesID { get; set; }
        public Guid GProvinceID { get; set; }
        public string CityNameFarsi { get; set; }
        /// <summary>
        /// The customer query reads this Latin name into TblCustomerModel.CityName.
        /// </summary>
        public string CityNameLatin { get; set; }
        public string CityTelCode { get; set; }
    }
}
