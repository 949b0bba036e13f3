/*
 * Reads and writes the elements set on a whole sale invoice in dbo.SaleFactorElement, keyed by the
 * invoice's GSaleFactorMasterID. Each element has a percent, a price and a reason title.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorElementDAL
    {
        /// <summary>The additions and deductions on a whole invoice.</summary>
        public static List<SaleFactorElementModel> SelectBySaleFactorMasterID(Guid GSaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Rows come back in no set order, because the query has no ORDER BY.
            cmd.CommandText = "SELECT * FROM dbo.SaleFactorElement WHERE GSaleFactorMasterID = @ID";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorMasterID);
            return ModuleRows.Read<SaleFactorElementModel>(cmd, sqlTran);
        }

        /// <summary>Inserts the element under a new id.</summary>
        public static void Insert(SaleFactorElementModel SaleFactorElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // A fresh Guid replaces any id on the model before the insert and stays on the
            // caller's object afterwards. GSaleFactorMasterID has to be set by the caller.
            SaleFactorElement.GSaleFactorElementID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.SaleFactorElement", SaleFactorElement, "GSaleFactorElementID", "GSaleFactorMasterID", "GSaleElementID",
                "ElementPercent", "ElementPrice", "ReasonTitle");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
