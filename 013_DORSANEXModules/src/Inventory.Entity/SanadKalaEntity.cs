/*
 * Mirrors a dbo.SanadKala stock ledger row. StockInventoryBalancingDAL fills either Varede or
 * Sadere and leaves the other 0, with TotalPrice as the line's value and UnitPrice as that value
 * per main unit. The SecUnit fields count the same movement in the secondary unit named by
 * SecUnitName.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>A row of the stock ledger (dbo.SanadKala): quantity in (Varede) or out (Sadere) of an item in a warehouse.</summary>
    public class SanadKalaEntity
    {
        public int FinancialYear { get; set; }
        public Guid GCompanyID { get; set; }
        public Guid GInvID { get; set; }
        public Guid GKalaID { get; set; }
        public string OperDate { get; set; }
        public Guid GOperID { get; set; }
        public byte OperKind { get; set; }
        public string OperNo { get; set; }
        public decimal OtherCost { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
        public decimal Varede { get; set; }
        public decimal Sadere { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal TotalPrice { get; set; }
        public string Descript { get; set; }
        public bool IsAward { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitVarede { get; set; }
        public decimal SecUnitSadere { get; set; }
    }
}
