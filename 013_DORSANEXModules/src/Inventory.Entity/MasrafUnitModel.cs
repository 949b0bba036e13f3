using System;

namespace Inventory.Entity
{
    /// <summary>A consuming unit (dbo.MasrafUnit) goods are issued to.</summary>
    public class MasrafUnitModel
    {
        public Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }
    }
}
