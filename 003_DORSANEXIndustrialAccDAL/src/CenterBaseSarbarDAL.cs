/*
 * Stores links from a center base to account and sub-detail combinations, and totals matching
 * debit and credit rows per center and month. Insert and Delete walk a list with one reused
 * command. SelectAll joins the link table to its lookup tables and maps rows through
 * ConvertDataRowToObject. CalculateSarbar runs one aggregate query and maps its rows inline,
 * deriving an hourly rate. A debit or credit row counts for a link only when its GAccID,
 * GSubDetailID, GSubDetailID5 and GSubDetailID6 all equal the stored link's values.
 */
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CenterBaseSarbarDAL
    {
        #region Metottheads

        /// <summary>
        /// Maps one SelectAll row. The Guid and id columns are null-checked, and the sub-detail
        /// code and name columns come from LEFT OUTER JOINs. The code and name columns are read
        /// with ToString and no check.
        /// </summary>
        private static CenterBaseSarbarModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var domainObject = new CenterBaseSarbarModel();

            if (iDataReader["CenterBaseSarbarId"] != DBNull.Value)
                domainObject.CenterBaseSarbarId = long.Parse(iDataReader["CenterBaseSarbarId"].ToString());
            if (iDataReader["GCenterBaseSarbarId"] != DBNull.Value)
                domainObject.GCenterBaseSarbarId = new Guid(iDataReader["GCenterBaseSarbarId"].ToString());
            if (iDataReader["GCbId"] != DBNull.Value)
                domainObject.GCbId = new Guid(iDataReader["GCbId"].ToString());
            domainObject.CbCode = iDataReader["CbCode"].ToString();
            domainObject.CbName = iDataReader["CbName"].ToString();
            if (iDataReader["GAccId"] != DBNull.Value)
                domainObject.GAccId = new Guid(iDataReader["GAccId"].ToString());
            domainObject.AccCode = iDataReader["AccCode"].ToString();

            domainObject.AccName = iDataReader["AccName"].ToString();
            if (iDataReader["GSubDetailId"] != DBNull.Value)
                domainObject.GSubDetailId = new Guid(iDataReader["GSubDetailId"].ToString());
            domainObject.SubDetailCode = iDataReader["SubDetailCode"].ToString();
            domainObject.SubDetailName = iDataReader["SubDetailName"].ToString();
            if (iDataReader["GSubDetailId5"] != DBNull.Value)
                domainObject.GSubDetailId5 = new Guid(iDataReader["GSubDetailId5"].ToString());
            domainObject.SubDetailCode5 = iDataReader["SubDetailCode5"].ToString();

            domainObject.SubDetailName5 = iDataReader["SubDetailName5"].ToString();
            if (iDataReader["GSubDetailId6"] != DBNull.Value)
                domainObject.GSubDetailId6 = new Guid(iDataReader["GSubDetailId6"].ToString());
            domainObject.SubDetailCode6 = iDataReader["SubDetailCode6"].ToString();
            domainObject.SubDetailName6 = iDataReader["SubDetailName6"].ToString();

            return domainObject;
        }

        /// <summary>
        /// Inserts one CenterBaseSarbar row per list item with a single command. Parameters.Clear
        /// at the start of each pass keeps the previous item's parameters from staying bound
        /// alongside the new ones. Rows run one by one, so a failure midway leaves the earlier rows
        /// already executed. An empty list executes nothing, but the finally block still closes the
        /// connection.
        /// </summary>
        public static void Insert(List<CenterBaseSarbarModel> LstCenterBaseSarbar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"INSERT INTO CenterBaseSarbar (GCbId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6)
VALUES (@GCbId, @GAccId, @GSubDetailId, @GSubDetailId5, @GSubDetailId6)";

            try
            {
                foreach (CenterBaseSarbarModel item in LstCenterBaseSarbar)
                {
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.AddWithValue("@GCbId", item.GCbId);
                    sqlCommand.Parameters.AddWithValue("@GAccId", item.GAccId);
                    sqlCommand.Parameters.AddWithValue("@GSubDetailId", item.GSubDetailId);
                    sqlCommand.Parameters.AddWithValue("@GSubDetailId5", item.GSubDetailId5);
                    sqlCommand.Parameters.AddWithValue("@GSubDetailId6", item.GSubDetailId6);
                    sqlCommand.ExecuteNonQuery();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the links of one center base with their codes and names. The INNER JOINs drop
        /// any link whose GCbId or GAccId has no match in tblCenterBase or tblCoding. A link with
        /// no matching sub-detail still comes back, with DBNull in that sub-detail's code and name
        /// columns.
        /// </summary>
        public static List<CenterBaseSarbarModel> SelectAll(Guid GCbId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"SELECT Cbd.GCenterBaseSarbarId, Cbd.CenterBaseSarbarId, Cbd.GCbId, Cb.cbCode, Cb.cbName, Cbd.GAccId, cod.AccCode, cod.AccName, Cbd.GSubDetailId, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Cbd.GSubDetailId5, 
    Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Cbd.GSubDetailId6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM dbo.CenterBaseSarbar AS Cbd INNER JOIN
    dbo.tblCenterBase AS Cb ON Cbd.GCbId = Cb.GcbID INNER JOIN
    dbo.tblCoding AS cod ON Cbd.GAccId = cod.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Cbd.GSubDetailId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Cbd.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Cbd.GSubDetailId6 = Sdtl6.GSubDetailID
WHERE Cbd.GCbId = @GCbId";
            sqlCommand.Parameters.AddWithValue("@GCbId", GCbId);
            var lstCenterBaseSarbar = new List<CenterBaseSarbarModel>();
            using (IDataReader iDataReader = sqlCommand.ExecuteReader())
                while (iDataReader.Read())
                    lstCenterBaseSarbar.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return lstCenterBaseSarbar;
        }

        /// <summary>
        /// Deletes each listed link by GCenterBaseSarbarId, clearing the reused command's
        /// parameters for each item. Only that key is read from each item, and an empty list
        /// deletes nothing.
        /// </summary>
        public static void Delete(List<CenterBaseSarbarModel> LstCenterBaseSarbar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"DELETE FROM CenterBaseSarbar WHERE GCenterBaseSarbarId = @GCenterBaseSarbarId";

            foreach (CenterBaseSarbarModel item in LstCenterBaseSarbar)
            {
                sqlCommand.Parameters.Clear();
                sqlCommand.Parameters.AddWithValue("@GCenterBaseSarbarId", item.GCenterBaseSarbarId);
                sqlCommand.ExecuteNonQuery();
            }
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }

        /// <summary>
        /// For each center of type code 1 and each year-month in the range, computes its net Debit
        /// minus Credit, its share of type code 2 centers, and a work total. The first UNION branch
        /// sums the center's own matched rows. Through OUTER APPLY it also adds
        /// SUM(dbo.TimeToDec(PersonelFunction)) over productions linked to the center whose
        /// converted date has the same first seven characters. The second branch spreads each type
        /// 2 center's net over the type 1 centers in its sharing detail by cPercent / 100, with
        /// SumWork 0.
        /// </summary>
        public static List<CenterBaseForCalcModel> CalculateSarbar(string FromDate, string ToDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Example: a type 2 center nets 1000 in a month, and its sharing detail gives cPercent
            // 30 to a type 1 center, so that center gets 300 for the month. A NULL cPercent counts
            // as 0. The outer GROUP BY adds both branches, so a center with 2000 of its own plus
            // that 300 reports SumSarbar 2300, and rows are ordered by cbCode, then YearMonth.
            sqlCommand.CommandText = @"SELECT GcbID, YearMonth, cbCode, cbName, CenterBaseTypeTitle, SUM(SumSarbar) AS SumSarbar, SUM(SumWork) AS SumWork
FROM (SELECT CB.GcbID, SUBSTRING(Snd.SanadDate, 1, 7) AS YearMonth, CB.cbCode, CB.cbName, CBT.CenterBaseTypeTitle, 
		SUM(Srad.Debit - Srad.Credit) AS SumSarbar, ISNULL(PCB.SumWork, 0) AS SumWork
	FROM   dbo.tblSanad AS Snd INNER JOIN
		dbo.tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
		dbo.CenterBaseSarbar AS CBD ON Srad.GAccID = CBD.GAccId AND Srad.GSubDetailID = CBD.GSubDetailId AND Srad.GSubDetailID5 = CBD.GSubDetailId5 AND Srad.GSubDetailID6 = CBD.GSubDetailId6 INNER JOIN
		dbo.tblCenterBase AS CB ON CBD.GCbId = CB.GcbID INNER JOIN
		dbo.CenterBaseType AS CBT ON CB.CenterBaseTypeCode = CBT.CenterBaseTypeCode OUTER APPLY
		(SELECT SUM(dbo.TimeToDec(PersonelFunction)) AS SumWork
		 FROM Production AS PR INNER JOIN ProductionToCenterBase AS PTC ON PR.GProductionId = PTC.GProductionId
		 WHERE SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 1, 7) = SUBSTRING(Snd.SanadDate, 1, 7)
			AND PTC.GCbId = CB.GcbID) AS PCB
	WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND CB.CenterBaseTypeCode = 1
	GROUP BY CB.GcbID, SUBSTRING(Snd.SanadDate, 1, 7), CB.cbCode, CB.cbName, CBT.CenterBaseTypeTitle, ISNULL(PCB.SumWork, 0)
	UNION ALL
	SELECT CCb.GcbID, SUBSTRING(Snd.SanadDate, 1, 7) AS YearMonth, CCb.cbCode, CCb.cbName, CCb.CenterBaseTypeTitle, 
		SUM((Srad.Debit - Srad.Credit) * ISNULL(CCb.cPercent, 0) / 100) AS SumSarbar, 0 AS SumWork
	FROM dbo.tblSanad AS Snd INNER JOIN
		dbo.tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
		dbo.CenterBaseSarbar AS CBD ON Srad.GAccID = CBD.GAccId AND Srad.GSubDetailID = CBD.GSubDetailId AND Srad.GSubDetailID5 = CBD.GSubDetailId5 AND Srad.GSubDetailID6 = CBD.GSubDetailId6 INNER JOIN
		dbo.tblCenterBase AS CB ON CBD.GCbId = CB.GcbID INNER JOIN
		(SELECT Cbsm.GCbID AS GMasterCbID, cPercent, Cbsd.GCbID, cbCode, cbName, CenterBaseTypeTitle
		 FROM CenterBaseSharingMaster AS Cbsm INNER JOIN 
			CenterBaseSharingDetail AS Cbsd ON Cbsm.GCenterBaseSharingMasterId = Cbsd.GCenterBaseSharingMasterID INNER JOIN
			dbo.tblCenterBase AS CB ON Cbsd.GCbId = CB.GcbID INNER JOIN
			dbo.CenterBaseType AS CBT ON CB.CenterBaseTypeCode = CBT.CenterBaseTypeCode
		 WHERE CB.CenterBaseTypeCode = 1) AS CCb ON CCb.GMasterCbID = CBD.GCbId
	WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND CB.CenterBaseTypeCode = 2
	GROUP BY CCb.GcbID, SUBSTRING(Snd.SanadDate, 1, 7), CCb.cbCode, CCb.cbName, CCb.CenterBaseTypeTitle) AS CNT
GROUP BY GcbID, YearMonth, cbCode, cbName, CenterBaseTypeTitle
ORDER BY cbCode, YearMonth";
            // YearMonth is the first seven characters of SanadDate. BETWEEN includes rows equal to
            // FromDate or ToDate.
            sqlCommand.Parameters.AddWithValue("@FromDate", FromDate);
            sqlCommand.Parameters.AddWithValue("@ToDate", ToDate);
            var lstModel = new List<CenterBaseForCalcModel>();
            // The try/finally closes the connection even when a Guid or decimal parse throws
            // mid-read. By then, the using block has already disposed the reader.
            try
            {
            using (IDataReader iDataReader = sqlCommand.ExecuteReader())
            while (iDataReader.Read())
            {
                var domainObject = new CenterBaseForCalcModel();
                if (iDataReader["GcbID"] != DBNull.Value)
                    domainObject.GcbID = new Guid(iDataReader["GCbId"].ToString());
                domainObject.cbCode = iDataReader["CbCode"].ToString();
                domainObject.cbName = iDataReader["CbName"].ToString();
                domainObject.CenterBaseTypeTitle = iDataReader["CenterBaseTypeTitle"].ToString();
                domainObject.YearMonth = iDataReader["YearMonth"].ToString();

                // SumSarbar and SumWork are assigned only when they are not DBNull. Otherwise they
                // keep the model's initial values.
                if (iDataReader["SumSarbar"] != DBNull.Value)
                    domainObject.SumSarbar = decimal.Parse(iDataReader["SumSarbar"].ToString());
                if (iDataReader["SumWork"] != DBNull.Value)
                    domainObject.SumWork = decimal.Parse(iDataReader["SumWork"].ToString());
                // The positive check avoids dividing by zero. For example, SumSarbar 1500 and
                // SumWork 12.5 give HourSarbar 120, while SumWork 0 leaves HourSarbar unset.
                if (domainObject.SumWork > 0)
                    domainObject.HourSarbar = domainObject.SumSarbar / domainObject.SumWork;
                lstModel.Add(domainObject);
            }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return lstModel;
        }

        #endregion
    }
}
