/*
 * Serializable data holder for one item node, pointing to its parent through GParentId and
 * carrying a decimal Quantity.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    [Serializable]
    public class BOMTreeModel
    {
        public int Counter { get; set; }
        public Guid GParentId { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public decimal Quantity { get; set; }
    }

}
