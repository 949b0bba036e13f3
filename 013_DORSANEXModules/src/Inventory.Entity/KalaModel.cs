using System;

namespace Inventory.Entity
{
    /// <summary>A good (dbo.tblKala) with its stock in a store. Two models are equal when they are the same good (GKalaID),
    /// so a lookup that found nothing equals a new model.</summary>
    public class KalaModel
    {
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        public string FaniNo { get; set; }
        /// <summary>2 is raw material.</summary>
        public byte InvKalaTypeID { get; set; }
        public decimal SCALE { get; set; }
        /// <summary>1 for goods (every row of tblKala).</summary>
        public int GroupID { get; set; }
        /// <summary>The good's group (dbo.KalaGroup).</summary>
        public Guid GGroupID { get; set; }
        public bool Effective { get; set; }
        public bool ExitMojodi { get; set; }
        /// <summary>Stock in the store of the lookup (sum of in less out in dbo.SanadKala of the year).</summary>
        public decimal Amount { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
        /// <summary>The serial found by KalaDAL.SelectKalaBySerial (dbo.Serial.GKalaSerialID).</summary>
        public Guid GSerialID { get; set; }

        public static bool operator ==(KalaModel a, KalaModel b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.GKalaID == b.GKalaID);
        }

        public static bool operator !=(KalaModel a, KalaModel b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj as KalaModel; }

        public override int GetHashCode() { return GKalaID.GetHashCode(); }
    }
}
