namespace DORSANEX.FastReports
{
    /// <summary>AloneData registers MasterData only; MasterDetail also registers DetailData.</summary>
    public enum DataMode { AloneData, MasterDetail }
}
