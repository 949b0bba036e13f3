/*
 * Holds one branch row: its key, its code and name, and a sub-detail key.
 */
using System;

namespace BuyAndSale.Entity
{
    /// <summary>A branch (dbo.Branches).</summary>
    public class BranchesModel
    {
        public Guid GBranchId { get; set; }
        public string BranchCode { get; set; }
        public string BranchName { get; set; }
        public Guid GSubDetailID { get; set; }
    }
}
