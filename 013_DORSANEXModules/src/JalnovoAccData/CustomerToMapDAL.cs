/*
 * Stores and lists the map points of customers in dbo.CustomerToMap, with latitude and longitude
 * kept as text. Listing joins each point to its customer so it carries CustName. Points are added
 * one per Insert and removed together per customer. Each call uses its own command from the shared
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccData
{
    /// <summary>Places of customers on the map (dbo.CustomerToMap).</summary>
    public static class CustomerToMapDAL
    {
        /// <summary>The customer's places, each with the customer's name.</summary>
        public static List<CustomerToMapModel> SelectAll(TblCustomerModel Customer)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // The INNER JOIN drops points whose customer is not in dbo.tblCustomer. A customer
            // with no points gives an empty list.
            cmd.CommandText = "SELECT m.*, c.CustName FROM dbo.CustomerToMap m INNER JOIN dbo.tblCustomer c ON c.GCustomerID = m.GCustomerID WHERE m.GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", Customer.GCustomerID);
            return ModuleRows.Read<CustomerToMapModel>(cmd, null);
        }

        public static void Insert(CustomerToMapModel Place)
        {
            // A new key is assigned on every insert, replacing any id the caller set.
            Place.GCustomerToMapID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // CustName is not written because it comes only from the join when reading.
            ModuleRows.Insert(cmd, "dbo.CustomerToMap", Place, "GCustomerToMapID", "GCustomerID", "Lat", "Lng");
            ModuleConnection.Close(cmd, null);
        }

        public static void DeleteByGCustomerID(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "DELETE FROM dbo.CustomerToMap WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
