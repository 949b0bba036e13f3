using System;

namespace BuyAndSale.Entity
{
    /// <summary>A secondary unit (dbo.tblSecondaryUnits): SecUnitAmt of it make MainUnitAmt of the main unit.</summary>
    public class TblSecondaryUnitsModel
    {
        public Guid GSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitAmt { get; set; }
        public decimal MainUnitAmt { get; set; }
    }
}
