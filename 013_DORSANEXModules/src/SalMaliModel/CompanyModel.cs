namespace SalMaliModel
{
    /// <summary>A company of the configuration database (dbo.Company).</summary>
    public class CompanyModel
    {
        public int CompanyID { get; set; }
        public string CompName { get; set; }
    }
}
