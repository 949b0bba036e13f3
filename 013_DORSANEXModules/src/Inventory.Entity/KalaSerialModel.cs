/*
 * Carries one serial row: FormRadyabi and FormFirstSerial read dbo.Serial rows into it, and
 * FormSerialGrid builds new ones.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>One serial of a good on an operation (row of dbo.KalaSerial); Varede/Sadere are the in and out quantities.</summary>
    public class KalaSerialModel
    {
        public Guid GKalaSerialID { get; set; }
        public Guid GKalaID { get; set; }
        public Guid GInvID { get; set; }
        public byte OperKind { get; set; }
        public Guid GOperID { get; set; }
        /// <summary>
        /// Text fields start empty rather than null, so a new grid row can be saved or compared
        /// without null checks.
        /// </summary>
        public string SerialNo { get; set; } = "";
        public decimal Varede { get; set; }
        public decimal Sadere { get; set; }
        /// <summary>
        /// Nullable, so a serial without a secondary unit holds null rather than an empty id.
        /// </summary>
        public Guid? GSecUnitID { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public string vahed1 { get; set; } = "";
        public string SerialDate { get; set; } = "";
        public string Description { get; set; } = "";
        public string ExpDate { get; set; } = "";
        public string WarrantyDate { get; set; } = "";
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; } = "";
        public string CreatedDate { get; set; } = "";
        public int FinancialYear { get; set; }
    }
}
