/*
 * Pairs a byte type code with its display title as a plain mutable object whose properties read
 * and write private fields without checks.
 */
namespace DORSANEX.IndustrialAccModel
{
    
    public class WorkStationTypeModel
    {
        private byte _WorkStationTypeCode;
        private string _WorkStationTypeTitle;
        public WorkStationTypeModel(){
            
        }
        
        /// <summary>
        /// Casting WorkStationType gives 1 for Industrial and 2 for Contrly, but the setter accepts
        /// any byte from 0 to 255.
        /// </summary>
        public byte WorkStationTypeCode {
            get
            {
                return this._WorkStationTypeCode; 
            }
            set
            {
                this._WorkStationTypeCode=value;
            }
        }
        
        public string WorkStationTypeTitle {
            get
            {
                return this._WorkStationTypeTitle; 
            }
            set
            {
                this._WorkStationTypeTitle=value;
            }
        }
    }
}
