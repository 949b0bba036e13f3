/*
 * Carries one work station's data as a plain mutable object: an int and a Guid identifier, a type
 * code, code and name, a person count, and a linked machine and production unit referenced by Guid
 * along with their display texts. Every property is a public get/set with no checks or side
 * effects, so values are stored exactly as given and may be set in any order.
 */
namespace DORSANEX.IndustrialAccModel
{
    
    public class WorkStationModel
    {
        /// <summary>
        /// Backing fields start at type defaults (0 for numbers, null for strings) until a setter
        /// runs.
        /// </summary>
        private int _WorkStationId;
        private byte _WorkStationTypeCode;
        private string _WorkStationCode;
        private string _WorkStationName;
        private int _PersonCount;
        public WorkStationModel(){
            
        }

        /// <summary>
        /// This Guid and the int WorkStationId both identify the station, and nothing here keeps
        /// them in step.
        /// </summary>
        public System.Guid GWorkStationId { get; set; }

        public int WorkStationId {
            get
            {
                return this._WorkStationId; 
            }
            set
            {
                this._WorkStationId=value;
            }
        }
        
        /// <summary>
        /// The setter takes any byte from 0 to 255.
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
        
        public string WorkStationCode {
            get
            {
                return this._WorkStationCode; 
            }
            set
            {
                this._WorkStationCode=value;
            }
        }
        
        public string WorkStationName {
            get
            {
                return this._WorkStationName; 
            }
            set
            {
                this._WorkStationName=value;
            }
        }

        public System.Guid GMachineId { get; set; }

        /// <summary>
        /// Stored as given rather than counted from WorkStationToPersonsModel rows, so the two can
        /// disagree, and negative values are accepted.
        /// </summary>
        public int PersonCount {
            get
            {
                return this._PersonCount; 
            }
            set
            {
                this._PersonCount=value;
            }
        }

        public string MachineCode { set; get; }
        public string MachineName { set; get; }
        public string WorkStationTypeTitle { set; get; }
        public System.Guid GProductionUnitID { get; set; }
        private string _ProductionUnitTitle;
        public string ProductionUnitTitle { get { return _ProductionUnitTitle; } set { _ProductionUnitTitle = value; } }
    }
}
