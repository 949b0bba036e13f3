/*
 * Business layer for production records: it saves, edits, deletes and reads a production header
 * together with its ingredients, waste items, operators, services, workstations, cost centers,
 * kardex rows and serials. Insert, Update, UpdateCenterBase and Delete each open one connection
 * and one transaction, pass both to every data-access call, commit at the end, and roll back and
 * rethrow on any exception. Insert and Update finish by calling SaveKardex, which rewrites the
 * stock-movement rows. When a contractor or service cost is involved, they also call SaveSanad,
 * which rebuilds the accounting voucher and links it back to the production row. The read and
 * print methods open no transaction and mostly forward to the data layer.
 */
using ArgessAccModel;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Inventory.Data;
using Inventory.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    /// <summary>
    /// DataObjectAttribute from System.ComponentModel marks this class as a data source for
    /// design-time data-binding tools. The class holds no fields, so all state arrives through
    /// method arguments.
    /// </summary>
    [DataObject]
    public class ProductionBLL
    {
        /// <summary>
        /// Has an empty body; nothing has to be set up before any method is called.
        /// </summary>
        public ProductionBLL()
        {
        }

        #region برای تولید
        ///<summary>
        /// افزودن
        ///</summary>
        ///
        public Guid Insert(ProductionModel PM, SaleGlobalValue globalValue, string DatabaseName = "")
        {

            // Starts as Guid.Empty and is only replaced by the id the data layer returns. The
            // method returns this value only after a successful commit.
            Guid GID = new Guid();

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            // BeginTransaction runs outside the try block, so a failure here propagates without
            // the rollback path running.
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // The new production number is fetched for the given financial year inside the
                // same transaction, before the header is written. This lets the header row store
                // it and lets SaveKardex and SaveSanad copy it into OperNo and the voucher
                // description.
                PM.ProductionNo = ProductionDAL.SelectNewCode(PM.FinancialYear, SqlCon, SqlTran, "");
                // The header is inserted first because every child row below is keyed by the id it
                // returns.
                GID = ProductionDAL.Insert(PM, SqlCon, SqlTran, "");
                // Writing the id back onto the model is required because later steps read
                // PM.GProductionId rather than GID, such as the serial calls, the workstation
                // loop, SaveKardex and SaveSanad.
                PM.GProductionId = GID;
                #region seial
                // The serial rows follow the same delete-then-insert sequence as Update, keyed by
                // the production id and the Production operation code.
                SerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                KalaSerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                KalaSerialDAL.Insert(PM.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                // Serial rows are built from the same header KalaSerials list that was just stored
                // through KalaSerialDAL.
                SerialDAL.InsertByKalaSerial(PM.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                #endregion
                foreach (var item in PM.LstProductionIngredients)
                {
                    // Each ingredient field is passed to the data layer individually, with GID as
                    // the parent key; the ingredient item itself is not changed.
                    ProductionIngredientsDAL.Insert(GID, item.GKalaId, item.UsingUnit, item.Charge1, item.Charge2, item.Charge3, item.Amount, item.GInvID,
                                                    item.GKalaSecUnitID, item.SecUnitQuantity, item.UnitPrice, item.SefareshNo, item.RadyabiNo, item.GSaleRequestID,
                                                    item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");

                    // Ingredient serials go only through SerialDAL.InsertByKalaSerial. Unlike the
                    // header and waste items, no KalaSerialDAL.Insert call is made for them.
                    SerialDAL.InsertByKalaSerial(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                }
                // Any operator-loss rows for this production are cleared before the waste loop
                // inserts new ones.
                LossToOperatorDAL.DeleteByGProductionId(GID, SqlCon, SqlTran, "");
                foreach (var item in PM.LstProductionLossProduct)
                {
                    // A waste item still holding Guid.Empty gets a fresh id here, before its
                    // insert. The operator-loss rows below copy this id as their link, so it must
                    // exist first.
                    if (item.GProductionLossProductId == new Guid())
                        item.GProductionLossProductId = Guid.NewGuid();
                    ProductionLossProductDAL.Insert(item.GProductionLossProductId, GID, item.GKalaId, item.Amount, item.GInvID, item.Cost, item.GKalaSecUnitID,
                                                    item.SecUnitQuantity, item.SefareshNo, item.RadyabiNo, item.ProductionLossKindId, item.GSaleRequestID,
                                                    item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                    #region سريال
                    KalaSerialDAL.Insert(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                    SerialDAL.InsertByKalaSerial(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                    #endregion

                    foreach (var item1 in item.LstLossToOperator)
                    {
                        item1.GProductionId = GID;
                        item1.GProductionLossProductId = item.GProductionLossProductId;
                        // A zero loss quantity is stored as 1, and any other value is kept: 0
                        // becomes 1, and 3 stays 3.
                        item1.LossQuantity = item1.LossQuantity == 0 ? 1 : item1.LossQuantity;
                        LossToOperatorDAL.Insert(item1, SqlCon, SqlTran, "");
                    }
                }
                // The operator, service, workstation and kardex loops stamp the parent id onto
                // each item and then insert it, so the models leave with GProductionId set.
                foreach (var item in PM.LstProductionToOperator)
                {
                    item.GProductionID = GID;
                    ProductionToOperatorDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionService)
                {
                    item.GProductionId = GID;
                    ProductionServiceDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionToWorkStation)
                {
                    // This uses PM.GProductionId rather than GID, but both hold the same value
                    // since it was written back right after the header insert.
                    item.GProductionId = PM.GProductionId;
                    ProductionToWorkStationDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionToCenterBase)
                {
                    // Cost-center rows are passed field by field with GID as the parent key; the
                    // items are not modified.
                    ProductionToCenterBaseDAL.Insert(GID, item.GCbId, item.PersonelFunction, item.MachineFunction,
                                                     item.GSaleRequestID, item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                }
                // These kardex rows come from the model as supplied and are stored separately from
                // the stock rows that SaveKardex derives.
                foreach (var item in PM.LstProductionKardex)
                {
                    item.GProductionId = GID;
                    ProductionKardexDAL.Insert(item, SqlCon, SqlTran, "");
                }
                // SaveKardex runs after all child rows are written and inside the same
                // transaction, so stock rows and production rows commit or roll back together.
                SaveKardex(PM, SqlCon, SqlTran, "");
                // A voucher is built only when the production has a contractor flag or at least
                // one service line. Update also does this when a voucher id already exists.
                if (PM.HavePeymankar || PM.LstProductionService.Count > 0)
                    SaveSanad(PM, globalValue, SqlCon, SqlTran, "");

                SqlTran.Commit();
                // The transaction reference is cleared after the commit, so CloseConnection
                // receives null for it.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                // Any exception rolls back every insert made so far, including the voucher and
                // stock rows. The bare throw keeps the original exception and stack trace for the
                // caller.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
            return GID;
        }

        ///<summary>
        /// گزارش
        ///</summary>
        ///
        public ProductionModel Select(ProductionModel productionModel, string DatabaseName = "")
        {

            // The data layer is called with no connection or transaction, and DatabaseName is
            // forwarded as given; only the id on the passed model is used.
            return ProductionDAL.Select(productionModel.GProductionId, null, null, DatabaseName);

        }

        ///<summary>
        /// گزارش
        ///</summary>
        ///
        public List<ProductionModel> SelectAll(bool HavePaymankar, int FinancialYear, Guid GuCode, string DatabaseName = "")
        {

            // Forwards the contractor filter, financial year and GuCode to the data layer without
            // a transaction.
            return ProductionDAL.SelectAll(HavePaymankar, FinancialYear, GuCode, null, null, DatabaseName);

        }

        ///<summary>
        /// ویرایش
        ///</summary>
        ///
        public void Update(ProductionModel PM, SaleGlobalValue globalValue, string DatabaseName = "")
        {

            // Update replaces the whole production: it rewrites the header, deletes every child
            // collection, and then reinserts them from the model in one transaction.
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // The header update keeps the existing GProductionId and production number; no new
                // number is fetched here.
                ProductionDAL.Update(PM, SqlCon, SqlTran, "");
                // Waste rows are deleted here, while their operator-loss rows are deleted later,
                // just before the waste loop reinserts them. Delete removes them in the reverse
                // order.
                ProductionLossProductDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionIngredientsDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToOperatorDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionServiceDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToCenterBaseDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToWorkStationDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                // This clears the model's kardex rows only; SaveKardex later removes and rebuilds
                // the separate stock rows for this operation.
                ProductionKardexDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                #region سريال
                SerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                KalaSerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                KalaSerialDAL.Insert(PM.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                SerialDAL.InsertByKalaSerial(PM.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                #endregion
                foreach (var item in PM.LstProductionIngredients)
                {
                    ProductionIngredientsDAL.Insert(PM.GProductionId, item.GKalaId, item.UsingUnit, item.Charge1, item.Charge2, item.Charge3, item.Amount, item.GInvID,
                                                    item.GKalaSecUnitID, item.SecUnitQuantity, item.UnitPrice, item.SefareshNo, item.RadyabiNo, item.GSaleRequestID,
                                                    item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                    SerialDAL.InsertByKalaSerial(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                }
                LossToOperatorDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                foreach (var item in PM.LstProductionLossProduct)
                {
                    // A waste item without an id gets a new one, while items that already carry an
                    // id keep it across the delete and reinsert.
                    if (item.GProductionLossProductId == new Guid())
                        item.GProductionLossProductId = Guid.NewGuid();
                    ProductionLossProductDAL.Insert(item.GProductionLossProductId, PM.GProductionId, item.GKalaId, item.Amount, item.GInvID, item.Cost, item.GKalaSecUnitID,
                                                    item.SecUnitQuantity, item.SefareshNo, item.RadyabiNo, item.ProductionLossKindId, item.GSaleRequestID,
                                                    item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                    #region سريال
                    KalaSerialDAL.Insert(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                    SerialDAL.InsertByKalaSerial(item.LstKalaSerials, (byte)Operation.Production, PM.GProductionId, SqlCon, SqlTran, "");
                    #endregion

                    foreach (var item1 in item.LstLossToOperator)
                    {
                        item1.GProductionId = PM.GProductionId;
                        item1.GProductionLossProductId = item.GProductionLossProductId;
                        // As in Insert, a zero loss quantity is stored as 1.
                        item1.LossQuantity = item1.LossQuantity == 0 ? 1 : item1.LossQuantity;
                        LossToOperatorDAL.Insert(item1, SqlCon, SqlTran, "");
                    }
                }
                foreach (var item in PM.LstProductionToOperator)
                {
                    item.GProductionID = PM.GProductionId;
                    ProductionToOperatorDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionService)
                {
                    item.GProductionId = PM.GProductionId;
                    ProductionServiceDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionToWorkStation)
                {
                    item.GProductionId = PM.GProductionId;
                    ProductionToWorkStationDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionToCenterBase)
                {
                    ProductionToCenterBaseDAL.Insert(PM.GProductionId, item.GCbId, item.PersonelFunction, item.MachineFunction,
                                                     item.GSaleRequestID, item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionKardex)
                {
                    item.GProductionId = PM.GProductionId;
                    ProductionKardexDAL.Insert(item, SqlCon, SqlTran, "");
                }

                SaveKardex(PM, SqlCon, SqlTran, "");
                // The extra GSanadID test makes SaveSanad run for a production that already has a
                // voucher, even when the contractor flag and the services are now gone. With no
                // service lines, SaveSanad deletes that voucher and sets the production's voucher
                // id to empty.
                if (PM.HavePeymankar || PM.LstProductionService.Count > 0 || PM.GSanadID != Guid.Empty)
                    SaveSanad(PM, globalValue, SqlCon, SqlTran, "");

                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);

            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }

        /// <summary>
        /// Replaces only the cost-center and workstation rows of an existing production in one
        /// transaction. The header, stock rows and voucher are left untouched.
        /// </summary>
        public void UpdateCenterBase(ProductionModel PM, string DatabaseName="")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                
                // Both collections are deleted before either is reinserted, so an empty list on
                // the model leaves the production with no rows of that kind.
                ProductionToCenterBaseDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToWorkStationDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                foreach (var item in PM.LstProductionToWorkStation)
                {
                    item.GProductionId = PM.GProductionId;
                    ProductionToWorkStationDAL.Insert(item, SqlCon, SqlTran, "");
                }
                foreach (var item in PM.LstProductionToCenterBase)
                {
                    ProductionToCenterBaseDAL.Insert(PM.GProductionId, item.GCbId, item.PersonelFunction, item.MachineFunction,
                                                     item.GSaleRequestID, item.CenterProjectId1, item.CenterProjectId2, item.MasrafUnitId, SqlCon, SqlTran, "");
                }
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }

        /// <summary>
        /// حذف
        /// </summary>

        public void Delete(ProductionModel PM, Guid GuCode, string DatabaseName = "")
        {
            // Delete removes the dependent rows, the serials, the stock rows, the kardex rows and
            // the voucher, and removes the production header last.
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Operator-loss rows reference waste items by id, and they are removed before the
                // waste rows themselves.
                LossToOperatorDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionLossProductDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionIngredientsDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToOperatorDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionServiceDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToCenterBaseDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                ProductionToWorkStationDAL.DeleteByGProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                #region سريال
                SerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                KalaSerialDAL.DeleteByOperation(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                // The stock-movement rows that SaveKardex wrote for this operation are removed
                // with the serials, keyed by the production id and the Production operation code.
                SanadKalaData.DeleteSanadKalaByGOperID(PM.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
                #endregion
                ProductionKardexDAL.DeleteByProductionId(PM.GProductionId, SqlCon, SqlTran, "");
                //Delete Sanad
                ArgessAccData.SanadradData.DeleteBySanadID(PM.GSanadID, SqlCon, SqlTran, "");
                // The voucher lines are removed first and then the voucher header, using the
                // voucher id stored on the model and the caller's GuCode.
                ArgessAccData.SanadData.Delete(PM.GSanadID, GuCode, SqlCon, SqlTran, "");
                // The header row goes last, once nothing keyed by its id remains.
                ProductionDAL.Delete(PM.GProductionId, SqlCon, SqlTran, "");
                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
        }

        /// <summary>
        /// Builds the stock-movement rows for one production and replaces any existing rows for
        /// this operation. It must be called inside the caller's transaction. For example, a real
        /// amount of 10, ingredients of 5 and 0, and one waste item of 2 give three rows: incoming
        /// 10, outgoing 5, and incoming 2.
        /// </summary>
        private void SaveKardex(ProductionModel Production, SqlConnection SqlCon, SqlTransaction SqlTran, string DatabaseName = "")
        {
            List<SanadKalaEntity> SanadKalalst = new List<SanadKalaEntity>();
            // One variable is reused, but a new entity is created for each ingredient and waste
            // item, so list entries never share an instance.
            SanadKalaEntity sanadKalaEntity = new SanadKalaEntity();
            sanadKalaEntity.FinancialYear = Production.FinancialYear;
            sanadKalaEntity.GKalaID = Production.GProductId;
            sanadKalaEntity.GInvID = Production.GInvID;
            sanadKalaEntity.GOperID = Production.GProductionId;
            sanadKalaEntity.OperKind = (byte)Operation.Production;
            sanadKalaEntity.OperNo = Production.ProductionNo;
            // The production date goes through AHelper.ToShamsi before it is stored as the
            // operation date; the same call is repeated for every row.
            sanadKalaEntity.OperDate = AHelper.ToShamsi(Production.ProductionDate);
            sanadKalaEntity.RadyabiNo = Production.RadyabiNo;
            sanadKalaEntity.SefareshNo = Production.SefareshNo;
            // The finished product is recorded as incoming stock in its own inventory, with the
            // real amount and its secondary-unit quantity.
            sanadKalaEntity.Varede = Production.RealAmount;
            sanadKalaEntity.Sadere = 0;
            sanadKalaEntity.GKalaSecUnitID = Production.GKalaSecUnitID;
            sanadKalaEntity.SecUnitSadere = 0;
            sanadKalaEntity.SecUnitVarede = Production.SecUnitQuantity;
            // The product row is added only for a positive amount, while ingredients and waste
            // items are skipped only when the amount is exactly zero, so their negative amounts
            // still produce rows.
            if (sanadKalaEntity.Varede > 0) SanadKalalst.Add(sanadKalaEntity);
            foreach (var item in Production.LstProductionIngredients)
            {
                if (item.Amount == 0) continue;
                sanadKalaEntity = new SanadKalaEntity();

                sanadKalaEntity.FinancialYear = Production.FinancialYear;
                sanadKalaEntity.GKalaID = item.GKalaId;
                sanadKalaEntity.GInvID = item.GInvID;
                sanadKalaEntity.GOperID = Production.GProductionId;
                sanadKalaEntity.OperKind = (byte)Operation.Production;
                sanadKalaEntity.OperNo = Production.ProductionNo;
                sanadKalaEntity.OperDate = AHelper.ToShamsi(Production.ProductionDate);
                sanadKalaEntity.RadyabiNo = item.RadyabiNo;
                sanadKalaEntity.SefareshNo = item.SefareshNo;
                // Ingredients leave stock: the amount goes to Sadere and the secondary quantity to
                // SecUnitSadere, with both incoming fields set to zero.
                sanadKalaEntity.Sadere = item.Amount;
                sanadKalaEntity.Varede = 0;
                sanadKalaEntity.GKalaSecUnitID = item.GKalaSecUnitID;
                sanadKalaEntity.SecUnitSadere = item.SecUnitQuantity;
                sanadKalaEntity.SecUnitVarede = 0;
                SanadKalalst.Add(sanadKalaEntity);
            }
            foreach (var item in Production.LstProductionLossProduct)
            {
                if (item.Amount == 0) continue;
                sanadKalaEntity = new SanadKalaEntity();

                sanadKalaEntity.FinancialYear = Production.FinancialYear;
                sanadKalaEntity.GKalaID = item.GKalaId;
                sanadKalaEntity.GInvID = item.GInvID;
                sanadKalaEntity.GOperID = Production.GProductionId;
                sanadKalaEntity.OperKind = (byte)Operation.Production;
                sanadKalaEntity.OperNo = Production.ProductionNo;
                sanadKalaEntity.OperDate = AHelper.ToShamsi(Production.ProductionDate);
                sanadKalaEntity.RadyabiNo = item.RadyabiNo;
                sanadKalaEntity.SefareshNo = item.SefareshNo;
                sanadKalaEntity.Sadere = 0;
                // Waste items re-enter stock as incoming rows in the inventory named on the item.
                sanadKalaEntity.Varede = item.Amount;
                sanadKalaEntity.GKalaSecUnitID = item.GKalaSecUnitID;
                sanadKalaEntity.SecUnitSadere = 0;
                sanadKalaEntity.SecUnitVarede = item.SecUnitQuantity;
                if (item.ProductionLossKindId == (int)ProductionLossKind.Lost)
                {
                    // For waste of kind Lost, the unit price is the cost divided by the quantity. For
                    // example, a cost of 1200 over an amount of 4 gives 300 per unit. The zero
                    // check a few lines up means Amount is never 0 here.
                    sanadKalaEntity.UnitPrice = item.Cost / item.Amount;
                    // For waste kinds other than Lost, UnitPrice and TotalPrice keep the defaults
                    // of a new entity.
                    sanadKalaEntity.TotalPrice = item.Cost;
                }
                SanadKalalst.Add(sanadKalaEntity);
            }
            // Existing rows for this operation are deleted before the new list is inserted, so
            // repeated saves replace them. If every amount was zero, the list is empty and the
            // operation is left with no stock rows.
            SanadKalaData.DeleteSanadKalaByGOperID(Production.GProductionId, (byte)Operation.Production, SqlCon, SqlTran, "");
            SanadKalaData.InsertSanadKala_Guid(SanadKalalst, SqlCon, SqlTran, "");
        }
        /// <summary>
        /// Rebuilds the contractor voucher for a production from its service lines. It then writes
        /// the resulting voucher id, or an empty id, back to the production row and calls a stored
        /// procedure with that id.
        /// </summary>
        private void SaveSanad(ProductionModel Production, SaleGlobalValue globalValue, SqlConnection SqlCon = null, SqlTransaction SqlTran = null, string DatabaseName = "")
        {
            //Delete
            ArgessAccData.SanadradData.DeleteBySanadID(Production.GSanadID, SqlCon, SqlTran, "");

            SanadModel SanadModel = new SanadModel();
            // The voucher keeps the id already stored on the production, which is empty when none
            // has been created yet.
            SanadModel.GSanadID = Production.GSanadID;
            SanadModel.SanadNo = "";
            SanadModel.SanadDate = Production.ShamsiProductionDate;
            SanadModel.SanadDesc = "تولید پیمانکار شماره " + Production.ProductionNo + " توضیحات: " + Production.pDesc;
            SanadModel.OperKind = (byte)Operation.Production;
            SanadModel.GOperID = Production.GProductionId;
            SanadModel.Status = "0";
            SanadModel.FinancialYear = Production.FinancialYear;
            SanadModel.CreatedBy = Production.GCreatedBy;
            SanadModel.CreatedDate = Production.CreatedDate;
            SanadModel.LastUpdatedBy = Production.GLastUpdatedBy;
            SanadModel.LastUpdatedDate = Production.LastUpdatedDate;
            SanadModel.OkBy = new Guid();
            SanadModel.OkDate = "";

            List<SanadradModel> lstSanadrad = new List<SanadradModel>();

            decimal TotalPrice = 0;
            foreach (var item in Production.LstProductionService)
            {
                // TotalPrice is set for each service, not summed across services. A unit price of
                // 250 with a quantity of 4 gives 1000.
                TotalPrice = item.UnitPrice * item.Quantity;
                // Services whose price times quantity is zero or negative produce no voucher
                // lines. The braced block after this check is a plain block that runs for every
                // remaining service.
                if (TotalPrice <= 0) continue;
                {
                    // This debit line posts the service amount to the service's own debit account,
                    // with its sub-detail ids.
                    SanadradModel SanadModelL = new SanadradModel();
                    SanadModelL.GSanadID = SanadModel.GSanadID;
                    SanadModelL.GAccID = item.GDebitAccID;
                    SanadModelL.GSubDetailID = item.GSubDetailID;
                    SanadModelL.GSubDetailID5 = item.GSubDetailID5;
                    SanadModelL.GSubDetailID6 = item.GSubDetailID6;
                    SanadModelL.Debit = TotalPrice;
                    SanadModelL.Credit = 0;
                    SanadModelL.AccKind = (byte)AccKindEnum.NonSpecific;
                    SanadModelL.Description = "تولید پیمانکار شماره " + Production.ProductionNo + " توضیحات: " + item.Description;
                    SanadModelL.GCurrencyTypeID = new Guid();
                    SanadModelL.CurrencyPrice = 0;
                    SanadModelL.CurrencyRate = 0;
                    lstSanadrad.Add(SanadModelL);

                    // The matching credit posts the same amount to the account from
                    // globalValue.GMPardakhtAccCodeID, with the service's contractor id as
                    // sub-detail, so each pair balances. For the 1000 example, that is a debit of
                    // 1000 and a credit of 1000.
                    SanadradModel SanadModelP = new SanadradModel();
                    SanadModelP.GSanadID = SanadModel.GSanadID;
                    SanadModelP.GAccID = globalValue.GMPardakhtAccCodeID;
                    SanadModelP.GSubDetailID = item.GPeymankarID;
                    SanadModelP.GSubDetailID5 = Guid.Empty;
                    SanadModelP.GSubDetailID6 = Guid.Empty;
                    SanadModelP.Debit = 0;
                    SanadModelP.Credit = TotalPrice;
                    SanadModelP.AccKind = (byte)AccKindEnum.NonSpecific;
                    SanadModelP.Description = "تولید پیمانکار شماره " + Production.ProductionNo + " توضیحات: " + item.Description;
                    SanadModelP.GCurrencyTypeID = new Guid();
                    SanadModelP.CurrencyPrice = 0;
                    SanadModelP.CurrencyRate = 0;
                    lstSanadrad.Add(SanadModelP);
                }
                // The same list instance is assigned on each pass of the loop. If there are no
                // services, SanadModel.lstSanadrad is never set, but the insert below is also
                // skipped.
                SanadModel.lstSanadrad = lstSanadrad;
            }


            // This stays Guid.Empty unless a voucher is inserted, so the update below clears the
            // production's voucher link when no lines were produced.
            Guid GSanadID = new Guid();
            if (lstSanadrad.Count > 0)
            {
                // The CheckCredSanad call runs only when AHelper.SystemType is Aplus.Argess, and
                // it runs before the insert.
                if (AHelper.SystemType == Aplus.Argess) ArgessAccData.SanadData.CheckCredSanad(SanadModel, (byte)AccKindEnum.NonSpecific, SqlCon, SqlTran, DatabaseName);
                // The voucher header and the lines attached to the model are saved, and the
                // returned id is kept for the update and the stored procedure call.
                GSanadID = ArgessAccData.SanadData.Insert(SanadModel, SqlCon, SqlTran, DatabaseName);
            }
            else ArgessAccData.SanadData.Delete(SanadModel.GSanadID, Production.GLastUpdatedBy, SqlCon, SqlTran, DatabaseName);
            //update
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, SqlTran, DatabaseName);
            // The voucher id is stored on the production row with a parameterized command that
            // runs on the same connection and transaction.
            SqlCom.CommandText = "UPDATE Production SET GSanadID = @GSanadID WHERE GProductionID = @GProductionID";
            SqlCom.Parameters.AddWithValue("@GProductionID", Production.GProductionId);
            SqlCom.Parameters.AddWithValue("@GSanadID", GSanadID);
            SqlCom.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(SqlCom.Connection, SqlTran);
            //تجمیعی
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, SqlTran, DatabaseName);
            // The stored procedure usp_ConvertTajmieSanadByGuid receives the new voucher id, which
            // is Guid.Empty when the voucher was deleted instead of inserted.
            Cmd.CommandText = "usp_ConvertTajmieSanadByGuid";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            Cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(Cmd.Connection, SqlTran);
        }


        ///<summary>
        /// گزارش
        ///</summary>
        ///
        public List<ProductionModel> SelectAllByDate(bool HavePaymankar, int FinancialYear, Guid GuCode, DateTime FromDate, DateTime ToDate, string DatabaseName = "")
        {
            // Forwards the date range and filters to the data layer without a connection or
            // transaction.
            return ProductionDAL.SelectAllByDate(HavePaymankar, FinancialYear, GuCode, FromDate, ToDate, null, null, DatabaseName);
        }

        public List<ProductionModel> SelectAllWithotQualityControl(int FinancialYear, Guid GuCode, string DatabaseName = "")
        {
            // Forwards the financial year and GuCode to the data layer; the filtering itself
            // happens in SelectAllWithotQualityControl there.
            return ProductionDAL.SelectAllWithotQualityControl(FinancialYear, GuCode, null, null, DatabaseName);
        }

        ///<summary>
        /// گزارش
        ///</summary>
        ///
        public DataSet SelectForPrint(Guid GProductionId, string ProductionDate, string DatabaseName = "")
        {

            // The returned DataSet holds the header table followed by eight child tables, each
            // renamed before it is added. The order is ingredients, waste, cost centers,
            // operators, workstations, services, quality control and kardex.
            DataSet ds = ProductionDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            ds.Tables[0].TableName = "تولید";

            // ProductionDate is passed only to the ingredients query; the other child queries take
            // just the production id.
            DataSet dsdgh = ProductionIngredientsDAL.SelectByDataSet(GProductionId, ProductionDate, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مواد مصرفی";
            // A DataTable can belong to only one DataSet, so a copy is added; the copy keeps the
            // name set on the line before.
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionLossProductDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ضایعات";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToCenterBaseDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مراکز هزینه";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToOperatorDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "اپراتورها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToWorkStationDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ایستگاه کاری";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionServiceDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "سایر هزینه ها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            // This quality-control table appears only in the single-production print; the two
            // batch print methods do not add it.
            dsdgh = ProductionQCDetailDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "کنترل کیفی";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionKardexDAL.SelectByDataSet(GProductionId, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "کاردکس";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            return ds;
        }

        /// <summary>
        /// This batch print takes a string of production ids and builds the same tables as
        /// SelectForPrint, except quality control. Its ingredients come from SelectTajmiByDataSet.
        /// </summary>
        public DataSet SelectForPrint_Tajmi(string ProductionIds, string OperDate, string DatabaseName = "")
        {
            DataSet ds = ProductionDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            ds.Tables[0].TableName = "تولید";

            // This is the only call that differs from SelectForPrint_Dastei, where ingredients
            // come from SelectAllByDataSet.
            DataSet dsdgh = ProductionIngredientsDAL.SelectTajmiByDataSet(ProductionIds, OperDate, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مواد مصرفی";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionLossProductDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ضایعات";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToCenterBaseDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مراکز هزینه";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToOperatorDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "اپراتورها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToWorkStationDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ایستگاه کاری";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionServiceDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "سایر هزینه ها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionKardexDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "کاردکس";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            return ds;
        }

        /// <summary>
        /// Builds the same eight tables as SelectForPrint_Tajmi for a string of production ids, but
        /// ingredients come from ProductionIngredientsDAL.SelectAllByDataSet.
        /// </summary>
        public DataSet SelectForPrint_Dastei(string ProductionIds, string OperDate, string DatabaseName = "")
        {
            DataSet ds = ProductionDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            ds.Tables[0].TableName = "تولید";

            // OperDate is used only by the ingredients query; every other table is selected by the
            // id string alone.
            DataSet dsdgh = ProductionIngredientsDAL.SelectAllByDataSet(ProductionIds, OperDate, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مواد مصرفی";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionLossProductDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ضایعات";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToCenterBaseDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "مراکز هزینه";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToOperatorDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "اپراتورها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionToWorkStationDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "ایستگاه کاری";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionServiceDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "سایر هزینه ها";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            dsdgh = ProductionKardexDAL.SelectAllByDataSet(ProductionIds, null, null, DatabaseName);
            dsdgh.Tables[0].TableName = "کاردکس";
            ds.Tables.Add(dsdgh.Tables[0].Copy());

            return ds;
        }
        #endregion
    }
}
