/*
 * Plain data holders for serial-number ranges and their status lookup. IndSerialRingsModel
 * describes one range by its start number and amount, and links it to a production line through a
 * Guid. It carries the status and line display names next to their keys.
 * IndKalaSerialRingStatusModel pairs a byte status code with its name. Neither class validates or
 * loads anything, and EndNumber is the only computed member.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IndSerialRingsModel
    {
        private Guid _GIndSerialRingsID;
        private int _IndSerialRingsID;
        private long _StartNumber;
        private int _Amount;
        private long _EndNumber;
        private byte _KalaSerialRingStatusCode;
        private Guid _GIndProductionLineID;
        
        public IndSerialRingsModel()
        {
        }

        public Guid GIndSerialRingsID
        {
            get { return _GIndSerialRingsID; }
            set { _GIndSerialRingsID = value; }
        }

        public int IndSerialRingsID
        {
            get { return _IndSerialRingsID; }
            set { _IndSerialRingsID = value; }
        }

        public long StartNumber
        {
            get { return _StartNumber; }
            set { _StartNumber = value; }
        }

        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public long EndNumber
        {
            // The end is worked out on every read rather than taken from the stored field.
            // StartNumber 1000 with Amount 50 gives 1050, so changing either input changes
            // EndNumber at once. Assigning EndNumber does not change what this getter returns.
            get { return _StartNumber + _Amount; }
            set { _EndNumber = value; }
        }

        public byte KalaSerialRingStatusCode
        {
            get { return _KalaSerialRingStatusCode; }
            set { _KalaSerialRingStatusCode = value; }
        }

        /// <summary>
        /// Nothing here keeps this text in step with KalaSerialRingStatusCode, so whoever fills the
        /// model must set both.
        /// </summary>
        public string KalaSerialRingStatusName { get; set; }

        public Guid GIndProductionLineID
        {
            get { return _GIndProductionLineID; }
            set { _GIndProductionLineID = value; }
        }

        public string ProductionLineName { get; set; }
    }

    public class IndKalaSerialRingStatusModel
    {
        private byte _KalaSerialRingStatusCode;
        private string _KalaSerialRingStatusName;

        public IndKalaSerialRingStatusModel()
        {
        }

        public byte KalaSerialRingStatusCode
        {
            get
            {
                return _KalaSerialRingStatusCode;
            }
            set
            {
                _KalaSerialRingStatusCode = value;
            }
        }

        public string KalaSerialRingStatusName
        {
            get
            {
                return _KalaSerialRingStatusName;
            }
            set
            {
                _KalaSerialRingStatusName = value;
            }
        }
    }

}
