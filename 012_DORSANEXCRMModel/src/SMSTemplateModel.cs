/*
 * Plain data holder for a message template: its name and text, the action table it points to
 * through GActionTableID, an active flag, and separate SMS and WhatsApp flags.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSTemplateModel
    {
        public Guid GTemplateID { get; set; }
        public Guid GActionTableID { get; set; }
        public string TemplateName { get; set; }
        public string TemplateText { get; set; }
        /// <summary>
        /// This string TemplateId is separate from the Guid key GTemplateID, and nothing here keeps
        /// the two in step.
        /// </summary>
        public string TemplateId { get; set; }
        public bool Active { get; set; }
        public bool SMS { get; set; }
        public bool WhatsApp { get; set; }
    }
}
