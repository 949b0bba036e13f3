namespace Secretariat
{
    /// <summary>Session values the secretariat screens read: the financial year chosen at start
    /// (DORSANEX.CommonLibrary.CGolobalValue, where the programs set it).</summary>
    public static class CGlobalValue
    {
        public static string FromDate { get { return DORSANEX.CommonLibrary.CGolobalValue.FromDate; } }
        public static string ToDate { get { return DORSANEX.CommonLibrary.CGolobalValue.ToDate; } }
    }
}
