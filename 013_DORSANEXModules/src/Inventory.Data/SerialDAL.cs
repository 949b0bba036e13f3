/*
 * Writes and reads serial movements in dbo.Serial. Deletes and inserts go through the stored
 * procedures usp_SerialDeleteByOperation and usp_SerialInsert, and reads use a plain SELECT. Each
 * movement points at a serial row in dbo.KalaSerial through GKalaSerialId, so KalaSerialDAL.Insert
 * must first give the models their ids before InsertByKalaSerial runs on them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Inventory.Data
{
    public static class SerialDAL
    {
        /// <summary>Deletes the serials that operation GOperID of kind OperKind wrote (usp_SerialDeleteByOperation).</summary>
        public static void DeleteByOperation(Guid GOperID, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "usp_SerialDeleteByOperation";
            // CommandType.StoredProcedure makes CommandText the name of the procedure, not SQL
            // text.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Writes a movement row (usp_SerialInsert) of operation GOperID for each serial, in (Varede) or out (Sadere).</summary>
        public static void InsertByKalaSerial(System.Collections.Generic.List<Inventory.Entity.KalaSerialModel> Items, byte OperKind, Guid GOperID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "usp_SerialInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (Inventory.Entity.KalaSerialModel it in Items)
            {
                cmd.Parameters.Clear();
                // Every movement row gets a fresh id, even when the same serial already has
                // movements.
                cmd.Parameters.AddWithValue("@GSerialID", Guid.NewGuid());
                cmd.Parameters.AddWithValue("@OperKind", OperKind);
                cmd.Parameters.AddWithValue("@GOperID", GOperID);
                cmd.Parameters.AddWithValue("@SerialNo", it.SerialNo ?? "");
                cmd.Parameters.AddWithValue("@GSecUnitID", (object)it.GSecUnitID ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@SecUnitQuantity", it.SecUnitQuantity);
                // The model's SerialDate is sent as OperationDate, and SelectByGOPerId reads
                // OperationDate back into SerialDate.
                cmd.Parameters.AddWithValue("@OperationDate", it.SerialDate ?? "");
                cmd.Parameters.AddWithValue("@Varede", it.Varede);
                cmd.Parameters.AddWithValue("@Sadere", it.Sadere);
                // This id must already be set on the model, as KalaSerialDAL.Insert does; an empty
                // Guid is sent as it is.
                cmd.Parameters.AddWithValue("@GKalaSerialId", it.GKalaSerialID);
                cmd.Parameters.AddWithValue("@GInvID", it.GInvID);
                cmd.Parameters.AddWithValue("@FinancialYear", it.FinancialYear);
                cmd.ExecuteNonQuery();
            }
            // The command is closed once, after all rows.
            ModuleConnection.Close(cmd, sqlTran);
        }
        /// <summary>The serial movements (dbo.Serial) operation GOperID of kind OperKind wrote.</summary>
        public static System.Collections.Generic.List<Inventory.Entity.KalaSerialModel> SelectByGOPerId(Guid GOperID, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT * FROM dbo.Serial WHERE GOperID = @GOperID AND OperKind = @OperKind";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            // OperKind and GOperID are copied from the arguments rather than read from columns.
            // GKalaID, GSecUnitID and SecUnitQuantity are left at their defaults on the returned
            // models.
            return ModuleConnection.Read(cmd, sqlTran, r => new Inventory.Entity.KalaSerialModel
            {
                GKalaSerialID = ModuleConnection.Get<Guid>(r, "GKalaSerialId"), SerialNo = ModuleConnection.Get<string>(r, "SerialNo"),
                GInvID = ModuleConnection.Get<Guid>(r, "GInvID"), OperKind = OperKind, GOperID = GOperID,
                Varede = ModuleConnection.Get<decimal>(r, "Varede"), Sadere = ModuleConnection.Get<decimal>(r, "Sadere"),
                SerialDate = ModuleConnection.Get<string>(r, "OperationDate"), FinancialYear = ModuleConnection.Get<int>(r, "FinancialYear")
            });
        }
    }
}
