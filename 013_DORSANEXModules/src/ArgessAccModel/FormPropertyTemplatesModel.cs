using System;

namespace ArgessAccModel
{
    /// <summary>A named set of grid column settings of a form for a user (dbo.FormPropertyTemplates).</summary>
    public class FormPropertyTemplatesModel
    {
        public Guid TemplateID { get; set; }
        public string TemplateName { get; set; }
        public Guid GuCode { get; set; }
        public string NameSpaceName { get; set; }
        public string FormName { get; set; }
        public bool IsDefualt { get; set; }
    }
}
