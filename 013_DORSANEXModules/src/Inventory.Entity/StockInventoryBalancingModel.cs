using System;

namespace Inventory.Entity
{
    /// <summary>A stock adjustment (dbo.StockInventoryBalancing) and the stock ledger row it posts.</summary>
    public class StockInventoryBalancingModel
    {
        public Guid GStockInventoryBalancingID { get; set; }
        public string StockInventoryBalancingNo { get; set; }
        public DateTime DateRegister { get; set; }
        public decimal Amount { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
        public Guid GInvID { get; set; }
        public Guid GKalaID { get; set; }
        public Guid GSanadKalaID { get; set; }
        /// <summary>1 adds the amount to stock, any other code takes it out.</summary>
        public byte InventoryBalancingTypeCode { get; set; }
        public string Vahed1 { get; set; }
    }
}
