/*
 * Reads and writes the elements attached to single invoice rows in dbo.SaleFactorDetailElement.
 * Each element holds a percent and a price for one element on one row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorDetailElementDAL
    {
        /// <summary>The row elements of all rows of an invoice.</summary>
        public static List<SaleFactorDetailElementModel> SelectAllBySaleFactorId(Guid GSaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The elements carry only their row's id, so the join on dbo.SaleFactorDetail is what
            // ties them to an invoice. An element whose row is missing is not returned.
            cmd.CommandText = @"SELECT e.* FROM dbo.SaleFactorDetailElement e INNER JOIN dbo.SaleFactorDetail d
  ON d.GSaleFactorDetailID = e.GSaleFactorDetailID WHERE d.GSaleFactorMasterID = @ID";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorMasterID);
            return ModuleRows.Read<SaleFactorDetailElementModel>(cmd, sqlTran);
        }

        /// <summary>Inserts the element under a new id.</summary>
        public static void Insert(SaleFactorDetailElementModel SaleFactorDetailElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Any id already on the model is replaced, and the caller's object keeps the new id
            // after the call. GSaleFactorDetailID is taken from the model and should point at a
            // row saved with its kept id, as SaleFactorDetailDAL.InsertWithID does.
            SaleFactorDetailElement.GSaleFactorDetailElementID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.SaleFactorDetailElement", SaleFactorDetailElement, "GSaleFactorDetailElementID", "GSaleFactorDetailID",
                "GElementID", "ElementPercent", "ElementPrice");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
