using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for SMS sending settings: the method, API key, user credentials, verify
    /// and bulk URLs, and the line number.
    /// </summary>
    public class SmsSettingsModel
    {
        public Guid SMSSettingId { get; set; }
        public string Method { get; set; }
        public string APIKey { get; set; }
        /// <summary>
        /// This field is typed as the SMSCompany enum, so the provider is held as that enum's
        /// number.
        /// </summary>
        public SMSCompany SmsCompany { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string VerifyUrl { get; set; }
        public string BulkUrl { get; set; }
        public string LineNumber { get; set; }
    }
}
