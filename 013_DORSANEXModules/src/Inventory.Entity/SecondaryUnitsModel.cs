using System;

namespace Inventory.Entity
{
    /// <summary>A secondary unit of a good (dbo.tblSecondaryUnits): SecUnitAmt of it make MainUnitAmt of the main unit.</summary>
    public class SecondaryUnitsModel
    {
        public Guid GSecUnitID { get; set; }
        public Guid GKalaID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitAmt { get; set; }
        public decimal MainUnitAmt { get; set; }
    }
}
