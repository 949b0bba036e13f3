namespace BuyAndSale.Data
{
    /// <summary>Connection string of the company database, set at start.</summary>
    public static class Config
    {
        public static string sqlconstr;
    }
}
