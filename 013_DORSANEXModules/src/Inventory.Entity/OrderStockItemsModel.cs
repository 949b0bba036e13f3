/*
 * Holds one line of a stock issue: the good, its main-unit quantity and optional secondary-unit
 * quantity, the unit price, and tracking and order numbers. GOrderStockID ties the line to its
 * OrderStockModel.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>A line of a stock issue (dbo.tblOrderStockItems).</summary>
    public class OrderStockItemsModel
    {
        public Guid GOrderStockID { get; set; }
        public Guid GSubDetailID { get; set; }
        public Guid GKalaID { get; set; }
        public decimal Quantityv1 { get; set; }
        public byte QualityCode { get; set; }
        public decimal UnitPrice { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public bool IsAward { get; set; }
    }
}
