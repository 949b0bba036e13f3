/*
 * Writes the stock ledger that KalaDAL and InvKalaDAL read, where stock is the sum of Varede minus
 * Sadere per good, store and year. DeleteSanadKalaByGOperID removes the rows of one operation, and
 * InsertSanadKala_Guid writes a batch of rows for it. Running both with the same operation keys on
 * a shared transaction replaces that operation's effect on stock.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    /// <summary>The stock ledger (dbo.SanadKala), keyed by the operation that wrote its rows.</summary>
    public static class SanadKalaData
    {
        /// <summary>
        /// Both GOperID and OperKind must match, so rows that another kind of operation wrote under
        /// the same GOperID remain.
        /// </summary>
        public static void DeleteSanadKalaByGOperID(Guid GOperID, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "DELETE FROM dbo.SanadKala WHERE GOperID = @GOperID AND OperKind = @OperKind";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>
        /// Writes one ledger row per entity, and SQL gives each row a new id with NEWID(). The
        /// entity carries its own GOperID and OperKind, so a batch can mix operations.
        /// </summary>
        public static void InsertSanadKala_Guid(List<SanadKalaEntity> Items, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = @"INSERT INTO dbo.SanadKala (GSanadKalaID, FinancialYear, GCompanyID, GInvID, GKalaID, OperDate, GOperID, OperKind, OperNo, OtherCost, RadyabiNo, SefareshNo, Varede, Sadere, UnitPrice, IsAward, GKalaSecUnitID, SecUnitVarede, SecUnitSadere, TotalPrice, Descript)
VALUES (NEWID(), @FinancialYear, @GCompanyID, @GInvID, @GKalaID, @OperDate, @GOperID, @OperKind, @OperNo, @OtherCost, @RadyabiNo, @SefareshNo, @Varede, @Sadere, @UnitPrice, @IsAward, @GKalaSecUnitID, @SecUnitVarede, @SecUnitSadere, @TotalPrice, @Descript)";
            foreach (SanadKalaEntity it in Items)
            {
                // Parameters are cleared on each pass because the one command is reused for every
                // row.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@FinancialYear", it.FinancialYear);
                cmd.Parameters.AddWithValue("@GCompanyID", it.GCompanyID);
                cmd.Parameters.AddWithValue("@GInvID", it.GInvID);
                cmd.Parameters.AddWithValue("@GKalaID", it.GKalaID);
                cmd.Parameters.AddWithValue("@OperDate", it.OperDate ?? "");
                cmd.Parameters.AddWithValue("@GOperID", it.GOperID);
                cmd.Parameters.AddWithValue("@OperKind", it.OperKind);
                cmd.Parameters.AddWithValue("@OperNo", it.OperNo ?? "");
                cmd.Parameters.AddWithValue("@OtherCost", it.OtherCost);
                cmd.Parameters.AddWithValue("@RadyabiNo", it.RadyabiNo ?? "");
                cmd.Parameters.AddWithValue("@SefareshNo", it.SefareshNo ?? "");
                // Varede is the amount in and Sadere the amount out. A row with Varede 10 and
                // Sadere 0 raises the stock the readers compute by 10.
                cmd.Parameters.AddWithValue("@Varede", it.Varede);
                cmd.Parameters.AddWithValue("@Sadere", it.Sadere);
                cmd.Parameters.AddWithValue("@UnitPrice", it.UnitPrice);
                cmd.Parameters.AddWithValue("@IsAward", it.IsAward);
                cmd.Parameters.AddWithValue("@GKalaSecUnitID", it.GKalaSecUnitID);
                cmd.Parameters.AddWithValue("@SecUnitVarede", it.SecUnitVarede);
                cmd.Parameters.AddWithValue("@SecUnitSadere", it.SecUnitSadere);
                cmd.Parameters.AddWithValue("@TotalPrice", it.TotalPrice);
                cmd.Parameters.AddWithValue("@Descript", it.Descript ?? "");
                cmd.ExecuteNonQuery();
            }
            // The command is closed once, after the loop. Rows inserted before a failing row stay
            // unless the caller's transaction is rolled back.
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
