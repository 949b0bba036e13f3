namespace DORSANEX.IndustrialAccModel
{
    /// <summary>A line of a shop (sale) document taken into a stock check beside the stock movements.</summary>
    public class DocumentModel
    {
    }
}
