/*
 * Reads and writes the rows of sale invoices in dbo.SaleFactorDetail and the QR codes kept per
 * invoice item in dbo.SaleFactQR. Reads go through ModuleRows.Read, which maps columns to the
 * model. Writes go through ModuleRows.Insert with an explicit column list, followed by
 * ModuleConnection.Close. Each method hands its optional connection and transaction to
 * ModuleConnection.Command.
 */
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
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The joined form adds KalaName. The LEFT OUTER JOIN keeps a row whose GKalaID has no
            // goods record, and KalaName is then NULL.
            cmd.CommandText = WithKalaName
                ? "SELECT d.*, k.KalaName FROM dbo.SaleFactorDetail d LEFT OUTER JOIN dbo.tblKala k ON k.GKalaID = d.GKalaID WHERE d.GSaleFactorMasterID = @ID"
                : "SELECT * FROM dbo.SaleFactorDetail WHERE GSaleFactorMasterID = @ID";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorMasterID);
            return ModuleRows.Read<SaleFactorDetailModel>(cmd, sqlTran);
        }

        /// <summary>The QR codes of invoice GSaleFactorMasterId (Guid.Empty: of every invoice) dated FromDate..ToDate.</summary>
        public static List<SaleFactQRModel> SelectAllQR(Guid GSaleFactorMasterId, string FromDate, string ToDate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Passing Guid.Empty as the id makes the OR true for every row, so only the date range
            // filters. The ORDER BY groups codes by invoice date and number, then by goods number.
            cmd.CommandText = @"SELECT * FROM dbo.SaleFactQR WHERE (GSaleFactorMasterId = @ID OR @ID = @Empty)
  AND SaleFactorDate >= @FromDate AND SaleFactorDate <= @ToDate ORDER BY SaleFactorDate, SaleFactorNo, KalaNo";
            cmd.Parameters.AddWithValue("@ID", GSaleFactorMasterId);
            cmd.Parameters.AddWithValue("@Empty", Guid.Empty);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            return ModuleRows.Read<SaleFactQRModel>(cmd, sqlTran);
        }

        /// <summary>Saves the codes, each under a new QRCodeId.</summary>
        public static void Insert_QR(List<SaleFactQRModel> list, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            foreach (SaleFactQRModel qr in list)
            {
                // Each model gets its new id before the insert, so the caller's list afterwards
                // holds the ids that were saved.
                qr.QRCodeId = Guid.NewGuid();
                // A separate command is built and closed for each code. If one insert throws, the
                // codes before it stay in the database unless they ran under a transaction that
                // the caller rolls back.
                SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
                ModuleRows.Insert(cmd, "dbo.SaleFactQR", qr, "QRCodeId", "GSaleFactorMasterId", "SaleFactorNo", "SaleFactorDate", "CustomerNo",
                    "CustomerName", "GKalaId", "GroupCode", "GroupName", "KalaNo", "KalaName", "Vahed", "QrCode1", "QrCode2", "QrCode3");
                ModuleConnection.Close(cmd, sqlTran);
            }
        }

        /// <summary>Inserts the row keeping its GSaleFactorDetailID, which its row elements refer to.</summary>
        public static void InsertWithID(SaleFactorDetailModel SaleFactorDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The given GSaleFactorDetailID is written unchanged, unlike the element inserts,
            // which assign a new Guid. It therefore has to be set before the call.
            ModuleRows.Insert(cmd, "dbo.SaleFactorDetail", SaleFactorDetail, "GSaleFactorDetailID", "GSaleFactorMasterID", "GKalaID",
                "GInvID", "Quantity", "UnitPrice", "Discount", "Descript", "Discount_Koli", "OtherCost_Koli");
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
