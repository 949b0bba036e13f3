using System;

namespace DORSANEX.FastReports
{
    /// <summary>Session values the report forms read; the programs set them after login.</summary>
    public static class CGlobalValue
    {
        public static string User_Code = string.Empty;
        public static Guid GuCode;
    }
}
