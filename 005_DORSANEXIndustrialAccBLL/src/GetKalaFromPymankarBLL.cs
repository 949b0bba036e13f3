/*
 * Records a GetKalaFromPymankar document with its Ing, Loss and Service child lines. It also keeps
 * two derived sets of entries in step with the document: SanadKala rows written by SaveKardex, and
 * a Sanad header with Sanadrad rows written by SaveSanad. Insert, Update and Delete each open a
 * connection, begin one SqlTransaction and pass both to every DAL call and helper, so the
 * document, its lines and both sets of entries commit or roll back together. Both helpers first
 * delete what was written earlier for the document and then rebuild it from the model, so
 * repeating them on each save replaces entries rather than adding to them.
 */
namespace DORSANEX.IndustrialAccBLL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using Inventory.Data;
    using DORSANEX.IndustrialAccModel;
    using DORSANEX.IndustrialAccDAL;
    using Inventory.Entity;
    using ArgessAccData;
    using ArgessAccModel;
    using DORSANEX.CommonLibrary;

    /// <summary>
    /// DataObject marks the class for the System.ComponentModel data-source designers.
    /// </summary>
    [System.ComponentModel.DataObject()]
    public class GetKalaFromPymankarBLL
    {
        #region Constructor
        public GetKalaFromPymankarBLL()
        {
        }
        #endregion

        #region Insert   
        /// <summary>
        /// Saves a new document and everything derived from it in one transaction, and returns the
        /// model as re-read from the database. FinancialYear goes onto the SanadKala rows and onto
        /// a newly created Sanad. GMPardakhtAccCodeID is the account of the Sanad's credit row.
        /// GetKalaFromPymankar.CreatedBy is passed to SaveSanad as the acting user. Any failure
        /// rolls everything back and rethrows the original exception.
        /// </summary>
        public GetKalaFromPymankarModel Insert(GetKalaFromPymankarModel GetKalaFromPymankar, int FinancialYear, Guid GMPardakhtAccCodeID, string DatabaseName = "")
        {
            Guid gGetKalaFromPymankarID = new Guid();
            // The connection and transaction are created before the try block, and every later
            // call in this method runs on them.
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {

                // The header is inserted first because its generated ID is the key that each child
                // line, SanadKala row and Sanad carries. Writing the ID back onto the model lets
                // the loops and both helpers read it.
                gGetKalaFromPymankarID = DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Insert(GetKalaFromPymankar, SqlCon, SqlTran);
                GetKalaFromPymankar.GGetKalaFromPymankarID = gGetKalaFromPymankarID;
                // Each line is stamped with the new header ID before insert. An empty list inserts
                // nothing, but a null list throws when enumerated and rolls back the whole save.
                foreach (GetKalaFromPymankarIngModel IGetKalaFromPymankarIng in GetKalaFromPymankar.LstGetKalaFromPymankarIng)
                {
                    IGetKalaFromPymankarIng.GGetKalaFromPymankarID = gGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarIngDAL.Insert(IGetKalaFromPymankarIng, SqlCon, SqlTran);
                }

                foreach (GetKalaFromPymankarLossModel IGetKalaFromPymankarLoss in GetKalaFromPymankar.LstGetKalaFromPymankarLoss)
                {
                    IGetKalaFromPymankarLoss.GGetKalaFromPymankarID = gGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarLossDAL.Insert(IGetKalaFromPymankarLoss, SqlCon, SqlTran);
                }

                foreach (GetKalaFromPymankarServiceModel IGetKalaFromPymankarService in GetKalaFromPymankar.LstGetKalaFromPymankarService)
                {
                    IGetKalaFromPymankarService.GGetKalaFromPymankarID = gGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarServiceDAL.Insert(IGetKalaFromPymankarService, SqlCon, SqlTran);
                }

                // Type 1 tells both helpers to rebuild their entries. They read the child lists
                // from the model in memory, not from the rows just inserted.
                SaveKardex(1, GetKalaFromPymankar, FinancialYear, SqlCon, SqlTran);
                SaveSanad(1, GetKalaFromPymankar, GMPardakhtAccCodeID, FinancialYear, GetKalaFromPymankar.CreatedBy, SqlCon, SqlTran);
                // The re-read replaces the caller's model reference with a fresh instance, so the
                // GSanadId written by SaveSanad comes back to the caller. It runs before Commit so
                // that it reads through the same transaction.
                GetKalaFromPymankar = DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Select(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);
                SqlTran.Commit();
                // The transaction has already finished, so CloseConnection is handed null in its
                // place.
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                // Rollback undoes the header, the lines and both sets of entries together. A bare
                // throw keeps the original exception and stack trace.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }
            return GetKalaFromPymankar;
        }

        #endregion Insert
        #region Select
        /// <summary>
        /// Only the GGetKalaFromPymankarID of the passed model is used. The DAL receives null for
        /// connection and transaction, plus DatabaseName.
        /// </summary>
        public GetKalaFromPymankarModel Select(GetKalaFromPymankarModel GetKalaFromPymankar, string DatabaseName = "")
        {

            return DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Select(GetKalaFromPymankar.GGetKalaFromPymankarID, null, null, DatabaseName);
        }


        /// <summary>
        /// Returns the documents the DAL finds for the given FinancialYear.
        /// </summary>
        public List<GetKalaFromPymankarModel> SelectAll(int FinancialYear, string DatabaseName = "")
        {
            return DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.SelectAll(FinancialYear, null, null, DatabaseName);
        }

        #endregion Select
        #region Update
        /// <summary>
        /// Replaces the document's lines with those in the model and rebuilds both sets of entries
        /// in one transaction. Lines are not compared: every stored Loss, Ing and Service line is
        /// deleted and the model's lists are inserted again, so any line left out of the model is
        /// gone after the call. LastUpdatedBy is passed as the acting user, becoming the updater of
        /// an existing Sanad or the creator of a new one.
        /// </summary>
        public GetKalaFromPymankarModel Update(GetKalaFromPymankarModel GetKalaFromPymankar, int FinancialYear, Guid GMPardakhtAccCodeID, string DatabaseName = "")
        {

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // The existing GGetKalaFromPymankarID remains the key for all re-inserted lines.
                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Update(GetKalaFromPymankar, SqlCon, SqlTran);

                // All three deletes run before any insert, so re-inserted lines are never doubled.
                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarLossDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarIngDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarServiceDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);


                // Each line is re-linked to the document's ID, whether it came from an earlier
                // load or from new input.
                foreach (GetKalaFromPymankarIngModel IGetKalaFromPymankarIng in GetKalaFromPymankar.LstGetKalaFromPymankarIng)
                {
                    IGetKalaFromPymankarIng.GGetKalaFromPymankarID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarIngDAL.Insert(IGetKalaFromPymankarIng, SqlCon, SqlTran);
                }

                foreach (GetKalaFromPymankarLossModel IGetKalaFromPymankarLoss in GetKalaFromPymankar.LstGetKalaFromPymankarLoss)
                {
                    IGetKalaFromPymankarLoss.GGetKalaFromPymankarID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarLossDAL.Insert(IGetKalaFromPymankarLoss, SqlCon, SqlTran);
                }

                foreach (GetKalaFromPymankarServiceModel IGetKalaFromPymankarService in GetKalaFromPymankar.LstGetKalaFromPymankarService)
                {
                    IGetKalaFromPymankarService.GGetKalaFromPymankarID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                    DORSANEX.IndustrialAccDAL.GetKalaFromPymankarServiceDAL.Insert(IGetKalaFromPymankarService, SqlCon, SqlTran);
                }

                // SaveKardex deletes only the SanadKala rows that match this ID and the model's
                // current OperKind, then writes the new set.
                SaveKardex(1, GetKalaFromPymankar, FinancialYear, SqlCon, SqlTran);
                SaveSanad(1, GetKalaFromPymankar, GMPardakhtAccCodeID, FinancialYear, GetKalaFromPymankar.LastUpdatedBy, SqlCon, SqlTran);

                // As in Insert, the re-read brings back the GSanadId. SaveSanad may have changed
                // it, or cleared it to an empty Guid when the Service total is zero.
                GetKalaFromPymankar = DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Select(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);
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

            return GetKalaFromPymankar;
        }
        #endregion Update
        #region Delete
        /// <summary>
        /// Removes the document, its lines and both sets of entries in one transaction. Nothing is
        /// reloaded first: only GGetKalaFromPymankarID, OperKind and GSanadId are read from the
        /// passed model, so the model must carry the stored values. GuCode goes to SanadData.Delete
        /// as the acting user.
        /// </summary>
        public void Delete(GetKalaFromPymankarModel GetKalaFromPymankar, Guid GuCode, string DatabaseName = "")
        {

            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection(DatabaseName);
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                // Type 2 makes both helpers delete only. The FinancialYear of 0 and the empty
                // account Guid are never read on that path.
                SaveKardex(2, GetKalaFromPymankar, 0, SqlCon, SqlTran);
                SaveSanad(2, GetKalaFromPymankar, new Guid(), 0, GuCode, SqlCon, SqlTran);


                // The lines are deleted before the header, which is removed last.
                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarServiceDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarLossDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarIngDAL.DeleteByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.Delete(GetKalaFromPymankar.GGetKalaFromPymankarID, SqlCon, SqlTran);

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
        #endregion Delete
        #region Function
        /// <summary>
        /// Rewrites the SanadKala rows for the document. It always deletes the rows keyed by
        /// GGetKalaFromPymankarID and OperKind, and stops there for type 2. Otherwise it builds one
        /// list and inserts it in a single call. Every row shares the document's ID, date, OperKind
        /// and FinancialYear, with UnitPrice and OtherCost of 0. Example: a document with 1 Ing
        /// line and 2 Loss lines gives 1 + 1 + 2×2 = 6 rows.
        /// </summary>
        private void SaveKardex(int type, GetKalaFromPymankarModel GetKalaFromPymankar, int FinancialYear, SqlConnection SqlCon, SqlTransaction SqlTran, string DatabaseName = "")
        {
            Inventory.Data.SanadKalaData.DeleteSanadKalaByGOperID(GetKalaFromPymankar.GGetKalaFromPymankarID, GetKalaFromPymankar.OperKind, SqlCon, SqlTran);
            if (type == 2)
                return;
            List<SanadKalaEntity> lstSanadKala = new List<SanadKalaEntity>();
            // First row: the document's own GKalaId is recorded at GInvId with Varede = Quantity,
            // OperNo "1" and no second-unit amount.
            SanadKalaEntity sanadKala = new SanadKalaEntity();

            sanadKala.GKalaID = GetKalaFromPymankar.GKalaId;
            sanadKala.Descript = "";
            sanadKala.FinancialYear = FinancialYear;
            sanadKala.GInvID = GetKalaFromPymankar.GInvId;
            sanadKala.GKalaSecUnitID = new Guid();
            sanadKala.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
            sanadKala.IsAward = false;
            sanadKala.OperDate = GetKalaFromPymankar.GetKalaFromPymankarDate;
            sanadKala.OperKind = GetKalaFromPymankar.OperKind;
            sanadKala.OperNo = "1";
            sanadKala.RadyabiNo = "";
            sanadKala.SefareshNo = "";
            sanadKala.Sadere = 0;
            sanadKala.SecUnitSadere = 0;
            sanadKala.Varede = GetKalaFromPymankar.Quantity;
            sanadKala.SecUnitVarede = 0;
            sanadKala.UnitPrice = 0;
            sanadKala.OtherCost = 0;
            lstSanadKala.Add(sanadKala);

            // Each Ing line becomes one row that records its Quantity and SecUnitQuantity as
            // Sadere at the line's own GInvID, with OperNo "18".
            foreach (GetKalaFromPymankarIngModel sanad in GetKalaFromPymankar.LstGetKalaFromPymankarIng)
            {
                sanadKala = new SanadKalaEntity();
                sanadKala.GKalaID = sanad.GKalaID;
                sanadKala.Descript = sanad.Descript;
                sanadKala.FinancialYear = FinancialYear;
                sanadKala.GInvID = sanad.GInvID;
                sanadKala.GKalaSecUnitID = sanad.GSecUnitID;
                sanadKala.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                sanadKala.IsAward = false;
                sanadKala.OperDate = GetKalaFromPymankar.GetKalaFromPymankarDate;
                sanadKala.OperKind = GetKalaFromPymankar.OperKind;
                sanadKala.OperNo = "18";
                sanadKala.RadyabiNo = sanad.RadyabiNo;
                sanadKala.SefareshNo = sanad.SefareshNo;
                sanadKala.Sadere = sanad.Quantity;
                sanadKala.SecUnitSadere = sanad.SecUnitQuantity;
                sanadKala.Varede = 0;
                sanadKala.SecUnitVarede = 0;
                sanadKala.UnitPrice = 0;
                sanadKala.OtherCost = 0;
                lstSanadKala.Add(sanadKala);
            }

            // Each Loss line becomes a pair of rows with equal amounts. The first has Varede at
            // the line's GInvID and OperNo "2". The second has Sadere at GInvPeymankarId and
            // OperNo "12". For example, a Loss line of 5 writes Varede 5 at its GInvID and Sadere
            // 5 at GInvPeymankarId.
            foreach (GetKalaFromPymankarLossModel sanad in GetKalaFromPymankar.LstGetKalaFromPymankarLoss)
            {
                sanadKala = new SanadKalaEntity();
                sanadKala.GKalaID = sanad.GKalaID;
                sanadKala.Descript = sanad.Descript;
                sanadKala.FinancialYear = FinancialYear;
                sanadKala.GInvID = sanad.GInvID;
                sanadKala.GKalaSecUnitID = sanad.GSecUnitID;
                sanadKala.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                sanadKala.IsAward = false;
                sanadKala.OperDate = GetKalaFromPymankar.GetKalaFromPymankarDate;
                sanadKala.OperKind = GetKalaFromPymankar.OperKind;
                sanadKala.OperNo = "2";
                sanadKala.RadyabiNo = sanad.RadyabiNo;
                sanadKala.SefareshNo = sanad.SefareshNo;
                sanadKala.Sadere = 0;
                sanadKala.SecUnitSadere = 0;
                sanadKala.Varede = sanad.Quantity;
                sanadKala.SecUnitVarede = sanad.SecUnitQuantity;
                sanadKala.UnitPrice = 0;
                sanadKala.OtherCost = 0;
                lstSanadKala.Add(sanadKala);

                sanadKala = new SanadKalaEntity();
                sanadKala.GKalaID = sanad.GKalaID;
                sanadKala.Descript = sanad.Descript;
                sanadKala.FinancialYear = FinancialYear;
                sanadKala.GInvID = GetKalaFromPymankar.GInvPeymankarId;
                sanadKala.GKalaSecUnitID = sanad.GSecUnitID;
                sanadKala.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                sanadKala.IsAward = false;
                sanadKala.OperDate = GetKalaFromPymankar.GetKalaFromPymankarDate;
                sanadKala.OperKind = GetKalaFromPymankar.OperKind;
                sanadKala.OperNo = "12";
                sanadKala.RadyabiNo = sanad.RadyabiNo;
                sanadKala.SefareshNo = sanad.SefareshNo;
                sanadKala.Sadere = sanad.Quantity;
                sanadKala.SecUnitSadere = sanad.SecUnitQuantity;
                sanadKala.Varede = 0;
                sanadKala.SecUnitVarede = 0;
                sanadKala.UnitPrice = 0;
                sanadKala.OtherCost = 0;
                lstSanadKala.Add(sanadKala);
            }

            // The whole list is written in one call on the shared connection and transaction.
            Inventory.Data.SanadKalaData.InsertSanadKala_Guid(lstSanadKala, SqlCon, SqlTran);
        }
        /// <summary>
        /// Rebuilds the Sanad for the document. It first deletes all Sanadrad rows of GSanadId, and
        /// type 2 then deletes the Sanad header as well. Otherwise it loads the existing header or
        /// starts a new one, fills it from the document, and totals UnitPrice × Quantity over the
        /// Service lines. A zero total removes the Sanad and clears the stored GSanadId. A non-zero
        /// total yields one debit row and one credit row of that amount, saves the Sanad and writes
        /// its ID back.
        /// </summary>
        private void SaveSanad(int type, GetKalaFromPymankarModel GetKalaFromPymankar, Guid GMPardakhtAccCodeID, int FinancialYear, Guid GuCode, SqlConnection SqlCon, SqlTransaction SqlTran, string DatabaseName = "")
        {
            SanadradData.DeleteBySanadID(GetKalaFromPymankar.GSanadId, SqlCon, SqlTran);
            if (type == 2)
            {
                SanadData.Delete(GetKalaFromPymankar.GSanadId, GuCode, SqlCon, SqlTran);
            }
            else
            {
                // When Select returns null, a new header is built with GuCode as creator, the
                // current date converted by ToShamsi, the current time and an empty SanadNo. A
                // loaded header only gets new update stamps, so its creator and SanadNo are kept.
                SanadModel Sanad = SanadData.Select(GetKalaFromPymankar.GSanadId, SqlCon, SqlTran);

                if (Sanad == null)
                {
                    Sanad = new SanadModel();
                    Sanad.CreatedBy = GuCode;
                    Sanad.CreatedDate = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now);
                    Sanad.FinancialYear = FinancialYear;
                    Sanad.LastUpdatedBy = new Guid();
                    Sanad.LastUpdatedDate = "";
                    Sanad.SanadNo = "";
                    Sanad.SanadTime = Commponet.MRM.CFormTools.GetCurrentTime();
                }
                else
                {
                    Sanad.LastUpdatedBy = GuCode;
                    Sanad.LastUpdatedDate = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now);
                }
                // These fields are set on both paths, so the header follows the document's current
                // ID, OperKind, number and date, with Status "0" and the OkBy and OkDate fields
                // cleared.
                Sanad.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                Sanad.OkBy = new Guid();
                Sanad.OkDate = "";
                Sanad.OperKind = GetKalaFromPymankar.OperKind;
                Sanad.OperNo = GetKalaFromPymankar.GetKalaFromPymankarNo;
                Sanad.SanadDate = GetKalaFromPymankar.GetKalaFromPymankarDate;
                Sanad.SanadNote1 = "";
                Sanad.SanadNote2 = "";
                Sanad.SanadNote3 = "";
                Sanad.Status = "0";
                Sanad.SanadDesc = "بابت پیمانکاری " + GetKalaFromPymankar.PersonName + " شماره " + GetKalaFromPymankar.GetKalaFromPymankarNo;

                Sanad.lstSanadrad = new List<SanadradModel>();
                // Only Service lines count toward the total. Example: lines of 3 × 100 and 2 × 50
                // give Debit = 300 + 100 = 400.
                decimal Debit = 0;
                foreach (GetKalaFromPymankarServiceModel GetKalaFromPymankarService in GetKalaFromPymankar.LstGetKalaFromPymankarService)
                    Debit = Debit + (GetKalaFromPymankarService.UnitPrice * GetKalaFromPymankarService.Quantity);

                // With nothing to post, the Sanad is deleted and the document row's GSanadId is
                // set to an empty Guid. The model keeps its old GSanadId here, but Insert and
                // Update re-read the document afterwards.
                if (Debit == 0)
                {
                    SanadData.Delete(GetKalaFromPymankar.GSanadId, GuCode, SqlCon, SqlTran);
                    GetKalaFromPymankarDAL.UpdateSanadId(GetKalaFromPymankar.GGetKalaFromPymankarID, new Guid(), SqlCon, SqlTran);
                    return;
                }

                // The debit row's account and sub-detail IDs come from the record returned by
                // PeymankarSanadSettingDAL.SelectAll.
                PeymankarSanadSettingModel pyss = PeymankarSanadSettingDAL.SelectAll(SqlCon, SqlTran);

                SanadradModel sanadrad = new SanadradModel();
                sanadrad.Credit = 0;
                sanadrad.CreditCurrency = 0;
                sanadrad.CurrencyPrice = 0;
                sanadrad.CurrencyRate = 0;
                sanadrad.Debit = Debit;
                sanadrad.DebitCurrency = 0;
                sanadrad.Description = "بابت حق الزحمه پیمانکاری " + GetKalaFromPymankar.PersonName + " شماره " + GetKalaFromPymankar.GetKalaFromPymankarNo;
                sanadrad.GAccID = pyss.GAbsPaymentAccId;
                sanadrad.GSubDetailID = pyss.GAbsPaymentSubDetailId4;
                sanadrad.GSubDetailID5 = pyss.GAbsPaymentSubDetailId5;
                sanadrad.GSubDetailID6 = pyss.GAbsPaymentSubDetailId6;
                sanadrad.GCurrencyTypeID = new Guid();
                Sanad.lstSanadrad.Add(sanadrad);

                // The credit row carries the same amount, so the two rows balance. With Debit 400,
                // the Sanad holds 400 debit on pyss.GAbsPaymentAccId and 400 credit on
                // GMPardakhtAccCodeID with the document's GSubDetailId.
                sanadrad = new SanadradModel();
                sanadrad.Credit = Debit;
                sanadrad.CreditCurrency = 0;
                sanadrad.CurrencyPrice = 0;
                sanadrad.CurrencyRate = 0;
                sanadrad.Debit = 0;
                sanadrad.DebitCurrency = 0;
                sanadrad.Description = "بابت هزینه دستمزد پیمانکاری شماره " + GetKalaFromPymankar.GetKalaFromPymankarNo;
                sanadrad.GAccID = GMPardakhtAccCodeID;
                sanadrad.GSubDetailID = GetKalaFromPymankar.GSubDetailId;
                sanadrad.GSubDetailID5 = new Guid();
                sanadrad.GSubDetailID6 = new Guid();
                sanadrad.GCurrencyTypeID = new Guid();
                Sanad.lstSanadrad.Add(sanadrad);

                // SanadData.Insert is called on both the new-header and loaded-header paths. Its
                // returned ID becomes GSanadID, is copied to the model, and is stored on the
                // document row so the next Update or Delete finds this Sanad.
                Sanad.GSanadID = ArgessAccData.SanadData.Insert(Sanad, SqlCon, SqlTran);

                GetKalaFromPymankar.GSanadId = Sanad.GSanadID;
                DORSANEX.IndustrialAccDAL.GetKalaFromPymankarDAL.UpdateSanadId(GetKalaFromPymankar.GGetKalaFromPymankarID, Sanad.GSanadID, SqlCon, SqlTran);
            }
        }
        #endregion Function
    }
}
