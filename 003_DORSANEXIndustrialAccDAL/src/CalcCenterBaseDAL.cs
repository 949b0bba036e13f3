/*
 * Reads cost centers from View_CenterBase into CenterBaseModel objects and computes per-center
 * figures: the net debit minus credit of voucher lines posted to a center, the share of other
 * centers' costs assigned to it through the sharing master and detail tables, and summed working
 * hours from salary rows. Voucher lines are tied to a center by matching its GSubDetailID against
 * any of three sub-detail columns on the line. Every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, using the optional connection, transaction and
 * database name. Each returns the connection through CloseConnection with the same transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static members only and no fields, so no state carries over between calls.
    /// </summary>
    public sealed class CalcCenterBaseDAL
    {

        #region ConvertDataRowToObject

        /// <summary>
        /// Maps the current reader row to a CenterBaseModel. CenterBaseID and GCenterBaseID are
        /// parsed with no NULL check, so a NULL in either makes the parse throw. The type, overhead
        /// rate, ground level, power, sharing base and sub-detail columns are set only when
        /// non-NULL and otherwise keep the model's defaults.
        /// </summary>
        private static CenterBaseModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var obj = new CenterBaseModel();

            obj.cbID = int.Parse(iDataReader["CenterBaseID"].ToString());
            obj.GcbID = new Guid(iDataReader["GCenterBaseID"].ToString());
            obj.cbCode = iDataReader["cbCode"].ToString();
            obj.cbName = iDataReader["cbName"].ToString();
            obj.cbDesc = iDataReader["cbDesc"].ToString();
            // Each guarded column is compared with DBNull before parsing, because parsing the text
            // of a NULL value would throw.
            if (iDataReader["CenterBaseTypeCode"] != DBNull.Value)
                obj.CenterBaseTypeCode = Byte.Parse(iDataReader["CenterBaseTypeCode"].ToString());
            if (iDataReader["OverheadRate"] != DBNull.Value)
                obj.OverheadRate = decimal.Parse(iDataReader["OverheadRate"].ToString());
            if (iDataReader["GroundLevel"] != DBNull.Value)
                obj.GroundLevel = decimal.Parse(iDataReader["GroundLevel"].ToString());
            if (iDataReader["Power"] != DBNull.Value)
                obj.Power = Int32.Parse(iDataReader["Power"].ToString());
            if (iDataReader["SharingBaseCode"] != DBNull.Value)
                obj.SharingBaseCode = Byte.Parse(iDataReader["SharingBaseCode"].ToString());
            obj.CenterBaseTypeTitle = iDataReader["CenterBaseTypeTitle"].ToString();
            if (iDataReader["GSubDetailID"] != DBNull.Value)
                obj.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());

            return obj;
        }

        #endregion

        /// <summary>
        /// Reads every center ordered by type code. The finally block closes the reader and hands
        /// the connection back even when reading or mapping a row throws.
        /// </summary>
        public static List<CenterBaseModel> SelectAllCenterBase(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var commandText = @"SELECT * FROM View_CenterBase ORDER BY CenterBaseTypeCode";
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = commandText;
            var lst = new List<CenterBaseModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = command.ExecuteReader();

                while (iDataReader.Read())
                    lst.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lst;
        }

        /// <summary>
        /// Returns SUM(Debit) - SUM(Credit) over voucher lines dated from FromDate to ToDate
        /// inclusive in the given financial year. A line counts when its GSubDetailID,
        /// GSubDetailID5 or GSubDetailID6 is the center's GSubDetailID. Example: two lines with
        /// debits 500 and 300 and one line with credit 100 give 800 - 100 = 700.
        /// </summary>
        public static decimal GetCostByCenterBase(Guid CenterBaseID, string FromDate, string ToDate, int FinancialYear,
                                                      SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The dates are compared exactly as passed in, so FromDate and ToDate must use the
            // same format as SanadDate for BETWEEN to pick the intended range.
            var commandText = @"SELECT SUM(dbo.tblSanadrad.Debit) - SUM(dbo.tblSanadrad.Credit) AS CostPrice
FROM   dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID
WHERE  dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate AND dbo.tblSanad.FinancialYear = @FinancialYear AND 
    (
		dbo.tblSanadrad.GSubDetailID  IN (SELECT GSubDetailID FROM tblCenterBase WHERE GcbID = @GcbID)
		OR
		dbo.tblSanadrad.GSubDetailID5 IN (SELECT GSubDetailID FROM tblCenterBase WHERE GcbID = @GcbID)
		OR
		dbo.tblSanadrad.GSubDetailID6 IN (SELECT GSubDetailID FROM tblCenterBase WHERE GcbID = @GcbID)
    )";

            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = commandText;
            command.Parameters.AddWithValue("@GcbID", CenterBaseID);
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            command.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            var scalar = command.ExecuteScalar();
            var Price = 0m;

            // With no matching line both sums are NULL, and ExecuteScalar yields DBNull. A null or
            // DBNull result leaves Price at 0.
            if (scalar != null && scalar != DBNull.Value)
                Price = decimal.Parse(scalar.ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Price;
        }

        /// <summary>
        /// Returns the centers with the given type code, in whatever order the view yields them.
        /// The list is empty when none match.
        /// </summary>
        public static List<CenterBaseModel> SelectCenterBaseByType(byte CenterBaseTypeCode,
                                        SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var commandText = "SELECT * FROM View_CenterBase WHERE CenterBaseTypeCode = @CenterBaseTypeCode";
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = commandText;
            command.Parameters.AddWithValue("@CenterBaseTypeCode", CenterBaseTypeCode);
            var lst = new List<CenterBaseModel>();
            var iDataReader = command.ExecuteReader();

            while (iDataReader.Read())
                lst.Add(ConvertDataRowToObject(iDataReader));

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return lst;
        }

        /// <summary>
        /// Returns the first center whose code equals CbCode, or null when none does. Any further
        /// rows with the same code are ignored.
        /// </summary>
        public static CenterBaseModel SelectCenterBaseByCbCode(string CbCode,
                                        SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM View_CenterBase WHERE CbCode = @CbCode";
            command.Parameters.AddWithValue("@CbCode", CbCode);
            var iDataReader = command.ExecuteReader();
            CenterBaseModel obj = null;

            if (iDataReader.Read())
                obj = ConvertDataRowToObject(iDataReader);

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return obj;
        }

        /// <summary>
        /// Computes the cost assigned to this center from other centers. The first statement copies
        /// into #CbTashim each sharing row of the financial year whose detail targets this center,
        /// with its month, percentage and the source center's GSubDetailID. The second statement
        /// sums (Debit - Credit) * cPercent / 100 over voucher lines in the date range and year.
        /// Lines are matched by month and by any of the three sub-detail columns. Example: Debit
        /// 1000 and Credit 200 under a 25 percent share add 800 * 25 / 100 = 200.
        /// </summary>
        public static decimal GetCostByOtherCenterBase(Guid CenterBaseID, string FromDate, string ToDate, int FinancialYear,
                                                      SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // SUBSTRING is 1-based, so positions 6-7 of a YYYY/MM/DD date are the month, compared
            // directly with the stored [Month]. Lines with no matching sharing row get cPercent 0
            // through ISNULL and add nothing. A line that matches several rows is counted once per
            // row, each time with that row's percentage.
            var commandText = @"SELECT Cbsm.GCbID, Cbsm.yYear, Cbsm.[Month] AS MonthCode, Cbsd.cPercent, GSubDetailID
INTO #CbTashim
FROM   dbo.CenterBaseSharingMaster AS Cbsm INNER JOIN
    dbo.tblCenterBase AS Cb ON Cbsm.GCbID = Cb.GcbID INNER JOIN 
	dbo.CenterBaseSharingDetail AS Cbsd ON Cbsm.GCenterBaseSharingMasterId = Cbsd.GCenterBaseSharingMasterID 
WHERE  Cbsm.yYear = @FinancialYear AND Cbsd.GCbID = @GcbID

SELECT SUM((Debit - Credit) * cPercent / 100) AS SumPrice
FROM (SELECT Srad.Debit, Srad.Credit, ISNULL(cPercent, 0) AS cPercent
	  FROM   dbo.tblSanadrad AS Srad INNER JOIN dbo.tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID OUTER APPLY  
		  (SELECT cPercent FROM #CbTashim AS Cbt
		   WHERE CAST(SUBSTRING(Snd.SanadDate, 6, 2) AS int) = Cbt.MonthCode AND
			(Srad.GSubDetailID = Cbt.GSubDetailID OR Srad.GSubDetailID5 = Cbt.GSubDetailID OR Srad.GSubDetailID6 = Cbt.GSubDetailID)) AS Tshm
	  WHERE SanadDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear) AS Cpwee

DROP TABLE #CbTashim";

            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = commandText;
            command.Parameters.AddWithValue("@GcbID", CenterBaseID);
            command.Parameters.AddWithValue("@FromDate", FromDate);
            command.Parameters.AddWithValue("@ToDate", ToDate);
            command.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            // SELECT INTO returns no result set, so ExecuteScalar reads SumPrice. The final DROP
            // removes #CbTashim so a later run on the same connection can create it again. A null
            // or DBNull result leaves Price at 0.
            var scalar = command.ExecuteScalar();
            var Price = 0m;

            if (scalar != null && scalar != DBNull.Value)
                Price = decimal.Parse(scalar.ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Price;
        }

        /// <summary>
        /// Returns sWrkHrs plus sExtraPub plus sExtraTatil summed over the center's salary rows.
        /// The dates are read by position as YYYY/MM/...: characters 0-3 of FromDate give the year,
        /// and characters 5-6 of each date give the months. ToDate's year is never read. Example:
        /// FromDate in year Y, month 02, and ToDate in month 04 select months 2 to 4 of year Y,
        /// inclusive.
        /// </summary>
        public static decimal GetWorkCountByCenterBase(Guid GCenterBaseID, string FromDate, string ToDate,
                                                      SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // In SQL, NULL plus a number is NULL. If no salary row matches, or any one of the
            // three sums is NULL, Karkard is NULL and the method returns 0.
            command.CommandText = @"SELECT SUM(sWrkHrs) + SUM(sExtraPub) + SUM(sExtraTatil) AS Karkard
FROM  dbo.tblSalary
WHERE  sYear = @yYear AND sMonth BETWEEN @FromMonth AND @ToMonth AND GCenterBaseID = @GCenterBaseID";
            command.Parameters.AddWithValue("@GCenterBaseID", GCenterBaseID);
            // Substring throws when a date is shorter than 7 characters, and int.Parse throws when
            // those characters are not digits.
            command.Parameters.AddWithValue("@yYear", int.Parse(FromDate.Substring(0, 4)));
            command.Parameters.AddWithValue("@FromMonth", int.Parse(FromDate.Substring(5, 2)));
            command.Parameters.AddWithValue("@ToMonth", int.Parse(ToDate.Substring(5, 2)));
            var scalar = command.ExecuteScalar();
            var WorkCount = 0m;

            if (scalar != null && scalar != DBNull.Value)
                WorkCount = decimal.Parse(scalar.ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return WorkCount;
        }

        /// <summary>
        /// Returns true only when the view has a row with this GCenterBaseID and CenterBaseTypeCode
        /// 1. TOP 1 1 yields the integer 1 on a match and no row otherwise, which ExecuteScalar
        /// returns as null.
        /// </summary>
        public static bool IsProductionCenterBase(Guid GCbID,
                                      SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var commandText = @"SELECT Top 1 1 FROM View_CenterBase WHERE GCenterBaseID = @GCenterBaseID AND CenterBaseTypeCode = 1";
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = commandText;
            command.Parameters.AddWithValue("@GCenterBaseID", GCbID);
            var Isval = false;
            var scalar = command.ExecuteScalar();

            if (scalar != null && scalar != DBNull.Value && scalar.ToString() == "1")
                Isval = true;

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Isval;
        }

        /// <summary>
        /// Replaces the contents of Tmp_AccMatrix with one row per account in LstAccount, in list
        /// order. An empty list leaves the table empty. Each insert is a separate round trip
        /// through the same command.
        /// </summary>
        public static void FillTempTable_Account(List<AccountCodeView> LstAccount,
                                  SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "DELETE FROM Tmp_AccMatrix";
            command.ExecuteNonQuery();

            command.CommandText = "INSERT INTO Tmp_AccMatrix (GAccID) VALUES (@GAccID)";
            foreach (var item in LstAccount)
            {
                // The command is reused, so the previous @GAccID has to be removed first. A second
                // parameter with the same name would make the insert fail.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@GAccID", item.GAccID);
                command.ExecuteNonQuery();
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Returns every row of tmpMatrix as a DataSet filled by ExecuteDataset, taken before the
        /// connection is handed back.
        /// </summary>
        public static DataSet SelectAllMatrix(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "SELECT * FROM tmpMatrix";
            var ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

    }//Class
}//Namespace
