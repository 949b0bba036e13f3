/*
 * Pairs a byte status code with its display name in a mutable holder; neither property validates,
 * and a new instance starts with code 0 and a null name.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class IndSerialRingStatusModel
    {
        private byte _SerialRingStatusCode;
        private string _SerialRingStatusName;

        public IndSerialRingStatusModel()
        {
            
        }
        
        public byte SerialRingStatusCode
        {
            get { return _SerialRingStatusCode; }
            set { _SerialRingStatusCode = value; }
        }
        public string SerialRingStatusName
        {
            get { return _SerialRingStatusName; }
            set { _SerialRingStatusName = value; }
        }

    }
}
