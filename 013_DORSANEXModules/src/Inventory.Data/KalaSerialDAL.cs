/*
 * Keeps the serials of goods in two places: each serial is a row in dbo.KalaSerial tied to the
 * operation (GOperID, OperKind) that brought it in, and each movement of it is a row in
 * dbo.Serial. Insert gives an id to each serial that lacks one and writes the operation back onto
 * the model, so SerialDAL.InsertByKalaSerial, run afterwards on the same list, can point its
 * movement rows at those ids. SelectAllByOperation reads an operation's movements joined to their
 * serial rows. Every method passes its optional connection and transaction to
 * ModuleConnection.Command, so a caller can run these steps inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    /// <summary>Serials of items (dbo.KalaSerial), each made by the operation that brought it in.</summary>
    public static class KalaSerialDAL
    {
        /// <summary>
        /// Removes the serial rows written by operation GOperID, but only where OperKind also
        /// matches, so the same GOperID under another kind is kept. Calling this and then Insert
        /// with the same keys replaces the operation's serials.
        /// </summary>
        public static void DeleteByOperation(Guid GOperID, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "DELETE FROM dbo.KalaSerial WHERE GOperID = @GOperID AND OperKind = @OperKind";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Adds the serials as made by operation GOperID; a serial without an id gets a new one, which
        /// stays on the model so its movement rows (SerialDAL.InsertByKalaSerial) point at it.</summary>
        public static void Insert(List<KalaSerialModel> Items, byte OperKind, Guid GOperID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = @"INSERT INTO dbo.KalaSerial (GKalaSerialID, GKalaID, OperKind, GOperID, SerialNo, Quantity, GSecUnitID, SecUnitQuantity, SerialDate, [Description], ExpDate, WarrantyDate, GCreatedBy, CreatedDate)
VALUES (@GKalaSerialID, @GKalaID, @OperKind, @GOperID, @SerialNo, @Quantity, @GSecUnitID, @SecUnitQuantity, @SerialDate, @Description, @ExpDate, @WarrantyDate, @GCreatedBy, @CreatedDate)";
            // The command text is set once before the loop and the command is reused, one INSERT
            // per model.
            foreach (KalaSerialModel it in Items)
            {
                // An id the caller already set is kept; only an empty id gets a new Guid.
                if (it.GKalaSerialID == Guid.Empty) it.GKalaSerialID = Guid.NewGuid();
                // OperKind and GOperID are written back onto each model, so the caller's list
                // matches what was stored.
                it.OperKind = OperKind;
                it.GOperID = GOperID;
                // Parameters are cleared on each pass so that every row binds only its own values.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@GKalaSerialID", it.GKalaSerialID);
                cmd.Parameters.AddWithValue("@GKalaID", it.GKalaID);
                cmd.Parameters.AddWithValue("@OperKind", OperKind);
                cmd.Parameters.AddWithValue("@GOperID", GOperID);
                // Null strings are stored as empty strings, not as SQL NULL.
                cmd.Parameters.AddWithValue("@SerialNo", it.SerialNo ?? "");
                // The Quantity column takes the model's Varede (the amount in); Sadere is not
                // stored on the serial row.
                cmd.Parameters.AddWithValue("@Quantity", it.Varede);
                // The cast to object lets ?? pick DBNull.Value, so a serial with no secondary unit
                // stores SQL NULL.
                cmd.Parameters.AddWithValue("@GSecUnitID", (object)it.GSecUnitID ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@SecUnitQuantity", it.SecUnitQuantity);
                cmd.Parameters.AddWithValue("@SerialDate", it.SerialDate ?? "");
                cmd.Parameters.AddWithValue("@Description", it.Description ?? "");
                cmd.Parameters.AddWithValue("@ExpDate", it.ExpDate ?? "");
                cmd.Parameters.AddWithValue("@WarrantyDate", it.WarrantyDate ?? "");
                cmd.Parameters.AddWithValue("@GCreatedBy", it.GCreatedBy);
                cmd.Parameters.AddWithValue("@CreatedDate", it.CreatedDate ?? "");
                cmd.ExecuteNonQuery();
            }
            // The command is closed once, after all rows. If a row throws, this line is skipped,
            // and the rows written before it stay unless the caller's transaction is rolled back.
            ModuleConnection.Close(cmd, sqlTran);
        }
        /// <summary>The serial movements of operation GOperID of kind OperKind in store GInvID and year FinancialYear, each with its serial.</summary>
        public static List<KalaSerialModel> SelectAllByOperation(Guid GOperID, Guid GInvID, int FinancialYear, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // The filter is on the movement row (S). The serial's own details come from
            // KalaSerial, while store, kind, operation, amounts, unit and year come from
            // dbo.Serial.
            cmd.CommandText = @"SELECT KS.GKalaSerialID, KS.GKalaID, KS.SerialNo, KS.SerialDate, KS.[Description], KS.ExpDate, KS.WarrantyDate, KS.GCreatedBy, KS.CreatedDate,
    S.GInvID, S.OperKind, S.GOperID, S.Varede, S.Sadere, S.GSecUnitID, S.SecUnitQuantity, S.FinancialYear
FROM dbo.Serial AS S INNER JOIN dbo.KalaSerial AS KS ON S.GKalaSerialId = KS.GKalaSerialID
WHERE S.GOperID = @GOperID AND S.OperKind = @OperKind AND S.GInvID = @GInvID AND S.FinancialYear = @FinancialYear";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            cmd.Parameters.AddWithValue("@GInvID", GInvID);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            // GSecUnitID is tested for DBNull first so that a movement without a secondary unit
            // maps to a null Guid?. Every other column goes through ModuleConnection.Get.
            return ModuleConnection.Read(cmd, sqlTran, r => new KalaSerialModel
            {
                GKalaSerialID = ModuleConnection.Get<Guid>(r, "GKalaSerialID"), GKalaID = ModuleConnection.Get<Guid>(r, "GKalaID"),
                SerialNo = ModuleConnection.Get<string>(r, "SerialNo"), SerialDate = ModuleConnection.Get<string>(r, "SerialDate"),
                Description = ModuleConnection.Get<string>(r, "Description"), ExpDate = ModuleConnection.Get<string>(r, "ExpDate"),
                WarrantyDate = ModuleConnection.Get<string>(r, "WarrantyDate"), GCreatedBy = ModuleConnection.Get<Guid>(r, "GCreatedBy"),
                CreatedDate = ModuleConnection.Get<string>(r, "CreatedDate"), GInvID = ModuleConnection.Get<Guid>(r, "GInvID"),
                OperKind = ModuleConnection.Get<byte>(r, "OperKind"), GOperID = ModuleConnection.Get<Guid>(r, "GOperID"),
                Varede = ModuleConnection.Get<decimal>(r, "Varede"), Sadere = ModuleConnection.Get<decimal>(r, "Sadere"),
                GSecUnitID = r["GSecUnitID"] is DBNull ? (Guid?)null : ModuleConnection.Get<Guid>(r, "GSecUnitID"),
                SecUnitQuantity = ModuleConnection.Get<decimal>(r, "SecUnitQuantity"), FinancialYear = ModuleConnection.Get<int>(r, "FinancialYear")
            });
        }
    }
}
