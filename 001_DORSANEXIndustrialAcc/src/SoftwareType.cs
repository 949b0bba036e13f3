namespace DORSANEX.IndustrialAcc
{
    /// <summary>The customer edition a screen runs for; some screens show or check fields only in some editions.</summary>
    public enum SoftwareType
    {
        Default,
        Namadpa,
        Normetix,
        Sama,
        Sorena,
        Amargar,
        JalnovoPardaz
    }
}
