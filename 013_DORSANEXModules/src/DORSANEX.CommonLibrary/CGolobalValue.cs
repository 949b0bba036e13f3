namespace DORSANEX.CommonLibrary
{
    /// <summary>Session values of the logged-in user, set at start. Not static: DORSANEX.CGolobalValue derives
    /// from it, so the programs' bare CGolobalValue reads these same values.</summary>
    public class CGolobalValue
    {
        public static string User_Code;
        public static string User_Name;
        /// <summary>The selected company's name, phone, address and fax (report headers).</summary>
        public static string CompName, CompTel, CompAddress, CompFax;
        public static string CompStaf, FromDate, ToDate, sqlconectionString, sqlcatalog;
        public static byte CompID;
        public static int year;
        /// <summary>The user's key (TUA_User.GuCode), read by getUCodeByID / getUserNameByID.</summary>
        public static System.Guid GUCode;
        /// <summary>The CRM program's name of GUCode.</summary>
        public static System.Guid GUser_ID { get { return GUCode; } set { GUCode = value; } }
        /// <summary>The CRM program's name of User_Code (the login name, TUA_User.uID).</summary>
        public static string User_ID { get { return User_Code; } set { User_Code = value; } }

        /// <summary>Reads the user's name and key from TUA_User of the company database (sqlconectionString).</summary>
        public static void getUCodeByID(string uID)
        {
            GUCode = ReadUser(sqlconectionString, uID, GUCode, out User_Name);
        }

        /// <summary>TUA_User.GuCode (and uName) of login name uID in the database of conStr; notFound when there is
        /// no such user or no conStr (a module not handed its connection yet).</summary>
        public static System.Guid ReadUser(string conStr, string uID, System.Guid notFound, out string uName)
        {
            uName = null;
            if (string.IsNullOrEmpty(conStr)) return notFound;
            var cmd = ModuleConnection.Command(null, null, conStr);
            cmd.CommandText = "SELECT uName, GuCode FROM dbo.TUA_User WHERE uID = @uID";
            cmd.Parameters.AddWithValue("@uID", uID ?? string.Empty);
            foreach (var r in ModuleConnection.Read(cmd, null, r => new { Name = ModuleConnection.Get<string>(r, "uName"), Code = ModuleConnection.Get<System.Guid>(r, "GuCode") }))
            {
                uName = r.Name;
                notFound = r.Code;
            }
            return notFound;
        }

        /// <summary>True when the company has its chart of accounts (dbo.tblCoding); else tells the user and returns false.</summary>
        public static bool HaveACoding()
        {
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.tblCoding";
            int count = System.Convert.ToInt32(cmd.ExecuteScalar());
            ModuleConnection.Close(cmd, null);
            if (count > 0) return true;
            FMessageBox.Show("کدینگ حساب ها تعریف نشده است.");
            return false;
        }

        public static void getUserNameByID(string uID) { getUCodeByID(uID); }

        /// <summary>The user's access string for menu mCode (TUA_GroupMenuAccess.aType through the user's groups);
        /// "00000000" when no group grants it. Character n-1 is "1" where button n is allowed.</summary>
        public static string SetUserAccess(string mCode)
        {
            var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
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
        /// <summary>An amount in Persian words (as dbo.NumberToWordsFa writes it): e.g. "1250" gives هزار و دویست و پنجاه.</summary>
        public static string NumberToString(string number)
        {
            long n = (long)decimal.Parse(number);
            if (n == 0) return "صفر";
            if (n < 0) return "منفی " + NumberToString((-n).ToString());
            string[] units = { "", "یک", "دو", "سه", "چهار", "پنج", "شش", "هفت", "هشت", "نه", "ده", "یازده", "دوازده", "سیزده", "چهارده", "پانزده", "شانزده", "هفده", "هجده", "نوزده" };
            string[] tens = { "", "", "بیست", "سی", "چهل", "پنجاه", "شصت", "هفتاد", "هشتاد", "نود" };
            string[] hundreds = { "", "صد", "دویست", "سیصد", "چهارصد", "پانصد", "ششصد", "هفتصد", "هشتصد", "نهصد" };
            var parts = new System.Collections.Generic.List<string>();
            foreach (var g in new[] { new { V = 1000000000L, N = " میلیارد" }, new { V = 1000000L, N = " میلیون" }, new { V = 1000L, N = " هزار" } })
                if (n >= g.V)
                {
                    parts.Add(g.V == 1000 && n < 2000 ? "هزار" : NumberToString((n / g.V).ToString()) + g.N);
                    n %= g.V;
                }
            if (n >= 100) { parts.Add(hundreds[n / 100]); n %= 100; }
            if (n >= 20) { parts.Add(tens[n / 10]); n %= 10; }
            if (n > 0) parts.Add(units[n]);
            return string.Join(" و ", parts);
        }

        /// <summary>Whether a Shamsi date (yyyy/MM/dd) lies in the session's financial year (FromDate to ToDate); says so when not.</summary>
        public static bool CheckYearDate(string date)
        {
            if (string.CompareOrdinal(date, FromDate) >= 0 && string.CompareOrdinal(date, ToDate) <= 0) return true;
            FMessageBox.Show("تاریخ باید در محدوده سال مالی " + FromDate + " تا " + ToDate + " باشد", "خطا", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }
    }
}
