using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorToVisitorDAL
    {
        /// <summary>The visitors of an invoice of the given kind (1: sale invoice).</summary>
        public static List<SaleFactorToVisitorModel> SelectAllByGSaleFactorId(Guid GSaleFactorId, byte FactorKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM dbo.SaleFactorToVisitor WHERE GSaleFactorId = @ID AND FactorKind = @FactorKind";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorId);
            cmd.Parameters.AddWithValue("@FactorKind", (int)FactorKind);
            return ModuleRows.Read<SaleFactorToVisitorModel>(cmd, sqlTran);
        }

        /// <summary>Inserts the visitor share under a new id.</summary>
        public static void Insert(SaleFactorToVisitorModel SaleFactorToVisitor, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SaleFactorToVisitor.GSaleFactorToVisitorID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            ModuleRows.Insert(cmd, "dbo.SaleFactorToVisitor", SaleFactorToVisitor, "GSaleFactorToVisitorID", "GSaleFactorId", "FactorKind",
                "GVisitorID", "Porsant", "PorsantPrice");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
