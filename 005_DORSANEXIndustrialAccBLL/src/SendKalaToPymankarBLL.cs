/*
 * Saves a SendKalaToPymankar header, its detail lines and the matching SanadKala rows in one
 * SqlTransaction on GetConnection(""). Insert and Update write the header and details, then call
 * SaveKardex with type 1. SaveKardex deletes the SanadKala rows for this GOperID and OperKind and
 * rebuilds them from the detail list. Delete calls SaveKardex with type 2, which only deletes, and
 * then removes the details and the header. Any exception rolls the whole set back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

using Inventory.Data;
using Inventory.Entity;


namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class SendKalaToPymankarBLL
    {
        public SendKalaToPymankarBLL()
        {
        }

        /// <summary>
        /// FinancialYear is used only for the SanadKala rows. DatabaseName is not used in this
        /// method.
        /// </summary>
        public Guid Insert(SendKalaToPymankarModel SendKalaToPymankar, int FinancialYear, string DatabaseName = "")
        {
            Guid rv = new Guid();
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();
            try
            {
                rv = SendKalaToPymankarDAL.Insert(SendKalaToPymankar, SqlCon, SqlTran, "");
                // The new id is written back to the model because SaveKardex reads
                // GSendKalaToPymankarID as the GOperID for the rows it deletes and builds.
                SendKalaToPymankar.GSendKalaToPymankarID = rv;
                foreach (SendKalaToPymankarDetailModel item in SendKalaToPymankar.LstSendKalaToPymankarDetail)
                {
                    item.GSendKalaToPymankarID = rv;
                    SendKalaToPymankarDetailDAL.Insert(item, SqlCon, SqlTran, "");
                }

                // Runs after the details are inserted and in the same transaction, so a SanadKala
                // failure also undoes the header and detail inserts.
                SaveKardex(1, SendKalaToPymankar, FinancialYear, SqlCon, SqlTran, "");

                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }

            return rv;

        }
        /// <summary>
        /// Reads the id straight from the argument, so a null model throws instead of returning
        /// null.
        /// </summary>
        public SendKalaToPymankarModel Select(SendKalaToPymankarModel SendKalaToPymankar, string DatabaseName = "")
        {
            return SendKalaToPymankarDAL.Select(SendKalaToPymankar.GSendKalaToPymankarID, null, null, DatabaseName);
        }

        public List<SendKalaToPymankarModel> SelectAll(int FinancialYear, string DatabaseName = "")
        {
            return SendKalaToPymankarDAL.SelectAll(FinancialYear,null,null, DatabaseName);
        }

        public void Update(SendKalaToPymankarModel SendKalaToPymankar, int FinancialYear, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();

            try
            {
                SendKalaToPymankarDAL.Update(
                        SendKalaToPymankar,
                        SqlCon, SqlTran, ""
                        );

                // The stored details are deleted and LstSendKalaToPymankarDetail is inserted
                // again. The model's list becomes the full set of detail rows.
                SendKalaToPymankarDetailDAL.DeleteByGSendKalaToPymankarId(SendKalaToPymankar.GSendKalaToPymankarID, SqlCon, SqlTran, "");

                foreach (SendKalaToPymankarDetailModel dr in SendKalaToPymankar.LstSendKalaToPymankarDetail)
                {
                    dr.GSendKalaToPymankarID = SendKalaToPymankar.GSendKalaToPymankarID;
                    SendKalaToPymankarDetailDAL.Insert(dr, SqlCon, SqlTran, "");
                }
                // Type 1 deletes the old SanadKala rows for this id and OperKind and writes new
                // ones from the current detail list. The rows follow the edited lines, not the old
                // ones.
                SaveKardex(1, SendKalaToPymankar, FinancialYear, SqlCon, SqlTran, "");

                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }


        }

        public void Delete(SendKalaToPymankarModel SendKalaToPymankar, string DatabaseName = "")
        {
            SqlConnection SqlCon = DorsanexConnectionManager.GetConnection("");
            SqlTransaction SqlTran = SqlCon.BeginTransaction();

            try
            {
                // Type 2 only deletes the SanadKala rows and returns before FinancialYear is read,
                // so passing 0 has no effect. OperKind must still match the stored rows for the
                // delete to find them.
                SaveKardex(2, SendKalaToPymankar, 0, SqlCon, SqlTran, "");

                SendKalaToPymankarDetailDAL.DeleteByGSendKalaToPymankarId(SendKalaToPymankar.GSendKalaToPymankarID, SqlCon, SqlTran, "");
                SendKalaToPymankarDAL.Delete(SendKalaToPymankar.GSendKalaToPymankarID, SqlCon, SqlTran, "");


                SqlTran.Commit();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
            }
            catch
            {
                //reject applied changes.
                SqlTran.Rollback();
                SqlTran = null;
                DorsanexConnectionManager.CloseConnection(SqlCon, SqlTran);
                throw;
            }

        }
        /// <summary>
        /// Type 2 stops after the delete; any other value goes on to rebuild. Each detail line
        /// produces two SanadKalaEntity rows, and all rows go to InsertSanadKala_Guid in one call.
        /// </summary>
        private void SaveKardex(int type, SendKalaToPymankarModel SendKalaToPymankar, int FinancialYear,
                    SqlConnection SqlCon, SqlTransaction SqlTran, string DatabaseName = "")
        {
            // The delete runs first for every type, so calling this twice with type 1 does not
            // leave duplicate rows.
            SanadKalaData.DeleteSanadKalaByGOperID(SendKalaToPymankar.GSendKalaToPymankarID, SendKalaToPymankar.OperKind, SqlCon, SqlTran, "");
            if (type == 2)
                return;

            List<SanadKalaEntity> ITLSanadKalaDataEntityList = new List<SanadKalaEntity>();

            // N detail lines give 2N entries. An empty list still reaches InsertSanadKala_Guid,
            // with no entries.
            foreach (var item in SendKalaToPymankar.LstSendKalaToPymankarDetail)
            {
                SanadKalaEntity SanadKalaDataEntity = new SanadKalaEntity();

                SanadKalaDataEntity.GKalaID = item.GkalaID;
                SanadKalaDataEntity.Descript = item.Descript;
                SanadKalaDataEntity.FinancialYear = FinancialYear;
                SanadKalaDataEntity.GInvID = item.GInvID;
                SanadKalaDataEntity.GKalaSecUnitID = item.GSecUnitID;
                SanadKalaDataEntity.GOperID = SendKalaToPymankar.GSendKalaToPymankarID;
                SanadKalaDataEntity.IsAward = false;
                SanadKalaDataEntity.OperDate = SendKalaToPymankar.SendKalaToPymankarDate;
                SanadKalaDataEntity.OperKind = SendKalaToPymankar.OperKind;
                SanadKalaDataEntity.OperNo = SendKalaToPymankar.SendKalaToPymankarNo;
                SanadKalaDataEntity.RadyabiNo = item.RadyabiNo;
                SanadKalaDataEntity.SefareshNo = item.SefareshNo;
                // The first row of the pair puts the quantity on the Sadere side against the
                // detail's own GInvID. Varede, UnitPrice and OtherCost are zero.
                SanadKalaDataEntity.Sadere = item.Quantity;
                SanadKalaDataEntity.SecUnitSadere = item.SecUnitQuantity;
                SanadKalaDataEntity.Varede = 0;
                SanadKalaDataEntity.SecUnitVarede = 0;
                SanadKalaDataEntity.UnitPrice = 0;
                SanadKalaDataEntity.OtherCost = 0;
                ITLSanadKalaDataEntityList.Add(SanadKalaDataEntity);

                SanadKalaDataEntity = new SanadKalaEntity();

                SanadKalaDataEntity.GKalaID = item.GkalaID;
                SanadKalaDataEntity.Descript = item.Descript;
                SanadKalaDataEntity.FinancialYear = FinancialYear;
                // The second row uses the header's GInvId instead of the detail's. For a line with
                // Quantity 5 and SecUnitQuantity 2, the first row has Sadere 5 and SecUnitSadere
                // 2, and this row has Varede 5 and SecUnitVarede 2.
                SanadKalaDataEntity.GInvID =  SendKalaToPymankar.GInvId;
                SanadKalaDataEntity.GKalaSecUnitID = item.GSecUnitID;
                SanadKalaDataEntity.GOperID = SendKalaToPymankar.GSendKalaToPymankarID;
                SanadKalaDataEntity.IsAward = false;
                SanadKalaDataEntity.OperDate = SendKalaToPymankar.SendKalaToPymankarDate;
                SanadKalaDataEntity.OperKind = SendKalaToPymankar.OperKind;
                SanadKalaDataEntity.OperNo = SendKalaToPymankar.SendKalaToPymankarNo;
                SanadKalaDataEntity.RadyabiNo = item.RadyabiNo;
                SanadKalaDataEntity.SefareshNo = item.SefareshNo;
                SanadKalaDataEntity.Sadere = 0;
                SanadKalaDataEntity.SecUnitSadere = 0;
                SanadKalaDataEntity.Varede = item.Quantity;
                SanadKalaDataEntity.SecUnitVarede = item.SecUnitQuantity;
                SanadKalaDataEntity.UnitPrice = 0;
                SanadKalaDataEntity.OtherCost = 0;
                ITLSanadKalaDataEntityList.Add(SanadKalaDataEntity);
            }

            // Inserts all entries on the caller's connection and transaction, so the caller's
            // rollback also removes them.
            Inventory.Data.SanadKalaData.InsertSanadKala_Guid(ITLSanadKalaDataEntityList, SqlCon, SqlTran, "");

        }
    }
}
