/*
 * Keeps a production order, its detail lines, their Takmil records and the linked sale request's
 * status in step. Insert, Update and Delete each take one connection from
 * DorsanexConnectionManager, begin one SqlTransaction and pass cn and sqlTran to every data-layer
 * call, so the whole change commits together, or is rolled back and rethrown with the connection
 * closed. Parents are written before children because each child takes its parent's new id: a
 * detail gets the order id, and each Takmil record gets the id of its row as GOperID. Deletes run
 * the other way, children first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using JalnovoAccModel;
using JalnovoAccModel;
using System.Data.SqlClient;
using BuyAndSale.Data;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionOrderBLL
    {
        public ProductionOrderBLL() { }

        /// <summary>
        /// Returns the order id produced by ProductionOrderDAL.Insert; the empty Guid above is
        /// never returned, because a failure rethrows instead.
        /// </summary>
        public Guid Insert(ProductionOrderModel ProductionOrder, string DatabaseName="")
        {
            Guid _NewCode = new Guid();
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                _NewCode = ProductionOrderDAL.Insert(ProductionOrder,cn,sqlTran);
                foreach(ProductionOrderDetailModel d in ProductionOrder.LstProductionOrderDetail)
                {
                    d.GProductionOrderId = _NewCode;
                    // The new detail id is written back onto d so the Takmil record below can
                    // point at it through GOperID.
                    d.GProductionOrderDetailID = ProductionOrderDetailDAL.Insert(d, cn, sqlTran);

                    d.TakmilDetail.GOperID = d.GProductionOrderDetailID;
                    TakmilDetailDAL.Insert(d.TakmilDetail , cn, sqlTran);

                    // The sale request detail of the same Kala is set to status 4 only when the
                    // order is tied to a sale request.
                    if (ProductionOrder.GSaleRequestID != default(Guid))
                        SaleRequestDetailDAL.UpdateStatusByKala(ProductionOrder.GSaleRequestID, d.GKalaID, 4, decimal.Zero, cn, sqlTran);
                }
                // Runs once after the loop, giving the master of GSaleRequestID status 2 with
                // GCreatedBy; it is not inside the check above, so it also runs when
                // GSaleRequestID is empty.
                SaleRequestMasterDAL.UpdateStatus(ProductionOrder.GSaleRequestID, 2, ProductionOrder.GCreatedBy, "", cn, sqlTran);

                ProductionOrder.MasterTakmilDetail.GOperID = _NewCode;
                TakmilDetailDAL.Insert(ProductionOrder.MasterTakmilDetail, cn, sqlTran);

                sqlTran.Commit();
                // The transaction is cleared after Commit so CloseConnection is handed null rather
                // than a finished transaction; the catch does the same after Rollback.
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }

            return _NewCode;
            
        }

        /// <summary>
        /// Only the key of the given model is used; a null model returns null without calling the
        /// data layer.
        /// </summary>
        public ProductionOrderModel Select(ProductionOrderModel ProductionOrder, string DatabaseName="")
        {
            if (ProductionOrder != null)
                return ProductionOrderDAL.Select(ProductionOrder.GProductionOrderId, null, null, DatabaseName);
            else
                return null;
        }

        public List<ProductionOrderModel> SelectAll(string DatabaseName="")
        {
            return ProductionOrderDAL.SelectAll(0, null, null, DatabaseName);
        }

        /// <summary>
        /// Replaces rather than merges: the order row is updated, all its stored details are
        /// deleted and the listed details inserted again with new ids, and each Takmil record is
        /// deleted and written again.
        /// </summary>
        public void Update(ProductionOrderModel ProductionOrder, string DatabaseName="")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                // This call passes the same connection and transaction as the calls that
                // follow it, so it goes through sqlTran.
                ProductionOrderDAL.Update(ProductionOrder, cn, sqlTran, DatabaseName);
                ProductionOrderDetailDAL.DeleteByGProductionOrderId(ProductionOrder.GProductionOrderId, cn, sqlTran);
                foreach (ProductionOrderDetailModel d in ProductionOrder.LstProductionOrderDetail)
                {
                    // Must run before the insert below overwrites d.GProductionOrderDetailID,
                    // since the old Takmil record is found by the old detail id. Only details
                    // present in the list lose their Takmil records, so the model must carry the
                    // detail ids as they were loaded.
                    TakmilDetailDAL.Delete(d.GProductionOrderDetailID, cn, sqlTran, "");

                    d.GProductionOrderId = ProductionOrder.GProductionOrderId;
                    d.GProductionOrderDetailID = ProductionOrderDetailDAL.Insert(d, cn, sqlTran);

                    d.TakmilDetail.GOperID = d.GProductionOrderDetailID;
                    TakmilDetailDAL.Insert(d.TakmilDetail, cn, sqlTran);

                    if (ProductionOrder.GSaleRequestID != default(Guid))
                        SaleRequestDetailDAL.UpdateStatusByKala(ProductionOrder.GSaleRequestID, d.GKalaID, 4, decimal.Zero, cn, sqlTran);
                }
                SaleRequestMasterDAL.UpdateStatus(ProductionOrder.GSaleRequestID, 2, ProductionOrder.GCreatedBy, "", cn, sqlTran);
                
                // The master Takmil record is keyed by the order id, so it is dropped and
                // rewritten from the current MasterTakmilDetail.
                TakmilDetailDAL.Delete(ProductionOrder.GProductionOrderId, cn, sqlTran, "");
                ProductionOrder.MasterTakmilDetail.GOperID = ProductionOrder.GProductionOrderId;
                TakmilDetailDAL.Insert(ProductionOrder.MasterTakmilDetail, cn, sqlTran);

                sqlTran.Commit();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }
            
        }

        /// <summary>
        /// Expects the model's detail list to hold the stored detail ids, since Takmil records are
        /// removed per listed detail before the detail rows go.
        /// </summary>
        public void Delete(ProductionOrderModel ProductionOrder, string DatabaseName="")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                foreach (ProductionOrderDetailModel d in ProductionOrder.LstProductionOrderDetail)
                {
                    TakmilDetailDAL.Delete(d.GProductionOrderDetailID, cn, sqlTran, "");

                    // Each listed Kala line goes back to RequestStatus.TaeedDarkhast, and after
                    // the loop the master is set to status 1 with Guid.Empty as its user.
                    if (ProductionOrder.GSaleRequestID != default(Guid))
                        SaleRequestDetailDAL.UpdateStatusByKala(ProductionOrder.GSaleRequestID, d.GKalaID, (byte)BuyAndSale.RequestStatus.TaeedDarkhast, decimal.Zero, cn, sqlTran);
                }
                SaleRequestMasterDAL.UpdateStatus(ProductionOrder.GSaleRequestID, 1, Guid.Empty, "", cn, sqlTran);

                TakmilDetailDAL.Delete(ProductionOrder.GProductionOrderId, cn, sqlTran, "");

                // Detail rows are removed before the order row they belong to.
                ProductionOrderDetailDAL.DeleteByGProductionOrderId(ProductionOrder.GProductionOrderId, cn, sqlTran);
                ProductionOrderDAL.Delete(ProductionOrder.GProductionOrderId, cn, sqlTran);
                
                sqlTran.Commit();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
            }
            catch
            {
                sqlTran.Rollback();
                sqlTran = null;
                DorsanexConnectionManager.CloseConnection(cn, sqlTran);
                throw;
            }
        }

    }
}
