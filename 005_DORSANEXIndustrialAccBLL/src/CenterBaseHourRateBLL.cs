/*
 * Business-layer facade over IndustrialAccDAL.CenterBaseHourRateDAL for hour-rate records keyed by
 * year, month and GCbID. Each method either unpacks the model's fields or takes loose arguments,
 * then calls the DAL. It passes null in the connection and transaction slots, so no caller
 * transaction is shared, and forwards DatabaseName unchanged. The class keeps no state between
 * calls, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObjectAttribute()]
    public class CenterBaseHourRateBLL
    {
        #region CenterBaseHourRate
        public CenterBaseHourRateBLL()
        {
        }
        /// <summary>
        /// Returns the Guid produced by the DAL. GCenterBaseHourRateId on the model is neither read
        /// nor set here. A null model throws NullReferenceException on the first field access.
        /// </summary>
        public System.Guid Insert(CenterBaseHourRateModel Cbhr, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseHourRateDAL.Insert(Cbhr.yYear, Cbhr.Month, Cbhr.GCbID, Cbhr.WageRate, Cbhr.OverheadRate, Cbhr.OverheadPercent, null, null, DatabaseName);
        }

        /// <summary>
        /// Only GCenterBaseHourRateId of the argument is used as the lookup key; its other fields
        /// are ignored.
        /// </summary>
        public CenterBaseHourRateModel Select(CenterBaseHourRateModel CenterBaseHourRate, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseHourRateDAL.Select(CenterBaseHourRate.GCenterBaseHourRateId, null, null, DatabaseName);
        }

        public List<CenterBaseHourRateModel> SelectAll(string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseHourRateDAL.SelectAll( null, null, DatabaseName);
        }

        /// <summary>
        /// Passes the id followed by the same six fields Insert uses, in the same order.
        /// </summary>
        public void Update(CenterBaseHourRateModel Cbhr, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseHourRateDAL.Update(Cbhr.GCenterBaseHourRateId, Cbhr.yYear, Cbhr.Month, Cbhr.GCbID, Cbhr.WageRate, Cbhr.OverheadRate, Cbhr.OverheadPercent, null, null, DatabaseName);
        }

        public void Delete(CenterBaseHourRateModel centerbasehourrateModel, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseHourRateDAL.Delete(centerbasehourrateModel.GCenterBaseHourRateId, null, null, DatabaseName);
        }
        /// <summary>
        /// Month is a byte here, so an int month value needs an explicit cast before calling.
        /// </summary>
        public List<CenterBaseHourRateModel> SelectAllByData(int yYear, byte Month, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseHourRateDAL.SelectAllByData(yYear, Month, null, null, DatabaseName);
        }


        /// <summary>
        /// Month is an int here, while SelectAllByData and InsertUpdate take a byte. A byte widens
        /// to it implicitly, but an int Month has to be cast to call those two.
        /// </summary>
        public List<CenterBaseHourRateModel> CalcAutoHourRate(int yYear, int Month, bool Production, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseHourRateDAL.CalcAutoHourRate(yYear, Month, Production, null, null, DatabaseName);
        }

        /// <summary>
        /// Unlike Insert, this takes loose values and adds SumWork and Price, which the model-based
        /// methods never pass.
        /// </summary>
        public void InsertUpdate(int yYear, byte Month, Guid GCbID, decimal SumWork, decimal Price, decimal WageRate, decimal OverheadRate, decimal OverheadPercent, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseHourRateDAL.InsertUpdate(yYear, Month, GCbID, SumWork, Price, WageRate, OverheadRate, OverheadPercent, null, null, DatabaseName);
        }

        /// <summary>
        /// Takes only the year and month, with no record id.
        /// </summary>
        public void DeleteByMonth(int yYear, int Month, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseHourRateDAL.DeleteByMonth(yYear, Month, null, null, DatabaseName);
        }
        #endregion
    }
}
