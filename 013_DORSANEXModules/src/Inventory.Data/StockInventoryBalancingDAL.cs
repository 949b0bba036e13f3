/*
 * Writes stock adjustments and their stock ledger rows through ADO.NET commands from
 * ModuleConnection, each of which can join the caller's connection and transaction. A caller
 * numbers a new adjustment with SelectNewCode and stores it with Insert. It then calls
 * UpdateSanadKalaRecord to post or remove the matching dbo.SanadKala row and record that row's id
 * back on the adjustment. The ledger row is found again by the adjustment's id together with
 * OperKind, so that pair ties the two tables. Passing one transaction to every call lets the
 * caller commit or roll back the adjustment and its ledger row together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    /// <summary>Stock adjustments (dbo.StockInventoryBalancing); each posts one stock ledger row of OperKind 136.</summary>
    public static class StockInventoryBalancingDAL
    {
        /// <summary>
        /// Stamped on every ledger row an adjustment posts, and used with the adjustment's id to
        /// find that row again when it is deleted.
        /// </summary>
        public const byte OperKind = 136;

        /// <summary>The next adjustment number, six digits (000001, 000002, ...).</summary>
        public static string SelectNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // Takes MAX over the whole table, not per year or company, so numbering runs on across
            // all adjustments.
            cmd.CommandText = "SELECT MAX(StockInventoryBalancingNo) FROM dbo.StockInventoryBalancing";
            object max = cmd.ExecuteScalar();
            ModuleConnection.Close(cmd, sqlTran);
            long no;
            // An empty table gives DBNull, which converts to an empty string; TryParse then fails
            // and leaves no at 0, so the first code is 000001. A stored value that isn't a number
            // also leads to 000001.
            long.TryParse(Convert.ToString(max), out no);
            // Pads to six digits, so a maximum of 41 gives 000042; beyond 999999 the text simply
            // grows to seven digits.
            return (no + 1).ToString("000000");
        }

        /// <summary>Adds an adjustment (usp_StockInventoryBalancingInsert); an empty id gets a new one, which is returned.</summary>
        public static Guid Insert(Guid GStockInventoryBalancingID, string StockInventoryBalancingNo, DateTime DateRegister, decimal Amount, decimal Price,
            string Description, string RadyabiNo, string SefareshNo, Guid GCompanyID, Guid GCreatedBy, Guid GInvID, Guid GKalaID, Guid GSanadID, Guid GSanadKalaID,
            byte InventoryBalancingTypeCode, Guid GDebitMoinId, Guid GDebitTafzilId, Guid GDebitTafzil5Id, Guid GDebitTafzil6Id, Guid GCreditMoinId,
            Guid GCreditTafzilId, Guid GCreditTafzil5Id, Guid GCreditTafzil6Id, Guid GKalaSecUnitID, decimal SecUnitQuantity, bool IsFromInd, string CreatedName,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The id is made here rather than by the database so it can be returned and passed
            // straight on to UpdateSanadKalaRecord.
            if (GStockInventoryBalancingID == Guid.Empty) GStockInventoryBalancingID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "usp_StockInventoryBalancingInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // Keys are the stored procedure's parameter names without the @, and null texts are
            // sent as empty strings.
            var p = new Dictionary<string, object> {
                { "GStockInventoryBalancingID", GStockInventoryBalancingID }, { "StockInventoryBalancingNo", StockInventoryBalancingNo }, { "DateRegister", DateRegister },
                { "Amount", Amount }, { "Price", Price }, { "Description", Description ?? "" }, { "RadyabiNo", RadyabiNo ?? "" }, { "SefareshNo", SefareshNo ?? "" },
                { "GCompanyID", GCompanyID }, { "GInvID", GInvID }, { "GKalaID", GKalaID }, { "GSanadID", GSanadID }, { "GSanadKalaID", GSanadKalaID },
                { "InventoryBalancingTypeCode", InventoryBalancingTypeCode }, { "GDebitMoinId", GDebitMoinId }, { "GDebitTafzilId", GDebitTafzilId },
                { "GDebitTafzil5Id", GDebitTafzil5Id }, { "GDebitTafzil6Id", GDebitTafzil6Id }, { "GCreditMoinId", GCreditMoinId }, { "GCreditTafzilId", GCreditTafzilId },
                { "GCreditTafzil5Id", GCreditTafzil5Id }, { "GCreditTafzil6Id", GCreditTafzil6Id }, { "GKalaSecUnitID", GKalaSecUnitID },
                { "SecUnitQuantity", SecUnitQuantity }, { "IsFromInd", IsFromInd }, { "CreatedName", CreatedName ?? "" } };
            // AddWithValue infers each SQL type from the .NET value, so a byte goes as tinyint and
            // a decimal as decimal.
            foreach (var kv in p) cmd.Parameters.AddWithValue("@" + kv.Key, kv.Value);
            ModuleConnection.Execute(cmd, sqlTran);
            return GStockInventoryBalancingID;
        }

        /// <summary>Type 1 (re)writes the stock ledger row of the adjustment and links it to the adjustment; any other
        /// type only removes it. Returns the ledger row's id (empty when removed).</summary>
        public static Guid UpdateSanadKalaRecord(StockInventoryBalancingModel Model, int Type, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removing the old ledger row first makes the call repeatable: a second type-1 call
            // replaces the row instead of adding another, and any other type leaves none.
            SanadKalaData.DeleteSanadKalaByGOperID(Model.GStockInventoryBalancingID, OperKind, SqlCon, sqlTran, DatabaseName);
            // Stays empty unless a row is written, so the UPDATE below clears GSanadKalaID on a
            // removal.
            Guid id = Guid.Empty;
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            if (Type == 1)
            {
                id = Guid.NewGuid();
                // Type code 1 posts the amount as incoming (Varede); every other code posts it as
                // outgoing (Sadere), and the unused column gets 0.
                bool inward = Model.InventoryBalancingTypeCode == 1;
                cmd.CommandText = @"INSERT INTO dbo.SanadKala (GSanadKalaID, FinancialYear, GInvID, GKalaID, OperDate, GOperID, OperKind, OperNo, Varede, Sadere, UnitPrice, TotalPrice, OtherCost, RadyabiNo, SefareshNo, IsAward, Descript)
VALUES (@GSanadKalaID, @FinancialYear, @GInvID, @GKalaID, @OperDate, @GOperID, @OperKind, @OperNo, @Varede, @Sadere, @UnitPrice, @TotalPrice, 0, @RadyabiNo, @SefareshNo, 0, @Descript)";
                // OperDate is stored as the Shamsi text from AHelper.ToShamsi, and its first four
                // characters are parsed as the financial year, so that text must begin with a
                // four-digit year or int.Parse throws.
                string date = AHelper.ToShamsi(Model.DateRegister);
                cmd.Parameters.AddWithValue("@GSanadKalaID", id);
                cmd.Parameters.AddWithValue("@FinancialYear", int.Parse(date.Substring(0, 4)));
                cmd.Parameters.AddWithValue("@GInvID", Model.GInvID);
                cmd.Parameters.AddWithValue("@GKalaID", Model.GKalaID);
                cmd.Parameters.AddWithValue("@OperDate", date);
                cmd.Parameters.AddWithValue("@GOperID", Model.GStockInventoryBalancingID);
                cmd.Parameters.AddWithValue("@OperKind", OperKind);
                cmd.Parameters.AddWithValue("@OperNo", Model.StockInventoryBalancingNo ?? "");
                cmd.Parameters.AddWithValue("@Varede", inward ? Model.Amount : 0m);
                cmd.Parameters.AddWithValue("@Sadere", inward ? 0m : Model.Amount);
                // Price is the line's total value, so the unit price is Price / Amount; 1500 over
                // 3 gives 500, and an amount of 0 gives 0 instead of a division by zero.
                cmd.Parameters.AddWithValue("@UnitPrice", Model.Amount == 0 ? 0m : Model.Price / Model.Amount);
                cmd.Parameters.AddWithValue("@TotalPrice", Model.Price);
                cmd.Parameters.AddWithValue("@RadyabiNo", Model.RadyabiNo ?? "");
                cmd.Parameters.AddWithValue("@SefareshNo", Model.SefareshNo ?? "");
                cmd.Parameters.AddWithValue("@Descript", Model.Description ?? "");
                cmd.ExecuteNonQuery();
                // Clearing lets the same command carry the UPDATE without the insert's parameters.
                cmd.Parameters.Clear();
            }
            // Runs for every type, linking the adjustment to the new ledger row or unlinking it.
            cmd.CommandText = "UPDATE dbo.StockInventoryBalancing SET GSanadKalaID = @GSanadKalaID WHERE GStockInventoryBalancingID = @ID";
            cmd.Parameters.AddWithValue("@GSanadKalaID", id);
            cmd.Parameters.AddWithValue("@ID", Model.GStockInventoryBalancingID);
            ModuleConnection.Execute(cmd, sqlTran);
            return id;
        }

        /// <summary>Deletes the adjustment; its stock ledger row is removed by the caller (SanadKalaData).</summary>
        public static void Delete(Guid GStockInventoryBalancingID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // Only the adjustment row goes; in the same transaction the caller pairs this with
            // SanadKalaData.DeleteSanadKalaByGOperID(id, OperKind, ...) so no ledger row is left
            // pointing at a missing GOperID.
            cmd.CommandText = "DELETE FROM dbo.StockInventoryBalancing WHERE GStockInventoryBalancingID = @ID";
            cmd.Parameters.AddWithValue("@ID", GStockInventoryBalancingID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
