namespace SalMaliModel
{
    /// <summary>The version stamp of a year database (dbo.NegareshDB).</summary>
    public class NegareshDBModel
    {
        public string BatchId { get; set; }
    }
}
