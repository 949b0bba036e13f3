namespace SalMaliModel
{
    /// <summary>A company of the configuration database (dbo.Company).</summary>
    public class CompanyModel
    {
        public int CompanyID { get; set; }
        public string CompName { get; set; }
        /// <summary>Manager's name, phone, fax and address (report headers).</summary>
        public string CompStaf { get; set; }
        public string CompTel { get; set; }
        public string CompFax { get; set; }
        public string CompAdress { get; set; }
    }
}
