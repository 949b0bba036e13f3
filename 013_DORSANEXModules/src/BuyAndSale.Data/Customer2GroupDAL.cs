/*
 * Reads a customer's link to its group from dbo.Customer2Group as one Customer2GroupModel.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Groups of the customers (dbo.Customer2Group).</summary>
    public static class Customer2GroupDAL
    {
        /// <summary>The customer's group link; null when it has none.</summary>
        public static Customer2GroupModel SelectByCustomerID(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.Customer2Group WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            List<Customer2GroupModel> list = ModuleRows.Read<Customer2GroupModel>(cmd, null);
            // With several rows for the customer, the first one read is returned; no ORDER BY
            // decides which it is.
            return list.Count == 0 ? null : list[0];
        }
    }
}
