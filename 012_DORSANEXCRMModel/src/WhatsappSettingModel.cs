using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for WhatsApp sending settings: the method, API key, Url and Sender, keyed
    /// by a Guid.
    /// </summary>
    public class WhatsappSettingModel
    {
        public Guid WhatsappSettingId { get; set; }
        public string Method { get; set; }
        public string APIKey { get; set; }
        public string Url { get; set; }
        public string Sender { get; set; }
    }
}
