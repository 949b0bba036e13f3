/*
 * Wraps IndustrialAccDAL.CenterBaseSharingDetailDAL for detail rows that pair a GCbID with a
 * cPercent under a master row identified by GCenterBaseSharingMasterId. Each public method
 * forwards to the DAL with null connection and transaction arguments and the caller's
 * DatabaseName. These calls therefore run apart from the transactional batch insert in
 * CenterBaseSharingMasterBLL, which calls the detail DAL directly.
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
    public class CenterBaseSharingDetailBLL
    {
        #region CenterBaseSharingDetail
        public CenterBaseSharingDetailBLL()
        {
        }
        /// <summary>
        /// Links the new row to whatever GCenterBaseSharingMasterId the model carries; that id is
        /// read here, not generated.
        /// </summary>
        public System.Guid Insert(CenterBaseSharingDetailModel centerbasesharingdetailModel, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseSharingDetailDAL.Insert(centerbasesharingdetailModel.GCbID, centerbasesharingdetailModel.cPercent, centerbasesharingdetailModel.GCenterBaseSharingMasterId, null, null, DatabaseName);
        }
        public CenterBaseSharingDetailModel Select(CenterBaseSharingDetailModel centerbasesharingdetailModel, string DatabaseName = "")
        {
            // A null model yields null rather than an exception; Update and Delete have no such
            // guard and throw NullReferenceException on null.
            if(centerbasesharingdetailModel!=null)
             return IndustrialAccDAL.CenterBaseSharingDetailDAL.Select(centerbasesharingdetailModel.GCenterBaseSharingDetailId, null, null, DatabaseName);
            return null;
        }
        /// <summary>
        /// Filters by the parent master id, taking a raw Guid instead of a model.
        /// </summary>
        public List<CenterBaseSharingDetailModel> SelectAll(Guid GCenterBaseSharingMasterId, string DatabaseName = "")
        {
            return IndustrialAccDAL.CenterBaseSharingDetailDAL.SelectAll(GCenterBaseSharingMasterId, null, null, DatabaseName);
        }
        /// <summary>
        /// Passes only the id, GCbID and cPercent to the DAL; no master id is sent.
        /// </summary>
        public void Update(CenterBaseSharingDetailModel centerbasesharingdetailModel, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingDetailDAL.Update(centerbasesharingdetailModel.GCenterBaseSharingDetailId, centerbasesharingdetailModel.GCbID, centerbasesharingdetailModel.cPercent, null, null, DatabaseName);
        }
        private bool CanDelete(CenterBaseSharingDetailModel centerbasesharingdetailModel, string DatabaseName = "")
        {
            return true;
        }
        public void Delete(CenterBaseSharingDetailModel centerbasesharingdetailModel, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingDetailDAL.Delete(centerbasesharingdetailModel.GCenterBaseSharingDetailId, null, null, DatabaseName);
        }

        /// <summary>
        /// Year and months arrive as strings and go to the DAL's DeleteByMonth unparsed, so any
        /// format checking rests with the DAL.
        /// </summary>
        public void DeleteByMonths(string yYear, string Months, string DatabaseName = "")
        {
            IndustrialAccDAL.CenterBaseSharingDetailDAL.DeleteByMonth(yYear, Months, null, null, DatabaseName);
        }
        #endregion
    }
}
