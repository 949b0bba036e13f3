using System;

namespace DORSANEX.CRM.Model
{
    /// <summary>A user under a CRM manager (dbo.TUA_ChildUser) with what the manager may do with his records.</summary>
    public class CRMChildUserModel
    {
        public Guid ParentGuCode { get; set; }
        public Guid GuCode { get; set; }
        public string uName { get; set; }
        public string uTitle { get; set; }
        public bool CanMakeTask { get; set; }
        public bool CanView { get; set; }
        public bool CanEdit { get; set; }
        public bool CanDelete { get; set; }
    }
}
