namespace SalMaliModel
{
    /// <summary>A financial year of a company (dbo.Years) and the database that holds it.</summary>
    public class YearModel
    {
        public int CompanyID { get; set; }
        public string yYear { get; set; }
        public string DBName { get; set; }
        /// <summary>First and last day of the year (yyyy/MM/dd).</summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
}
