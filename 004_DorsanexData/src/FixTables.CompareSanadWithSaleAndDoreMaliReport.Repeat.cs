/*
 * Each method builds T-SQL text and hands it to ExecuteCommand one batch at a time, and later
 * batches act on objects made by earlier ones, so the order inside each method matters.
 * CompareSanadWithSale installs two report procedures. They pivot voucher-line amounts and invoice
 * element prices into columns beside each sales or return invoice's own totals. DoreMaliReport and
 * ABCAccKindTemplate create a per-period report table with its fill procedure and view, and a
 * template table with its lookup view. The fill procedure reads the template table, so both tables
 * must exist before it is called.
 */
using System.Data.SqlClient;
using Dorsanex.CommonLibrary;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Installs the sales and sales-return comparison procedures by creating each as a
		/// placeholder and then altering it to its real body; the ALTER statements need the
		/// placeholders to exist, so the CREATE calls come first.
		/// </summary>
		private void CompareSanadWithSale()
		{
			string query;
			// Placeholder body only; the ALTER below replaces the body and these parameter
			// defaults.
			query = @"CREATE PROCEDURE [dbo].[usp_CompareSanadWithSale]
(
	@FinancialYear nvarchar(4) = '1404',
	@FromDate nvarchar(10) = '1404/01/01',
	@ToDate nvarchar(10) = '1404/06/31'
)
AS
BEGIN
	SELECT * FROM tblSanad
END";
			// The stub gives the later ALTER a procedure to redefine; the report procedure and
			// view further down use the same pattern.
			this.ExecuteCommand(query);
			// Placeholder for the return-invoice comparison; unlike the sales version, its ALTER
			// keeps these defaults.
			query = @"CREATE PROCEDURE [dbo].[usp_CompareSanadWithSaleRet]
(
	@FinancialYear nvarchar(4) = '1404',
	@FromDate nvarchar(10) = '1404/01/01',
	@ToDate nvarchar(10) = '1404/06/31'
)
AS
BEGIN
	SELECT * FROM tblSanad
END";
			this.ExecuteCommand(query);
			// Real body of the sales comparison. The outer part only computes the pivot column
			// lists @Codes and @Elements. PIVOT needs literal column names, so the report itself
			// is built as a string and run through sp_executesql, with the year and dates passed
			// as parameters rather than concatenated. This ALTER declares no defaults, so callers
			// must supply all three parameters. Dates are compared as nvarchar with BETWEEN, so
			// they order correctly only in the fixed yyyy/mm/dd form the defaults show. If no
			// voucher line matches, @Codes stays NULL, and with the default
			// CONCAT_NULL_YIELDS_NULL setting the + concatenation makes @Query NULL.
			query = @"ALTER PROCEDURE [dbo].[usp_CompareSanadWithSale]
(
	@FinancialYear nvarchar(4),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
	SELECT * INTO #Snd
	FROM tblSanad
	WHERE FinancialYear = @FinancialYear AND OperKind = 131 AND SanadDate BETWEEN @FromDate AND @ToDate
	SELECT * INTO #SndRad
	FROM tblSanadrad
	WHERE GSanadID IN (SELECT GSanadID FROM #Snd)
	SELECT DISTINCT tblCoding.GAccID, tblCoding.AccCode + CASE #SndRad.Credit WHEN 0 THEN N'بدهکار' ELSE N'بستانکار' END AS AccCode INTO #Coding
	FROM #SndRad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRad.GAccID
	DECLARE @Codes nvarchar(MAX)
	SELECT TOP 1 @Codes = '[' + LEFT(Main.AccCodes,LEN(Main.AccCodes)-3)-- AS ""AccCodes""
	FROM
		(
			SELECT DISTINCT VIS2.GAccID,
				(
					SELECT VIS.AccCode + '], [' AS [text()]
					FROM #Coding VIS
					--WHERE VIS.GAccID = VIS2.GAccID
					ORDER BY VIS.GAccID
					For XML PATH ('')
				) AccCodes
			FROM #Coding VIS2
		) [Main]
	DECLARE @Elements nvarchar(MAX)
	SELECT TOP 1 @Elements = '[' + LEFT(Main.ElementNames,LEN(Main.ElementNames)-3)-- AS ""AccCodes""
	FROM
		(
			SELECT DISTINCT VIS2.GAccID,
				(
					SELECT REPLACE(VIS.ElementName + ISNULL(CS.AccCode, ''), ']', ']]') + '], [' AS [text()]
					FROM SaleElement VIS LEFT OUTER JOIN tblCoding CS ON VIS.GAccID = CS.GAccID
					--WHERE VIS.GAccID = VIS2.GAccID
					ORDER BY VIS.GAccID
					For XML PATH ('')
				) ElementNames
			FROM SaleElement VIS2 LEFT OUTER JOIN tblCoding CS2 ON VIS2.GAccID = CS2.GAccID
		) [Main]
	DECLARE @Query nvarchar(MAX)
	SET @Query = '
		SELECT * INTO #Snd
		FROM tblSanad
		WHERE FinancialYear = @FinancialYear AND OperKind = 131 AND SanadDate BETWEEN @FromDate AND @ToDate
		SELECT *, N''00000000000000000000'' AS AccCode INTO #SndRaad
		FROM tblSanadrad
		WHERE GSanadID IN (SELECT GSanadID FROM #Snd)
		SELECT DISTINCT tblCoding.GAccID, tblCoding.AccCode + CASE #SndRaad.Credit WHEN 0 THEN N''بدهکار'' ELSE N''بستانکار'' END AS AccCode INTO #Coding
		FROM #SndRaad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRaad.GAccID
		UPDATE #SndRaad SET AccCode = tblCoding.AccCode + CASE #SndRaad.Credit WHEN 0 THEN N''بدهکار'' ELSE N''بستانکار'' END
		FROM #SndRaad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRaad.GAccID
		SELECT *
		INTO #SanadPrice
		FROM
		(
		  SELECT GSanadID, SUM(Debit + Credit) AS Debit, AccCode
		  FROM #SndRaad
		  GROUP BY GSanadID, AccCode
		) src
		pivot
		(
		  SUM(Debit)
		  FOR AccCode IN (' + @Codes + ')
		) piv;
		SELECT * INTO #SaleFact
		FROM View_SaleFactorMaster
		WHERE AccYear = @FinancialYear AND SaleFactorDate BETWEEN @FromDate AND @ToDate
		SELECT SaleFact.GSaleFactorMasterID, SUM(SFE.ElementPrice) AS ElementPrice, SE.ElementName + ISNULL(CS.AccCode, '''') AS ElementName
		INTO #SaleFactElement
		FROM #SaleFact AS SaleFact INNER JOIN SaleFactorElement AS SFE ON SaleFact.GSaleFactorMasterID = SFE.GSaleFactorMasterID INNER JOIN
			SaleElement AS SE ON SFE.GSaleElementID = SE.GSaleElementsID LEFT OUTER JOIN
			tblCoding CS ON SE.GAccID = CS.GAccID
		GROUP BY SaleFact.GSaleFactorMasterID, SE.ElementName + ISNULL(CS.AccCode, '''')
		UNION ALL
		SELECT SaleFact.GSaleFactorMasterID, SUM(SFDE.ElementPrice) AS ElementPrice, SE.ElementName + ISNULL(CS.AccCode, '''') AS ElementName
		FROM #SaleFact AS SaleFact INNER JOIN SaleFactorDetailElement AS SFDE ON SaleFact.GSaleFactorMasterID = SFDE.GSaleFactorID INNER JOIN
			SaleElement AS SE ON SFDE.GElementID = SE.GSaleElementsID LEFT OUTER JOIN
			tblCoding CS ON SE.GAccID = CS.GAccID
		GROUP BY SaleFact.GSaleFactorMasterID, SE.ElementName + ISNULL(CS.AccCode, '''')
		SELECT *
		INTO #ElementPrice
		FROM
		(
		  SELECT GSaleFactorMasterID, SUM(ElementPrice) AS ElementPrice, ElementName
		  FROM #SaleFactElement
		  GROUP BY GSaleFactorMasterID, ElementName
		) src
		pivot
		(
		  SUM(ElementPrice)
		  FOR ElementName IN (' + @Elements + ')
		) piv;
		SELECT * INTO #SaleDetail
		FROM SaleFactorDetail
		WHERE GSaleFactorMasterID IN (SELECT GSaleFactorMasterID FROM #SaleFact)
		SELECT GSaleFactorMasterID, SUM(Quantity * UnitPrice) AS QFPrice, SUM(Discount) AS Discount,
			SUM(Discount_Koli) AS Discount_Koli, SUM(OtherCost) AS OtherCost, SUM(OtherCost_Koli) AS OtherCost_Koli
		INTO #DetailPrice
		FROM #SaleDetail
		GROUP BY GSaleFactorMasterID
		SELECT SaleFactorNo AS [شماره فاکتور], SaleFactorDate AS [تاریخ], CustNo AS [کد مشتری], CustName AS [نام مشتری], QFPrice AS [مبلغ کالا],
			#DetailPrice.Discount AS [تخفیف سطری], Discount_Koli AS [تخفیف کلی], QFPrice - #DetailPrice.Discount - Discount_Koli AS [مبلغ پس از کسر تخفیف],
			OtherCost AS [اضافات سطری], OtherCost_Koli AS [اضافات کلی], QFPrice - #DetailPrice.Discount - Discount_Koli + OtherCost + OtherCost_Koli AS [مبلغ فاکتور],
			#ElementPrice.*, #SanadPrice.*
		FROM #SaleFact INNER JOIN #DetailPrice ON #SaleFact.GSaleFactorMasterID = #DetailPrice.GSaleFactorMasterID INNER JOIN
			#SanadPrice ON #SaleFact.GSanadID = #SanadPrice.GSanadID LEFT OUTER JOIN
			#ElementPrice ON #SaleFact.GSaleFactorMasterID = #ElementPrice.GSaleFactorMasterID'
	EXEC sp_executesql @Query, N'@FinancialYear nvarchar(4), @FromDate nvarchar(10), @ToDate nvarchar(10)', @FinancialYear, @FromDate, @ToDate
	DROP TABLE #SndRad
	DROP TABLE #Snd
	DROP TABLE #Coding
END";
			// The batch sent here builds @Codes by FOR XML PATH concatenation. Each account code,
			// with the side suffix chosen by whether Credit is zero, gets '], [' appended; LEFT
			// drops the last three characters and a leading '[' is added. With codes A and B, A],
			// [B], [ (length 10) becomes A], [B] (7) and then [A], [B]. The subquery is not
			// correlated, so every row carries the same full list and TOP 1 just picks one.
			// @Elements uses the same ElementName plus account-code expression the dynamic query
			// groups by, so pivot columns line up. Both lists are nvarchar(MAX), so they are not cut short.
			this.ExecuteCommand(query);
			// Same pipeline as the sales comparison, reading vouchers with OperKind 137 and the
			// return-invoice view, tables and ID columns instead. Inside the dynamic query, the
			// 20-character literal makes SELECT INTO type #SndRaad.AccCode as nvarchar(20), which
			// bounds the suffixed codes the UPDATE writes into it. Voucher lines are then summed
			// per voucher and code and pivoted into one column per code. Element prices from
			// header elements and detail elements are joined by UNION ALL and summed again, so an
			// element found in both sources lands in one pivot cell.
			query = @"ALTER PROCEDURE [dbo].[usp_CompareSanadWithSaleRet]
(
	@FinancialYear nvarchar(4) = '1404',
	@FromDate nvarchar(10) = '1404/01/01',
	@ToDate nvarchar(10) = '1404/06/31'
)
AS
BEGIN
	SELECT * INTO #Snd
	FROM tblSanad
	WHERE FinancialYear = @FinancialYear AND OperKind = 137 AND SanadDate BETWEEN @FromDate AND @ToDate
	SELECT * INTO #SndRad
	FROM tblSanadrad
	WHERE GSanadID IN (SELECT GSanadID FROM #Snd)
	SELECT DISTINCT tblCoding.GAccID, tblCoding.AccCode + CASE #SndRad.Credit WHEN 0 THEN N'بدهکار' ELSE N'بستانکار' END AS AccCode INTO #Coding
	FROM #SndRad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRad.GAccID
	DECLARE @Codes nvarchar(MAX)
	SELECT TOP 1 @Codes = '[' + LEFT(Main.AccCodes,LEN(Main.AccCodes)-3)-- AS ""AccCodes""
	FROM
		(
			SELECT DISTINCT VIS2.GAccID,
				(
					SELECT VIS.AccCode + '], [' AS [text()]
					FROM #Coding VIS
					--WHERE VIS.GAccID = VIS2.GAccID
					ORDER BY VIS.GAccID
					For XML PATH ('')
				) AccCodes
			FROM #Coding VIS2
		) [Main]
	DECLARE @Elements nvarchar(MAX)
	SELECT TOP 1 @Elements = '[' + LEFT(Main.ElementNames,LEN(Main.ElementNames)-3)-- AS ""AccCodes""
	FROM
		(
			SELECT DISTINCT VIS2.GAccID,
				(
					SELECT REPLACE(VIS.ElementName + ISNULL(CS.AccCode, ''), ']', ']]') + '], [' AS [text()]
					FROM SaleElement VIS LEFT OUTER JOIN tblCoding CS ON VIS.GAccID = CS.GAccID
					--WHERE VIS.GAccID = VIS2.GAccID
					ORDER BY VIS.GAccID
					For XML PATH ('')
				) ElementNames
			FROM SaleElement VIS2 LEFT OUTER JOIN tblCoding CS2 ON VIS2.GAccID = CS2.GAccID
		) [Main]
	DECLARE @Query nvarchar(MAX)
	SET @Query = '
		SELECT * INTO #Snd
		FROM tblSanad
		WHERE FinancialYear = @FinancialYear AND OperKind = 137 AND SanadDate BETWEEN @FromDate AND @ToDate
		SELECT *, N''00000000000000000000'' AS AccCode INTO #SndRaad
		FROM tblSanadrad
		WHERE GSanadID IN (SELECT GSanadID FROM #Snd)
		SELECT DISTINCT tblCoding.GAccID, tblCoding.AccCode + CASE #SndRaad.Credit WHEN 0 THEN N''بدهکار'' ELSE N''بستانکار'' END AS AccCode INTO #Coding
		FROM #SndRaad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRaad.GAccID
		UPDATE #SndRaad SET AccCode = tblCoding.AccCode + CASE #SndRaad.Credit WHEN 0 THEN N''بدهکار'' ELSE N''بستانکار'' END
		FROM #SndRaad INNER JOIN tblCoding ON tblCoding.GAccID = #SndRaad.GAccID
		SELECT *
		INTO #SanadPrice
		FROM
		(
		  SELECT GSanadID, SUM(Debit + Credit) AS Debit, AccCode
		  FROM #SndRaad
		  GROUP BY GSanadID, AccCode
		) src
		pivot
		(
		  SUM(Debit)
		  FOR AccCode IN (' + @Codes + ')
		) piv;
		SELECT * INTO #SaleFact
		FROM View_SaleReturnFactorMaster
		WHERE AccYear = @FinancialYear AND SaleReturnFactorDate BETWEEN @FromDate AND @ToDate
		SELECT SaleFact.GSaleReturnFactorMasterID, SUM(SFE.ElementPrice) AS ElementPrice, SE.ElementName + ISNULL(CS.AccCode, '''') AS ElementName
		INTO #SaleFactElement
		FROM #SaleFact AS SaleFact INNER JOIN SaleReturnFactorElement AS SFE ON SaleFact.GSaleReturnFactorMasterID = SFE.GSaleReturnFactorMasterID INNER JOIN
			SaleElement AS SE ON SFE.GSaleElementID = SE.GSaleElementsID LEFT OUTER JOIN
			tblCoding CS ON SE.GAccID = CS.GAccID
		GROUP BY SaleFact.GSaleReturnFactorMasterID, SE.ElementName + ISNULL(CS.AccCode, '''')
		UNION ALL
		SELECT SaleFact.GSaleReturnFactorMasterID, SUM(SFDE.ElementPrice) AS ElementPrice, SE.ElementName + ISNULL(CS.AccCode, '''') AS ElementName
		FROM #SaleFact AS SaleFact INNER JOIN SaleReturnFactorDetailElement AS SFDE ON SaleFact.GSaleReturnFactorMasterID = SFDE.GSaleReturnFactorID INNER JOIN
			SaleElement AS SE ON SFDE.GElementID = SE.GSaleElementsID LEFT OUTER JOIN
			tblCoding CS ON SE.GAccID = CS.GAccID
		GROUP BY SaleFact.GSaleReturnFactorMasterID, SE.ElementName + ISNULL(CS.AccCode, '''')
		SELECT *
		INTO #ElementPrice
		FROM
		(
		  SELECT GSaleReturnFactorMasterID, SUM(ElementPrice) AS ElementPrice, ElementName
		  FROM #SaleFactElement
		  GROUP BY GSaleReturnFactorMasterID, ElementName
		) src
		pivot
		(
		  SUM(ElementPrice)
		  FOR ElementName IN (' + @Elements + ')
		) piv;
		SELECT * INTO #SaleDetail
		FROM SaleReturnFactorDetail
		WHERE GSaleReturnFactorMasterID IN (SELECT GSaleReturnFactorMasterID FROM #SaleFact)
		SELECT GSaleReturnFactorMasterID, SUM(Quantity * UnitPrice) AS QFPrice, SUM(Discount) AS Discount,
			SUM(Discount_Koli) AS Discount_Koli, SUM(OtherCost) AS OtherCost, SUM(OtherCost_Koli) AS OtherCost_Koli
		INTO #DetailPrice
		FROM #SaleDetail
		GROUP BY GSaleReturnFactorMasterID
		SELECT SaleReturnFactorNo AS [شماره فاکتور], SaleReturnFactorDate AS [تاریخ], CustNo AS [کد مشتری], CustName AS [نام مشتری], QFPrice AS [مبلغ کالا],
			#DetailPrice.Discount AS [تخفیف سطری], Discount_Koli AS [تخفیف کلی], QFPrice - #DetailPrice.Discount - Discount_Koli AS [مبلغ پس از کسر تخفیف],
			OtherCost AS [اضافات سطری], OtherCost_Koli AS [اضافات کلی], QFPrice - #DetailPrice.Discount - Discount_Koli + OtherCost + OtherCost_Koli AS [مبلغ فاکتور],
			#ElementPrice.*, #SanadPrice.*
		FROM #SaleFact INNER JOIN #DetailPrice ON #SaleFact.GSaleReturnFactorMasterID = #DetailPrice.GSaleReturnFactorMasterID INNER JOIN
			#SanadPrice ON #SaleFact.GSanadID = #SanadPrice.GSanadID LEFT OUTER JOIN
			#ElementPrice ON #SaleFact.GSaleReturnFactorMasterID = #ElementPrice.GSaleReturnFactorMasterID'
	EXEC sp_executesql @Query, N'@FinancialYear nvarchar(4), @FromDate nvarchar(10), @ToDate nvarchar(10)', @FinancialYear, @FromDate, @ToDate
	DROP TABLE #SndRad
	DROP TABLE #Snd
	DROP TABLE #Coding
END";
			// In both procedures' final result, QFPrice is SUM(Quantity * UnitPrice), then QFPrice
			// minus row and overall discounts, then that plus row and overall additions. With
			// 1000, 50, 20, 10 and 5 the two columns read 930 and 945. The INNER JOIN to
			// #SanadPrice keeps only invoices whose GSanadID matches a voucher of the selected
			// kind in the range. The LEFT JOIN keeps invoices with no element rows, leaving their
			// element columns NULL. Temp tables created inside the dynamic batch vanish with its
			// scope; the outer ones are dropped after sp_executesql returns.
			this.ExecuteCommand(query);
		}

		/// <summary>
		/// Creates the per-period report table, its fill procedure and its display view; the steps
		/// must run in this order because each ALTER touches an object made by an earlier CREATE.
		/// </summary>
		private void DoreMaliReport()
		{
			// Every column is NOT NULL, so an insert must supply all of them except those that
			// later get defaults.
			string query = @"CREATE TABLE [dbo].[ABCDoreMaliReport]
(
	[GDoreMaliReportID] [uniqueidentifier] NOT NULL,
	[GAccKindCodingID] [uniqueidentifier] NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[GCenterProjectID] [uniqueidentifier] NOT NULL,
	[GAccKindID] [uniqueidentifier] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GTafzilID] [uniqueidentifier] NOT NULL,
	[GTafzilID5] [uniqueidentifier] NOT NULL,
	[GTafzilID6] [uniqueidentifier] NOT NULL,
	[RemainPrice] [decimal](18, 0) NOT NULL,
	[EnterPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_ABCDoreMaliReport] PRIMARY KEY CLUSTERED
(
	[GDoreMaliReportID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
			this.ExecuteCommand(query);
			// Marking the key ROWGUIDCOL and defaulting it to newid() lets the fill procedure
			// insert rows without listing GDoreMaliReportID.
			query = @"ALTER TABLE dbo.ABCDoreMaliReport ALTER COLUMN GDoreMaliReportID ADD ROWGUIDCOL
ALTER TABLE dbo.ABCDoreMaliReport ADD CONSTRAINT DF_ABCDoreMaliReport_GDoreMaliReportID DEFAULT (newid()) FOR GDoreMaliReportID";
			this.ExecuteCommand(query);
			// The fill procedure's column list omits GAccKindCodingID; as a NOT NULL column
			// without a default it would make that INSERT fail, so it is dropped here.
			query = @"ALTER TABLE dbo.ABCDoreMaliReport DROP COLUMN GAccKindCodingID";
			this.ExecuteCommand(query);
			// Placeholder so the ALTER below has a procedure to redefine.
			query = @"CREATE PROCEDURE [dbo].[usp_ABCDoreMaliReportInsert]
AS
SELECT * FROM ABCDoreMaliReport";
			this.ExecuteCommand(query);
			// Rebuilds the report for one period, deleting that period's rows first so repeated
			// calls replace rather than duplicate them. Each template row of the period is paired
			// with every voucher line dated between the period's FromDate and ToDate. A template
			// whose account or detail field is NULL matches any value in that position; otherwise
			// the values must be equal. Matching lines are grouped by project, kind, account and
			// the three detail IDs, and RemainPrice is SUM(Debit - Credit), so debits of 500 and
			// credits of 200 give 300. EnterPrice always starts at 0.
			query = @"ALTER PROCEDURE [dbo].[usp_ABCDoreMaliReportInsert]
(
	@GDoreMaliID uniqueidentifier
)
AS
BEGIN
	DELETE FROM [ABCDoreMaliReport] WHERE GDoreMaliID = @GDoreMaliID
	INSERT INTO [dbo].[ABCDoreMaliReport]
	(
		 [GDoreMaliID]
		,[GCenterProjectID]
		,[GAccKindID]
		,[GAccID]
		,[GTafzilID]
		,[GTafzilID5]
		,[GTafzilID6]
		,[RemainPrice]
		,[EnterPrice]
	)
	SELECT Akt.GDoreMaliId, GCenterProjectId, GAccKindId, Srad.GAccID, Srad.GSubDetailID, Srad.GSubDetailID5, Srad.GSubDetailID6, SUM(Debit - Credit) AS RemainPrice, 0 AS EnterPrice
	FROM ABCAccKindTemplate AS Akt INNER JOIN ABCDoreMali AS Adm ON Akt.GDoreMaliId = Adm.GDoreMaliID,
		 tblSanadrad AS Srad INNER JOIN tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID
	WHERE Akt.GDoreMaliId = @GDoreMaliID
		AND (Snd.SanadDate BETWEEN Adm.FromDate AND Adm.ToDate)
		AND (Akt.GAccId = Srad.GAccID OR ISNULL(akt.GAccId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
		AND (Akt.TafzilID4 = Srad.GSubDetailID OR ISNULL(akt.TafzilID4, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
		AND (Akt.TafzilID5 = Srad.GSubDetailID5 OR ISNULL(akt.TafzilID5, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
		AND (Akt.TafzilID6 = Srad.GSubDetailID6 OR ISNULL(akt.TafzilID6, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
	GROUP BY Akt.GDoreMaliId, GCenterProjectId, GAccKindId, Srad.GAccID, Srad.GSubDetailID, Srad.GSubDetailID5, Srad.GSubDetailID6
END";
			this.ExecuteCommand(query);
			// Placeholder view so the ALTER VIEW below can redefine it.
			query = @"CREATE VIEW [dbo].[View_ABCDoreMaliReport]
AS
SELECT * FROM ABCDoreMaliReport";
			this.ExecuteCommand(query);

			// Adds the account code and name, the parent account's code and name as KolCode and
			// KolName, and the three detail codes and names. The INNER JOINs drop report rows
			// whose account is missing from tblCoding or has no parent account row. The LEFT JOINs
			// keep rows whose detail IDs match no tblSubDetailGroup entry, showing NULL names.
			query = @"ALTER VIEW [dbo].[View_ABCDoreMaliReport]
AS
SELECT Admr.GDoreMaliReportID, Admr.GDoreMaliID, Admr.GCenterProjectID, Admr.GAccKindID, Admr.GAccID, Admr.GTafzilID,
	Admr.GTafzilID5, Admr.GTafzilID6, Admr.RemainPrice, Admr.EnterPrice, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, KC.AccCode AS KolCode,
	KC.AccName AS KolName, subgroup.SubDetailCode AS TafzilCode, subgroup.SubDetailName AS TafzilName, subgroup5.SubDetailCode AS TafzilCode5,
	subgroup5.SubDetailName AS TafzilName5, subgroup6.SubDetailCode AS TafzilCode6, subgroup6.SubDetailName AS TafzilName6
FROM dbo.ABCDoreMaliReport AS Admr INNER JOIN
    dbo.tblCoding ON Admr.GAccID = dbo.tblCoding.GAccID INNER JOIN
    dbo.tblCoding AS KC ON tblCoding.GParentID = KC.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS subgroup ON Admr.GTafzilID = subgroup.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS subgroup5 ON Admr.GTafzilID5 = subgroup5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS subgroup6 ON subgroup6.GSubDetailID = Admr.GTafzilID6";
			this.ExecuteCommand(query);
		}

		/// <summary>
		/// Creates the template table that the fill procedure reads, sets its defaults and adds a
		/// lookup view.
		/// </summary>
		private void ABCAccKindTemplate()
		{
			// GAccId and the three TafzilID columns are nullable; NULL in one of them makes the
			// fill procedure match any voucher-line value there.
			string query = @"CREATE TABLE [dbo].[ABCAccKindTemplate](
	[GAccKindTemplateId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDoreMaliId] [uniqueidentifier] NOT NULL,
	[GCenterProjectId] [uniqueidentifier] NOT NULL,
	[GAccKindId] [uniqueidentifier] NOT NULL,
	[GAccId] [uniqueidentifier] NULL,
	[Tafzil4Kind] [int] NOT NULL,
	[Tafzil5Kind] [int] NOT NULL,
	[Tafzil6Kind] [int] NOT NULL,
	[TafzilID4] [uniqueidentifier] NULL,
	[TafzilID5] [uniqueidentifier] NULL,
	[TafzilID6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_AccKindTemplate] PRIMARY KEY CLUSTERED
(
	[GAccKindTemplateId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			this.ExecuteCommand(query);
			// The key defaults to newid() and the three kind columns to 0, so inserts may omit
			// them.
			query = @"ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_GAccKindCodingID]  DEFAULT (newid()) FOR [GAccKindTemplateId]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil4Kind]  DEFAULT 0 FOR [Tafzil4Kind]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil5Kind]  DEFAULT 0 FOR [Tafzil5Kind]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil6Kind]  DEFAULT 0 FOR [Tafzil6Kind]";
			this.ExecuteCommand(query);
			// LEFT JOINs keep every template row, including those with NULL account or detail IDs,
			// whose code and name columns then come back NULL.
			query = @"CREATE View [dbo].[View_AccKindTemplate]
AS
SELECT ck.* , C.AccCode AS AccCode, C.AccName AS AccName,
	sdgC4.SubDetailCode AS TafzilID4Code, sdgC4.SubDetailName AS TafzilID4Name,
	sdgC5.SubDetailCode AS TafzilID5Code, sdgC5.SubDetailName AS TafzilID5Name,
	sdgC6.SubDetailCode AS TafzilID6Code, sdgC6.SubDetailName AS TafzilID6Name
FROM  ABCAccKindTemplate ck LEFT OUTER JOIN
    dbo.tblCoding AS C ON ck.GAccID = C.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgC4 ON ck.TafzilID4 = sdgC4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgC5 ON ck.TafzilID5 = sdgC5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgC6 ON ck.TafzilID6 = sdgC6.GSubDetailID ";
			this.ExecuteCommand(query);
		}
	}
}
