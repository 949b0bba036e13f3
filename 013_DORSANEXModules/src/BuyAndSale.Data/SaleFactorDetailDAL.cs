using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorDetailDAL
    {
        /// <summary>The rows of an invoice; WithKalaName also reads each row's goods name from dbo.tblKala.</summary>
        public static List<SaleFactorDetailModel> SelectBySaleFactorMasterID(Guid GSaleFactorMasterID, bool WithKalaName,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = WithKalaName
                ? "SELECT d.*, k.KalaName FROM dbo.SaleFactorDetail d LEFT OUTER JOIN dbo.tblKala k ON k.GKalaID = d.GKalaID WHERE d.GSaleFactorMasterID = @ID"
                : "SELECT * FROM dbo.SaleFactorDetail WHERE GSaleFactorMasterID = @ID";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorMasterID);
            return ModuleRows.Read<SaleFactorDetailModel>(cmd, sqlTran);
        }

        /// <summary>Inserts the row keeping its GSaleFactorDetailID, which its row elements refer to.</summary>
        public static void InsertWithID(SaleFactorDetailModel SaleFactorDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            ModuleRows.Insert(cmd, "dbo.SaleFactorDetail", SaleFactorDetail, "GSaleFactorDetailID", "GSaleFactorMasterID", "GKalaID",
                "GInvID", "Quantity", "Price", "Discount", "Descript");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
