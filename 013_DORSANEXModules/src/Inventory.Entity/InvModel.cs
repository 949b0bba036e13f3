/*
 * Holds a store's key, code and name as read from dbo.tblInv.
 */
using System;

namespace Inventory.Entity
{
    /// <summary>A store (dbo.tblInv).</summary>
    public class InvModel
    {
        public Guid GInvID { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
    }
}
