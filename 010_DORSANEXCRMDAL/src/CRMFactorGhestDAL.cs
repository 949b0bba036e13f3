/*
 * Stores and queries installment rows of dbo.CRMFactorGhest, each linked to a CRMFactorService row
 * and optionally to a receipt through GDaryaftID. The queries treat a NULL GDaryaftID as an
 * installment with no receipt. Every method takes an optional connection, transaction and database
 * name and builds its command through DorsanexConnectionManager.ConfigureCommand. Every method
 * also hands the connection to CloseConnection in a finally block, and HavePaidAghsat does so
 * conditionally in two places. Most readers map rows through ConvertDataRowToObject, so their
 * SELECT lists must supply its columns. Writers send DateTime.MinValue and the empty Guid as NULL,
 * and readers skip NULL columns, leaving those model properties at their initial values.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using DORSANEX.CRMModel;
#endregion

namespace DORSANEX.CRMDAL
{
    public sealed class CRMFactorGhestDAL
    {
        /// <summary>
        /// Each nullable column is compared with DBNull before parsing, and the property is not
        /// assigned when the column is NULL. GCRMFactorGhestID and DaryaftTypeCode are parsed
        /// without that check, so a NULL in either one throws. Values pass through ToString and a
        /// Parse call, which relies on both steps using the same current culture for dates and
        /// decimals.
        /// </summary>
        private static CRMFactorGhestModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var sCRMFactorGhest = new CRMFactorGhestModel();

            sCRMFactorGhest.GCRMFactorGhestID = new Guid(iDataReader["GCRMFactorGhestID"].ToString());
            if (iDataReader["GCRMFactorServiceID"] != DBNull.Value)
                sCRMFactorGhest.GCRMFactorServiceID = new Guid(iDataReader["GCRMFactorServiceID"].ToString());
            if (iDataReader["GhestNo"] != DBNull.Value)
                sCRMFactorGhest.GhestNo = int.Parse(iDataReader["GhestNo"].ToString());
            if (iDataReader["GhestDate"] != DBNull.Value)
                sCRMFactorGhest.GhestDate = DateTime.Parse(iDataReader["GhestDate"].ToString());
            if (iDataReader["GhestPrice"] != DBNull.Value)
                sCRMFactorGhest.GhestPrice = decimal.Parse(iDataReader["GhestPrice"].ToString());
            if (iDataReader["PayDate"] != DBNull.Value)
                sCRMFactorGhest.PayDate = DateTime.Parse(iDataReader["PayDate"].ToString());
            if (iDataReader["PayPrice"] != DBNull.Value)
                sCRMFactorGhest.PayPrice = decimal.Parse(iDataReader["PayPrice"].ToString());
            
            if (iDataReader["GDaryaftID"] != DBNull.Value)
                sCRMFactorGhest.GDaryaftID = new Guid(iDataReader["GDaryaftID"].ToString());
            sCRMFactorGhest.DaryaftTypeCode = byte.Parse(iDataReader["DaryaftTypeCode"].ToString());

            return sCRMFactorGhest;
        }

        /// <summary>
        /// The key is generated on the client and written into the passed model before the insert
        /// runs. The model therefore holds the new ID even if ExecuteNonQuery then throws, and the
        /// same value is returned.
        /// </summary>
        public static Guid Insert(CRMFactorGhestModel CRMFactorGhest, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"INSERT INTO [dbo].[CRMFactorGhest]
(
	 [GCRMFactorGhestID]
	,[GhestNo]
	,[GhestDate]
	,[GhestPrice]
	,[PayDate]
	,[PayPrice]
	,[GCRMFactorServiceID]
	,[GDaryaftID]
	,[UserCreate]
	,[DaryaftTypeCode]
)
VALUES
(
	 @GCRMFactorGhestID
	,@GhestNo
	,@GhestDate
	,@GhestPrice
	,@PayDate
	,@PayPrice
	,@GCRMFactorServiceID
	,@GDaryaftID
	,@UserCreate
	,@DaryaftTypeCode 
)";

            CRMFactorGhest.GCRMFactorGhestID = Guid.NewGuid();

            // Parameters are bound by name, so the order of these calls need not follow the column
            // list in the INSERT.
            sqlCom.Parameters.AddWithValue("@GCRMFactorGhestID", CRMFactorGhest.GCRMFactorGhestID);
            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorGhest.GCRMFactorServiceID);
            sqlCom.Parameters.AddWithValue("@GhestNo", CRMFactorGhest.GhestNo);
            sqlCom.Parameters.AddWithValue("@GhestDate", CRMFactorGhest.GhestDate);
            sqlCom.Parameters.AddWithValue("@GhestPrice", CRMFactorGhest.GhestPrice);
            sqlCom.Parameters.AddWithValue("@UserCreate", CRMFactorGhest.UserCreate);
            sqlCom.Parameters.AddWithValue("@DaryaftTypeCode", CRMFactorGhest.DaryaftTypeCode);

            // DateTime.MinValue is sent as NULL, which is the state the read methods skip when
            // mapping PayDate.
            if (CRMFactorGhest.PayDate == DateTime.MinValue)
                sqlCom.Parameters.AddWithValue("@PayDate", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@PayDate", CRMFactorGhest.PayDate);

            sqlCom.Parameters.AddWithValue("@PayPrice", CRMFactorGhest.PayPrice);

            // The empty Guid means no receipt and is stored as NULL. SelectAll and
            // HaveUnPaidAghsat look for exactly that with IS NULL.
            if (CRMFactorGhest.GDaryaftID == new Guid())
                sqlCom.Parameters.AddWithValue("@GDaryaftID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GDaryaftID", CRMFactorGhest.GDaryaftID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return CRMFactorGhest.GCRMFactorGhestID;
        }

        /// <summary>
        /// Runs one UPDATE per model on a single command, rewriting pay date, pay price, receipt
        /// and installment price by key. An empty list executes nothing. Rows already updated stay
        /// changed if a later item throws, unless the caller rolls back its transaction.
        /// </summary>
        public static void Update(List<CRMFactorGhestModel> LstSaleFactGhest, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strPay =
                "UPDATE CRMFactorGhest SET PayDate = @PayDate, PayPrice = @PayPrice, GDaryaftID = @GDaryaftID, GhestPrice = @GhestPrice WHERE GCRMFactorGhestId = @GCRMFactorGhestId";
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = strPay;
            try
            {
                foreach (CRMFactorGhestModel x in LstSaleFactGhest)
                {
                    sqlCom.Parameters.AddWithValue("@GCRMFactorGhestID", x.GCRMFactorGhestID);
                    if (x.PayDate == DateTime.MinValue)
                        sqlCom.Parameters.AddWithValue("@PayDate", DBNull.Value);
                    else
                        sqlCom.Parameters.AddWithValue("@PayDate", x.PayDate);
                    sqlCom.Parameters.AddWithValue("@PayPrice", x.PayPrice);
                    sqlCom.Parameters.AddWithValue("@GhestPrice", x.GhestPrice);
                    // As in Insert, an empty GDaryaftID is written as NULL, so such a row still
                    // matches "GDaryaftID IS NULL".
                    if (x.GDaryaftID == new Guid())
                        sqlCom.Parameters.AddWithValue("@GDaryaftID", DBNull.Value);
                    else
                        sqlCom.Parameters.AddWithValue("@GDaryaftID", x.GDaryaftID);
                    sqlCom.ExecuteNonQuery();
                    // Clearing the parameters prepares the command for the next item. Without this
                    // step, each pass would add a second set of parameters with the same names.
                    sqlCom.Parameters.Clear();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns installments whose service row has the given accounting year and GSubDetailID.
        /// Each returned installment either has no receipt yet or is tied to the given receipt. The
        /// AccYear filter compares a CRMFactorService column, so only installments with a matching
        /// service row are returned.
        /// </summary>
        public static List<CRMFactorGhestModel> SelectAll(int year, Guid GSubDetailID, Guid GDaryaftID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText =
                @"SELECT dbo.CRMFactorGhest.GCRMFactorGhestID, dbo.CRMFactorGhest.GCRMFactorServiceID, dbo.CRMFactorGhest.GhestNo, dbo.CRMFactorGhest.GhestDate, 
		dbo.CRMFactorGhest.GhestPrice, dbo.CRMFactorGhest.PayDate, dbo.CRMFactorGhest.PayPrice, dbo.CRMFactorGhest.GDaryaftID, UserCreate, DaryaftTypeCode
FROM dbo.CRMFactorService RIGHT OUTER JOIN dbo.CRMFactorGhest ON dbo.CRMFactorService.GCRMFactorServiceID = dbo.CRMFactorGhest.GCRMFactorServiceID 
WHERE  (GSubDetailID = @GSubDetailID OR @GSubDetailID IS NULL) AND (dbo.CRMFactorService.AccYear = @AccYear) 
	   AND (dbo.CRMFactorGhest.GDaryaftID IS NULL OR CRMFactorGhest.GDaryaftID = @GDaryaftID)";
            
            sqlCom.Parameters.AddWithValue("@AccYear", year);
            sqlCom.Parameters.AddWithValue("@GSubDetailID", GSubDetailID);
            sqlCom.Parameters.AddWithValue("@GDaryaftID", GDaryaftID);
            IDataReader iDataReader = null;
            var lstCRMFactorGhest = new List<CRMFactorGhestModel>();

            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    lstCRMFactorGhest.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMFactorGhest;
        }

        /// <summary>
        /// Removes every installment of one service. The deleted-row count is discarded, so a
        /// service with no installments is not an error.
        /// </summary>
        public static void DeleteByCRMFactorServiceID(Guid GCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCom.CommandText = @"DELETE FROM CRMFactorGhest WHERE GCRMFactorServiceID = @GCRMFactorServiceID";

            sqlCom.Parameters.Clear();

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
        }

        /// <summary>
        /// Lists all installments of one service, paid or not, in no specified order. The list is
        /// empty when the service has none.
        /// </summary>
        public static List<CRMFactorGhestModel> SelectAllByCRMFactorServiceID(Guid GCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT GCRMFactorGhestID, GCRMFactorServiceID, GhestNo, GhestDate, GhestPrice, PayDate, PayPrice, GDaryaftID, UserCreate, DaryaftTypeCode
FROM  dbo.CRMFactorGhest 
WHERE GCRMFactorServiceID = @GCRMFactorServiceID";
            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);
            IDataReader iDataReader = null;
            var lstCRMFactorGhest = new List<CRMFactorGhestModel>();

            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    lstCRMFactorGhest.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMFactorGhest;
        }
       
        /// <summary>
        /// Lists the installments tied to one receipt. Passing the empty Guid does not find
        /// installments without a receipt, because those store NULL and '=' never matches NULL.
        /// </summary>
        public static List<CRMFactorGhestModel> SelectAllByGDaryaftID(Guid GDaryaftID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT GCRMFactorGhestID, GCRMFactorServiceID, GhestNo, GhestDate, GhestPrice, PayDate, PayPrice, GDaryaftID, UserCreate, DaryaftTypeCode
FROM  dbo.CRMFactorGhest
WHERE GDaryaftID = @GDaryaftID";
            sqlCom.Parameters.AddWithValue("@GDaryaftID", GDaryaftID);
            IDataReader iDataReader = null;
            var lstCRMFactorGhest = new List<CRMFactorGhestModel>();

            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    lstCRMFactorGhest.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMFactorGhest;
        }
        /// <summary>
        /// Returns a status code for a service's installments, as an int from 0 to 3. It returns 2
        /// if any installment's receipt has a tblChkd row with OperKind 100 and non-blank
        /// CheckStatus. Otherwise it returns 3 if any installment has UserCreate = 1. Otherwise it
        /// returns 1 if any installment's receipt exists in tblDaryaft, and 0 if none of these
        /// hold.
        /// </summary>
        public static int HavePaidAghsat(Guid GCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            int result = 0;
            int flag = 0;
            int flagAfterSale = 0;

            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT COUNT(*) FROM dbo.CRMFactorGhest WHERE GCRMFactorServiceID = @GCRMFactorServiceID AND UserCreate = 1";
            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);
            try
            {
                var iData = sqlCom.ExecuteScalar();
                // The COUNT query always yields one row, so result ends up as that count.
                if (iData != null)
                    result = int.Parse(iData.ToString());
            }
            finally
            {
                // The connection is released here only when the caller passed none. A
                // caller-supplied connection stays open for the queries that follow.
                if (SqlCon == null)
                    DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            var sqlComGhest = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlComGhest.CommandText = @"SELECT GDaryaftID FROM dbo.tblDaryaft
                            WHERE (GDaryaftID IN (SELECT GDaryaftID FROM dbo.CRMFactorGhest
                             WHERE (GCRMFactorServiceID = @GCRMFactorServiceID)))";
            sqlComGhest.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);
            IDataReader iDataReaderGhest = null;
            try
            {
                iDataReaderGhest = sqlComGhest.ExecuteReader();

                // flag becomes 1 as soon as the first installment receipt found in tblDaryaft is
                // read.
                while (iDataReaderGhest.Read())
                {
                    flag = 1;
                    // A fresh command is built for each receipt while the outer reader is still
                    // open on its own command.
                    var sqlComA = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
                    sqlComA.CommandText = @"SELECT CheckStatus FROM dbo.tblChkd WHERE (OperKind = 100) AND (GOperID = @GOperID)";
                    sqlComA.Parameters.AddWithValue("@GOperID", new Guid(iDataReaderGhest["GDaryaftID"].ToString()));
                    IDataReader iDataReaderA = null;
                    try
                    {
                        iDataReaderA = sqlComA.ExecuteReader();

                        while (iDataReaderA.Read())
                        {
                            // A NULL status reads as empty text, so it counts as blank just like
                            // whitespace. Any other text sets 2, and later rows never lower it.
                            if (iDataReaderA["CheckStatus"].ToString().Trim() != "")
                                flagAfterSale = 2;
                        }
                    }
                    finally
                    {
                        if (iDataReaderA != null)
                            iDataReaderA.Close();
                        if (SqlCon == null)
                            DorsanexConnectionManager.CloseConnection(sqlComA.Connection, sqlTran);
                    }
                }
            }
            finally
            {
                if (iDataReaderGhest != null)
                    iDataReaderGhest.Close();
                DorsanexConnectionManager.CloseConnection(sqlComGhest.Connection, sqlTran);
            }
            // Example: with two user-created installments and one receipt whose check status is
            // blank, result is 2, flag is 1 and flagAfterSale is 0. The method therefore returns
            // 3.
            if (flagAfterSale > 0)
                return flagAfterSale;
            else if (result > 0)
                return 3;
            else
                return flag;
        }

        /// <summary>
        /// Returns true as soon as one installment without a receipt is found under a service whose
        /// GSubDetailID4 equals the argument. TOP 1 means only that one row is fetched. Returns
        /// false when there is none.
        /// </summary>
        public static bool HaveUnPaidAghsat(Guid GSubDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            bool result = false;
          
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT TOP 1 1
                    FROM         dbo.CRMFactorService INNER JOIN dbo.CRMFactorGhest ON dbo.CRMFactorService.GCRMFactorServiceID = dbo.CRMFactorGhest.GCRMFactorServiceID
                    WHERE     GSubDetailID4 = @GSubDetailID AND dbo.CRMFactorGhest.GDaryaftID is null ";
            sqlCom.Parameters.AddWithValue("@GSubDetailID", GSubDetailID);

            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCom.ExecuteReader();

                if (iDataReader.Read())
                    result = true;
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Returns every installment, across all services, that still has no receipt, together with
        /// its service's GCustomerID. The mapping is written inline here because
        /// ConvertDataRowToObject does not read GCustomerID.
        /// </summary>
        public static List<CRMFactorGhestModel> SelectAll(Guid GuCode, SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT GCRMFactorGhestID, CRMFactorService.GCRMFactorServiceID, GhestNo, GhestDate, 
		GhestPrice, PayDate, PayPrice, GDaryaftID, GCustomerID, DaryaftTypeCode
FROM  dbo.CRMFactorService INNER JOIN dbo.CRMFactorGhest ON dbo.CRMFactorService.GCRMFactorServiceID = dbo.CRMFactorGhest.GCRMFactorServiceID
WHERE dbo.CRMFactorGhest.GDaryaftID IS NULL";
          
           
            IDataReader iDataReader = null;
            var lstCRMFactorGhest = new List<CRMFactorGhestModel>();

            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                {
                    var sCRMFactorGhest = new CRMFactorGhestModel();

                    sCRMFactorGhest.GCRMFactorGhestID = new Guid(iDataReader["GCRMFactorGhestID"].ToString());
                    if (iDataReader["GCRMFactorServiceID"] != DBNull.Value)
                        sCRMFactorGhest.GCRMFactorServiceID = new Guid(iDataReader["GCRMFactorServiceID"].ToString());
                    // GCustomerID is left unassigned when the service row has NULL there.
                    if (iDataReader["GCustomerID"] != DBNull.Value)
                        sCRMFactorGhest.GCustomerId = new Guid(iDataReader["GCustomerID"].ToString());
                    if (iDataReader["GhestNo"] != DBNull.Value)
                        sCRMFactorGhest.GhestNo = int.Parse(iDataReader["GhestNo"].ToString());
                    if (iDataReader["GhestDate"] != DBNull.Value)
                        sCRMFactorGhest.GhestDate = DateTime.Parse(iDataReader["GhestDate"].ToString());
                    if (iDataReader["GhestPrice"] != DBNull.Value)
                        sCRMFactorGhest.GhestPrice = decimal.Parse(iDataReader["GhestPrice"].ToString());
                    if (iDataReader["PayDate"] != DBNull.Value)
                        sCRMFactorGhest.PayDate = DateTime.Parse(iDataReader["PayDate"].ToString());
                    if (iDataReader["PayPrice"] != DBNull.Value)
                        sCRMFactorGhest.PayPrice = decimal.Parse(iDataReader["PayPrice"].ToString());
                    if (iDataReader["GDaryaftID"] != DBNull.Value)
                        sCRMFactorGhest.GDaryaftID = new Guid(iDataReader["GDaryaftID"].ToString());
                    // DaryaftTypeCode is parsed without a DBNull check, as in
                    // ConvertDataRowToObject, so a NULL there throws.
                    sCRMFactorGhest.DaryaftTypeCode = byte.Parse(iDataReader["DaryaftTypeCode"].ToString());

                    lstCRMFactorGhest.Add(sCRMFactorGhest);
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMFactorGhest;
        }

        /// <summary>
        /// Deletes one installment by key. A key that matches nothing deletes nothing, and this is
        /// not reported.
        /// </summary>
        public static void Delete(Guid GCRMFactorGhestID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {           

                var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

                sqlCom.CommandText = @"DELETE FROM CRMFactorGhest WHERE GCRMFactorGhestID = @GCRMFactorGhestID";
                sqlCom.Parameters.AddWithValue("@GCRMFactorGhestID", GCRMFactorGhestID);
                try
                {
                    sqlCom.ExecuteNonQuery();
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
                }
        }

        /// <summary>
        /// Lists a service's installments whose PayPrice is NULL or 0. ISNULL maps NULL to 0, so
        /// both cases pass the same test.
        /// </summary>
        public static List<CRMFactorGhestModel> SelectNewAghsat(Guid GCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT GCRMFactorGhestID, GCRMFactorServiceID, GhestNo, GhestDate, GhestPrice, PayDate, PayPrice, GDaryaftID, UserCreate, DaryaftTypeCode
FROM  dbo.CRMFactorGhest 
WHERE GCRMFactorServiceID = @GCRMFactorServiceID AND ISNULL(PayPrice, 0) = 0";
            
            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);
            var lstCRMFactorGhest = new List<CRMFactorGhestModel>();
            IDataReader iDataReader = null;

            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    lstCRMFactorGhest.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMFactorGhest;
        }
        
        /// <summary>
        /// Records a payment against installments of services with MabnaKind 2 and the given
        /// GMabnaOperID. It returns the first row read back, or null when no installment matches.
        /// </summary>
        public static CRMFactorGhestModel UpdateGhestBySaleRequestId(Guid GMabnaOperID, Guid GDaryaftID, DateTime PayDate, decimal PayPrice, byte DaryaftTypeCode,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // @GhestPrice is captured with TOP 1 and no ORDER BY, before the UPDATE overwrites
            // GhestPrice with @PayPrice, and the final SELECT reports it as GhestPrice. Example:
            // an installment priced 500 and paid with 450 is stored with GhestPrice 450 and
            // PayPrice 450, while the returned model shows GhestPrice 500.
            sqlCom.CommandText = @"DECLARE @GhestPrice decimal(18, 0)
SET @GhestPrice = (SELECT TOP 1 GhestPrice
FROM CRMFactorService INNER JOIN dbo.CRMFactorGhest ON dbo.CRMFactorService.GCRMFactorServiceID = dbo.CRMFactorGhest.GCRMFactorServiceID
WHERE MabnaKind = 2 AND GMabnaOperID = @GMabnaOperID)

UPDATE  CRMFactorGhest SET
	PayDate = @PayDate,
	PayPrice = @PayPrice,
	GhestPrice = @PayPrice,
	GDaryaftID = @GDaryaftID,
    DaryaftTypeCode = @DaryaftTypeCode
FROM CRMFactorService INNER JOIN dbo.CRMFactorGhest ON dbo.CRMFactorService.GCRMFactorServiceID = dbo.CRMFactorGhest.GCRMFactorServiceID
WHERE MabnaKind = 2 AND GMabnaOperID = @GMabnaOperID

SELECT SFG.CRMFactorGhestID, SFG.GhestNo, SFG.GhestDate, @GhestPrice AS GhestPrice, SFG.PayDate, SFG.PayPrice, SFG.GCRMFactorGhestID, SFG.GCompanyID, 
       SFG.GCRMFactorServiceID, SFG.GDaryaftID, UserCreate, DaryaftTypeCode
FROM   dbo.CRMFactorService AS SFM INNER JOIN dbo.CRMFactorGhest AS SFG ON SFM.GCRMFactorServiceID = SFG.GCRMFactorServiceID
WHERE MabnaKind = 2 AND GMabnaOperID = @GMabnaOperID";

            sqlCom.Parameters.AddWithValue("@PayDate", PayDate);
            sqlCom.Parameters.AddWithValue("@PayPrice", PayPrice);
            sqlCom.Parameters.AddWithValue("@GDaryaftID", GDaryaftID);
            sqlCom.Parameters.AddWithValue("@GMabnaOperID", GMabnaOperID);
            sqlCom.Parameters.AddWithValue("@DaryaftTypeCode", DaryaftTypeCode);

            CRMFactorGhestModel result = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCom.ExecuteReader();
                // Only the first row is mapped, even when the UPDATE touched several installments.
                if (iDataReader.Read())
                    result = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return result;
        }

        public static int UpdateAghsatByUser(string StrCmd, Guid GCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = StrCmd;
            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", GCRMFactorServiceID);
            int result;
            try
            {
                result = int.Parse(sqlCom.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return result;
        }
        
       
    }
}
