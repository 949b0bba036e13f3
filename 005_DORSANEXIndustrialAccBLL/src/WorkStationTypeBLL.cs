/*
 * Gives read-only access to work station types. SelectAll forwards to WorkStationTypeDAL with null
 * connection and transaction and the given DatabaseName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WorkStationTypeBLL
    {
        public WorkStationTypeBLL()
        {
        }

        public List<DORSANEX.IndustrialAccModel.WorkStationTypeModel> SelectAll(string DatabaseName = "")
        {
            return WorkStationTypeDAL.SelectAll(null, null, DatabaseName);
        }
      
    }
}
