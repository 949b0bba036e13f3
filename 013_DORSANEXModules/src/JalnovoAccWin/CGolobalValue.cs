namespace JalnovoAccWin
{
    /// <summary>Session values of the Jalnovo accounting module: the accounting module's own (ArgessAccWin) under this name.</summary>
    public class CGolobalValue : ArgessAccWin.CGolobalValue
    {
        /// <summary>The user's key under this module's name: the session's GUCode.</summary>
        public static System.Guid uCode { get { return DORSANEX.CommonLibrary.CGolobalValue.GUCode; } }

        /// <summary>The company's key, stamped on the customers this module stores.</summary>
        public static System.Guid GCompanyID;

        /// <summary>Set where a mobile number of 11 digits is required for every customer.</summary>
        public static bool CustomerMobile;
    }
}
