/*
 * Reads the sale requests of a year with their customers, and sets a request's status while
 * recording who changed it and when.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleRequestMasterDAL
    {
        /// <summary>Sets the status of a sale request, by user GuCode; a non-empty Descript replaces its description.</summary>
        public static void UpdateStatus(Guid GSaleRequestMasterID, byte SaleRequestStatusCode, Guid GuCode, string Descript, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The CASE keeps the stored Descriptions when @Descript is empty, so a status change
            // without text leaves the description alone. A null Descript is turned into '' below
            // and behaves the same way.
            cmd.CommandText = @"UPDATE dbo.SaleRequestMaster SET SaleRequestStatusCode = @Status, GLastUpdatedBy = @GuCode, LastUpdatedDate = @Date,
    Descriptions = CASE WHEN @Descript = '' THEN Descriptions ELSE @Descript END
WHERE GSaleRequestMasterID = @GSaleRequestMasterID";
            cmd.Parameters.AddWithValue("@Status", SaleRequestStatusCode);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            // LastUpdatedDate is stored as the Shamsi text that AHelper.ToShamsi gives for the
            // local time of the machine running this code, not the database server's time.
            cmd.Parameters.AddWithValue("@Date", AHelper.ToShamsi(DateTime.Now));
            cmd.Parameters.AddWithValue("@Descript", Descript ?? "");
            cmd.Parameters.AddWithValue("@GSaleRequestMasterID", GSaleRequestMasterID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
        /// <summary>The sale requests of year AccYear with their customers.</summary>
        public static System.Collections.Generic.List<BuyAndSale.Entity.SaleRequestMasterModel> SelectAll(int AccYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // The LEFT OUTER JOIN keeps a request whose customer is missing, with CustomerNo and
            // CustomerName NULL, and requests are sorted by their number.
            cmd.CommandText = @"SELECT M.GSaleRequestMasterID, M.SaleRequestNo, M.SaleRequestDate, M.SaleRequestStatusCode, M.GCustomerID, C.CustNo AS CustomerNo, C.CustName AS CustomerName
FROM dbo.SaleRequestMaster AS M LEFT OUTER JOIN dbo.tblCustomer AS C ON M.GCustomerID = C.GCustomerID WHERE M.AccYear = @AccYear ORDER BY M.SaleRequestNo";
            cmd.Parameters.AddWithValue("@AccYear", AccYear);
            return ModuleRows.Read<BuyAndSale.Entity.SaleRequestMasterModel>(cmd, sqlTran);
        }
    }
}
