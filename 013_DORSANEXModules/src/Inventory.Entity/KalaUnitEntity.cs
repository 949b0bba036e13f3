namespace Inventory.Entity
{
    /// <summary>A unit of measure of the goods (tblKala.vahed1).</summary>
    public class KalaUnitEntity
    {
        public string UnitName { get; set; }
    }
}
