/*
 * Links one person to one work station through their Guids. It has its own Guid and int
 * identifiers and carries the empCode, empFamily and empName texts alongside, all as
 * auto-properties with no checks.
 */
namespace DORSANEX.IndustrialAccModel
{
    
    public class WorkStationToPersonsModel
    {
        public WorkStationToPersonsModel(){
            
        }
        
        public System.Guid GWorkStationToPersonsId {
            get;
            set;
        }
        
        public int WorkStationToPersonsId {
            get;
            set;
        }
        
        public System.Guid GPersonId {
            get;
            set;
        }
        
        public System.Guid GWorkStationId {
            get;
            set;
        }

        public string empCode { set; get; }
        public string empFamily { set; get; }
        public string empName { set; get; }
    }
}
