/*
 * Reads every customer group from dbo.CustomerGroup, sorted by GroupName, as a list of
 * CustomerGroupModel.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Groups of customers (dbo.CustomerGroup).</summary>
    public static class CustomerGroupDAL
    {
        public static List<CustomerGroupModel> SelectAll()
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.CustomerGroup ORDER BY GroupName";
            return ModuleRows.Read<CustomerGroupModel>(cmd, null);
        }
    }
}
