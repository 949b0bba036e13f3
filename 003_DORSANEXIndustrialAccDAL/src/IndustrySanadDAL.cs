/*
 * Stores the link between a year–month period and a sanad Guid in the IndustrySanad table, and
 * sums amounts from sanad and inventory tables over date ranges. Unlike the stored-procedure
 * classes, every method here sends SQL text rather than a procedure name. The list filters build
 * one parameter per comma-separated value through AddListParameters. Update is composed of Delete
 * followed by Insert, and each method passes the same optional connection, transaction and
 * database name to DorsanexConnectionManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndustrySanadDAL
    {
        private IndustrySanadDAL() { }

        /// <summary>
        /// There are no DBNull checks here. A NULL in any of the four columns becomes an empty
        /// string, which new Guid or int.Parse rejects with FormatException, so rows read here need
        /// all four columns filled.
        /// </summary>
        private static IndustrySanadModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndustrySanadModel industrySanadModel = new IndustrySanadModel();
            industrySanadModel.GIndustrySanadId = new Guid(iDataReader["GIndustrySanadId"].ToString());
            industrySanadModel.SanadYear = int.Parse(iDataReader["SanadYear"].ToString());
            industrySanadModel.SanadMonth = int.Parse(iDataReader["SanadMonth"].ToString());
            industrySanadModel.GSanadId = new Guid(iDataReader["GSanadId"].ToString());
            return industrySanadModel;
        }

        private static string AddListParameters(SqlCommand sqlcmd, string prefix, string values)
        {
            List<string> names = new List<string>();
            // A null list is treated as empty, and splitting an empty string gives one empty item.
            // The IN clause then holds a single empty-string parameter rather than nothing;
            // consecutive commas also produce empty items.
            string[] items = (values ?? string.Empty).Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // Names are the prefix plus the item's position. Two lists on the same command
                // therefore need different prefixes to keep their parameter names apart, as
                // SelectSanadKalaOtherPriceByData does.
                string name = prefix + i;
                long number;
                // Items that parse as long are added as numbers; anything else, including an empty
                // item, is added as a string.
                if (long.TryParse(item, out number)) sqlcmd.Parameters.AddWithValue(name, number);
                else sqlcmd.Parameters.AddWithValue(name, item);
                names.Add(name);
            }
            return string.Join(", ", names);
        }

        /// <summary>
        /// Inserts one row without a GIndustrySanadId value, so the table supplies the key. The
        /// method does not report which key the row got.
        /// </summary>
        public static void Insert(int sanadYear, int sanadMonth, Guid GSanadId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            string queryString = @"INSERT INTO IndustrySanad (SanadYear, SanadMonth, GSanadId) 
                              Values (@SanadYear, @SanadMonth, @GSanadId)";
            sqlcmd.CommandText = queryString;
            sqlcmd.Parameters.AddWithValue("@SanadYear", sanadYear);
            sqlcmd.Parameters.AddWithValue("@SanadMonth", sanadMonth);
            sqlcmd.Parameters.AddWithValue("@GSanadId", GSanadId);
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

        /// <summary>
        /// Returns the first row for the year and month, or null when there is none. If several
        /// rows share the period, only the first one the server returns is mapped.
        /// </summary>
        public static IndustrySanadModel SelectByData(int SanadYear, int SanadMonth, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            IndustrySanadModel industrySanadModel = null;
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT * FROM IndustrySanad WHERE SanadYear = @SanadYear AND SanadMonth = @SanadMonth";
            sqlcmd.Parameters.AddWithValue("@SanadYear", SanadYear);
            sqlcmd.Parameters.AddWithValue("@SanadMonth", SanadMonth);
            IDataReader reader = sqlcmd.ExecuteReader();
            if (reader.Read())
            {
                industrySanadModel = ConvertDataRowToObject(reader);
            }
            reader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return industrySanadModel;
        }

        /// <summary>
        /// Unlike the stored-procedure classes, this method sends an empty Guid as a Guid value,
        /// not as NULL.
        /// </summary>
        public static void Delete(Guid GIndustrySanadId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "DELETE FROM IndustrySanad WHERE GIndustrySanadId = @GIndustrySanadId";
            sqlcmd.Parameters.AddWithValue("@GIndustrySanadId", GIndustrySanadId);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

        /// <summary>
        /// Runs Delete, then Insert, with the same connection, transaction and database name. The
        /// re-inserted row does not take GIndustrySanadId from the model, because Insert sends
        /// none. Passing sqlTran lets both steps commit or roll back together; without it, a
        /// failing Insert leaves the Delete applied.
        /// </summary>
        public static void Update(IndustrySanadModel IndustrySanad, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            Delete(IndustrySanad.GIndustrySanadId, sqlcon, sqlTran, DatabaseName);
            Insert(IndustrySanad.SanadYear, IndustrySanad.SanadMonth, IndustrySanad.GSanadId, sqlcon, sqlTran, DatabaseName);
        }

        public static decimal SelectSanadPriceByData(string FromDate, string ToDate, int FinancialYear, Guid GAccID, Guid GSubDetailID, Guid GSubDetailID5, Guid GSubDetailID6, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // ISNULL on the sum gives 0 when no line matches, so decimal.Parse always has a number
            // to read. The GCloseTempSanadID and GCloseYearSanadID values for the year, matched on
            // AccYear or FinancialYear, are excluded. NULLs among them are replaced, because a
            // single NULL in a NOT IN list makes the test unknown for every sanad.
            string queryString = @"SELECT  ISNULL(SUM(dbo.tblSanadrad.Debit - dbo.tblSanadrad.Credit), 0) AS SumDebit
FROM   dbo.tblSanad INNER JOIN dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID
WHERE  dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate AND
        dbo.tblSanadrad.GAccID = @GAccID AND 
        (dbo.tblSanadrad.GSubDetailID = @GSubDetailID OR @GSubDetailID IS NULL) AND 
        (dbo.tblSanadrad.GSubDetailID5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL) AND 
        (dbo.tblSanadrad.GSubDetailID6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL) AND
    tblSanad.GSanadId NOT IN (  SELECT ISNULL(GCloseTempSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear
                                UNION ALL
                                SELECT ISNULL(GCloseYearSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear)";
            sqlcmd.CommandText = queryString;
            sqlcmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

            if (GAccID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GAccID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GAccID", GAccID);

            if (GSubDetailID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GSubDetailID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSubDetailID", GSubDetailID);

            if (GSubDetailID5 == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GSubDetailID5", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSubDetailID5", GSubDetailID5);

            if (GSubDetailID6 == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GSubDetailID6", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSubDetailID6", GSubDetailID6);

            decimal SumPrice = decimal.Parse(sqlcmd.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return SumPrice;
        }

        public static decimal SelectSanadKalaPriceByData(string FromDate, string ToDate, int InvKalaTypeID, bool HavePeymankar, byte OperKind, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            string queryString = @"SELECT ISNULL(SUM(dbo.View_SanadKala.VaredePrice - dbo.View_SanadKala.SaderePrice), 0) AS SumVaredePrice
FROM dbo.View_SanadKala INNER JOIN
    dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0) AND 
    dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate AND 
    dbo.tblInv.HavePeymankar = @HavePeymankar AND
    (dbo.View_SanadKala.OperKind = @OperKind OR @OperKind = 0)";
            sqlcmd.CommandText = queryString;
            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);
            sqlcmd.Parameters.AddWithValue("@InvKalaTypeID", InvKalaTypeID);
            sqlcmd.Parameters.AddWithValue("@HavePeymankar", HavePeymankar);
            sqlcmd.Parameters.AddWithValue("@OperKind", OperKind);
            decimal SumVaredePrice = decimal.Parse(sqlcmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return SumVaredePrice;
        }

        /// <summary>
        /// Returns the SaderePrice total minus the VaredePrice total, the reverse of
        /// SelectSanadKalaPriceByData's order, for the goods types listed in InvKalaTypeIDs. Each
        /// sum is wrapped in ISNULL, so the result is never NULL.
        /// </summary>
        public static decimal SelectSanadKalaTamamPriceByData(string FromDate, string ToDate, string InvKalaTypeIDs, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            string queryString = @"SELECT ISNULL(SUM(dbo.View_SanadKala.SaderePrice), 0) - ISNULL(SUM(dbo.View_SanadKala.VaredePrice), 0) AS SumPrice
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   dbo.tblKala.InvKalaTypeID IN (" + AddListParameters(sqlcmd, "@InvKalaTypeID", InvKalaTypeIDs) + @") AND 
        dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate AND 
        (
            dbo.View_SanadKala.OperKind = 134 AND dbo.View_SanadKala.OperKindCode = 1
            OR
		    dbo.View_SanadKala.OperKind = 133 AND dbo.View_SanadKala.OperKindCode = 6
		)";
            sqlcmd.CommandText = queryString;
            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);
            decimal SumPrice = decimal.Parse(sqlcmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return SumPrice;
        }

        /// <summary>
        /// Sums only SaderePrice, with OperKind fixed to 134, for the goods types in InvKalaTypeIDs
        /// and the operation codes in OperKindCodeS. Both lists are expanded through
        /// AddListParameters under separate prefixes.
        /// </summary>
        public static decimal SelectSanadKalaOtherPriceByData(string FromDate, string ToDate, string OperKindCodeS, string InvKalaTypeIDs, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            string queryString = @"SELECT ISNULL(SUM(dbo.View_SanadKala.SaderePrice), 0) AS SumPrice
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   dbo.tblKala.InvKalaTypeID IN (" + AddListParameters(sqlcmd, "@InvKalaTypeID", InvKalaTypeIDs) + @") AND 
        dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate AND 
        dbo.View_SanadKala.OperKind = @OperKind AND
        dbo.View_SanadKala.OperKindCode IN (" + AddListParameters(sqlcmd, "@OperKindCode", OperKindCodeS) + ")";
            sqlcmd.CommandText = queryString;
            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);
            sqlcmd.Parameters.AddWithValue("@OperKind", 134);
            decimal SumPrice = decimal.Parse(sqlcmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return SumPrice;
        }

        /// <summary>
        /// Runs the caller's text as given, with no parameters, and returns the DataSet that
        /// DorsanexConnectionManager.ExecuteDataset fills from it.
        /// </summary>
        public static DataSet SelectQuery(string QueryStr, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = QueryStr;
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
            return ds;
        }
    }
}
