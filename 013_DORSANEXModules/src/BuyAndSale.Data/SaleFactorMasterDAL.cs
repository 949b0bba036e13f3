/*
 * Queries and inserts sale invoice headers in dbo.SaleFactorMaster. Every read starts from
 * SelectSql, which joins dbo.tblCustomer to add the customer's number and name and leaves a {0}
 * slot for an optional TOP clause. Each read then appends its own WHERE clause. The insert writes
 * the fixed column list in Columns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleFactorMasterDAL
    {
        /// <summary>
        /// The {0} slot sits right after SELECT so that string.Format can put "TOP n " there, and
        /// reads that need no limit format it with an empty string. The LEFT OUTER JOIN keeps
        /// invoices whose customer is missing, with CustomerNo and CustomerName NULL.
        /// </summary>
        const string SelectSql = "SELECT {0}m.*, c.CustNo AS CustomerNo, c.CustName AS CustomerName FROM dbo.SaleFactorMaster m " +
                                 "LEFT OUTER JOIN dbo.tblCustomer c ON c.GCustomerID = m.GCustomerID ";

        /// <summary>
        /// These are the columns that InsertWithGSaleFactorMasterID writes, so a model field
        /// outside this list is not saved.
        /// </summary>
        static readonly string[] Columns = { "GSaleFactorMasterID", "SaleFactorNo", "LegalNo", "SaleFactorDate", "GBranchID", "GInvID",
            "GCustomerID", "SaleFactorStatusCode", "TypeSaleCode", "SaleFactorDesc", "AccYear", "Discount", "GCreatedBy", "NeedToEdit",
            "MabnaKind", "GMabnaOperID" };

        /// <summary>Invoices of year AccYear dated FromDate..ToDate (Shamsi text) that user GuCode may see (an admin or the
        /// creator; an empty GuCode sees all). Zero, empty or null filters take every value; NeedToEditOnly keeps invoices
        /// marked for editing; Top above zero keeps the first Top invoices by date and number.</summary>
        public static List<SaleFactorMasterModel> SelectAll(int AccYear, Guid GuCode, string FromDate, string ToDate, byte SaleFactorStatusCode,
            Guid GCustomerID, Guid? GBranchID, byte TypeSaleCode, bool NeedToEditOnly, int Top,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Top is an int, so only digits go into the text; for example, Top 50 gives "SELECT
            // TOP 50 m.*, ...". Each optional filter has the form (parameter = neutral value OR
            // match), so a 0 status or type, a Guid.Empty customer, a null branch or a false
            // NeedToEditOnly switches that filter off. A non-empty GuCode sees only the invoices
            // it created, unless dbo.TUA_User marks that user as isAdmin.
            cmd.CommandText = string.Format(SelectSql, Top > 0 ? "TOP " + Top + " " : "") +
                @"WHERE m.AccYear = @AccYear AND m.SaleFactorDate >= @FromDate AND m.SaleFactorDate <= @ToDate
  AND (@GuCode = @Empty OR m.GCreatedBy = @GuCode OR EXISTS (SELECT 1 FROM dbo.TUA_User u WHERE u.GuCode = @GuCode AND u.isAdmin = 1))
  AND (@Status = 0 OR m.SaleFactorStatusCode = @Status) AND (@GCustomerID = @Empty OR m.GCustomerID = @GCustomerID)
  AND (@GBranchID IS NULL OR m.GBranchID = @GBranchID) AND (@TypeSale = 0 OR m.TypeSaleCode = @TypeSale)
  AND (@NeedToEditOnly = 0 OR m.NeedToEdit = 1)
ORDER BY m.SaleFactorDate, m.SaleFactorNo";
            cmd.Parameters.AddWithValue("@AccYear", AccYear);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            cmd.Parameters.AddWithValue("@Empty", Guid.Empty);
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            // The byte status and sale-type codes are widened to int before binding.
            cmd.Parameters.AddWithValue("@Status", (int)SaleFactorStatusCode);
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            // A null GBranchID becomes DBNull, which makes @GBranchID IS NULL true. The explicit
            // UniqueIdentifier type gives that NULL parameter the column's type, because
            // AddWithValue cannot infer a type from DBNull.
            cmd.Parameters.AddWithValue("@GBranchID", (object)GBranchID ?? DBNull.Value).SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
            cmd.Parameters.AddWithValue("@TypeSale", (int)TypeSaleCode);
            cmd.Parameters.AddWithValue("@NeedToEditOnly", NeedToEditOnly);
            return ModuleRows.Read<SaleFactorMasterModel>(cmd, sqlTran);
        }

        /// <summary>Invoices dated FromDate..ToDate whose status is one of Statuses (codes separated by commas, e.g. "4, 2, 1").</summary>
        public static List<SaleFactorMasterModel> SelectByDataForQR(string FromDate, string ToDate, string Statuses, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Each status code becomes its own parameter, so "4, 2, 1" gives IN (@S0, @S1, @S2)
            // bound to 4, 2 and 1. Empty pieces such as a trailing comma are dropped. A piece that
            // is not a whole number makes int.Parse throw, a null Statuses throws at Split, and an
            // empty one leaves IN (), which the server rejects.
            string[] codes = Statuses.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < codes.Length; i++) cmd.Parameters.AddWithValue("@S" + i, int.Parse(codes[i].Trim()));
            cmd.CommandText = string.Format(SelectSql, "") + "WHERE m.SaleFactorDate >= @FromDate AND m.SaleFactorDate <= @ToDate AND m.SaleFactorStatusCode IN (" +
                string.Join(", ", codes.Select((c, i) => "@S" + i)) + ") ORDER BY m.SaleFactorDate, m.SaleFactorNo";
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            return ModuleRows.Read<SaleFactorMasterModel>(cmd, sqlTran);
        }

        /// <summary>The invoice with the given id, or null.</summary>
        public static SaleFactorMasterModel Select(Guid GSaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = string.Format(SelectSql, "") + "WHERE m.GSaleFactorMasterID = @GSaleFactorMasterID";
            cmd.Parameters.AddWithValue("@GSaleFactorMasterID", GSaleFactorMasterID);
            // FirstOrDefault gives null when no invoice has the id.
            return ModuleRows.Read<SaleFactorMasterModel>(cmd, sqlTran).FirstOrDefault();
        }

        /// <summary>Inserts the invoice header keeping its GSaleFactorMasterID, so its rows and a later comparison by id
        /// still match.</summary>
        public static void InsertWithGSaleFactorMasterID(SaleFactorMasterModel SaleFactorMaster, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The model's GSaleFactorMasterID is written unchanged and no new id is made here, so
            // it must be set and unique before the call.
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.SaleFactorMaster", SaleFactorMaster, Columns);
            ModuleConnection.Close(cmd, sqlTran);
        }
    }
}
