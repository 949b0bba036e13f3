/*
 * Stores links from a cost center to an account plus up to three sub-detail ids in the
 * CenterBaseDastmozd table, and uses those links to total monthly voucher amounts per center.
 * Insert and Delete run one parameterized command per list item, SelectAll reads one center's
 * links together with their codes and names, and CalculateDastmozd sums matching voucher lines per
 * month and divides the sum by worked hours from production records. Every method gets its command
 * from DorsanexConnectionManager.ConfigureCommand using the caller's optional connection,
 * transaction and database name. When it is done, each method returns the connection through
 * CloseConnection, passing the same transaction.
 */
using DORSANEX.IndustrialAccModel;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// All members are static and keep no state, so each call builds its own command from the
    /// arguments it receives.
    /// </summary>
    public sealed class CenterBaseDastmozdDAL
    {
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. Id and Guid columns are parsed from their text form only when they
        /// are not DBNull, so a null leaves that property at its default. The column names match
        /// SelectAll's result, including the aliased SubDetailCode5/6 and SubDetailName5/6 columns.
        /// CbCode and CbName find the cbCode and cbName columns because SqlDataReader falls back to
        /// a case-insensitive name match.
        /// </summary>
        private static CenterBaseDastmozdModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CenterBaseDastmozdModel objCenterBaseDastmozd = new CenterBaseDastmozdModel();

            if (iDataReader["CenterBaseDastmozdId"] != System.DBNull.Value)
                objCenterBaseDastmozd.CenterBaseDastmozdId = long.Parse(iDataReader["CenterBaseDastmozdId"].ToString());
            if (iDataReader["GCenterBaseDastmozdId"] != System.DBNull.Value)
                objCenterBaseDastmozd.GCenterBaseDastmozdId = new Guid(iDataReader["GCenterBaseDastmozdId"].ToString());
            if (iDataReader["GCbId"] != System.DBNull.Value)
                objCenterBaseDastmozd.GCbId = new Guid(iDataReader["GCbId"].ToString());
            // Code and name columns call ToString without a DBNull check, so a null becomes an
            // empty string. This happens for the sub-detail columns when SelectAll's LEFT OUTER
            // JOIN finds no match.
            objCenterBaseDastmozd.CbCode = iDataReader["CbCode"].ToString();
            objCenterBaseDastmozd.CbName = iDataReader["CbName"].ToString();
            if (iDataReader["GAccId"] != System.DBNull.Value)
                objCenterBaseDastmozd.GAccId = new Guid(iDataReader["GAccId"].ToString());
            objCenterBaseDastmozd.AccCode = iDataReader["AccCode"].ToString();
            objCenterBaseDastmozd.AccName = iDataReader["AccName"].ToString();
            if (iDataReader["GSubDetailId"] != System.DBNull.Value)
                objCenterBaseDastmozd.GSubDetailId = new Guid(iDataReader["GSubDetailId"].ToString());
            objCenterBaseDastmozd.SubDetailCode = iDataReader["SubDetailCode"].ToString();
            objCenterBaseDastmozd.SubDetailName = iDataReader["SubDetailName"].ToString();
            if (iDataReader["GSubDetailId5"] != System.DBNull.Value)
                objCenterBaseDastmozd.GSubDetailId5 = new Guid(iDataReader["GSubDetailId5"].ToString());
            objCenterBaseDastmozd.SubDetailCode5 = iDataReader["SubDetailCode5"].ToString();
            objCenterBaseDastmozd.SubDetailName5 = iDataReader["SubDetailName5"].ToString();
            if (iDataReader["GSubDetailId6"] != System.DBNull.Value)
                objCenterBaseDastmozd.GSubDetailId6 = new Guid(iDataReader["GSubDetailId6"].ToString());
            objCenterBaseDastmozd.SubDetailCode6 = iDataReader["SubDetailCode6"].ToString();
            objCenterBaseDastmozd.SubDetailName6 = iDataReader["SubDetailName6"].ToString();

            return objCenterBaseDastmozd;
        }

        /// <summary>
        /// Inserts one row per list item and reuses a single command. GCenterBaseDastmozdId and
        /// CenterBaseDastmozdId are not supplied here and come from the table itself. An empty list
        /// executes nothing but still closes the connection. If one insert throws, the rows before
        /// it have already executed, and whether they stay depends on the caller's sqlTran.
        /// </summary>
        public static void Insert(List<CenterBaseDastmozdModel> LstCenterBaseDastmozd, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"INSERT INTO CenterBaseDastmozd (GCbId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6)
VALUES (@GCbId, @GAccId, @GSubDetailId, @GSubDetailId5, @GSubDetailId6)";

            try
            {
                foreach (CenterBaseDastmozdModel objCenterBaseDastmozd in LstCenterBaseDastmozd)
                {
                    // The command is reused across items, so without this Clear the second item
                    // would add @GCbId and the other names a second time.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@GCbId", objCenterBaseDastmozd.GCbId);
                    cmd.Parameters.AddWithValue("@GAccId", objCenterBaseDastmozd.GAccId);
                    cmd.Parameters.AddWithValue("@GSubDetailId", objCenterBaseDastmozd.GSubDetailId);
                    cmd.Parameters.AddWithValue("@GSubDetailId5", objCenterBaseDastmozd.GSubDetailId5);
                    cmd.Parameters.AddWithValue("@GSubDetailId6", objCenterBaseDastmozd.GSubDetailId6);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                // Runs on both success and exception, so the connection is handed back even when
                // an insert fails partway through the list.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns every link of one center, or an empty list when GCbId matches none. The INNER
        /// JOINs to tblCenterBase and tblCoding drop any link whose center or account row is
        /// missing. The three sub-detail joins are LEFT OUTER, so a link without sub-details still
        /// appears, with empty codes and names.
        /// </summary>
        public static List<CenterBaseDastmozdModel> SelectAll(Guid GCbId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT Cbd.GCenterBaseDastmozdId, Cbd.CenterBaseDastmozdId, Cbd.GCbId, Cb.cbCode, Cb.cbName, Cbd.GAccId, cod.AccCode, cod.AccName, Cbd.GSubDetailId, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Cbd.GSubDetailId5, 
    Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Cbd.GSubDetailId6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM dbo.CenterBaseDastmozd AS Cbd INNER JOIN
    dbo.tblCenterBase AS Cb ON Cbd.GCbId = Cb.GcbID INNER JOIN
    dbo.tblCoding AS cod ON Cbd.GAccId = cod.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Cbd.GSubDetailId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Cbd.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Cbd.GSubDetailId6 = Sdtl6.GSubDetailID
WHERE Cbd.GCbId = @GCbId";
            cmd.Parameters.AddWithValue("@GCbId", GCbId);
            // The reader opens before the try block, so the finally below guards only the row loop
            // and not the execution itself.
            IDataReader dr = cmd.ExecuteReader();
            List<CenterBaseDastmozdModel> lstCenterBaseDastmozd = new List<CenterBaseDastmozdModel>();
            try
            {
                while (dr.Read())
                    lstCenterBaseDastmozd.Add(ConvertDataRowToObject(dr));
            }
            finally
            {
                // The reader is closed before the connection is handed back, because the reader is
                // still bound to that connection.
                dr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return lstCenterBaseDastmozd;
        }

        /// <summary>
        /// Deletes by GCenterBaseDastmozdId alone; every other property on the items is ignored. An
        /// id that matches no row deletes nothing and raises no error.
        /// </summary>
        public static void Delete(List<CenterBaseDastmozdModel> LstCenterBaseDastmozd, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "DELETE FROM CenterBaseDastmozd WHERE GCenterBaseDastmozdId = @GCenterBaseDastmozdId";

            try
            {
                foreach (CenterBaseDastmozdModel objCenterBaseDastmozd in LstCenterBaseDastmozd)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@GCenterBaseDastmozdId", objCenterBaseDastmozd.GCenterBaseDastmozdId);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns one row per cost center with CenterBaseTypeCode 1 and per year-month that has
        /// matching voucher lines between FromDate and ToDate. FromDate and ToDate are compared as
        /// text to SanadDate, so they must use the same layout for BETWEEN to select the intended
        /// range. SumDastmozd is the sum of debit minus credit. SumWork adds up
        /// dbo.TimeToDec(PersonelFunction) over that center's production records whose
        /// dbo.DateMDToSHD2(ProductionDate) shares the voucher's first 7 characters.
        /// </summary>
        public static List<CenterBaseForCalcModel> CalculateDastmozd(string FromDate, string ToDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);


            // A voucher line counts only when its account and all three sub-details equal the
            // link's. A null sub-detail matches only a null sub-detail on the other side.
            // YearMonth is the first 7 characters of the date, for example "1402/05".
            // SumWork is grouped as well, since it is a per-month scalar from OUTER APPLY.
            cmd.CommandText = @"SELECT CB.GcbID, SUBSTRING(Snd.SanadDate, 1, 7) AS YearMonth, CB.cbCode, CB.cbName, CBT.CenterBaseTypeTitle, SUM(Srad.Debit - Srad.Credit) AS SumDastmozd, ISNULL(PCB.SumWork, 0) AS SumWork
FROM   dbo.tblSanad AS Snd INNER JOIN
    dbo.tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
    dbo.CenterBaseDastmozd AS CBD ON Srad.GAccID = CBD.GAccId AND (Srad.GSubDetailID = CBD.GSubDetailId OR (Srad.GSubDetailID IS NULL AND CBD.GSubDetailId IS NULL)) AND (Srad.GSubDetailID5 = CBD.GSubDetailId5 OR (Srad.GSubDetailID5 IS NULL AND CBD.GSubDetailId5 IS NULL)) AND (Srad.GSubDetailID6 = CBD.GSubDetailId6 OR (Srad.GSubDetailID6 IS NULL AND CBD.GSubDetailId6 IS NULL)) INNER JOIN
    dbo.tblCenterBase AS CB ON CBD.GCbId = CB.GcbID INNER JOIN
    dbo.CenterBaseType AS CBT ON CB.CenterBaseTypeCode = CBT.CenterBaseTypeCode OUTER APPLY
	(SELECT SUM(dbo.TimeToDec(PersonelFunction)) AS SumWork
	 FROM Production AS PR INNER JOIN ProductionToCenterBase AS PTC ON PR.GProductionId = PTC.GProductionId
	 WHERE SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 1, 7) = SUBSTRING(Snd.SanadDate, 1, 7)
		AND PTC.GCbId = CB.GcbID) AS PCB
WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND CB.CenterBaseTypeCode = 1
GROUP BY CB.GcbID, SUBSTRING(Snd.SanadDate, 1, 7), CB.cbCode, CB.cbName, CBT.CenterBaseTypeTitle, ISNULL(PCB.SumWork, 0)
ORDER BY CB.cbCode, YearMonth";
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            IDataReader dr = cmd.ExecuteReader();
            List<CenterBaseForCalcModel> lstCenterBaseForCalc = new List<CenterBaseForCalcModel>();

            try
            {
                while (dr.Read())
                {
                    CenterBaseForCalcModel objCenterBaseForCalc = new CenterBaseForCalcModel();

                    if (dr["GcbID"] != System.DBNull.Value)
                        objCenterBaseForCalc.GcbID = new Guid(dr["GCbId"].ToString());
                    objCenterBaseForCalc.cbCode = dr["CbCode"].ToString();
                    objCenterBaseForCalc.cbName = dr["CbName"].ToString();
                    objCenterBaseForCalc.CenterBaseTypeTitle = dr["CenterBaseTypeTitle"].ToString();
                    objCenterBaseForCalc.YearMonth = dr["YearMonth"].ToString();
                    // Both sums are parsed from their text form and are set only when not DBNull;
                    // SumWork is normally 0 already because of the ISNULL in the query.
                    if (dr["SumDastmozd"] != System.DBNull.Value)
                        objCenterBaseForCalc.SumDastmozd = decimal.Parse(dr["SumDastmozd"].ToString());
                    if (dr["SumWork"] != System.DBNull.Value)
                        objCenterBaseForCalc.SumWork = decimal.Parse(dr["SumWork"].ToString());

                    // The guard prevents division by zero, so a month with no recorded work leaves
                    // HourDastmozd unset. For example, SumDastmozd 5,000,000 and SumWork 250 give
                    // an HourDastmozd of 20,000.
                    if (objCenterBaseForCalc.SumWork > 0)
                        objCenterBaseForCalc.HourDastmozd = objCenterBaseForCalc.SumDastmozd / objCenterBaseForCalc.SumWork;
                    lstCenterBaseForCalc.Add(objCenterBaseForCalc);
                }
            }
            finally
            {
                dr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return lstCenterBaseForCalc;
        }

    }
}
