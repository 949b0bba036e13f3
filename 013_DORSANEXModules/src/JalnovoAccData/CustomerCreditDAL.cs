/*
 * Keeps the cash and cheque credits granted to customers in dbo.CustomerCredit. Each call runs on
 * its own command from the shared connection string. Reading a customer's credits joins in the
 * name of the user who entered each one. Insert writes a fixed column list, and
 * DeleteByGCustomerID removes all of a customer's credits at once.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccData
{
    /// <summary>Credits granted to customers (dbo.CustomerCredit).</summary>
    public static class CustomerCreditDAL
    {
        /// <summary>The customer's credits, newest first, with the name of the user who entered each.</summary>
        public static List<CustomertCreditModel> SelectByCustomerID(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // The LEFT JOIN keeps credits whose CreatedBy matches no user; their CreatedByName
            // comes back null.
            cmd.CommandText = "SELECT c.*, u.uName AS CreatedByName FROM dbo.CustomerCredit c LEFT JOIN dbo.TUA_User u ON u.GuCode = c.CreatedBy WHERE c.GCustomerID = @GCustomerID ORDER BY c.CreatedDate DESC";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            return ModuleRows.Read<CustomertCreditModel>(cmd, null);
        }

        public static void Insert(CustomertCreditModel Credit)
        {
            // A key set by the caller is kept; only an empty one is replaced with a new id.
            if (Credit.GCustomerCreditID == Guid.Empty) Credit.GCustomerCreditID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // CreatedByName is left out because it comes only from the join in SelectByCustomerID
            // and is not a column of the table.
            ModuleRows.Insert(cmd, "dbo.CustomerCredit", Credit, "GCustomerCreditID", "GCustomerID", "CashCredit", "ChkdCredit", "CreditDate",
                "ShamsiCreditDate", "CreditDesc", "CreatedBy", "CreatedDate", "ShamsiCreatedDate");
            ModuleConnection.Close(cmd, null);
        }

        public static void DeleteByGCustomerID(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "DELETE FROM dbo.CustomerCredit WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
