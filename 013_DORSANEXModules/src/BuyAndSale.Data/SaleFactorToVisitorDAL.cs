/*
 * Reads and writes the visitors tied to a sale invoice or a sale return in
 * dbo.SaleFactorToVisitor, each with a Porsant and a PorsantPrice. The bit SaleReturn tells the
 * two kinds apart.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorToVisitorDAL
    {
        /// <summary>The visitors of an invoice of the given kind (1: sale invoice, 2: sale return).</summary>
        public static List<SaleFactorToVisitorModel> SelectAllByGSaleFactorId(Guid GSaleFactorId, byte FactorType, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.SaleFactorToVisitor WHERE GSaleFactorId = @ID AND SaleReturn = @SaleReturn";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorId);
            // Only FactorType 2 maps to SaleReturn true, and 1 or any other value reads the
            // sale-invoice rows.
            cmd.Parameters.AddWithValue("@SaleReturn", FactorType == 2);
            return ModuleRows.Read<SaleFactorToVisitorModel>(cmd, sqlTran);
        }

        /// <summary>Inserts the visitor share under a new id.</summary>
        public static void Insert(SaleFactorToVisitorModel SaleFactorToVisitor, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // A new Guid replaces any id on the model and stays on it after the call. SaleReturn
            // must be set by the caller, because it decides which FactorType reads the row back.
            SaleFactorToVisitor.GSaleFactorToVisitorId = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.SaleFactorToVisitor", SaleFactorToVisitor, "GSaleFactorToVisitorId", "GSaleFactorId", "SaleReturn",
                "GVisitorID", "Porsant", "PorsantPrice");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
