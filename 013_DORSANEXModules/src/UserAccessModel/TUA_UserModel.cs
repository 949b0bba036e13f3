/*
 * One user row with the five columns TUA_UserDAL selects; GuCode is the key other user tables link
 * by.
 */
using System;

namespace UserAccessModel
{
    /// <summary>A user (dbo.TUA_User).</summary>
    public class TUA_UserModel
    {
        public string uID { get; set; }
        public string uName { get; set; }
        public string uTitle { get; set; }
        public Guid GuCode { get; set; }
        public bool isAdmin { get; set; }
    }
}
