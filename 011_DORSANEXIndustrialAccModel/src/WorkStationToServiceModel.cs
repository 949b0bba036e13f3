/*
 * Links one service to one work station through their Guids, with its own Guid and int
 * identifiers. It also carries the ServiceCode, ServiceName, vahed1 and Barcode texts as
 * auto-properties; strings stay null until set.
 */
namespace DORSANEX.IndustrialAccModel
{
    
    public class WorkStationToServiceModel
    {
        public WorkStationToServiceModel(){
            
        }
        
        public System.Guid GWorkStationToServiceId {
            get;
            set;
        }
        
        public int WorkStationToServiceId {
            get;
            set;
        }
        
        public System.Guid GServiceID {
            get;
            set;
        }
        
        public System.Guid GWorkStationId {
            get;
            set;
        }

        public string ServiceCode { set; get; }
        public string ServiceName { set; get; }
        public string vahed1 { set; get; }
        public string Barcode { set; get; }
    }
}
