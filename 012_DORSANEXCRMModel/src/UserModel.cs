/*
 * Plain data holder for an application user: int uCode and Guid GuCode ids, login id, name, title,
 * a uPW string, active and admin flags, and a PerSheet string.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class UserModel
    {
        public bool isAdmin { get; set; }
        public string PerSheet { get; set; }
        public bool uActive { get; set; }
        public int uCode { get; set; }
        public Guid GuCode { get; set; }
        /// <summary>
        /// uDate is a string, not a DateTime.
        /// </summary>
        public string uDate { get; set; }
        public string uID { get; set; }
        public string uName { get; set; }
        public string uPW { get; set; }
        public string uTitle { get; set; }
    }
}
