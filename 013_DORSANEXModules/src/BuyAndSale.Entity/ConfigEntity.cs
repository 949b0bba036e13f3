namespace BuyAndSale.Entity
{
    /// <summary>A user's settings of a sale screen (dbo.SaleConfig row of FormName and GuCode): decimals of quantities in
    /// the main (Vahed1) and secondary (Vahed2) unit, and whether document numbers may be changed.</summary>
    public class ConfigEntity
    {
        public int Vahed1Decimal { get; set; }
        public int Vahed2Decimal { get; set; }
        /// <summary>How many units the goods are counted in (1 or 2).</summary>
        public int VahedCount { get; set; }
        /// <summary>The user may change the number a new document gets.</summary>
        public bool CanChangeFactNo { get; set; }
        /// <summary>Sale elements are read again from the branch's elements whenever a document's sum changes.</summary>
        public bool ChangeSaleElement { get; set; }
        /// <summary>The order and tracking number columns are shown.</summary>
        public bool ShowRadyabi { get; set; }
        /// <summary>The new-row line of the document grid is at the bottom.</summary>
        public bool NewRoPosition { get; set; }
        /// <summary>A line repeating a good at the same price is added to the existing line.</summary>
        public bool TajmiKalaTekrari { get; set; }
        /// <summary>The branch new documents start with (dbo.Branches).</summary>
        public System.Guid GBranchID { get; set; }
        public string BranchCode { get; set; }
        public string BranchName { get; set; }
    }
}
