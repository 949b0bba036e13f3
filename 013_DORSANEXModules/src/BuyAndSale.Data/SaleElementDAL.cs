/*
 * Reads the sale elements of dbo.SaleElement in three shapes. SelectAll returns every element with
 * its account and detail ids, copied by hand from the reader. SelectAllByCalcKind returns the
 * elements of up to four calc kinds through ModuleRows. SelectAllOtherCostDiscount joins the
 * elements of two calc kinds with the value of the branch period and price range they fall in, and
 * returns a DataSet. Each method builds its command through ModuleConnection.Command with the
 * caller's optional connection and transaction, and the two calc-kind queries return rows in
 * CalcPreority order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleElementDAL
    {
        public static List<SaleElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT GSaleElementsID, ShowInHesabDocument, ElementKindCode, GAccID, GSubDetailID4, GSubDetailID5, GSubDetailID6 FROM dbo.SaleElement";
            // Only the seven columns named in the SELECT are copied into each model, and every
            // other field of SaleElementModel keeps its default.
            return ModuleConnection.Read(cmd, sqlTran, r => new SaleElementModel
            {
                GSaleElementsID = ModuleConnection.Get<Guid>(r, "GSaleElementsID"), ShowInHesabDocument = ModuleConnection.Get<int>(r, "ShowInHesabDocument"),
                ElementKindCode = ModuleConnection.Get<int>(r, "ElementKindCode"),
                GAccID = ModuleConnection.Get<Guid>(r, "GAccID"), GSubDetailID4 = ModuleConnection.Get<Guid>(r, "GSubDetailID4"),
                GSubDetailID5 = ModuleConnection.Get<Guid>(r, "GSubDetailID5"), GSubDetailID6 = ModuleConnection.Get<Guid>(r, "GSubDetailID6")
            });
        }

        /// <summary>The elements of the given calc kinds (e.g. 1, 2 = document-level; 0 = unused), by calc priority.</summary>
        public static List<SaleElementModel> SelectAllByCalcKind(int CalcKind1, int CalcKind2, int CalcKind3, int CalcKind4, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT GSaleElementsID, ElementName, ElementKindCode, CalcKindCode, CalcPreority, OperativeCode FROM dbo.SaleElement WHERE CalcKindCode IN (@K1, @K2, @K3, @K4) ORDER BY CalcPreority";
            // All four slots are always bound, so a caller that wants fewer kinds fills the rest
            // with 0, which the summary marks as unused. A repeated kind only repeats a value in
            // the IN list.
            cmd.Parameters.AddWithValue("@K1", CalcKind1); cmd.Parameters.AddWithValue("@K2", CalcKind2);
            cmd.Parameters.AddWithValue("@K3", CalcKind3); cmd.Parameters.AddWithValue("@K4", CalcKind4);
            return ModuleRows.Read<SaleElementModel>(cmd, sqlTran);
        }

        /// <summary>The elements of the two calc kinds with their value (amount or percent, by OperativeCode) in the
        /// branch's period holding Date and the price range holding Price (a 0 upper bound is open), by calc priority.</summary>
        public static DataSet SelectAllOtherCostDiscount(Guid GBranchID, string Date, int CalcKind1, int CalcKind2, decimal Price, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // A row is kept when Date lies in the branch period FromDate..ToDate and Price lies in
            // FromPrice..ToPrice. A NULL FromPrice counts as 0, and a NULL or 0 ToPrice leaves the
            // range open above. For example, with FromPrice 1000 and ToPrice 0, the prices 1000
            // and 5000000 both match and 999 does not. Date is bound as a string and compared with
            // the stored bounds.
            cmd.CommandText = "SELECT SE.GSaleElementsID, SE.ElementName, SE.ElementKindCode, SE.CalcKindCode, SE.OperativeCode, SEP.ElementValue " +
                "FROM dbo.SaleElement AS SE INNER JOIN dbo.SaleElementPeriod AS SEP ON SE.GSaleElementsID = SEP.GSaleElementsID " +
                "WHERE SEP.GBranchID = @GBranchID AND SEP.FromDate <= @Date AND SEP.ToDate >= @Date AND SE.CalcKindCode IN (@K1, @K2) " +
                "AND ISNULL(SEP.FromPrice, 0) <= @Price AND (ISNULL(SEP.ToPrice, 0) = 0 OR SEP.ToPrice >= @Price) ORDER BY SE.CalcPreority";
            cmd.Parameters.AddWithValue("@GBranchID", GBranchID); cmd.Parameters.AddWithValue("@Date", Date);
            cmd.Parameters.AddWithValue("@K1", CalcKind1); cmd.Parameters.AddWithValue("@K2", CalcKind2); cmd.Parameters.AddWithValue("@Price", Price);
            var ds = new DataSet();
            // SqlDataAdapter.Fill opens the command's connection if it is closed and closes it
            // again afterwards, and leaves an open connection open. The element rows land in the
            // DataSet's first table.
            new SqlDataAdapter(cmd).Fill(ds);
            ModuleConnection.Close(cmd, sqlTran);
            return ds;
        }
    }
}
