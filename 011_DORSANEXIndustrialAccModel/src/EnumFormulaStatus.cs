namespace DORSANEX.IndustrialAccModel
{
    /// <summary>FormulaStatusCode of a formula: active (1) or inactive (2).</summary>
    public enum EnumFormulaStatus : byte
    {
        فعال = 1,
        غیر_فعال = 2
    }
}
