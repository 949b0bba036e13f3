using System;

namespace ArgessAccModel
{
    /// <summary>A cost center or project (dbo.View_CenterProjects) with its sub-detail's code and name.</summary>
    public class CenterProjectModel
    {
        public Guid GID { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }
    }
}
