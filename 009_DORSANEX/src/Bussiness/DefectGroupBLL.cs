/*
 * Forwards defect-group records between callers and DefectGroupDAL, and opens no transaction of
 * its own. Each write is a single DAL call whose transactional behaviour belongs to the DAL, and
 * any exception propagates unchanged. Select and Delete identify the row by GDefectGroupID.
 */
using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System.Transactions;

namespace DORSANEX.Bussiness
{
    #region DefectGroupBLL
    [System.ComponentModel.DataObject]
    public class DefectGroupBLL
    {
        #region constructor/...
        public DefectGroupBLL()
        {
        }

        #endregion


        /// <summary>
        /// Returns the Guid from DefectGroupDAL.Insert. On failure nothing is returned and the
        /// exception reaches the caller.
        /// </summary>
        public Guid Insert(DORSANEX.CRMModel.DefectGroupModel crmdefectgroupModel, string DatabaseName = "")
        {
            Guid gResult = new Guid();
            try
            {
                gResult = DORSANEX.CRMDAL.DefectGroupDAL.Insert(crmdefectgroupModel);
            }
            catch
            {
                throw;
            }

            return gResult;
        }
        /// <summary>
        /// A null model returns null without a DAL call.
        /// </summary>
        public DORSANEX.CRMModel.DefectGroupModel Select(DORSANEX.CRMModel.DefectGroupModel crmdefectgroupModel, string DatabaseName = "")
        {
            if (crmdefectgroupModel != null)
                return DORSANEX.CRMDAL.DefectGroupDAL.Select(crmdefectgroupModel.GDefectGroupID);
            else
                return null;
        }


        public List<DORSANEX.CRMModel.DefectGroupModel> SelectAll(string DatabaseName = "")
        {
            return DORSANEX.CRMDAL.DefectGroupDAL.SelectAll();
        }


        public void Update(DORSANEX.CRMModel.DefectGroupModel crmdefectgroupModel, string DatabaseName = "")
        {
            try
            {
                DORSANEX.CRMDAL.DefectGroupDAL.Update(crmdefectgroupModel);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The model must not be null, because its GDefectGroupID is read to pick the row.
        /// </summary>
        public void Delete(DORSANEX.CRMModel.DefectGroupModel crmdefectgroupModel, string DatabaseName = "")
        {
            try
            {
                DORSANEX.CRMDAL.DefectGroupDAL.Delete(crmdefectgroupModel.GDefectGroupID);
            }
            catch
            {
                throw;
            }
        }

    }
    #endregion
}
