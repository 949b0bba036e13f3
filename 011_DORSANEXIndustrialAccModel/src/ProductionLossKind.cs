namespace DORSANEX.IndustrialAccModel
{
    /// <summary>Kind of a production's waste line (dbo.ProductionLossKind): Lost is ordinary waste (1); 2 is a by-product.</summary>
    public enum ProductionLossKind : byte
    {
        Lost = 1
    }
}
