/*
 * Passes production loss-product rows to ProductionLossProductDAL: Insert fills in a key when the
 * caller left it empty and hands the model's fields to the data layer in order, and
 * SelectAllByProductionId lists the rows of one production.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using JalnovoAccModel;
using JalnovoAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionLossProductBLL
    {
        public ProductionLossProductBLL() { }

        public Guid Insert(ProductionLossProductModel PLSP, string DatabaseName="")
        {
            Guid _NewCode = new Guid();
            // new Guid() equals Guid.Empty, so only an unset key gets a fresh Guid here; a key the
            // caller already set is kept as is.
            if (PLSP.GProductionLossProductId == new Guid())
                PLSP.GProductionLossProductId = Guid.NewGuid();
          
            // What Insert returns is the data layer's result, not PLSP's key.
            _NewCode = ProductionLossProductDAL.Insert(PLSP.GProductionLossProductId , PLSP.GProductionId , PLSP.GKalaId , PLSP.Amount , PLSP.GInvID , PLSP.Cost , PLSP.GKalaSecUnitID , PLSP.SecUnitQuantity , PLSP.SefareshNo , PLSP.RadyabiNo , PLSP.ProductionLossKindId , PLSP.GSaleRequestID , PLSP.CenterProjectId1 , PLSP.CenterProjectId2 , PLSP.MasrafUnitId , null , null , DatabaseName);
            return _NewCode;
            
        }
        public List<ProductionLossProductModel> SelectAllByProductionId(Guid GProductionId, string DatabaseName="")
        {
            return ProductionLossProductDAL.SelectAllByProductionId(GProductionId, null, null, DatabaseName);
        }

    }
}
