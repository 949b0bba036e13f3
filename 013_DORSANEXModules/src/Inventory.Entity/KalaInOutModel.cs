using System;

namespace Inventory.Entity
{
    /// <summary>A good coming into or going out of a store on a document, with the serial it carries (if any).</summary>
    public class KalaInOutModel
    {
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public decimal Quantityv1 { get; set; }
        public Guid GKalaSerialID { get; set; }
        public string SerialNo { get; set; }
    }
}
