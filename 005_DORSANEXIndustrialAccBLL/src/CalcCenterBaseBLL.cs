/*
 * Thin business-layer wrapper that forwards calls to IndustrialAccDAL.CalcCenterBaseDAL, passing
 * null for its connection and transaction arguments and the caller's DatabaseName unchanged, with
 * no logic of its own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ArgessAccModel;
namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObjectAttribute()]
    public class CalcCenterBaseBLL
    {
        #region CalcCenterBase
        public CalcCenterBaseBLL()
        {
        }
        /// <summary>
        /// Returns the DataSet from the DAL as it comes.
        /// </summary>
        public System.Data.DataSet SelectAllMatrix(string DatabaseName = "")
        {
            return IndustrialAccDAL.CalcCenterBaseDAL.SelectAllMatrix(null, null, DatabaseName);
        }
        /// <summary>
        /// The AccountCodeView list is handed over without checks.
        /// </summary>
        public void FillTempTable_Account(List<AccountCodeView> lstAccount, string DatabaseName = "")
        {
            IndustrialAccDAL.CalcCenterBaseDAL.FillTempTable_Account(lstAccount, null, null, DatabaseName);
        }
        #endregion
    }
}
