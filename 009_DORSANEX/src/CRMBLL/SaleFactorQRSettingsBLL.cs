/*
 * Forwards sale-factor QR settings between callers and SaleFactorQRSettingsDAL, with no
 * transaction opened here. Select and Delete take the record's Guid directly instead of a model.
 * UpdateQRSetting invokes a DAL routine that needs no input from the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using DORSANEX.CRMModel;



namespace DORSANEX.CRMBLL
{
    #region SaleFactorQRSettingsBLL
    [System.ComponentModel.DataObject]
    public class SaleFactorQRSettingsBLL
    {
        #region constructor/...
        public SaleFactorQRSettingsBLL()
        {
        }

        #endregion


        /// <summary>
        /// Returns the Guid from SaleFactorQRSettingsDAL.Insert. An exception propagates unchanged.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.SaleFactorQRSettingsModel model, string DatabaseName = "")
        {
            Guid gResult = Guid.Empty;

            try
            {
                gResult = DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.Insert(model);
            }
            catch
            {
                throw;
            }

            return gResult;
        }


        /// <summary>
        /// Unlike the other lookups here, this takes the Guid itself, so there is no null-model
        /// case.
        /// </summary>
        public DORSANEX.CRMModel.SaleFactorQRSettingsModel Select(Guid gid, string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.Select(gid);
        }


        public List<DORSANEX.CRMModel.SaleFactorQRSettingsModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.SelectAll();
        }


        public void Update(DORSANEX.CRMModel.SaleFactorQRSettingsModel model, string DatabaseName = "")
        {
            try
            {
                DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.Update(model);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the settings row with the given Guid through a single DAL call.
        /// </summary>
        public void Delete(Guid gid, string DatabaseName = "")
        {
            try
            {
                    DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.Delete(gid);
              }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Takes no model. The DAL call receives no arguments, and its effect is decided entirely
        /// by SaleFactorQRSettingsDAL.UpdateQRSetting.
        /// </summary>
        public void UpdateQRSetting( string DatabaseName = "")
        {
            DORSANEX.CRMDAL.SaleFactorQRSettingsDAL.UpdateQRSetting();
        }

    }


    #endregion
}
