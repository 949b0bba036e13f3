/*
 * Reads and writes the bank accounts attached to sub-details in dbo.Accounts. Each call opens its
 * own command from the shared connection string. Columns is the field list that Insert writes and
 * that Update draws its parameters from. The two delete methods share Run, which executes a
 * one-parameter statement.
 */
using System;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccData
{
    /// <summary>Bank accounts of sub-details (dbo.Accounts).</summary>
    public static class AccountsDAL
    {
        /// <summary>
        /// Insert writes all of these columns. Update uses all of them except GSubDetailId, so an
        /// existing account stays with its sub-detail.
        /// </summary>
        static readonly string[] Columns = { "AccountsId", "GSubDetailId", "AccountName", "ShebaNo", "OwnerName", "AccountNo", "CardNo", "Active", "ADefualt" };

        public static void Insert(AccountsModel Account)
        {
            // Every insert gets a new key, overwriting any AccountsId that was already set.
            Account.AccountsId = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            ModuleRows.Insert(cmd, "dbo.Accounts", Account, Columns);
            ModuleConnection.Close(cmd, null);
        }

        public static void Update(AccountsModel Account)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "UPDATE dbo.Accounts SET AccountName = @AccountName, ShebaNo = @ShebaNo, OwnerName = @OwnerName, AccountNo = @AccountNo, CardNo = @CardNo, Active = @Active, ADefualt = @ADefualt WHERE AccountsId = @AccountsId";
            foreach (string c in Columns)
                if (c != "GSubDetailId") cmd.Parameters.AddWithValue("@" + c, typeof(AccountsModel).GetProperty(c).GetValue(Account) ?? "");
            ModuleConnection.Execute(cmd, null);
        }

        public static void Delete(Guid AccountsId) { Run("DELETE FROM dbo.Accounts WHERE AccountsId = @ID", AccountsId); }

        /// <summary>
        /// Removes every account of the sub-detail, however many there are.
        /// </summary>
        public static void DeleteByGSubDetailId(Guid GSubDetailId) { Run("DELETE FROM dbo.Accounts WHERE GSubDetailId = @ID", GSubDetailId); }

        static void Run(string sql, Guid id)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@ID", id);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
