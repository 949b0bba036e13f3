/*
 * Holds a goods group's key, code and name as read from dbo.KalaGroup.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>A group of goods (dbo.KalaGroup).</summary>
    public class KalaGroupModel
    {
        public Guid GGroupID { get; set; }
        public string GroupCode { get; set; }
        public string GroupName { get; set; }
    }
}
