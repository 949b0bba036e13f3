/*
 * Reads every subscription kind from dbo.EshterakType, sorted by EshterakTypeName, with no caller
 * connection or transaction, and ModuleRows.Read maps each row to an EshterakTypeModel.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Kinds of subscription (dbo.EshterakType).</summary>
    public static class EshterakTypeDAL
    {
        public static List<EshterakTypeModel> SelectAll()
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.EshterakType ORDER BY EshterakTypeName";
            return ModuleRows.Read<EshterakTypeModel>(cmd, null);
        }
    }
}
