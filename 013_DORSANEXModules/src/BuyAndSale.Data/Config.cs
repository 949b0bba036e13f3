namespace BuyAndSale.Data
{
    /// <summary>Connection string of the company database, set at start.</summary>
    public static class Config
    {
        public static string sqlconstr;

        /// <summary>What the module's data classes connect with: sqlconstr, else BuyAndSale.CGolobalValue.sqlconectionString
        /// (the production program hands the module only that one).</summary>
        internal static string ConStr { get { return sqlconstr ?? CGolobalValue.sqlconectionString; } }
    }
}
