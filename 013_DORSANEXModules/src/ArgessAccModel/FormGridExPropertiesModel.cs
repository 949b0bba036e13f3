using System;

namespace ArgessAccModel
{
    /// <summary>How a user keeps one column of a grid (dbo.FormGridExProperties), under a template or per form.</summary>
    public class FormGridExPropertiesModel
    {
        public Guid TemplateID { get; set; }
        public string NameSpaceName { get; set; }
        public string FormName { get; set; }
        public string GridExName { get; set; }
        public string ColumnName { get; set; }
        public string ColumnText { get; set; }
        public int ColumnWidth { get; set; }
        public bool ColumnVisible { get; set; }
        public int ColumnPosition { get; set; } = -1;
    }
}
