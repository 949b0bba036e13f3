/*
 * Reads, writes and deletes vouchers in dbo.tblSanad and their rows in dbo.tblSanadrad, and checks
 * that a voucher would not push an account against its debit or credit nature. Every method takes
 * an optional connection and transaction and gets its command from ModuleConnection.Command, so
 * several calls can share one caller's transaction. Rows are deleted before their header in the
 * rewrite done by Insert and in both delete methods. CheckCredSanad only reads balances and
 * throws; it writes nothing. The merge of duplicate rows is left to a stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    public static class SanadData
    {
        /// <summary>
        /// Reads one voucher header by id. Only header columns are mapped, so the voucher's rows
        /// are not loaded here.
        /// </summary>
        public static SanadModel Select(Guid GSanadID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.tblSanad WHERE GSanadID = @GSanadID";
            cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            var list = ModuleConnection.Read(cmd, sqlTran, r => new SanadModel
            {
                GSanadID = ModuleConnection.Get<Guid>(r, "GSanadID"), SanadNo = ModuleConnection.Get<string>(r, "SanadNo"),
                SanadDate = ModuleConnection.Get<string>(r, "SanadDate"), SanadDesc = ModuleConnection.Get<string>(r, "SanadDesc"),
                FinancialYear = ModuleConnection.Get<int>(r, "FinancialYear"), OperKind = ModuleConnection.Get<byte>(r, "OperKind"),
                GOperID = ModuleConnection.Get<Guid>(r, "GOperID"), Status = ModuleConnection.Get<string>(r, "Status"),
                CreatedBy = ModuleConnection.Get<Guid>(r, "CreatedBy"), CreatedDate = ModuleConnection.Get<string>(r, "CreatedDate"),
                LastUpdatedBy = ModuleConnection.Get<Guid>(r, "LastUpdatedBy"), LastUpdatedDate = ModuleConnection.Get<string>(r, "LastUpdatedDate"),
                OkDate = ModuleConnection.Get<string>(r, "OkDate"), GCompanyID = ModuleConnection.Get<Guid>(r, "GCompanyID")
            });
            // Null when no voucher has that id.
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>Writes the voucher and its rows; a voucher that already has an id is written again under that id.</summary>
        public static Guid Insert(SanadModel Sanad, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // An empty id gets a new Guid, and an existing id is reused so the rewrite replaces
            // the stored voucher. Sanad.GSanadID itself is not changed, so callers have to use the
            // returned id. Example: a model with Guid.Empty is stored under a fresh Guid, and the
            // model still shows Empty.
            Guid id = Sanad.GSanadID == Guid.Empty ? Guid.NewGuid() : Sanad.GSanadID;
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // The rows are deleted first and then the header, as in Delete, before the header is
            // inserted. For a new id both deletes match nothing, so the same batch serves both
            // insert and rewrite.
            cmd.CommandText = @"DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID
DELETE FROM dbo.tblSanad WHERE GSanadID = @GSanadID
INSERT INTO dbo.tblSanad (GSanadID, SanadNo, SanadDate, SanadDesc, FinancialYear, OperKind, GOperID, [Status], CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkDate, GCompanyID, OkBy, SanadTime, SanadNote1, SanadNote2, SanadNote3)
VALUES (@GSanadID, @SanadNo, @SanadDate, @SanadDesc, @FinancialYear, @OperKind, @GOperID, @Status, @CreatedBy, @CreatedDate, @LastUpdatedBy, @LastUpdatedDate, @OkDate, @GCompanyID, @OkBy, @SanadTime, @SanadNote1, @SanadNote2, @SanadNote3)";
            cmd.Parameters.AddWithValue("@GSanadID", id);
            // Null text fields are written as empty strings, never as NULL.
            cmd.Parameters.AddWithValue("@SanadNo", Sanad.SanadNo ?? "");
            cmd.Parameters.AddWithValue("@SanadDate", Sanad.SanadDate ?? "");
            cmd.Parameters.AddWithValue("@SanadDesc", Sanad.SanadDesc ?? "");
            cmd.Parameters.AddWithValue("@FinancialYear", Sanad.FinancialYear);
            cmd.Parameters.AddWithValue("@OperKind", Sanad.OperKind);
            cmd.Parameters.AddWithValue("@GOperID", Sanad.GOperID);
            cmd.Parameters.AddWithValue("@Status", Sanad.Status ?? "");
            cmd.Parameters.AddWithValue("@CreatedBy", Sanad.CreatedBy);
            cmd.Parameters.AddWithValue("@CreatedDate", Sanad.CreatedDate ?? "");
            cmd.Parameters.AddWithValue("@LastUpdatedBy", Sanad.LastUpdatedBy);
            cmd.Parameters.AddWithValue("@LastUpdatedDate", Sanad.LastUpdatedDate ?? "");
            cmd.Parameters.AddWithValue("@OkDate", Sanad.OkDate ?? "");
            cmd.Parameters.AddWithValue("@GCompanyID", Sanad.GCompanyID);
            cmd.Parameters.AddWithValue("@OkBy", Sanad.OkBy);
            cmd.Parameters.AddWithValue("@SanadTime", Sanad.SanadTime ?? "");
            cmd.Parameters.AddWithValue("@SanadNote1", Sanad.SanadNote1 ?? "");
            cmd.Parameters.AddWithValue("@SanadNote2", Sanad.SanadNote2 ?? "");
            cmd.Parameters.AddWithValue("@SanadNote3", Sanad.SanadNote3 ?? "");
            // The header batch runs first on this command; the rows then reuse the same command
            // and connection.
            cmd.ExecuteNonQuery();
            // A null row list is treated as empty, so a header with no rows is written.
            foreach (SanadradModel row in Sanad.lstSanadrad ?? new System.Collections.Generic.List<SanadradModel>())
            {
                // The previous statement's parameters are cleared before each row, because the
                // command object is reused.
                cmd.Parameters.Clear();
                cmd.CommandText = @"INSERT INTO dbo.tblSanadrad (GSanadID, GAccID, Debit, Credit, AccKind, SerialId, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
VALUES (@GSanadID, @GAccID, @Debit, @Credit, @AccKind, @SerialId, @Description, @GSubDetailID, @GSubDetailID5, @GSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate, @GCompanyID)";
                // Each row is tied to the resolved voucher id and takes the header's GCompanyID.
                cmd.Parameters.AddWithValue("@GSanadID", id);
                cmd.Parameters.AddWithValue("@GAccID", row.GAccID);
                cmd.Parameters.AddWithValue("@Debit", row.Debit);
                cmd.Parameters.AddWithValue("@Credit", row.Credit);
                cmd.Parameters.AddWithValue("@AccKind", row.AccKind);
                cmd.Parameters.AddWithValue("@SerialId", row.SerialId);
                cmd.Parameters.AddWithValue("@Description", row.Description ?? "");
                cmd.Parameters.AddWithValue("@GSubDetailID", row.GSubDetailID);
                cmd.Parameters.AddWithValue("@GSubDetailID5", row.GSubDetailID5);
                cmd.Parameters.AddWithValue("@GSubDetailID6", row.GSubDetailID6);
                cmd.Parameters.AddWithValue("@GCurrencyTypeID", row.GCurrencyTypeID);
                cmd.Parameters.AddWithValue("@CurrencyPrice", row.CurrencyPrice);
                cmd.Parameters.AddWithValue("@CurrencyRate", row.CurrencyRate);
                cmd.Parameters.AddWithValue("@GCompanyID", Sanad.GCompanyID);
                cmd.ExecuteNonQuery();
            }
            // The command goes back to ModuleConnection.Close with the transaction after the last
            // row has been written.
            ModuleConnection.Close(cmd, sqlTran);
            return id;
        }

        /// <summary>Deletes the voucher and its rows. GuCode is the user code of the caller.</summary>
        public static void Delete(Guid GSanadID, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // Rows and then the header are deleted in one batch. An id that matches nothing
            // deletes nothing and raises no error.
            cmd.CommandText = "DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID\nDELETE FROM dbo.tblSanad WHERE GSanadID = @GSanadID";
            cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Deletes the vouchers (and their rows) that operation GOperID of kind OperKind wrote.</summary>
        public static void DeleteByGOperId(Guid GOperID, byte OperKind, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // The subquery selects every voucher with this operation and kind, so all their rows
            // are removed before the headers. An operation that wrote several vouchers loses all
            // of them. Example: GOperID X with OperKind k deletes every tblSanad row that has both
            // values, plus their tblSanadrad rows.
            cmd.CommandText = @"DELETE FROM dbo.tblSanadrad WHERE GSanadID IN (SELECT GSanadID FROM dbo.tblSanad WHERE GOperID = @GOperID AND OperKind = @OperKind)
DELETE FROM dbo.tblSanad WHERE GOperID = @GOperID AND OperKind = @OperKind";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Merges the rows of one voucher that share account, sub-details and description (usp_ConvertTajmieSanadByGuid).</summary>
        public static void ConvertTajmieSanadByGuid(Guid GSanadID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // The merge happens inside the stored procedure; this method only passes the voucher
            // id.
            cmd.CommandText = "usp_ConvertTajmieSanadByGuid";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GSanadID", GSanadID);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Checks the accounts of the voucher's rows of kind AccKind whose nature (tblCoding.CredKind) is debit (1) or
        /// credit (2): with this voucher the account's balance of the year (other vouchers plus these rows) must keep that side.
        /// Throws with the accounts that would turn.</summary>
        public static void CheckCredSanad(SanadModel Sanad, byte AccKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the net amount per account from this voucher's rows of the requested kind,
            // adding debit and subtracting credit. Example: rows on account A with debit 100 and
            // credit 30 give bal[A] = 70. Rows of other kinds are ignored.
            var bal = new System.Collections.Generic.Dictionary<Guid, decimal>();
            // lstSanadrad has to be non-null here, unlike in Insert, which accepts a null list.
            foreach (SanadradModel row in Sanad.lstSanadrad)
                if (row.AccKind == AccKind)
                    bal[row.GAccID] = (bal.ContainsKey(row.GAccID) ? bal[row.GAccID] : 0) + row.Debit - row.Credit;
            // Collects one line per offending account for the single final message.
            string wrong = "";
            foreach (var acc in bal)
            {
                // One query runs per account, each on a new command from the same optional
                // connection and transaction.
                SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
                // Remain is the account's debit minus credit, taken from every other voucher of
                // the same financial year. This voucher is excluded so that a voucher being
                // rewritten is not counted twice. CredKind, AccCode and AccName come from the
                // account table.
                cmd.CommandText = @"SELECT C.CredKind, C.AccCode, C.AccName, (SELECT SUM(R.Debit - R.Credit) FROM dbo.tblSanadrad AS R INNER JOIN dbo.tblSanad AS S ON R.GSanadID = S.GSanadID
    WHERE R.GAccID = C.GAccID AND S.FinancialYear = @FinancialYear AND S.GSanadID <> @GSanadID) AS Remain FROM dbo.tblCoding AS C WHERE C.GAccID = @GAccID";
                cmd.Parameters.AddWithValue("@FinancialYear", Sanad.FinancialYear);
                // A new voucher still has Guid.Empty here, which Insert never stores, so no stored
                // voucher is excluded.
                cmd.Parameters.AddWithValue("@GSanadID", Sanad.GSanadID);
                cmd.Parameters.AddWithValue("@GAccID", acc.Key);
                foreach (var r in ModuleConnection.Read(cmd, sqlTran, r => new { Kind = ModuleConnection.Get<int>(r, "CredKind"), Code = ModuleConnection.Get<string>(r, "AccCode"),
                    Name = ModuleConnection.Get<string>(r, "AccName"), Remain = ModuleConnection.Get<decimal>(r, "Remain") }))
                {
                    // This is the account's balance after this voucher. Example: Remain 50 on a
                    // debit-nature account (kind 1) plus bal -80 gives -30, which is below zero,
                    // so the account is listed. A credit-nature account (kind 2) is listed when
                    // the result is above zero. Accounts of any other CredKind are never listed.
                    decimal remain = r.Remain + acc.Value;
                    if ((r.Kind == 1 && remain < 0) || (r.Kind == 2 && remain > 0)) wrong += "\n" + r.Code + " " + r.Name;
                }
            }
            // Every account is checked before anything is thrown, so one exception reports all
            // offending accounts. Its message is a fixed prefix followed by each account's code
            // and name on its own line.
            if (wrong != "") throw new Exception("مانده حساب با ماهیت آن مغایر است:" + wrong);
        }
    }
}
