/*
 * Reads and writes monthly hour rates per cost center in the CenterBaseHourRate table, mostly
 * through the usp_CenterBaseHourRate stored procedures, and can rebuild a whole month from salary
 * data. CalcAutoHourRate first collects extra column names from tblChangeParam and splices them
 * into a delete-then-insert statement for the month. It then reads the new rows back through
 * SelectAllByData. InsertUpdate and DeleteByMonth let callers write one center's figures or clear
 * a whole month. Each method gets its command from DorsanexConnectionManager.ConfigureCommand and
 * returns the connection through CloseConnection together with the caller's transaction.
 */
using DORSANEX.IndustrialAccModel;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CenterBaseHourRateDAL
    {
        /// <summary>
        /// Builds one model from the current row of a stored-procedure result, so that result must
        /// contain every column named here, including CbCode and CbName. The reader's indexer
        /// throws if a column is absent. Numeric columns are parsed from text only when not DBNull.
        /// Month goes through Byte.Parse, so it must lie between 0 and 255.
        /// </summary>
        private static CenterBaseHourRateModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CenterBaseHourRateModel objCenterBaseHourRate = new CenterBaseHourRateModel();

            if (iDataReader["CenterBaseHourRateId"] != System.DBNull.Value)
                objCenterBaseHourRate.CenterBaseHourRateId = int.Parse(iDataReader["CenterBaseHourRateId"].ToString());
            if (iDataReader["GCenterBaseHourRateId"] != System.DBNull.Value)
                objCenterBaseHourRate.GCenterBaseHourRateId = new Guid(iDataReader["GCenterBaseHourRateId"].ToString());
            if (iDataReader["yYear"] != System.DBNull.Value)
                objCenterBaseHourRate.yYear = int.Parse(iDataReader["yYear"].ToString());
            if (iDataReader["Month"] != System.DBNull.Value)
                objCenterBaseHourRate.Month = Byte.Parse(iDataReader["Month"].ToString());
            if (iDataReader["GcbID"] != System.DBNull.Value)
                objCenterBaseHourRate.GCbID = new Guid(iDataReader["GcbID"].ToString());
            if (iDataReader["WageRate"] != System.DBNull.Value)
                objCenterBaseHourRate.WageRate = decimal.Parse(iDataReader["WageRate"].ToString());
            if (iDataReader["Karkard"] != System.DBNull.Value)
                objCenterBaseHourRate.Karkard = decimal.Parse(iDataReader["Karkard"].ToString());
            if (iDataReader["Price"] != System.DBNull.Value)
                objCenterBaseHourRate.Price = decimal.Parse(iDataReader["Price"].ToString());
            if (iDataReader["OverheadPercent"] != System.DBNull.Value)
                objCenterBaseHourRate.OverheadPercent = decimal.Parse(iDataReader["OverheadPercent"].ToString());
            if (iDataReader["OverheadRate"] != System.DBNull.Value)
                objCenterBaseHourRate.OverheadRate = decimal.Parse(iDataReader["OverheadRate"].ToString());
            objCenterBaseHourRate.CbCode = iDataReader["CbCode"].ToString();
            objCenterBaseHourRate.CbName = iDataReader["CbName"].ToString();

            return objCenterBaseHourRate;
        }

        /// <summary>
        /// Creates a rate row through usp_CenterBaseHourRateInsert and returns its new Guid. That
        /// Guid is taken from the first column of the first row the procedure returns and parsed
        /// from text. Karkard and Price are not sent, so this path sets only the rate and overhead
        /// values.
        /// </summary>
        public static Guid Insert(int yYear, Byte month, Guid GCbID, decimal wageRate, decimal OverheadRate, decimal OverheadPercent, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", month);
            cmd.Parameters.AddWithValue("@GCbID", GCbID);
            cmd.Parameters.AddWithValue("@WageRate", wageRate);
            cmd.Parameters.AddWithValue("@OverheadRate", OverheadRate);
            cmd.Parameters.AddWithValue("@OverheadPercent", OverheadPercent);

            Guid GenId = new Guid(cmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return GenId;
        }

        /// <summary>
        /// Returns the single matching row, or null when the procedure returns no row; only the
        /// first row is read.
        /// </summary>
        public static CenterBaseHourRateModel Select(Guid GcenterBaseHourRateId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCenterBaseHourRateId", GcenterBaseHourRateId);
            IDataReader dr = cmd.ExecuteReader();
            CenterBaseHourRateModel objCenterBaseHourRate = null;
            if (dr.Read())
                objCenterBaseHourRate = ConvertDataRowToObject(dr);
            dr.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return objCenterBaseHourRate;
        }

        /// <summary>
        /// Reads every row that usp_CenterBaseHourRateSelectAll returns, in the order the procedure
        /// gives them.
        /// </summary>
        public static List<CenterBaseHourRateModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            IDataReader dr = cmd.ExecuteReader();
            List<CenterBaseHourRateModel> lstCenterBaseHourRate = new List<CenterBaseHourRateModel>();
            while (dr.Read())
                lstCenterBaseHourRate.Add(ConvertDataRowToObject(dr));
            dr.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return lstCenterBaseHourRate;
        }

        /// <summary>
        /// Overwrites every editable field of one rate row, identified by GcenterBaseHourRateId.
        /// </summary>
        public static void Update(Guid GcenterBaseHourRateId, int yYear, Byte month, Guid GCbID, decimal wageRate, decimal OverheadRate, decimal OverheadPercent, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCenterBaseHourRateId", GcenterBaseHourRateId);
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", month);
            cmd.Parameters.AddWithValue("@GcbID", GCbID);
            cmd.Parameters.AddWithValue("@WageRate", wageRate);
            cmd.Parameters.AddWithValue("@OverheadRate", OverheadRate);
            cmd.Parameters.AddWithValue("@OverheadPercent", OverheadPercent);

            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Removes one rate row by its Guid through the stored procedure.
        /// </summary>
        public static void Delete(Guid GCenterBaseHourRateId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCenterBaseHourRateId", GCenterBaseHourRateId);
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Returns the rows for one year and month. CalcAutoHourRate calls this to hand back what
        /// it has just written.
        /// </summary>
        public static List<CenterBaseHourRateModel> SelectAllByData(int yYear, Byte Month, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateSelectAllByData";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", Month);
            IDataReader dr = cmd.ExecuteReader();
            List<CenterBaseHourRateModel> lstCenterBaseHourRate = new List<CenterBaseHourRateModel>();
            while (dr.Read())
                lstCenterBaseHourRate.Add(ConvertDataRowToObject(dr));
            dr.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return lstCenterBaseHourRate;
        }

        /// <summary>
        /// Rebuilds all rates for one year and month. It first reads cpCode from every
        /// tblChangeParam row with SaveEndYear = 1 and chains the values into TotalC. It then
        /// deletes that month's rows and inserts new ones from tblSalary. Hours come from payroll
        /// when Production is false and from production records when it is true. The result is read
        /// back through SelectAllByData.
        /// </summary>
        public static List<CenterBaseHourRateModel> CalcAutoHourRate(int yYear, int Month, Boolean Production, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT cpCode FROM dbo.tblChangeParam WHERE SaveEndYear = 1";
            IDataReader dr = cmd.ExecuteReader();
            string TotalC = "";

            while (dr.Read())
            {
                // Each code gets a leading " + " so the fragment can follow sBikaryInsurance
                // directly inside SUM(...). For example, codes C1 and C2 give " + C1 + C2", and
                // when no rows match TotalC stays empty.
                TotalC += " + " + dr["cpCode"].ToString();
            }
            dr.Close();
            // The reader is closed and the connection returned before the second command is
            // configured with the same arguments.
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            // Payroll-hours mode. WageRate is Price / Karkard, and a center with zero summed hours
            // gets a WageRate of 0.
            string Qry = @"DELETE FROM [CenterBaseHourRate] WHERE [yYear] = @yYear AND [Month] = @Month
INSERT INTO [CenterBaseHourRate]
(
	 [yYear]
	,[Month]
	,[Price]
	,[Karkard]
	,[WageRate]
	,[GCbID]
)
SELECT sYear, sMonth, Price, Karkard, CASE Karkard WHEN 0 THEN 0 ELSE Price / Karkard END AS WageRate, GCenterBaseID
FROM (SELECT sYear, sMonth, (SUM(sTotalPrice + sKarfarInsurance + sBikaryInsurance" + TotalC + @")) AS Price, (SUM(sWrkHrs) + SUM(sExtraPub) + SUM(sExtraTatil)) AS Karkard, GCenterBaseID
		FROM   dbo.tblSalary
		GROUP BY sYear, sMonth, GCenterBaseID
HAVING  sYear = @yYear AND sMonth = @Month) AS Totl";

            // Production mode still sums the month's Price from tblSalary, but takes Karkard from
            // ProductionToCenterBase.PersonelFunction. That field is read by position: hours in
            // characters 1–6, minutes in 8–9 and seconds in 11–12, so "000007:30:00" gives 7 +
            // 30/60 = 7.5. Production is grouped by year (characters 1–4) and month (characters
            // 6–7) of dbo.DateMDToSHD2(ProductionDate). It is left-joined to salary by center,
            // year and month, and months are compared as integers so "05" matches 5. A center with
            // salary but no production gets a Karkard and WageRate of 0.
            if (Production)
                Qry = @"DELETE FROM [CenterBaseHourRate] WHERE [yYear] = @yYear AND [Month] = @Month
INSERT INTO [CenterBaseHourRate]
(
	 [yYear]
	,[Month]
	,[Price]
	,[Karkard]
	,[WageRate]
	,[GCbID]
)
SELECT sYear, sMonth, Price, ISNULL(Karkard, 0) AS Karkard, CASE ISNULL(Karkard, 0) WHEN 0 THEN 0 ELSE Price / Karkard END AS WageRate, GCenterBaseID
FROM 
	(SELECT sYear, sMonth, SUM(sTotalPrice + sKarfarInsurance + sBikaryInsurance" + TotalC + @") AS Price, GCenterBaseID
	 FROM   dbo.tblSalary
	 GROUP BY sYear, sMonth, GCenterBaseID) AS Salary LEFT OUTER JOIN (
		SELECT SUBSTRING(dbo.DateMDToSHD2(PP.ProductionDate), 1, 4) AS pYear, SUBSTRING(dbo.DateMDToSHD2(PP.ProductionDate), 6, 2) AS pMonth, 
				SUM(CAST(SUBSTRING(ptc.PersonelFunction, 1, 6) AS decimal) + CAST(SUBSTRING(ptc.PersonelFunction, 8, 2) AS decimal) / 60 +
				CAST(SUBSTRING(ptc.PersonelFunction, 11, 2) AS decimal) / 3600) AS Karkard, GCbId
	FROM Production PP INNER JOIN ProductionToCenterBase ptc ON PP.GProductionId = ptc.GProductionId
	GROUP BY SUBSTRING(dbo.DateMDToSHD2(PP.ProductionDate), 1, 4), SUBSTRING(dbo.DateMDToSHD2(PP.ProductionDate), 6, 2), GCbId) AS PPTC
	ON Salary.GCenterBaseID = PPTC.GCbId AND CAST(Salary.sMonth AS Int) = CAST(PPTC.pMonth AS int) AND Salary.sYear = PPTC.pYear
WHERE sYear = @yYear AND sMonth = @Month";

            // The same @yYear and @Month drive both the DELETE and the INSERT filter, so rerunning
            // a month replaces its rows instead of adding duplicates. The DELETE clears every
            // center for that month, including rows written earlier through InsertUpdate.
            cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = Qry;
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", Month);
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            // Month is narrowed to byte to match SelectAllByData's parameter type.
            return SelectAllByData(yYear, (byte)Month);
        }

        public static void InsertUpdate(int yYear, Byte Month, Guid GCbID, decimal SumWork, 
            decimal Price, decimal WageRate, decimal OverheadRate, decimal OverheadPercent,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CenterBaseHourRateInsertUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", Month);
            cmd.Parameters.AddWithValue("@GCbID", GCbID);
            cmd.Parameters.AddWithValue("@Karkard", SumWork);
            cmd.Parameters.AddWithValue("@Price", Price);
            cmd.Parameters.AddWithValue("@WageRate", WageRate);
            cmd.Parameters.AddWithValue("@OverheadRate", OverheadRate);
            cmd.Parameters.AddWithValue("@OverheadPercent", OverheadPercent);

            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Removes every center's rate row for the given year and month, the same rows that
        /// CalcAutoHourRate's first statement deletes before it rebuilds them.
        /// </summary>
        public static void DeleteByMonth(int yYear, int Month, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "DELETE FROM [CenterBaseHourRate] WHERE yYear = @yYear AND [Month] = @Month";
            cmd.Parameters.AddWithValue("@yYear", yYear);
            cmd.Parameters.AddWithValue("@Month", Month);
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
    }
}
