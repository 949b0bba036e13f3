/*
 * Manages the links between work stations and services by passing each call straight to
 * WorkStationToServiceDAL with null connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WorkStationToServiceBLL
    {
        public WorkStationToServiceBLL()
        {
        }
        public Guid Insert(DORSANEX.IndustrialAccModel.WorkStationToServiceModel Wts, string DatabaseName = "")
        {
            // Only GServiceID and GWorkStationId are sent, and the DAL returns the new link id.
            return WorkStationToServiceDAL.Insert(Wts.GServiceID,  Wts.GWorkStationId, null, null, DatabaseName);
        }
       
        public List<DORSANEX.IndustrialAccModel.WorkStationToServiceModel> SelectAll(Guid GWorkStationId, string DatabaseName = "")
        {
            return WorkStationToServiceDAL.SelectAll(GWorkStationId,null, null, DatabaseName);
        }

        public void Delete(DORSANEX.IndustrialAccModel.WorkStationToServiceModel Wts, string DatabaseName = "")
        {
            WorkStationToServiceDAL.Delete(Wts.GWorkStationToServiceId, null, null, DatabaseName);
        }
        public void DeleteByGWorkStationId(DORSANEX.IndustrialAccModel.WorkStationToServiceModel Wts, string DatabaseName = "")
        {
            // Unlike Delete, this reads the model's GWorkStationId rather than its link id, and
            // hands the removal to DeleteByWorkStationId.
            WorkStationToServiceDAL.DeleteByWorkStationId(Wts.GWorkStationId, null, null, DatabaseName);
        }

    }
}
