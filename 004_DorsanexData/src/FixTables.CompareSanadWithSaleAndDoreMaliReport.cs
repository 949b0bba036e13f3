/*
 * Installs reporting objects in the accounting database by sending T-SQL batches through
 * ExecuteCommand: two procedures that line up vouchers against sale and sale-return invoices, a
 * period report table with its fill procedure and view, and a template table with its view. Each
 * procedure and view is first created as a stub and then altered to its real body.
 * usp_ABCDoreMaliReportInsert reads ABCAccKindTemplate together with ABCDoreMali period dates and
 * voucher lines, so the template table must exist before that procedure runs. The report table
 * must exist before its view is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {


        

        /// <summary>
        /// Builds usp_CompareSanadWithSale and its return-invoice twin. The two real bodies differ
        /// in the OperKind filter (131 versus 137) and in reading the SaleReturn invoice, element
        /// and detail tables instead of the Sale ones.
        /// </summary>
        private void CompareSanadWithSale()
        {
            // Stub body with default parameters, so the ALTER further down has a procedure to
            // change.
            string queryText = @"CREATE PROCEDURE [dbo].[usp_CompareSanadWithSale]
(
	@FinancialYear nvarchar(4) = '1404',
	@FromDate nvarchar(10) = '1404/01/01',
	@ToDate nvarchar(10) = '1404/06/31'
)
AS
BEGIN
	SELECT * FROM tblSanad
END";
            ExecuteCommand(queryText);

            // Stub for the return-invoice procedure; its real body comes with the second ALTER.
            queryText = @"CREATE PROCEDURE [dbo].[usp_CompareSanadWithSaleRet]
(
	@FinancialYear nvarchar(4) = '1404',
	@FromDate nvarchar(10) = '1404/01/01',
	@ToDate nvarchar(10) = '1404/06/31'
)
AS
BEGIN
	SELECT * FROM tblSanad
END";
            ExecuteCommand(queryText);
            // The outer statements only build two PIVOT column lists. @Codes holds each account
            // hit by OperKind 131 vouchers in the range, suffixed by one of two words chosen by
            // whether the line's Credit is 0. @Elements holds every SaleElement name plus its
            // optional account code, with ']' doubled. FOR XML PATH('') joins items as 'X], [',
            // and LEFT(...,LEN-3) drops the final ', [': codes A and B give 'A], [B], [' and then
            // '[A], [B]'. The list subquery is uncorrelated, so every row carries the same list
            // and TOP 1 takes it. This ALTER drops the stub's defaults.
            queryText = @"ALTER PROCEDURE [dbo].[usp_CompareSanadWithSale]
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
            // @Query runs through sp_executesql because PIVOT needs literal column names; the year
            // and dates stay real parameters. Voucher lines are tagged with the same suffixed
            // code, summed as Debit + Credit per voucher and code, and pivoted into one column per
            // code. Master and detail invoice elements are unioned and pivoted the same way. The
            // invoice amount is goods minus both discounts plus both extras: 1000 - 50 - 20 + 10 +
            // 5 = 945. The INNER JOIN on GSanadID drops invoices with no voucher row in
            // #SanadPrice, while missing elements only leave NULL columns.
            ExecuteCommand(queryText);
            // Return-invoice version: it filters OperKind 137 and reads
            // View_SaleReturnFactorMaster, SaleReturnFactorElement, SaleReturnFactorDetailElement
            // and SaleReturnFactorDetail, keyed by GSaleReturnFactorMasterID. Unlike the sale
            // version, it keeps the default parameter values.
            queryText = @"ALTER PROCEDURE [dbo].[usp_CompareSanadWithSaleRet]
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
            // In both procedures, if no voucher line matches, @Codes stays NULL, and with SQL
            // Server's default null concatenation @Query becomes NULL too. The closing DROPs
            // remove only the outer temp tables; those created inside the sp_executesql batch are
            // dropped when that batch ends.
            ExecuteCommand(queryText);
        }

        /// <summary>
        /// Sets up the period report: its table, a key default, a fill procedure, and a view that
        /// adds account, parent account and detail codes and names.
        /// </summary>
        private void DoreMaliReport()
        {
            // Every column is NOT NULL, so the fill procedure must supply each one it lists.
            // RemainPrice and EnterPrice are decimal(18,0) and hold whole amounts only.
            // GAccKindCodingID is created here and removed again two batches later.
            string queryText = @"CREATE TABLE [dbo].[ABCDoreMaliReport]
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
            ExecuteCommand(queryText);

            // Marks the key as ROWGUIDCOL and gives it a newid() default, which lets the fill
            // procedure's INSERT leave GDoreMaliReportID out.
            queryText = @"ALTER TABLE dbo.ABCDoreMaliReport ALTER COLUMN GDoreMaliReportID ADD ROWGUIDCOL
ALTER TABLE dbo.ABCDoreMaliReport ADD CONSTRAINT DF_ABCDoreMaliReport_GDoreMaliReportID DEFAULT (newid()) FOR GDoreMaliReportID";
            ExecuteCommand(queryText);

            // Once this column is gone, the fill procedure's column list matches the remaining
            // non-key columns.
            queryText = @"ALTER TABLE dbo.ABCDoreMaliReport DROP COLUMN GAccKindCodingID";
            ExecuteCommand(queryText);

            // Stub so the following ALTER has a procedure to change.
            queryText = @"CREATE PROCEDURE [dbo].[usp_ABCDoreMaliReportInsert]
AS
SELECT * FROM ABCDoreMaliReport";
            ExecuteCommand(queryText);
            // Deleting the period's rows before inserting means a rerun for the same GDoreMaliID
            // replaces its rows instead of adding to them. The comma is a cross join of the
            // period's templates with all voucher lines, narrowed to vouchers dated within the
            // period's FromDate to ToDate. A template field that is NULL, or equal to the GUID in
            // its ISNULL comparison, matches any line; otherwise it must equal the line's account
            // or detail ID. RemainPrice is debit minus credit: 500 and 200 give 300. EnterPrice
            // starts at 0. A line matching two templates is counted under each.
            queryText = @"ALTER PROCEDURE [dbo].[usp_ABCDoreMaliReportInsert]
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

            ExecuteCommand(queryText);

            // Stub view so the following ALTER has a view to change.
            queryText = @"CREATE VIEW [dbo].[View_ABCDoreMaliReport]
AS
SELECT * FROM ABCDoreMaliReport";
            ExecuteCommand(queryText);
            // tblCoding supplies the account. Its GParentID row, aliased KC, supplies the Kol code
            // and name, and three tblSubDetailGroup joins supply detail codes and names. The
            // account and parent joins are INNER, so report rows whose account or parent account
            // is missing from tblCoding are left out. The detail joins are LEFT, which leaves NULL
            // names where no match exists.
            queryText = @"ALTER VIEW [dbo].[View_ABCDoreMaliReport]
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
            ExecuteCommand(queryText);
        }

        /// <summary>
        /// Creates the template table that usp_ABCDoreMaliReportInsert reads, with column defaults
        /// and a view that adds names.
        /// </summary>
        private void ABCAccKindTemplate()
        {
            // GAccId and TafzilID4 to TafzilID6 are nullable; in the fill procedure a NULL there
            // matches any account or detail. Project, kind and period are required, and each
            // becomes part of the report's grouping.
            string queryText = @"CREATE TABLE [dbo].[ABCAccKindTemplate](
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
            ExecuteCommand(queryText);
            // Adds a newid() default for the key and 0 defaults for the three Tafzil kind columns,
            // so inserts may omit them. Dropping any of these constraints later needs the
            // constraint name exactly as written here.
            queryText = @"ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_GAccKindCodingID]  DEFAULT (newid()) FOR [GAccKindTemplateId]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil4Kind]  DEFAULT 0 FOR [Tafzil4Kind]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil5Kind]  DEFAULT 0 FOR [Tafzil5Kind]
ALTER TABLE [dbo].[ABCAccKindTemplate] ADD  CONSTRAINT [DF_ABCAccKindTemplate_CostTafzil6Kind]  DEFAULT 0 FOR [Tafzil6Kind]";
            ExecuteCommand(queryText);
            // All joins are LEFT, so templates with NULL account or detail IDs still appear, with
            // NULL codes and names.
            queryText = @"CREATE View [dbo].[View_AccKindTemplate]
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
            ExecuteCommand(queryText);
        }

    }
}
