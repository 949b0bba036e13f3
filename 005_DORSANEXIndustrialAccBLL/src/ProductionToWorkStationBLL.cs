/*
 * Pass-through to ProductionToWorkStationDAL. Insert hands over the whole model and returns the
 * DAL's Guid, and SelectAllByProductionId returns the rows for one production id. Neither method
 * opens a transaction here; both pass two nulls and DatabaseName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL ;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionToWorkStationBLL
    {
        public ProductionToWorkStationBLL() { }

        public Guid Insert(ProductionToWorkStationModel Pts,string DatabaseName = "") 
        {
            return ProductionToWorkStationDAL.Insert(Pts,null, null,DatabaseName);
        }

        public List<ProductionToWorkStationModel> SelectAllByProductionId(Guid GProductionId, string DatabaseName = "") 
        {
            return ProductionToWorkStationDAL.SelectAllByProductionId(GProductionId,null,
                null, DatabaseName);
        }
    }
}
