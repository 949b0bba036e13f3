/*
 * Saves, reads and deletes CRM service invoices, and on save keeps a linked stock issue voucher
 * and a linked accounting voucher in step with the invoice. Insert_Update runs in one SQL
 * transaction: it inserts or updates the header row, replaces all child rows, rebuilds the order
 * stock record and its inventory ledger entries for goods rows, builds accounting voucher lines
 * from detail prices and sale elements, and finally writes the new voucher IDs back to the header.
 * Delete removes the same set of rows, keyed by the IDs that Insert_Update wrote back, in a single
 * transaction. Both methods take a connection from DorsanexConnectionManager and begin a
 * transaction on it. Both then either commit and close, or roll back, close and rethrow. Select
 * and SelectAll only pass through to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BuyAndSale.Entity;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using BuyAndSale.Data;
using ArgessAccData;
using System.Transactions;
using ArgessAccModel;
using System.Data.SqlClient;
using Inventory.Data;
using Inventory.Entity;
using System.ComponentModel;
using System.Data;

namespace DORSANEX.CRMBLL
{
    /// <summary>
    /// DataObject(true) from System.ComponentModel marks the class for design-time data source
    /// binding; the class holds no fields, so any instance behaves the same as any other.
    /// </summary>
    [DataObject(true)]
    public class CRMFactorServiceBLL
    {
        #region Constructor
        /// <summary>
        /// Construct
        /// </summary>
        public CRMFactorServiceBLL()
        {
        }
        #endregion

        /// <summary>
        /// A null argument yields a new empty model rather than null; otherwise only
        /// GCRMFactorServiceID of the argument is used, and the DAL is called with null connection
        /// and transaction, outside any transaction here.
        /// </summary>
        public CRMFactorServiceModel Select(CRMFactorServiceModel CRMFactorServiceModel, string DatabaseName = "")
        {
            CRMFactorServiceModel Result = new CRMFactorServiceModel();
            if (CRMFactorServiceModel != null)
                Result = CRMFactorServiceDAL.Select(CRMFactorServiceModel.GCRMFactorServiceID, null, null, "");

            return Result;
        }
        /// <summary>
        /// Returns the invoices the DAL finds for the given accounting year.
        /// </summary>
        public List<CRMFactorServiceModel> SelectAll(int accYear, string DatabaseName = "")
        {
            return CRMFactorServiceDAL.SelectAll(accYear, null, null, "");
        }

        public DataSet SelectAllByDataSet(int accYear, string DatabaseName = "")
        {
            return null;
        }

        private bool CanDelete(CRMFactorServiceModel CRMFactorServiceModel, string DatabaseName = "")
        {
            return true;
        }

        /// <summary>
        /// Expects GOrderStockID, GSanadID and GCRMFactorServiceID already set on the model, as
        /// Insert_Update writes them back; all deletes commit together or not at all.
        /// </summary>
        public void Delete(CRMFactorServiceModel CRMFactorService, Guid GuCode, string DatabaseName = "")
        {
            if (!CanDelete(CRMFactorService, ""))
                return;
            SqlConnection cnn = DorsanexConnectionManager.GetConnection("");
            // BeginTransaction runs before the try block, so a failure here propagates without
            // reaching the rollback below.
            SqlTransaction trans = cnn.BeginTransaction();
            try
            {
                // Serials and inventory ledger entries are keyed by the order stock ID plus
                // OperationType.CRMFactorService, the same key Insert_Update uses when it writes
                // them.
                SerialDAL.DeleteByOperation(CRMFactorService.GOrderStockID, Convert.ToByte(OperationType.CRMFactorService), cnn, trans, DatabaseName);
                SanadKalaData.DeleteSanadKalaByGOperID(CRMFactorService.GOrderStockID, Convert.ToByte(OperationType.CRMFactorService), cnn, trans, DatabaseName);
                // Stock items are removed before their order stock header.
                OrderStockItemsDAL.DeleteByGOrderStockID(CRMFactorService.GOrderStockID, cnn, trans, DatabaseName);
                OrderStockDAL.Delete(CRMFactorService.GOrderStockID, GuCode, cnn, trans, DatabaseName);
                OrderStockToSanadradModel ositem = OrderStockToSanadradDAL.SelectByGOrderStockID(CRMFactorService.GOrderStockID, cnn, trans, DatabaseName);
                // The accounting voucher is removed both by its own ID and by its operation link
                // (invoice ID with OperationType.CRMFactor), which is how Insert_Update tags the
                // voucher it creates.
                SanadData.Delete(CRMFactorService.GSanadID, GuCode, cnn, trans, DatabaseName);
                SanadData.DeleteByGOperId(CRMFactorService.GCRMFactorServiceID, Convert.ToByte(OperationType.CRMFactor), GuCode, cnn, trans, DatabaseName);
                // Detail elements go first, then details, then the header row, so children are
                // removed before the rows they point to.
                CRMFactorServiceElementDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                CRMFactorServiceDetailElementDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                CRMFactorServiceDetailDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                CRMFactorServiceDAL.Delete(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                trans.Commit();
                trans = null;
                DorsanexConnectionManager.CloseConnection(cnn, trans);
            }
            catch
            {
                // Rollback undoes every delete above; the connection is closed and the original
                // exception is rethrown with its stack trace kept.
                trans.Rollback();
                trans = null;
                DorsanexConnectionManager.CloseConnection(cnn, trans);
                throw;
            }
        }
        /// <summary>
        /// Returns the same model instance it was given, with GCRMFactorServiceID, GSanadID and
        /// GOrderStockID filled in. LstCRMFactorServiceDetail must hold at least one row, and every
        /// list iterated here must be non-null. globalValue supplies the service income account,
        /// its subdetails and the branch option.
        /// </summary>
        public CRMFactorServiceModel Insert_Update(CRMFactorServiceModel CRMFactorService, SaleGlobalValue globalValue, Guid GuCode, string DatabaseName = "")
        {
            SqlConnection cnn = DorsanexConnectionManager.GetConnection("");
            SqlTransaction trans = cnn.BeginTransaction();
            try
            {
                Guid tempGroupContractteyinId = CRMFactorService.GCRMFactorServiceID;
                // An empty Guid marks a new invoice; the ID returned by Insert is stored on the
                // model before any child row needs it.
                if (tempGroupContractteyinId == new Guid())
                    CRMFactorService.GCRMFactorServiceID = CRMFactorServiceDAL.Insert(CRMFactorService, cnn, trans, DatabaseName);
                else
                    CRMFactorServiceDAL.Update(CRMFactorService, cnn, trans, DatabaseName);


                //حذف آیتم‌های‌ قبلی در صدور مجدد
                // Child rows are always deleted and then re-inserted, so the saved rows match the
                // lists in the model exactly.
                CRMFactorServiceElementDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                CRMFactorServiceDetailElementDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);
                CRMFactorServiceDetailDAL.DeleteByGCRMFactorServiceID(CRMFactorService.GCRMFactorServiceID, cnn, trans, DatabaseName);

                // Only an ElementPrice of exactly zero is skipped; negative amounts are stored.
                foreach (CRMFactorServiceElementModel item in CRMFactorService.LstCRMFactorServiceElement)
                {
                    //اگر مبلغ صفر باشد ذخیره نمی‌شود
                    if (item.ElementPrice == 0)
                        continue;

                    item.GCRMFactorServiceID = CRMFactorService.GCRMFactorServiceID;
                    item.GCRMFactorServiceElementID = CRMFactorServiceElementDAL.Insert(item, cnn, trans, DatabaseName);
                }



                // Details with zero or negative Quantity are not stored, and neither are their
                // elements, but they stay in LstCRMFactorServiceDetail and are still counted by
                // the voucher loops further down.
                foreach (CRMFactorServiceDetailModel item in CRMFactorService.LstCRMFactorServiceDetail)
                {
                    //اگر مبلغ صفر باشد ذخیره نمی‌شود
                    if (item.Quantity <= 0)
                        continue;

                    item.GCRMFactorServiceID = CRMFactorService.GCRMFactorServiceID;
                    // The detail is inserted first because its elements take the ID returned here.
                    item.GCRMFactorServiceDetailID = CRMFactorServiceDetailDAL.Insert(item, cnn, trans, DatabaseName);


                    // ListCRMFactorServiceElementModel3 and ListCRMFactorServiceElementModel4 go
                    // into the same table; the voucher code below adds Model3 amounts and
                    // subtracts Model4 amounts.
                    foreach (CRMFactorServiceDetailElementModel item2 in item.ListCRMFactorServiceElementModel3)
                    {
                        //اگر مبلغ صفر باشد ذخیره نمی‌شود
                        if (item2.ElementPrice == 0)
                            continue;

                        item2.GCRMFactorServiceDetailID = item.GCRMFactorServiceDetailID;
                        item2.GCRMFactorServiceID = item.GCRMFactorServiceID;
                        item2.GCRMFactorServiceDetailElementID = CRMFactorServiceDetailElementDAL.Insert(item2, cnn, trans, DatabaseName);
                    }
                    foreach (CRMFactorServiceDetailElementModel item3 in item.ListCRMFactorServiceElementModel4)
                    {
                        //اگر مبلغ صفر باشد ذخیره نمی‌شود
                        if (item3.ElementPrice == 0)
                            continue;

                        item3.GCRMFactorServiceDetailID = item.GCRMFactorServiceDetailID;
                        item3.GCRMFactorServiceID = item.GCRMFactorServiceID;
                        item3.GCRMFactorServiceDetailElementID = CRMFactorServiceDetailElementDAL.Insert(item3, cnn, trans, DatabaseName);
                    }
                }

                #region  تعریف حواله

                OrderStockToSanadradModel objOSItem = OrderStockToSanadradDAL.SelectByGOrderStockID(CRMFactorService.GOrderStockID, cnn, trans, DatabaseName);
                OrderStockModel objOrderStock = new OrderStockModel();
                Guid tempBimeGSanadID = CRMFactorService.GOrderStockID;
                // An existing order stock record is loaded when the invoice links one; with no
                // link or no row found, a new model with an empty ID is used.
                if (tempBimeGSanadID != new Guid())
                {
                    objOrderStock = OrderStockDAL.Select(CRMFactorService.GOrderStockID, cnn, trans, DatabaseName);
                    if (objOrderStock == null)
                        objOrderStock = new OrderStockModel();
                }
                // A number is drawn only for a new record, per AccYear, so a re-save keeps its
                // original number.
                if (objOrderStock.GOrderStockID == new Guid())
                    objOrderStock.OrderStockNo = OrderStockDAL.GetNextNo(CRMFactorService.AccYear, cnn, trans, DatabaseName);
                objOrderStock.CreatedDate = CRMFactorService.CreatedDate;
                objOrderStock.AtfNo = CRMFactorService.CRMFactorServiceNo;
                objOrderStock.FinalStatusCode = Convert.ToByte(1);
                objOrderStock.FinancialYear = CRMFactorService.AccYear;
                objOrderStock.GCreatedBy = CRMFactorService.GCreatedBy;
                // The store comes from the first detail row; an empty detail list throws here, and
                // the catch rolls everything back.
                objOrderStock.GInvID = CRMFactorService.LstCRMFactorServiceDetail[0].GInvID;
                objOrderStock.GLastUpdatedBy = CRMFactorService.GLastUpdatedBy;
                objOrderStock.OrderKindCode = Convert.ToByte(OrderKindCode.OrderedCRMFactor);
                objOrderStock.GTafzilID = CRMFactorService.GSubDetailID;
                objOrderStock.LastUpdatedDate = CRMFactorService.LastUpdatedDate;
                objOrderStock.OrderStockDate = CRMFactorService.CRMFactorServiceDate;
                objOrderStock.OrderStockDesc = "فاکتور سرویس شماره " + CRMFactorService.CRMFactorServiceNo;
                objOrderStock.OrderStockDesc1 = CRMFactorService.CRMFactorServiceDescript1;
                objOrderStock.OrderStockDesc2 = CRMFactorService.CRMFactorServiceDescript2;
                objOrderStock.OrderStockDesc3 = CRMFactorService.CRMFactorServiceDescript3;
                objOrderStock.OrderStockDesc4 = CRMFactorService.CRMFactorServiceDescript4;
                objOrderStock.OrderStockDesc5 = CRMFactorService.CRMFactorServiceDescript5;
                objOrderStock.RegDate = CRMFactorService.CreatedDate;
                objOrderStock.OkDate = "";
                objOrderStock.uName = CRMFactorService.CreatedByName;
                objOrderStock.TahvilGirande = "";
                objOrderStock.TahvilDahande = "";
                objOrderStock.OrderStockTime = "";
                objOrderStock.CreateBySaleFactor = true;

                //نتیجه جستجوی گروهها
                bool hasGoods = false;
                // hasGoods becomes true as soon as one detail has GroupId 1; the loop stops at the
                // first match.
                foreach (var item in CRMFactorService.LstCRMFactorServiceDetail)
                {
                    if (item.GroupId == 1)
                    {
                        hasGoods = true;
                        break;
                    }
                }



                List<SanadKalaEntity> items = new List<SanadKalaEntity>();
                // Old stock items are cleared before any rebuild; for a record not yet inserted
                // this ID is still the empty Guid.
                OrderStockItemsDAL.DeleteByGOrderStockID(objOrderStock.GOrderStockID, cnn, trans, DatabaseName);
                if (hasGoods)
                {

                    Guid tempOrderStockID = objOrderStock.GOrderStockID;
                    // The header is inserted or updated only when goods are present, and a new ID
                    // is assigned before the items reference it.
                    if (tempOrderStockID == new Guid())
                        objOrderStock.GOrderStockID = OrderStockDAL.Insert(objOrderStock, cnn, trans, DatabaseName);
                    else
                        OrderStockDAL.Update(objOrderStock, cnn, trans, DatabaseName);

                    foreach (var item in CRMFactorService.LstCRMFactorServiceDetail)
                    {
                        // Only GroupId 0 rows are skipped, so every non-zero group gets a stock
                        // item, while hasGoods only looks for 1; Quantity and HasWarranty are not
                        // checked here.
                        if (item.GroupId == 0)
                            continue;
                        OrderStockItemsModel objOSItems = new OrderStockItemsModel();
                        objOSItems.GOrderStockID = objOrderStock.GOrderStockID;
                        objOSItems.GSubDetailID = objOrderStock.GTafzilID;
                        objOSItems.GKalaID = item.GServiceID;
                        objOSItems.Quantityv1 = item.Quantity;
                        objOSItems.QualityCode = 1;
                        // Stock items carry no price; IsAward is true exactly when the detail's
                        // UnitPrice is zero.
                        objOSItems.UnitPrice = 0;
                        objOSItems.RadyabiNo = item.RadyabiNo;
                        objOSItems.SefareshNo = item.SefareshNo;
                        objOSItems.GKalaSecUnitID = item.GKalaSecUnitID;
                        objOSItems.SecUnitQuantity = item.SecUnitQuantity;

                        objOSItems.IsAward = false;
                        if (item.UnitPrice == 0)
                            objOSItems.IsAward = true;



                        OrderStockItemsDAL.Insert(objOSItems, cnn, trans, DatabaseName);




                        // Each stock item is mirrored by an inventory ledger entry that records
                        // the quantity as outgoing (Sadere) with Varede zero, keyed by the order
                        // stock ID and OperationType.CRMFactorService.
                        SanadKalaEntity it = new SanadKalaEntity();
                        it.FinancialYear = objOrderStock.FinancialYear;
                        it.GCompanyID = CRMFactorService.GCompanyID;
                        it.GInvID = objOrderStock.GInvID;
                        it.GKalaID = item.GServiceID;
                        it.OperDate = objOrderStock.OrderStockDate;
                        it.GOperID = objOrderStock.GOrderStockID;
                        it.OperKind = Convert.ToByte(OperationType.CRMFactorService);
                        it.OperNo = objOrderStock.OrderStockNo;
                        it.OtherCost = 0;
                        it.RadyabiNo = item.RadyabiNo;
                        it.Sadere = item.Quantity;
                        it.SefareshNo = item.SefareshNo;
                        it.UnitPrice = 0;
                        it.Varede = 0;
                        it.IsAward = objOSItems.IsAward;
                        it.GKalaSecUnitID = item.GKalaSecUnitID;
                        it.SecUnitSadere = item.SecUnitQuantity;
                        it.SecUnitVarede = 0;
                        items.Add(it);
                    }

                }
                else
                {
                    // With no goods rows the header is deleted; its items were already removed
                    // above.
                    OrderStockDAL.Delete(objOrderStock.GOrderStockID, GuCode, cnn, trans, DatabaseName);
                }



                // Delete then insert, so a re-save replaces the ledger entries rather than adding
                // to them; with no goods only the delete runs.
                SanadKalaData.DeleteSanadKalaByGOperID(objOrderStock.GOrderStockID, Convert.ToByte(OperationType.CRMFactorService), cnn, trans, DatabaseName);
                if (hasGoods)
                    SanadKalaData.InsertSanadKala_Guid(items, cnn, trans, DatabaseName);

                // The voucher header is loaded when the invoice already links one; lstSanadrad is
                // set to a new list below, so its rows are always rebuilt from scratch.
                SanadModel objSanad = new SanadModel();
                Guid tempSanadID = CRMFactorService.GSanadID;
                if (tempSanadID != new Guid())
                {
                    objSanad = SanadData.Select(CRMFactorService.GSanadID, cnn, trans, DatabaseName);
                    if (objSanad == null)
                        objSanad = new SanadModel();
                }
                objSanad.CreatedDate = CRMFactorService.CreatedDate;
                objSanad.CreatedBy = CRMFactorService.GCreatedBy;
                objSanad.FinancialYear = CRMFactorService.AccYear;
                objSanad.GCompanyID = CRMFactorService.GCompanyID;
                objSanad.GOperID = CRMFactorService.GCRMFactorServiceID;
                objSanad.LastUpdatedBy = CRMFactorService.GLastUpdatedBy;
                objSanad.OkDate = "";
                objSanad.OperKind = Convert.ToByte(OperationType.CRMFactor);
                objSanad.LastUpdatedDate = CRMFactorService.LastUpdatedDate;
                objSanad.SanadDate = CRMFactorService.CRMFactorServiceDate;
                objSanad.SanadDesc = "فاکتور سرویس شماره " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo;
                objSanad.SanadNo = (0).ToString();
                objSanad.Status = (0).ToString();//بدون وضعیت بعداز رفتن به حسابداری اولویت عادی به آن اختصاص پیدامی شود
                objSanad.lstSanadrad = new List<SanadradModel>();

                // Sale element definitions are matched by ID in every loop below;
                // ShowInHesabDocument == 1 decides whether an element gets its own voucher row.
                List<SaleElementModel> lstSaleElementModel = SaleElementDAL.SelectAll(null, null, "");
                // SaleElementModel is shared by all loops and changes only when a matching
                // definition is found, so an element with no match reuses the result of the
                // previous lookup (at first this new empty model).
                SaleElementModel SaleElementModel = new SaleElementModel();
                // Factor becomes the customer debit, DaryaftFactor the service income credit, and
                // SumPricePublic the GroupId 0 share that is split out of DaryaftFactor later.
                decimal Factor = 0;
                decimal DaryaftFactor = 0;
                decimal SumPricePublic = 0;

                foreach (CRMFactorServiceDetailModel objFactorItem in CRMFactorService.LstCRMFactorServiceDetail)
                {

                    // Warranty details add nothing to any total, and their elements are not
                    // visited.
                    if (objFactorItem.HasWarranty)
                        continue;

                    // Both totals start from the detail's QFPrice; the elements then adjust them.
                    Factor = Factor + objFactorItem.QFPrice;
                    DaryaftFactor = DaryaftFactor + objFactorItem.QFPrice;
                    #region عوارض خدمات عناصر تیان
                    // Model4 elements reduce the amount due from the customer.
                    foreach (CRMFactorServiceDetailElementModel objFactorItemElement2 in objFactorItem.ListCRMFactorServiceElementModel4)
                    {
                        foreach (var saleElement in lstSaleElementModel)
                        {
                            if (saleElement.GSaleElementsID == objFactorItemElement2.GElementID)
                            {
                                if (saleElement.ShowInHesabDocument == 1)
                                    SaleElementModel = saleElement;
                                else
                                    SaleElementModel = null;
                                break;
                            }
                        }

                        // An element that is not posted to the voucher lowers both totals and adds
                        // no row.
                        if (SaleElementModel == null)
                        {
                            Factor = Factor - objFactorItemElement2.ElementPrice;
                            DaryaftFactor = DaryaftFactor - objFactorItemElement2.ElementPrice;
                            continue;
                        }
                        // A posted element lowers only the customer debit and gets its own debit
                        // row, so the voucher balances: QFPrice 1000 with element 100 gives
                        // element debit 100 + customer debit 900 = income credit 1000.
                        Factor = Factor - objFactorItemElement2.ElementPrice;

                        if (objFactorItemElement2.ElementPrice > 0)
                        {
                            string hesabDesc = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CRMFactorServiceDesc;
                            // The row description is cut to its first 100 characters.
                            if (hesabDesc.Length > 100)
                                hesabDesc = hesabDesc.Substring(0, 100);

                            SanadradModel objSanadrad5 = new SanadradModel();
                            objSanadrad5.GAccID = SaleElementModel.GAccID;
                            objSanadrad5.Debit = objFactorItemElement2.ElementPrice;
                            objSanadrad5.Credit = 0;
                            objSanadrad5.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                            objSanadrad5.Description = hesabDesc;
                            objSanadrad5.SerialId = 0;
                            objSanadrad5.GSubDetailID = SaleElementModel.GSubDetailID4;
                            objSanadrad5.GSubDetailID5 = SaleElementModel.GSubDetailID5;
                            objSanadrad5.GSubDetailID6 = SaleElementModel.GSubDetailID6;
                            objSanadrad5.GCurrencyTypeID = new Guid();
                            objSanadrad5.CurrencyPrice = 0;
                            objSanadrad5.CurrencyRate = 0;
                            objSanad.lstSanadrad.Add(objSanadrad5);
                        }
                    }

                    // Model3 elements raise the amount due, the mirror of the loop above: QFPrice
                    // 1000 with a posted element of 90 gives customer debit 1090 = income credit
                    // 1000 + element credit 90.
                    foreach (CRMFactorServiceDetailElementModel objFactorItemElement2 in objFactorItem.ListCRMFactorServiceElementModel3)
                    {
                        foreach (var saleElement in lstSaleElementModel)
                        {
                            if (saleElement.GSaleElementsID == objFactorItemElement2.GElementID)
                            {
                                if (saleElement.ShowInHesabDocument == 1)
                                    SaleElementModel = saleElement;
                                else
                                    SaleElementModel = null;
                                break;
                            }
                        }

                        // An unposted addition raises both totals and adds no row.
                        if (SaleElementModel == null)
                        {
                            Factor = Factor + objFactorItemElement2.ElementPrice;
                            DaryaftFactor = DaryaftFactor + objFactorItemElement2.ElementPrice;
                            continue;
                        }

                        Factor = Factor + objFactorItemElement2.ElementPrice;

                        if (objFactorItemElement2.ElementPrice > 0)
                        {
                            SanadradModel objSanadrad5 = new SanadradModel();
                            objSanadrad5.GAccID = SaleElementModel.GAccID;
                            objSanadrad5.Debit = 0;
                            objSanadrad5.Credit = objFactorItemElement2.ElementPrice;
                            objSanadrad5.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                            // This description uses the customer name and is not shortened.
                            objSanadrad5.Description = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CustName;
                            objSanadrad5.SerialId = 0;
                            objSanadrad5.GSubDetailID = SaleElementModel.GSubDetailID4;
                            objSanadrad5.GSubDetailID5 = SaleElementModel.GSubDetailID5;
                            objSanadrad5.GSubDetailID6 = SaleElementModel.GSubDetailID6;
                            objSanadrad5.GCurrencyTypeID = new Guid();
                            objSanadrad5.CurrencyPrice = 0;
                            objSanadrad5.CurrencyRate = 0;
                            objSanad.lstSanadrad.Add(objSanadrad5);
                        }
                    }
                    #endregion     
                }
                // Header-level elements are not filtered by warranty; ElementKind is reset each
                // pass, so an element with no matching definition, or a kind other than 1 or 2,
                // changes neither total and adds no row.
                foreach (CRMFactorServiceElementModel objFactorItemElement in CRMFactorService.LstCRMFactorServiceElement)
                {

                    int ElementKind = 0;

                    #region عوارض خدمات عناصر اصلی
                    foreach (var saleElement in lstSaleElementModel)
                    {
                        if (saleElement.GSaleElementsID == objFactorItemElement.GSaleElementID)
                        {
                            ElementKind = saleElement.ElementKindCode;
                            if (saleElement.ShowInHesabDocument == 1)
                                SaleElementModel = saleElement;
                            else
                                SaleElementModel = null;
                            break;
                        }
                    }

                    // For an unposted element, kind 1 lowers both totals and kind 2 raises both.
                    if (SaleElementModel == null)
                    {
                        if (ElementKind == 1)
                        {
                            Factor = Factor - objFactorItemElement.ElementPrice;
                            DaryaftFactor = DaryaftFactor - objFactorItemElement.ElementPrice;

                        }

                        if (ElementKind == 2)
                        {
                            Factor = Factor + objFactorItemElement.ElementPrice;
                            DaryaftFactor = DaryaftFactor + objFactorItemElement.ElementPrice;
                        }

                        continue;
                    }

                    // A posted kind 1 element is handled like a Model4 element: customer debit
                    // lowered, own debit row for a positive price.
                    if (ElementKind == 1)
                    {
                        Factor = Factor - objFactorItemElement.ElementPrice;

                        if (objFactorItemElement.ElementPrice > 0)
                        {
                            string hesabDesc = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CRMFactorServiceDesc;
                            if (hesabDesc.Length > 100)
                                hesabDesc = hesabDesc.Substring(0, 100);

                            SanadradModel objSanadrad5 = new SanadradModel();
                            objSanadrad5.GAccID = SaleElementModel.GAccID;
                            objSanadrad5.Debit = objFactorItemElement.ElementPrice;
                            objSanadrad5.Credit = 0;
                            objSanadrad5.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                            objSanadrad5.Description = hesabDesc;
                            objSanadrad5.SerialId = 0;
                            objSanadrad5.GSubDetailID = SaleElementModel.GSubDetailID4;
                            objSanadrad5.GSubDetailID5 = SaleElementModel.GSubDetailID5;
                            objSanadrad5.GSubDetailID6 = SaleElementModel.GSubDetailID6;
                            objSanadrad5.GCurrencyTypeID = new Guid();
                            objSanadrad5.CurrencyPrice = 0;
                            objSanadrad5.CurrencyRate = 0;
                            objSanad.lstSanadrad.Add(objSanadrad5);
                        }
                    }
                    // A posted kind 2 element is handled like a Model3 element: customer debit
                    // raised, own credit row for a positive price.
                    if (ElementKind == 2)
                    {
                        Factor = Factor + objFactorItemElement.ElementPrice;


                        if (objFactorItemElement.ElementPrice > 0)
                        {
                            SanadradModel objSanadrad5 = new SanadradModel();
                            objSanadrad5.GAccID = SaleElementModel.GAccID;
                            objSanadrad5.Debit = 0;
                            objSanadrad5.Credit = objFactorItemElement.ElementPrice;
                            objSanadrad5.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                            objSanadrad5.Description = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CustName;
                            objSanadrad5.SerialId = 0;
                            objSanadrad5.GSubDetailID = SaleElementModel.GSubDetailID4;
                            objSanadrad5.GSubDetailID5 = SaleElementModel.GSubDetailID5;
                            objSanadrad5.GSubDetailID6 = SaleElementModel.GSubDetailID6;
                            objSanadrad5.GCurrencyTypeID = new Guid();
                            objSanadrad5.CurrencyPrice = 0;
                            objSanadrad5.CurrencyRate = 0;
                            objSanad.lstSanadrad.Add(objSanadrad5);
                        }
                    }

                    #endregion

                }

                // Shared description for the customer row, cut to 100 characters.
                string hesabDesc1 = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CRMFactorServiceDesc;
                if (hesabDesc1.Length > 100)
                    hesabDesc1 = hesabDesc1.Substring(0, 100);

                // The customer debit row is written only for a positive total; zero or negative
                // gives no row.
                if (Factor > 0)
                {
                    SanadradModel objSanadrad6 = new SanadradModel();
                    objSanadrad6.GAccID = CRMFactorService.GMDaryaftAccID;
                    objSanadrad6.Debit = Factor;
                    objSanadrad6.Credit = 0;
                    objSanadrad6.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                    objSanadrad6.Description = hesabDesc1;
                    objSanadrad6.SerialId = 0;
                    objSanadrad6.GSubDetailID = CRMFactorService.GSubDetailID;
                    objSanadrad6.GSubDetailID5 = new Guid();

                    // With the branch option on and the branch found, its subdetail goes into the
                    // first of GSubDetailID, GSubDetailID5 and GSubDetailID6 that is still the
                    // empty Guid; with a customer subdetail set, it lands in GSubDetailID5.
                    if (globalValue.FactServiceBranch)
                    {
                        BranchesModel brc = BranchesDAL.Select(CRMFactorService.GBranchID, null, null, "");
                        if (brc != null)
                        {
                            if (objSanadrad6.GSubDetailID == new Guid())
                                objSanadrad6.GSubDetailID = brc.GSubDetailID;
                            else if (objSanadrad6.GSubDetailID5 == new Guid())
                                objSanadrad6.GSubDetailID5 = brc.GSubDetailID;
                            else if (objSanadrad6.GSubDetailID6 == new Guid())
                                objSanadrad6.GSubDetailID6 = brc.GSubDetailID;
                        }
                    }

                    objSanadrad6.GCurrencyTypeID = new Guid();
                    objSanadrad6.CurrencyPrice = 0;
                    objSanadrad6.CurrencyRate = 0;
                    objSanad.lstSanadrad.Add(objSanadrad6);
                }

                // Moves the non-warranty GroupId 0 amounts out of DaryaftFactor into
                // SumPricePublic: goods 600 plus service 400 with no elements gives Factor 1000,
                // DaryaftFactor 600 and SumPricePublic 400, so debit 1000 against credits 600 and
                // 400.
                foreach (var objFactorItem in CRMFactorService.LstCRMFactorServiceDetail)
                {

                    if (objFactorItem.HasWarranty)
                        continue;

                    if (objFactorItem.GroupId == 0)
                    {
                        SumPricePublic += objFactorItem.QFPrice;
                        DaryaftFactor = DaryaftFactor - objFactorItem.QFPrice;
                    }

                }
                // The income credit row is written only when positive and gets the branch
                // subdetail the same way as the customer row.
                if (DaryaftFactor > 0)
                {
                    SanadradModel objSanadrad7 = new SanadradModel();
                    objSanadrad7.GAccID = globalValue.GFactServiceAccID;
                    objSanadrad7.Debit = 0;
                    objSanadrad7.Credit = DaryaftFactor;
                    objSanadrad7.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                    objSanadrad7.Description = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CustName;
                    objSanadrad7.SerialId = 0;
                    objSanadrad7.GSubDetailID = globalValue.GFactServiceSubDetailID;
                    objSanadrad7.GSubDetailID5 = globalValue.GFactServiceSubDetailId5;
                    objSanadrad7.GSubDetailID6 = globalValue.GFactServiceSubDetailId6;

                    if (globalValue.FactServiceBranch)
                    {
                        BranchesModel brc = BranchesDAL.Select(CRMFactorService.GBranchID, null, null, "");
                        if (brc != null)
                        {
                            if (objSanadrad7.GSubDetailID == new Guid())
                                objSanadrad7.GSubDetailID = brc.GSubDetailID;
                            else if (objSanadrad7.GSubDetailID5 == new Guid())
                                objSanadrad7.GSubDetailID5 = brc.GSubDetailID;
                            else if (objSanadrad7.GSubDetailID6 == new Guid())
                                objSanadrad7.GSubDetailID6 = brc.GSubDetailID;
                        }
                    }

                    objSanadrad7.GCurrencyTypeID = new Guid();
                    objSanadrad7.CurrencyPrice = 0;
                    objSanadrad7.CurrencyRate = 0;
                    objSanad.lstSanadrad.Add(objSanadrad7);
                }


                // The GroupId 0 share is credited to the same account and subdetails, but without
                // the branch subdetail.
                if (SumPricePublic > 0)
                {
                    SanadradModel objSanadrad7 = new SanadradModel();
                    objSanadrad7.GAccID = globalValue.GFactServiceAccID;
                    objSanadrad7.Debit = 0;
                    objSanadrad7.Credit = SumPricePublic;
                    objSanadrad7.AccKind = Convert.ToByte(SanadradType.BedehkarBestankar);
                    objSanadrad7.Description = "فاکتور سرویس " + CRMFactorService.CRMFactorServiceNo + " قبض پذیرش " + CRMFactorService.CRMReceptionNo + " / " + CRMFactorService.CustName;
                    objSanadrad7.SerialId = 0;
                    objSanadrad7.GSubDetailID = globalValue.GFactServiceSubDetailID;
                    objSanadrad7.GSubDetailID5 = globalValue.GFactServiceSubDetailId5;
                    objSanadrad7.GSubDetailID6 = globalValue.GFactServiceSubDetailId6;
                    objSanadrad7.GCurrencyTypeID = new Guid();
                    objSanadrad7.CurrencyPrice = 0;
                    objSanadrad7.CurrencyRate = 0;
                    objSanad.lstSanadrad.Add(objSanadrad7);
                }

                // A voucher is kept only with at least two rows; Insert is called whether objSanad
                // was new or loaded, and ConvertTajmieSanadByGuid runs on the returned ID.
                // Otherwise any voucher tagged with this invoice and OperationType.CRMFactor is
                // deleted.
                if (objSanad.lstSanadrad.Count > 1)
                {
                    objSanad.GSanadID = SanadData.Insert(objSanad, cnn, trans, DatabaseName);
                    SanadData.ConvertTajmieSanadByGuid(objSanad.GSanadID, cnn, trans, DatabaseName);
                }
                else
                    SanadData.DeleteByGOperId(objSanad.GOperID, objSanad.OperKind, GuCode, cnn, trans, DatabaseName);

                // The voucher and order stock IDs are stored on the model and in the header row,
                // which is where Delete and the next save read them from.
                CRMFactorService.GSanadID = objSanad.GSanadID;
                CRMFactorService.GOrderStockID = objOrderStock.GOrderStockID;
                CRMFactorServiceDAL.UpdateSanadOrderID(CRMFactorService, cnn, trans, DatabaseName);


                #endregion
                // Every write since BeginTransaction becomes visible only here.
                trans.Commit();
                trans = null;

                DorsanexConnectionManager.CloseConnection(cnn, trans);
            }
            catch
            {
                // Rollback undoes the header, child, stock, ledger and voucher writes together;
                // the connection is closed and the exception rethrown.
                trans.Rollback();
                trans = null;
                DorsanexConnectionManager.CloseConnection(cnn, trans);
                throw;
            }
            // The caller gets back the same instance, now carrying the IDs assigned during the
            // save.
            return CRMFactorService;
        }
    }
}
