using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using Inventory.Data;
using Inventory.Entity;


namespace DORSANEX.IndustrialAccBLL
{
    /// <summary>
    /// Keeps a product document, its detail lines, each line's Ing rows and the matching SanadKala
    /// ledger rows in step, with each write call running in one SQL transaction. [DataObject] marks
    /// the class as a data source for design-time binding.
    /// </summary>
    [DataObject]

    public class PinpProductBLL
    {

        #region Constructors

        public PinpProductBLL() { }

        #endregion

        // ###########################################################################
        public Guid Insert(PinpProductModel PinpProduct, string DatabaseName = "")
        {
            // Stays an empty Guid until the header insert returns the new key, and that key is the
            // method's result.
            Guid ret = new Guid();
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            // Declared outside the try so the catch can tell whether BeginTransaction ran; null
            // means there is nothing to roll back.
            SqlTransaction SqlTran = null;
            try
            {
                SqlTran = SqlCon.BeginTransaction();
                // The header is written first because its returned key becomes the parent key
                // stamped onto every detail and Ing row below.
                ret = PinpProductDAL.Insert(PinpProduct, SqlCon, SqlTran);
                foreach (PinpProductDetailModel item in PinpProduct.LstPinpProductDetail)
                {
                    item.GPinpProductID = ret;
                    // The key returned by the detail insert is stored back on the model so the
                    // nested Ing rows can reference their line.
                    item.GPinpProductDetailID = PinpProductDetailDAL.Insert(item, SqlCon, SqlTran);
                    foreach (PinpProductIngModel item2 in item.LstPinpProductIng)
                    {
                        item2.GPinpProductDetailID = item.GPinpProductDetailID;
                        item2.GPinpProductID = item.GPinpProductID;
                        // UnitPrice is forced to zero on every Ing row, whatever the caller
                        // supplied.
                        item2.UnitPrice = 0;
                        PinpProductIngDAL.Insert(item2, SqlCon, SqlTran);
                    }
                }

                // SaveKardex uses Production.GPinpProductID as GOperID for every ledger row, so
                // the model must carry the new key before the call. Without this line, the ledger
                // rows would get whatever key the model held before.
                PinpProduct.GPinpProductID = ret;
                SaveKardex(PinpProduct, SqlCon, SqlTran);
                SqlTran.Commit();
                // Nulled after commit so CloseConnection receives the same null transaction as on
                // the failure path.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                // The nested try/finally closes the connection even if Rollback throws, and the
                // bare throw keeps the original exception.
                try
                {
                    if (SqlTran != null)
                        SqlTran.Rollback();
                }
                finally
                {
                    SqlTran = null;
                    DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                }
                throw;
            }
            return (ret);
        }

        // ###########################################################################
        public PinpProductModel Select(PinpProductModel PinpProduct, string DatabaseName = "")
        {
            // Only GPinpProductID of the passed model is read; a null model returns null without a
            // lookup.
            if (PinpProduct != null)
                return (PinpProductDAL.Select(PinpProduct.GPinpProductID, null, null, DatabaseName));
            return null;
        }

        // ###########################################################################
        public List<PinpProductModel> SelectAll(bool HavePaymankar, int FinancialYear, Guid GuCode, string DatabaseName = "")
        {
            {
                // Passes the filter values straight to the DAL with a null connection and
                // transaction plus the database name.
                return PinpProductDAL.SelectAll(HavePaymankar, FinancialYear, GuCode, null, null, DatabaseName);
            }
        }

        // ###########################################################################
        public void Update(PinpProductModel PinpProduct, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                PinpProductDAL.Update(PinpProduct, SqlCon, SqlTran);
                // Children are replaced, not compared. Ing rows, which carry the detail key, are
                // deleted before the detail rows, and then every line and Ing row in the model is
                // inserted again with new detail keys.
                PinpProductIngDAL.DeleteByPinpProductID(PinpProduct.GPinpProductID, SqlCon, SqlTran);
                PinpProductDetailDAL.DeleteByGPinpProductID(PinpProduct.GPinpProductID, SqlCon, SqlTran);
                foreach (PinpProductDetailModel item in PinpProduct.LstPinpProductDetail)
                {
                    // The header key already exists here, so it is copied from the model rather
                    // than returned by an insert.
                    item.GPinpProductID = PinpProduct.GPinpProductID;
                    item.GPinpProductDetailID = PinpProductDetailDAL.Insert(item, SqlCon, SqlTran);
                    foreach (PinpProductIngModel item2 in item.LstPinpProductIng)
                    {
                        item2.GPinpProductDetailID = item.GPinpProductDetailID;
                        item2.GPinpProductID = item.GPinpProductID;
                        item2.UnitPrice = 0;
                        PinpProductIngDAL.Insert(item2, SqlCon, SqlTran);
                    }
                }
                // Ledger rows are rebuilt from the edited model inside the same transaction. A
                // failure at any step rolls back the header update and the row replacement
                // together.
                SaveKardex(PinpProduct, SqlCon, SqlTran);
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

        // ###########################################################################
        public void Delete(PinpProductModel PinpProduct, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Deletion runs children first: Ing rows, then detail rows, then ledger rows of
                // kind 151 for this key, then the header.
                PinpProductIngDAL.DeleteByPinpProductID(PinpProduct.GPinpProductID, SqlCon, SqlTran);
                PinpProductDetailDAL.DeleteByGPinpProductID(PinpProduct.GPinpProductID, SqlCon, SqlTran);
                SanadKalaData.DeleteSanadKalaByGOperID(PinpProduct.GPinpProductID, 151, SqlCon, SqlTran);
                PinpProductDAL.Delete(PinpProduct.GPinpProductID, SqlCon, SqlTran);
                // The document, its lines and its ledger entries are already deleted here; the
                // serials recorded for the document are removed last.
                KalaSerialDAL.DeleteByOperation(PinpProduct.GPinpProductID, 151, SqlCon, SqlTran);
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
        /// Rebuilds the whole ledger for one document from the model. It writes one Sadere row for
        /// the header product, one Varede row per detail line, and one Sadere row per Ing row of
        /// that line, all sharing the document key, number, date and kind 151. For example, a
        /// header with Amount 10 and two lines holding one Ing row each yields 1 + 2 + 2 = 5 rows.
        /// </summary>
        private void SaveKardex(PinpProductModel Production, SqlConnection SqlCon, SqlTransaction SqlTran, string DatabaseName = "")
        {
            List<SanadKalaEntity> LstKala = new List<SanadKalaEntity>();
            SanadKalaEntity Kala = new SanadKalaEntity();

            // The header row is written only for a positive Amount; zero or negative skips it but
            // still lets the detail rows through.
            if (Production.Amount > 0)
            {
                Kala.FinancialYear = Production.FinancialYear;
                Kala.GKalaID = Production.GPinpKalaID;
                Kala.GInvID = Production.GInvID;
                Kala.GOperID = Production.GPinpProductID;
                Kala.OperKind = 151;
                Kala.OperNo = Production.PinpProductNo;
                Kala.OperDate = Production.PinpProductDate;
                Kala.RadyabiNo = Production.RadyabiNo;
                Kala.SefareshNo = Production.SefareshNo;
                Kala.Varede = 0;
                Kala.Sadere = Production.Amount;
                Kala.GKalaSecUnitID = Production.GKalaSecUnitID;
                Kala.SecUnitVarede = 0;
                Kala.SecUnitSadere = Production.SecUnitQuantity;
                LstKala.Add(Kala);
            }

            foreach (PinpProductDetailModel PinpProductDetail in Production.LstPinpProductDetail)
            {
                // A line with Amount zero or less is skipped together with all its Ing rows, since
                // the inner loop sits after this check.
                if (PinpProductDetail.Amount <= 0)
                    continue;
                // A fresh entity is created for each row; reusing Kala would make every list entry
                // the same object.
                Kala = new SanadKalaEntity();
                Kala.FinancialYear = Production.FinancialYear;
                Kala.GKalaID = PinpProductDetail.GKalaID;
                Kala.GInvID = PinpProductDetail.GInvID;
                Kala.GOperID = Production.GPinpProductID;
                Kala.OperKind = 151;
                Kala.OperNo = Production.PinpProductNo;
                Kala.OperDate = Production.PinpProductDate;
                Kala.RadyabiNo = Production.RadyabiNo;
                Kala.SefareshNo = Production.SefareshNo;
                Kala.Varede = PinpProductDetail.Amount;
                Kala.Sadere = 0;
                Kala.GKalaSecUnitID = PinpProductDetail.GKalaSecUnitID;
                Kala.SecUnitVarede = PinpProductDetail.SecUnitQuantity;
                Kala.SecUnitSadere = 0;
                LstKala.Add(Kala);
                // Ing rows have no amount check, so an IngAmount of zero still produces a ledger
                // row.
                foreach (PinpProductIngModel item in PinpProductDetail.LstPinpProductIng)
                {
                    Kala = new SanadKalaEntity();
                    Kala.FinancialYear = Production.FinancialYear;
                    Kala.GKalaID = item.GKalaID;
                    Kala.GInvID = item.GInvID;
                    Kala.GOperID = Production.GPinpProductID;
                    Kala.OperKind = 151;
                    Kala.OperNo = Production.PinpProductNo;
                    Kala.OperDate = Production.PinpProductDate;
                    Kala.RadyabiNo = Production.RadyabiNo;
                    Kala.SefareshNo = Production.SefareshNo;
                    Kala.Varede = 0;
                    Kala.Sadere = item.IngAmount;
                    Kala.GKalaSecUnitID = item.GSecUnitId;
                    Kala.SecUnitVarede = 0;
                    Kala.SecUnitSadere = item.SecUnitQuantity;
                    LstKala.Add(Kala);
                }
            }

            // Existing serials and ledger rows for this key and kind 151 are removed before
            // inserting, so the call replaces rather than appends. Insert and Update both rely on
            // this.
            KalaSerialDAL.DeleteByOperation(Production.GPinpProductID, 151, SqlCon, SqlTran);
            SanadKalaData.DeleteSanadKalaByGOperID(Production.GPinpProductID, 151, SqlCon, SqlTran);
            // The list is empty when the header Amount and every line Amount are not positive.
            SanadKalaData.InsertSanadKala_Guid(LstKala, SqlCon, SqlTran);
        }
    }
}
