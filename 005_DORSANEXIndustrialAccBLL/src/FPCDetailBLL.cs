using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    /// <summary>
    /// Business wrapper for process chart detail rows, using an ambient TransactionScope with null
    /// connection and transaction.
    /// </summary>
    [DataObject]
    public class FPCDetailBLL
    {
        /// <summary>
        /// بازگرداندن مجموع اطلاعات فرایند کالا در قالب موجودیت فرایند کالا
        /// </summary>
        /// <param name="fpcdetailModel"></param>
        /// <returns></returns>
        public FPCDetailModel Select(FPCDetailModel fpcdetailModel,string DatabaseName="")
        {
            // A null model returns null instead of throwing.
            if (fpcdetailModel!=null)
                return FPCDetailDAL.Select(fpcdetailModel.GFPCDetailID, null, null, DatabaseName);
            return null;
        }
        /// <summary>
        /// بازگرداندن همه ی فرایند کالا
        /// </summary>
        /// <returns></returns>
        public List<FPCDetailModel> SelectAll(string DatabaseName = "")
        {
            return FPCDetailDAL.SelectAll(null, null, DatabaseName);
        }
        /// <summary>
        /// ویرایش اطلاعات فرایند کالا
        /// </summary>
        /// <param name="fpcdetailModel"></param>
        public void Update(FPCDetailModel fpcdetailModel,string DatabaseName="")
        {
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    // Unlike FPCMasterDAL inserts, this update does not pass GSaleRequestID, the
                    // project center ids or MasrafUnitId.
                    FPCDetailDAL.Update(fpcdetailModel.GFPCDetailID,fpcdetailModel.GFPCMasterID,fpcdetailModel.OperationNo,fpcdetailModel.OperationTypeCode,fpcdetailModel.Description,fpcdetailModel.GFormulaID,fpcdetailModel.ExecuteTime,fpcdetailModel.DisplacmentAmount,fpcdetailModel.DisplacmentType, null, null, DatabaseName);
                    trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        private bool CanDelete(FPCDetailModel fpcdetailModel,string DatabaseName="")
        {
            return true;
        }
        /// <summary>
        /// حذف فرایند کالا
        /// </summary>
        /// <param name="fpcdetailModel"></param>
        public void Delete(FPCDetailModel fpcdetailModel,string DatabaseName="")
        {
            // بررسی شرایط حذف فرایند کالا و در صورت برقراری حذف می گردد
            if (!CanDelete(fpcdetailModel)) return;

            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    FPCDetailDAL.Delete(fpcdetailModel.GFPCDetailID, null, null, DatabaseName);
                    trans.Complete();
                }

            }
            catch
            {
                throw;
            }
        }
    }
}
