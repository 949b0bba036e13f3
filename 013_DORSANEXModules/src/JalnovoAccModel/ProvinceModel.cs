/*
 * Holds one row of dbo.Province: its key and its name.
 */
using System;

namespace JalnovoAccModel
{
    /// <summary>A province (dbo.Province).</summary>
    public class ProvinceModel
    {
        public Guid GProvinceID { get; set; }
        public string ProvinceName { get; set; }
    }
}
