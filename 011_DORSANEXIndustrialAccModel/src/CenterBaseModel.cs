/*
 * Holds one center's settings as mutable properties: a Guid and an int id, code, name,
 * description, type and sharing-base codes with their titles, overhead rate and percent, ground
 * level, power and a linked sub-detail. Every property only stores and returns its value, and
 * nothing is validated or derived. Unset numbers therefore read as zero, unset Guids as Guid.Empty
 * and unset strings as null.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class CenterBaseModel
    {
        private int _cbID;
        private string _cbCode;
        private string _cbName;
        private string _cbDesc;
        /// <summary>
        /// Stored as a byte, so the type code ranges from 0 to 255. CenterBaseTypeTitle holds its
        /// title separately and is not filled from this code here.
        /// </summary>
        private byte _CenterBaseTypeCode;
        private decimal _OverheadRate;
        private decimal _GroundLevel;
        private int _Power;
        private byte _SharingBaseCode;

        public CenterBaseModel()
        {

        }

        public Guid GcbID { get; set; }

        public int cbID
        {
            get { return _cbID; }
            set { _cbID = value; }
        }

        public string cbCode
        {
            get { return _cbCode; }
            set { _cbCode = value; }
        }

        public string cbName
        {
            get { return _cbName; }
            set { _cbName = value; }
        }

        public string cbDesc
        {
            get { return _cbDesc; }
            set { _cbDesc = value; }
        }

        public byte CenterBaseTypeCode
        {
            get { return _CenterBaseTypeCode; }
            set { _CenterBaseTypeCode = value; }
        }

        public decimal OverheadRate
        {
            get { return _OverheadRate; }
            set { _OverheadRate = value; }
        }

        public decimal OverheadPercent { get; set; }

        public decimal GroundLevel
        {
            get { return _GroundLevel; }
            set { _GroundLevel = value; }
        }

        public int Power
        {
            get { return _Power; }
            set { _Power = value; }
        }

        public byte SharingBaseCode
        {
            get { return _SharingBaseCode; }
            set { _SharingBaseCode = value; }
        }

        public Guid GSubDetailID { get; set; }

        public int SubDetailID { get; set; }

        public string CenterBaseTypeTitle { get; set; }
        public string SharingBaseTitle { get; set; }

    }
}
