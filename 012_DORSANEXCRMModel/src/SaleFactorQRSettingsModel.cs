using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for per-group settings: the group's id, code and name, a Url, an integer
    /// ChCount, and SQL server, user and password strings.
    /// </summary>
    public class SaleFactorQRSettingsModel
    {
        public Guid SaleFactQRSettingID { get; set; }
        public Guid GGroupID { get; set; }
        public string GroupCode { get; set; }
        public string GroupName { get; set; }
        public string Url { get; set; }
        public int ChCount { get; set; }
        public string SQLServer { get; set; }
        public string SQLUser { get; set; }
        public string SQLPass { get; set; }
    }
}
