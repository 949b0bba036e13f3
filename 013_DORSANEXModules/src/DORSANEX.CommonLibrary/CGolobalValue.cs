namespace DORSANEX.CommonLibrary
{
    /// <summary>Session values of the logged-in user, set at start.</summary>
    public static class CGolobalValue
    {
        public static string User_Code;
        public static string User_Name;

        /// <summary>The user's access string for menu mCode (TUA_GroupMenuAccess.aType through the user's groups);
        /// "00000000" when no group grants it. Character n-1 is "1" where button n is allowed.</summary>
        public static string SetUserAccess(string mCode)
        {
            var cmd = ModuleConnection.Command(null, null);
            try
            {
                cmd.CommandText = @"SELECT dbo.TUA_GroupMenuAccess.aType FROM dbo.TUA_GroupMenuAccess INNER JOIN dbo.TUA_GroupUser
    ON dbo.TUA_GroupMenuAccess.gCode = dbo.TUA_GroupUser.gCode WHERE dbo.TUA_GroupMenuAccess.mCode = @mCode AND dbo.TUA_GroupUser.uID = @uID";
                cmd.Parameters.AddWithValue("@mCode", mCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@uID", User_Code ?? string.Empty);
                object access = cmd.ExecuteScalar();
                return access == null ? "00000000" : access.ToString();
            }
            finally { ModuleConnection.Close(cmd, null); }
        }
    }
}
