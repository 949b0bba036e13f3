/*
 * Records a production quality check with its detail lines and, when the check names a loss
 * product, a matching stock inventory balancing entry and its SanadKala record through the
 * Inventory data layer. Insert, Update and Delete share one connection and SqlTransaction across
 * every call, so the check, its details and the inventory rows commit or roll back together, and
 * any exception is rethrown after rollback. The balancing id is stored on the check through
 * ProductionQCDAL.UpdateInventory, and Update and Delete use that stored id to remove the
 * inventory rows before writing new ones or deleting the check.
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
using System.Data;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionQCBLL
    {
        public ProductionQCBLL() { }

        /// <summary>
        /// Returns the new check id from ProductionQCDAL.Insert; details are inserted after it
        /// because each one takes that id as ProductionQCID.
        /// </summary>
        public Guid Insert(ProductionQCModel ProductionQC, string DatabaseName = "")
        {
            Guid _NewCode = new Guid();

            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();

            try
            {
                _NewCode = ProductionQCDAL.Insert(ProductionQC, cn, sqlTran);
                foreach (ProductionQCDetailModel d in ProductionQC.LstProductionQCDetail)
                {
                    d.ProductionQCID = _NewCode;
                    ProductionQCDetailDAL.Insert(d, cn, sqlTran);
                }
                // The inventory entry is made only when GLossProductID is set; with Guid.Empty the
                // check and details are saved, no balancing row is written and UpdateInventory is
                // not called.
                if (ProductionQC.GLossProductID != Guid.Empty)
                {
                    StockInventoryBalancingModel stockModel = new StockInventoryBalancingModel();
                    stockModel.Amount = ProductionQC.LossAmount;
                    // ProductionQCDate goes through AHelper.ToMiladi before it becomes
                    // DateRegister; the description is a fixed text, and RadyabiNo and SefareshNo
                    // are set to empty strings.
                    stockModel.DateRegister = AHelper.ToMiladi(ProductionQC.ProductionQCDate);
                    stockModel.Description = "تعدیل موجودی کالا بر اساس اعلام کنترل کیفی تولید";
                    stockModel.GInvID = ProductionQC.GInvID;
                    stockModel.GKalaID = ProductionQC.GLossProductID;
                    // InventoryBalancingTypeCode is fixed at 1, and the amount and price come from
                    // the check's LossAmount and LossPrice.
                    stockModel.InventoryBalancingTypeCode = 1;
                    stockModel.Price = ProductionQC.LossPrice;
                    stockModel.RadyabiNo = "";
                    stockModel.SefareshNo = "";
                    // The next balancing number is read under the same sqlTran as the insert that
                    // uses it.
                    stockModel.StockInventoryBalancingNo = Inventory.Data.StockInventoryBalancingDAL.SelectNewCode(cn, sqlTran);
                    stockModel.Vahed1 = ProductionQC.vahed1;

                    // The model's own GStockInventoryBalancingID is passed in and replaced by the
                    // id the insert returns; the other link arguments are passed as Guid.Empty and
                    // decimal.Zero.
                    stockModel.GStockInventoryBalancingID = Inventory.Data.StockInventoryBalancingDAL.Insert(stockModel.GStockInventoryBalancingID, stockModel.StockInventoryBalancingNo,
                        stockModel.DateRegister, stockModel.Amount, stockModel.Price, stockModel.Description, stockModel.RadyabiNo,
                        stockModel.SefareshNo, Guid.Empty, Guid.Empty, stockModel.GInvID,
                        stockModel.GKalaID, Guid.Empty, Guid.Empty,
                        stockModel.InventoryBalancingTypeCode, Guid.Empty, Guid.Empty, Guid.Empty,
                        Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, decimal.Zero,
                        true, ProductionQC.CreatedByName, cn, sqlTran);

                    // UpdateSanadKalaRecord is called with 1 on the filled model only after the
                    // balancing row exists, and its result is kept as GSanadKalaID.
                    stockModel.GSanadKalaID = Inventory.Data.StockInventoryBalancingDAL.UpdateSanadKalaRecord(stockModel, 1, cn, sqlTran);
                    // The new adjustment id is recorded on the check so later updates and deletes can find it.
                    ProductionQC.ProductionQCID = _NewCode;
                    ProductionQC.GStockInventoryBalancingID = stockModel.GStockInventoryBalancingID;
                    ProductionQCDAL.UpdateInventory(ProductionQC, cn, sqlTran);
                }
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

            return _NewCode;

        }

        /// <summary>
        /// A null model gives null; otherwise only ProductionQCID is used as the key.
        /// </summary>
        public ProductionQCModel Select(ProductionQCModel ProductionQC, string DatabaseName = "")
        {
            if (ProductionQC != null)
                return ProductionQCDAL.Select(ProductionQC.ProductionQCID, null, null, DatabaseName);
            else
                return null;
        }

        public List<ProductionQCModel> SelectAll(int FinancialYear, string DatabaseName = "")
        {
            return ProductionQCDAL.SelectAll(FinancialYear, null, null, DatabaseName);

        }
        public DataSet SelectAllByDataSet(int FinancialYear, Guid GuCode, string DatabaseName = "")
        {

            return ProductionQCDAL.SelectAllByDataSet(FinancialYear, null, null, DatabaseName);
        }
        /// <summary>
        /// Rebuilds instead of editing in place: after the check row is updated, all its details
        /// are deleted and the listed ones inserted again, and the old inventory entry is removed
        /// and, if a loss product is still set, created afresh with a new number.
        /// </summary>
        public void Update(ProductionQCModel ProductionQC, string DatabaseName = "")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                ProductionQCDAL.Update(ProductionQC, cn, sqlTran);
                ProductionQCDetailDAL.DeleteByProductionQCID(ProductionQC.ProductionQCID, cn, sqlTran);
                foreach (ProductionQCDetailModel d in ProductionQC.LstProductionQCDetail)
                {
                    d.ProductionQCID = ProductionQC.ProductionQCID;
                    ProductionQCDetailDAL.Insert(d, cn, sqlTran);
                }
                // The SanadKala rows found by GOperID (passing 136) are removed before the
                // balancing row itself, using the balancing id the check carried when loaded.
                Inventory.Data.SanadKalaData.DeleteSanadKalaByGOperID(ProductionQC.GStockInventoryBalancingID, 136, cn, sqlTran);
                Inventory.Data.StockInventoryBalancingDAL.Delete(ProductionQC.GStockInventoryBalancingID, cn, sqlTran);
                // The id is cleared so that, when no loss product is set, UpdateInventory below
                // receives an empty Guid; for example, a check whose loss product was removed is
                // left with no balancing id.
                ProductionQC.GStockInventoryBalancingID = default(Guid);
                if (ProductionQC.GLossProductID != Guid.Empty)
                {
                    StockInventoryBalancingModel stockModel = new StockInventoryBalancingModel();
                    stockModel.Amount = ProductionQC.LossAmount;
                    stockModel.DateRegister = AHelper.ToMiladi(ProductionQC.ProductionQCDate);
                    stockModel.Description = "تعدیل موجودی کالا بر اساس اعلام کنترل کیفی تولید";
                    stockModel.GInvID = ProductionQC.GInvID;
                    stockModel.GKalaID = ProductionQC.GLossProductID;
                    stockModel.InventoryBalancingTypeCode = 1;
                    stockModel.Price = ProductionQC.LossPrice;
                    stockModel.RadyabiNo = "";
                    stockModel.SefareshNo = "";
                    stockModel.StockInventoryBalancingNo = Inventory.Data.StockInventoryBalancingDAL.SelectNewCode(cn, sqlTran);
                    stockModel.Vahed1 = ProductionQC.vahed1;
                    stockModel.GStockInventoryBalancingID = Inventory.Data.StockInventoryBalancingDAL.Insert(stockModel.GStockInventoryBalancingID, stockModel.StockInventoryBalancingNo,
                        stockModel.DateRegister, stockModel.Amount, stockModel.Price, stockModel.Description, stockModel.RadyabiNo,
                        stockModel.SefareshNo, Guid.Empty, Guid.Empty, stockModel.GInvID,
                        stockModel.GKalaID, Guid.Empty, Guid.Empty,
                        stockModel.InventoryBalancingTypeCode, Guid.Empty, Guid.Empty, Guid.Empty,
                        Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, decimal.Zero,
                        true, ProductionQC.CreatedByName, cn, sqlTran);
                    stockModel.GSanadKalaID = Inventory.Data.StockInventoryBalancingDAL.UpdateSanadKalaRecord(stockModel, 1, cn, sqlTran);
                    ProductionQC.GStockInventoryBalancingID = stockModel.GStockInventoryBalancingID;
                }
                // Runs outside the if, so UpdateInventory always receives either the new balancing
                // id or the cleared one.
                ProductionQCDAL.UpdateInventory(ProductionQC, cn, sqlTran);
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
        /// Inventory rows go first, then details, then the check, each removed by ids carried on
        /// the given model, so the model must hold the stored GStockInventoryBalancingID and
        /// ProductionQCID.
        /// </summary>
        public void Delete(ProductionQCModel ProductionQC, string DatabaseName = "")
        {
            SqlConnection cn = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction sqlTran = cn.BeginTransaction();
            try
            {
                Inventory.Data.SanadKalaData.DeleteSanadKalaByGOperID(ProductionQC.GStockInventoryBalancingID, 136, cn, sqlTran);
                Inventory.Data.StockInventoryBalancingDAL.Delete(ProductionQC.GStockInventoryBalancingID, cn, sqlTran);
                ProductionQCDetailDAL.DeleteByProductionQCID(ProductionQC.ProductionQCID, cn, sqlTran);
                ProductionQCDAL.Delete(ProductionQC.ProductionQCID, cn, sqlTran);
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
