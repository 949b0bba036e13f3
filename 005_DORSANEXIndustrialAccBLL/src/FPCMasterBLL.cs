/*
 * Stores a process header and its list of detail operation rows as one unit in a chosen database.
 * Insert, Update and Delete each take a connection from the connection manager, begin a
 * transaction on it and hand both to every DAL call, committing at the end or rolling back and
 * rethrowing on failure. Detail rows are rewritten from the model: rows stored for the master id
 * are deleted and each detail is inserted again under that id, with the returned detail id written
 * back into the model. Select and SelectAll read without a transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]

    public class FPCMasterBLL
    {
        public FPCMasterBLL() { }
        /// <summary>
        /// Returns the id produced by the header insert; the details are inserted under that id, so
        /// the header insert has to run before them.
        /// </summary>
        public Guid Insert(FPCMasterModel FPCMaster, string DatabaseName = "")
        {
            Guid idForReturn = Guid.Empty;
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {

                {
                    idForReturn = FPCMasterDAL.Insert(FPCMaster.DiagramNo, FPCMaster.Title, FPCMaster.GKalaID, FPCMaster.GSaleRequestID, FPCMaster.CenterProjectId1, FPCMaster.CenterProjectId2, FPCMaster.MasrafUnitId, cn, trans);


                    FPCDetailDAL.DeleteByMasterID(idForReturn,cn,trans);
                    // Each detail's master link comes from idForReturn, not from any value on the
                    // detail model, and the detail's GFPCDetailID is overwritten with the id the
                    // insert returns.
                    foreach (FPCDetailModel FPCDetail in FPCMaster.LstFPCDetail)
                    {
                        FPCDetail.GFPCDetailID =FPCDetailDAL.Insert(idForReturn,FPCDetail.OperationNo,FPCDetail.OperationTypeCode,FPCDetail.Description,FPCDetail.GFormulaID,FPCDetail.ExecuteTime,FPCDetail.DisplacmentAmount,FPCDetail.DisplacmentType,FPCDetail.GSaleRequestID, FPCDetail.CenterProjectId1, FPCDetail.CenterProjectId2, FPCDetail.MasrafUnitId, cn, trans);
                    }

                    // Commit comes only after every detail has been inserted, so a caller never
                    // sees a header stored without its details.
                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

                }

            }
            catch
            {

                // Rolling back undoes the header insert and any detail rows already written, then
                // the original exception is rethrown.
                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
            return idForReturn;
        }

        /// <summary>
        /// بازگرداندن مجموع اطلاعات فرایند کالا در قالب موجودیت فرایند کالا
        /// </summary>
        /// <param name="fpcmasterModel"></param>
        /// <returns></returns>
        public FPCMasterModel Select(FPCMasterModel
         fpcmasterModel, string DatabaseName = "")
        {
            // A null model returns null with no database call; otherwise only GFPCMasterID is
            // used.
            if (fpcmasterModel != null)
                return FPCMasterDAL.Select(fpcmasterModel.GFPCMasterID, null, null, DatabaseName);
            return null;
        }

        /// <summary>
        /// بازگرداندن همه ی فرایند کالا
        /// </summary>
        /// <returns></returns>
        public List<FPCMasterModel> SelectAll(string DatabaseName = "")
        {
            return FPCMasterDAL.SelectAll(null, null, DatabaseName);
        }
       
        /// <summary>
        ///ویرایش اطلاعات فرایند کالا
        /// </summary>
        /// <param name="FPCMaster"></param>
        public void Update(FPCMasterModel FPCMaster, string DatabaseName = "")
        {
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                {
                    // The header update and the detail delete-and-reinsert share cn and trans, so
                    // a failing detail insert also reverts the header change and restores the old
                    // detail rows.
                    FPCMasterDAL.Update(FPCMaster.GFPCMasterID, FPCMaster.DiagramNo, FPCMaster.Title, FPCMaster.GKalaID, FPCMaster.GSaleRequestID, FPCMaster.CenterProjectId1, FPCMaster.CenterProjectId2, FPCMaster.MasrafUnitId, cn, trans);
                    // Deleting by master id first means a detail dropped from LstFPCDetail is gone
                    // after commit, and an empty list leaves the master with no details.
                    FPCDetailDAL.DeleteByMasterID(FPCMaster.GFPCMasterID,cn,trans);


                    foreach (FPCDetailModel FPCDetail in FPCMaster.LstFPCDetail)
                    {

                        FPCDetail.GFPCDetailID = FPCDetailDAL.Insert(FPCMaster.GFPCMasterID, FPCDetail.OperationNo, FPCDetail.OperationTypeCode, FPCDetail.Description, FPCDetail.GFormulaID, FPCDetail.ExecuteTime, FPCDetail.DisplacmentAmount, FPCDetail.DisplacmentType, FPCDetail.GSaleRequestID, FPCDetail.CenterProjectId1, FPCDetail.CenterProjectId2, FPCDetail.MasrafUnitId, cn, trans);
                    }
                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                }

            }
            catch
            {

                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
        }
        /// <summary>
        /// حذف فرایند کالا
        /// </summary>
        /// <param name="FPCMaster"></param>
        public void Delete(FPCMasterModel FPCMaster, string DatabaseName = "")
        {
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                {
                    // Details are deleted before the master, child first, inside the same
                    // transaction, so a failure leaves both in place.
                    FPCDetailDAL.DeleteByMasterID(FPCMaster.GFPCMasterID, cn, trans);
                    FPCMasterDAL.Delete(FPCMaster.GFPCMasterID, cn, trans);

                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

                }

            }
            catch
            {

                trans.Rollback();
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }

        }
    }
}
