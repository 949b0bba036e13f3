/*
 * Thin business layer over ProductionIngredientsDAL: Insert unpacks a ProductionIngredientsModel
 * into the data layer's positional arguments and returns the Guid that comes back, and
 * SelectAllByProductionId lists the rows of one production. Neither method opens a connection or
 * transaction here.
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
    public class ProductionIngredientsBLL
    {
        public ProductionIngredientsBLL() { }

        public Guid Insert(ProductionIngredientsModel PING, string DatabaseName="")
        {
            Guid _NewCode=new Guid();
          
            // No id is made on this side: the empty Guid above is always replaced by the data
            // layer's result, and the two nulls fill the slots where this document's transactional
            // calls pass cn and sqlTran.
            _NewCode = ProductionIngredientsDAL.Insert(PING.GProductionId , PING.GKalaId , PING.UsingUnit , PING.Charge1 , PING.Charge2 , PING.Charge3 , PING.Amount , PING.GInvID , PING.GKalaSecUnitID , PING.SecUnitQuantity , PING.UnitPrice , PING.SefareshNo , PING.RadyabiNo , PING.GSaleRequestID , PING.CenterProjectId1 , PING.CenterProjectId2 , PING.MasrafUnitId , null , null , DatabaseName);
            return _NewCode;
            
        }
        public List<ProductionIngredientsModel> SelectAllByProductionId(Guid GProductionId, string DatabaseName="")
        {
            return ProductionIngredientsDAL.SelectAllByProductionId(GProductionId, null, null, DatabaseName);
        }

    }
}
