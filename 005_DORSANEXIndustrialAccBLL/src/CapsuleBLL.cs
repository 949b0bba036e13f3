/*
 * Forwards a formula-based capsule lookup to IndustrialAccDAL.CapsuleDAL with null connection and
 * transaction arguments, returning the DAL's list directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccBLL
{
    [System.ComponentModel.DataObjectAttribute()]
    public class CapsuleBLL
    {
        #region Capsule
        
        public CapsuleBLL()
        {
        }

        /// <summary>
        /// GFormulaId is passed through without validation.
        /// </summary>
        public List<CapsuleModel> SelectAllByFormulaId(Guid GFormulaId, string DatabaseName = "")
        {
            return IndustrialAccDAL.CapsuleDAL.SelectAllByFormulaId(GFormulaId, null, null, DatabaseName);
        }

        #endregion
    }
}
