using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>The sale module's side of the customers: their further addresses (dbo.CustomerAddress).</summary>
    public static class TblCustomerDAL
    {
        /// <summary>The customer's further addresses; an empty model when none are stored.</summary>
        public static CustomerAddressModel SelectCustomerAddress(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.CustomerAddress WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            List<CustomerAddressModel> list = ModuleRows.Read<CustomerAddressModel>(cmd, null);
            return list.Count == 0 ? new CustomerAddressModel { GCustomerID = GCustomerID } : list[0];
        }

        /// <summary>Stores the four addresses in place of the customer's earlier ones.</summary>
        public static void UpdateCustomerAddress(CustomerAddressModel Address)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.CustomerAddress WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", Address.GCustomerID);
            cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            ModuleRows.Insert(cmd, "dbo.CustomerAddress", Address, "GCustomerID", "Address1", "Address2", "Address3", "Address4");
            ModuleConnection.Close(cmd, null);
        }
    }
}
