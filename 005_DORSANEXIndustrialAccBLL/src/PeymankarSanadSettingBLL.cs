/*
 * Forwards settings operations to IndustrialAccDAL.PeymankarSanadSettingDAL with null connection
 * and transaction arguments and the caller's DatabaseName. Insert hands the whole model to the
 * DAL, while Select and Delete pass only GPeymankarSanadSettingId.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObjectAttribute()]
    public class PeymankarSanadSettingBLL
    {
        #region PeymankarSanadSetting
        public PeymankarSanadSettingBLL()
        {
        }
        public System.Guid Insert(PeymankarSanadSettingModel PeymankarSanadSettingModel, string DatabaseName = "")
        {
            // Returns the Guid produced by the DAL; the model is passed as is, with no field
            // checks here.
            return IndustrialAccDAL.PeymankarSanadSettingDAL.Insert(PeymankarSanadSettingModel, null, null, DatabaseName);
        }
        public PeymankarSanadSettingModel Select(PeymankarSanadSettingModel PeymankarSanadSettingModel, string DatabaseName = "")
        {
            // The model is dereferenced without a null check, so a null argument throws
            // NullReferenceException, unlike the guarded Select methods in the sharing classes.
            return IndustrialAccDAL.PeymankarSanadSettingDAL.Select(PeymankarSanadSettingModel.GPeymankarSanadSettingId, null, null, DatabaseName);
        }
        /// <summary>
        /// Returns one PeymankarSanadSettingModel, not a list.
        /// </summary>
        public PeymankarSanadSettingModel SelectAll(string DatabaseName = "")
        {
            return IndustrialAccDAL.PeymankarSanadSettingDAL.SelectAll( null, null, DatabaseName);
        }

        /// <summary>
        /// Only GPeymankarSanadSettingId of the model is sent, and a null model throws before the
        /// DAL is reached.
        /// </summary>
        public void Delete(PeymankarSanadSettingModel PeymankarSanadSettingModel, string DatabaseName = "")
        {
            IndustrialAccDAL.PeymankarSanadSettingDAL.Delete(PeymankarSanadSettingModel.GPeymankarSanadSettingId, null, null, DatabaseName);
        }
        #endregion
    }
}
