/*
 * Maps campaign models to and from CampainDAL by unpacking each model into the DAL's positional
 * parameters. No transaction scope or null check is applied here, so each write is one DAL call
 * and a null model throws when its fields are read.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    #region CampainBLL
    [System.ComponentModel.DataObject]
    public class CampainBLL
    {
        #region constructor/...
        public CampainBLL()
        {
        }

        #endregion


        /// <summary>
        /// Passes thirteen model fields in a fixed order matching CampainDAL.Insert's parameters,
        /// and returns the Guid the DAL produces.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.CampainModel campainModel, string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.CampainDAL.Insert(campainModel.Name,campainModel.GCampainTypeID,campainModel.GCRMPriceListID,campainModel.status,campainModel.AnswerCount,campainModel.Suggest,campainModel.AlmostStartTime,campainModel.AlmostFinishTime,campainModel.RealStartTime,campainModel.RealFinishTime,campainModel.Description,campainModel.CostPishBini,campainModel.Budje);
        }
        /// <summary>
        /// The model must not be null. Only its GCampainID is used for the lookup.
        /// </summary>
        public DORSANEX.CRMModel.CampainModel Select(DORSANEX.CRMModel.CampainModel campainModel, string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.CampainDAL.Select(campainModel.GCampainID);
        }

        public List<DORSANEX.CRMModel.CampainModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.CampainDAL.SelectAll(null, null, DatabaseName);
        }

        /// <summary>
        /// Sends GCampainID first, followed by the same thirteen fields in Insert's order.
        /// </summary>
        public void Update(DORSANEX.CRMModel.CampainModel campainModel, string DatabaseName = "")
        {
            DORSANEX.CRMDAL.CampainDAL.Update(campainModel.GCampainID,campainModel.Name,campainModel.GCampainTypeID,campainModel.GCRMPriceListID,campainModel.status,campainModel.AnswerCount,campainModel.Suggest,campainModel.AlmostStartTime,campainModel.AlmostFinishTime,campainModel.RealStartTime,campainModel.RealFinishTime,campainModel.Description,campainModel.CostPishBini,campainModel.Budje);
        }

        /// <summary>
        /// Deletes by GCampainID. A null model throws before the DAL is reached.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.CampainModel campainModel, string DatabaseName = "")
        {
            DORSANEX.CRMDAL.CampainDAL.Delete(campainModel.GCampainID);
        }

    }
    #endregion
}
