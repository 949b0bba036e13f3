/*
 * Passes service standard records between callers and ServiceStandardDAL for insert, read, update
 * and delete, adding no checks of its own. Each call hands null for the connection and
 * transaction, so every DAL call runs on its own, and DatabaseName is forwarded unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Transactions;
using System.Linq;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ServiceStandardBLL
    {
        public ServiceStandardBLL()
        {
        }
        public Guid Insert(DORSANEX.IndustrialAccModel.ServiceStandardModel ServiceStandard, string DatabaseName = "")
        {
                  return ServiceStandardDAL.Insert(ServiceStandard, null, null, DatabaseName);
        }
        public DORSANEX.IndustrialAccModel.ServiceStandardModel Select(DORSANEX.IndustrialAccModel.ServiceStandardModel ServiceStandardModel, string DatabaseName = "")
        {
           
                // Only GServiceStandardId is read from the argument, so the other fields of the
                // passed model play no part. A null model throws NullReferenceException here.
                return ServiceStandardDAL.Select(ServiceStandardModel.GServiceStandardId, null, null, DatabaseName);
          
        }
        public List<DORSANEX.IndustrialAccModel.ServiceStandardModel> SelectAll(string DatabaseName = "")
        {
            return ServiceStandardDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(DORSANEX.IndustrialAccModel.ServiceStandardModel ServiceStandard, string DatabaseName = "")
        {
                    ServiceStandardDAL.Update(ServiceStandard, null, null, DatabaseName);
        }
       
        public void Delete(DORSANEX.IndustrialAccModel.ServiceStandardModel ServiceStandardModel, string DatabaseName = "")
        {
            // Deletes by GServiceStandardId alone, with no lookup for rows that refer to it.
            ServiceStandardDAL.Delete(ServiceStandardModel.GServiceStandardId, null, null, DatabaseName);
        }
      
    }
}
