/*
 * Installs three stored procedures into SQL Server and runs an index-maintenance procedure. Each
 * report procedure is installed in two steps: a placeholder CREATE whose body only selects one
 * voucher row, then an ALTER that replaces it with the real body, so the installed definition
 * always comes from the ALTER text. One procedure is a cash budget summary that returns one row
 * per numeric BoudjectId. Its detail companion returns the rows behind one of those ids. The third
 * is a sales profit-and-loss statement, and FragmentedIndexes installs and then runs an index
 * rebuild/reorganize procedure.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Installs the budget summary and its drill-down. Both use the same BoudjectId codes,
        /// joins and filters, so a change to one summary row needs the matching detail branch
        /// changed too, or the drill-down will stop adding up to the summary figure.
        /// </summary>
        private void BudjectNaghd()
        {
            // A minimal body that only makes the procedure name exist; the ALTER below supplies
            // the real parameters and query.
            string cmdText = @"CREATE PROCEDURE [dbo].[usp_BudjectDaryaftPardakht]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(cmdText);
            // Each inner branch yields one row per BoudjectId, and the outer GROUP BY sums them.
            // Rows from cash boxes, bank accounts and petty cash all carry id 1 and so merge:
            // balances of 500, 1200 and -50 give 1650. The opening balance counts vouchers dated
            // before @FromDate plus the year's first voucher (GFirstSanadID) whatever its date.
            // ISNULL to the all-zero id lets a null sub-detail on the voucher row match a null on
            // the account row. Date filters compare nvarchar text, so ranges follow string order,
            // not calendar order.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_BudjectDaryaftPardakht]
(
    @GDaryaftAccId uniqueidentifier,
    @GPardakhtAccId uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @FinancialYear int
)
AS
DECLARE @NewGID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
SELECT BoudjectId, AccountName, SUM(CalcPrice) AS CalcPrice, bDate
FROM (
    SELECT 1 AS BoudjectId, N'موجودیهای اول دوره نقد صندوق، بانک و تنخواه' AS AccountName, SUM(Srd.Debit - Srd.Credit) AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.Cash AS Csh ON Srd.GAccID = Csh.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Csh.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Csh.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Csh.GTafzilID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
    UNION ALL
    SELECT 1 AS BoudjectId, N'موجودیهای اول دوره نقد صندوق، بانک و تنخواه' AS AccountName, SUM(Srd.Debit - Srd.Credit) AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblAccountNo AS Acn ON Srd.GAccID = Acn.GBankID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Acn.GBankSubDetailID4, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Acn.GBankSubDetailID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Acn.GBankSubDetailID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
    UNION ALL
    SELECT 1 AS BoudjectId, N'موجودیهای اول دوره نقد صندوق، بانک و تنخواه' AS AccountName, SUM(Srd.Debit - Srd.Credit) AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.TanKhah AS Tk ON Srd.GAccID = Tk.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Tk.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Tk.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Tk.GTafzilID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
    UNION ALL
    SELECT 2 AS BoudjectId, N'جمع دریافتی ها طی دوره' AS AccountName, SUM(CashPrice + FishPrice) AS CalcPrice, '' AS bDate
    FROM dbo.tblDaryaft
    WHERE DaryaftDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear
    UNION ALL
    SELECT TOP 1 3 AS BoudjectId, N'جمع اول دوره و دریافتی های نقد' AS AccountName, 0 AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad
    UNION ALL
    SELECT 4 AS BoudjectId, N'جمع پرداختی ها' AS AccountName, SUM(CashPrice + BankPrice) AS CalcPrice, '' AS bDate
    FROM dbo.tblPardakht
    WHERE PardakhtDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear
    UNION ALL
    SELECT TOP 1 5 AS BoudjectId, N'مانده پایان دوره نقد صندوق و بانک و تنخواه' AS AccountName, 0 AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad
    UNION ALL
    SELECT 11 AS BoudjectId, N'جمع چک های دریافتی نزد صندوق و بانک' AS AccountName, SUM(CheckPrice) AS CalcPrice, '' AS bDate
    FROM dbo.tblChkd
    WHERE SarDate BETWEEN @FromDate AND @ToDate AND ISNULL(CheckStatus, ' ') IN (' ', '', '1')
    UNION ALL
    SELECT 12 AS BoudjectId, N'جمع مبلغ بدهکاری طرف حسابها' AS AccountName, SUM(Srd.Debit - Srd.Credit) AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblCustomer AS Tk ON Srd.GAccID = @GDaryaftAccId AND Srd.GSubDetailID = Tk.GSubDetailID
    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear
    UNION ALL
    SELECT TOP 1 20 AS BoudjectId, N'جمع موجودی نقد و دریافتنی' AS AccountName, 0 AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad
	UNION ALL
	SELECT 51 AS BoudjectId, N'جمع چک های پرداختنی' AS AccountName, SUM(CheckPrice) AS CalcPrice, '' AS bDate
    FROM dbo.tblCheckDetail
    WHERE CheckDate BETWEEN @FromDate AND @ToDate AND CheckStatus = 1
    UNION ALL
    SELECT 52 AS BoudjectId, N'جمع حسابهای پرداختنی' AS AccountName, SUM(Srd.Credit - Srd.Debit) AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblCustomer AS Tk ON Srd.GAccID = @GPardakhtAccId AND Srd.GSubDetailID = Tk.GSubDetailID
    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear
    UNION ALL
    SELECT TOP 1 53 AS BoudjectId, N'جمع مبلغ تخمین حقوق و دستمزد پرسنل' AS AccountName, 0 AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad
    UNION ALL
    SELECT TOP 1 60 AS BoudjectId, N'جمع موجودی نقد و دریافتنی با کسر پرداختنی ها' AS AccountName, 0 AS CalcPrice, '' AS bDate
    FROM dbo.tblSanad) AS Ptpt
GROUP BY BoudjectId, AccountName, bDate
ORDER BY BoudjectId";
            // Ids 3, 5, 20, 53 and 60 are constant rows with CalcPrice 0, and each appears only
            // when tblSanad has at least one row because of TOP 1. A SUM over no matching rows
            // yields NULL, so an empty category returns NULL rather than 0. Rows 12 and 52 sum
            // only vouchers inside @FromDate..@ToDate, unlike id 1, and they keep only voucher
            // rows whose sub-detail belongs to a customer. Row 52 uses credit minus debit so that
            // payables come out positive.
            ExecuteCommand(cmdText);
            // Placeholder so the ALTER below has a procedure to replace.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_BudjectDaryaftPardakhtDetail]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(cmdText);
            // Each IF branch returns the rows behind one summary id, with Persian column headers.
            // Id 1 groups by account name and shows debit, credit and balance, using the same
            // joins and opening-balance filter as the summary. Ids 12 and 52 group by customer.
            // Any other id, including the zero-placeholder ids 3, 5, 20, 53 and 60, matches no
            // branch and returns no result set.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_BudjectDaryaftPardakhtDetail]
(
    @GDaryaftAccId uniqueidentifier,
    @GPardakhtAccId uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @FinancialYear int,
	@BoudjectId int
)
AS
DECLARE @NewGID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
IF @BoudjectId = 1
BEGIN
    SELECT Csh.CashName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.Cash AS Csh ON Srd.GAccID = Csh.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Csh.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Csh.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Csh.GTafzilID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
	GROUP BY Csh.CashName
    UNION ALL
    SELECT Acn.AccountName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblAccountNo AS Acn ON Srd.GAccID = Acn.GBankID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Acn.GBankSubDetailID4, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Acn.GBankSubDetailID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Acn.GBankSubDetailID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
	GROUP BY Acn.AccountName
    UNION ALL
    SELECT Tk.TankhahName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.TanKhah AS Tk ON Srd.GAccID = Tk.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Tk.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Tk.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Tk.GTafzilID6, @NewGID)
    WHERE Snd.FinancialYear = @FinancialYear AND
		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
	GROUP BY Tk.TankhahName
END
ELSE IF @BoudjectId = 2
BEGIN
    SELECT DaryaftNo AS [شماره دریافت], DaryaftDate AS [تاریخ], CashPrice AS [مبلغ نقد], FishPrice AS [حواله بانکی], CashPrice + FishPrice AS [جمع مبالغ]
    FROM dbo.tblDaryaft
    WHERE DaryaftDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear
END
ELSE IF @BoudjectId = 4
BEGIN
    SELECT PardakhtNo AS [شماره پرداخت], PardakhtDate AS [تاریخ], CashPrice AS [مبلغ نقد], BankPrice AS [حواله بانکی], CashPrice + BankPrice AS [جمع مبالغ]
    FROM dbo.tblPardakht
    WHERE PardakhtDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear
END
ELSE IF @BoudjectId = 11
BEGIN
    SELECT CheckNo AS [شماره چک], SarDate AS [تاریخ سررسید], CheckPrice AS [مبلغ چک]
    FROM dbo.tblChkd
    WHERE SarDate BETWEEN @FromDate AND @ToDate AND ISNULL(CheckStatus, ' ') IN (' ', '', '1')
END
ELSE IF @BoudjectId = 12
BEGIN
    SELECT CustNo AS [کد مشتری], CustName AS [نام مشتری], Mobile AS [موبایل], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblCustomer AS Tk ON Srd.GAccID = @GDaryaftAccId AND Srd.GSubDetailID = Tk.GSubDetailID
    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear
	GROUP BY CustNo, CustName, Mobile
END
ELSE IF @BoudjectId = 51
BEGIN
    SELECT CheckSerial AS [شماره چک], CheckDate AS [تاریخ سررسید], CheckPrice AS [مبلغ چک]
    FROM dbo.tblCheckDetail
    WHERE CheckDate BETWEEN @FromDate AND @ToDate AND CheckStatus = 1
END
ELSE IF @BoudjectId = 52
BEGIN
    SELECT CustNo AS [کد مشتری], CustName AS [نام مشتری], Mobile AS [موبایل], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Credit - Srd.Debit) AS [مانده]
    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
         dbo.tblCustomer AS Tk ON Srd.GAccID = @GPardakhtAccId AND Srd.GSubDetailID = Tk.GSubDetailID
    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear
	GROUP BY CustNo, CustName, Mobile
END";
            ExecuteCommand(cmdText);
        }
        /// <summary>
        /// Installs usp_FragmentedIndexes and then runs it, returning whatever ExecuteCommandLong
        /// reports for that run. The procedure rebuilds or reorganizes indexes, so its run time
        /// grows with database size.
        /// </summary>
        public bool FragmentedIndexes()
        {
            // Reads fragmentation under READ UNCOMMITTED in SAMPLED mode into a temp table. It
            // skips heaps (index_id 0), empty indexes and system-shipped objects. Above 30% an
            // index is rebuilt, and above 10% up to 30% it is reorganized. At 10% or below it is
            // filtered out by the WHERE, which also stops the CASE from producing NULL and
            // blanking the whole concatenated script. For example, 45% gives REBUILD, 20% gives
            // REORGANIZE and 5% gives nothing. The script is printed in pieces of 4000 characters,
            // because PRINT truncates longer nvarchar text, and is then run with sp_executesql.
            string cmdText = @"CREATE PROCEDURE [dbo].[usp_FragmentedIndexes]
AS
BEGIN
	SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED
	CREATE TABLE #FragmentedIndexes
	(
		DatabaseName SYSNAME
		, SchemaName SYSNAME
		, TableName SYSNAME
		, IndexName SYSNAME
		, [Fragmentation%] FLOAT
	)
	INSERT INTO #FragmentedIndexes
	SELECT
		DB_NAME(DB_ID()) AS DatabaseName
		, ss.name AS SchemaName
		, OBJECT_NAME (s.object_id) AS TableName
		, i.name AS IndexName
		, s.avg_fragmentation_in_percent AS [Fragmentation%]
	FROM sys.dm_db_index_physical_stats(db_id(),NULL, NULL, NULL, 'SAMPLED') s
	INNER JOIN sys.indexes i ON s.[object_id] = i.[object_id]
	AND s.index_id = i.index_id
	INNER JOIN sys.objects o ON s.object_id = o.object_id
	INNER JOIN sys.schemas ss ON ss.[schema_id] = o.[schema_id]
	WHERE s.database_id = DB_ID()
	AND i.index_id != 0
	AND s.record_count > 0
	AND o.is_ms_shipped = 0
	DECLARE @RebuildIndexesSQL NVARCHAR(MAX)
	SET @RebuildIndexesSQL = ''
	SELECT
		@RebuildIndexesSQL = @RebuildIndexesSQL +
	CASE
		WHEN [Fragmentation%] > 30
		THEN CHAR(10) + 'ALTER INDEX ' + QUOTENAME(IndexName) + ' ON '
			+ QUOTENAME(SchemaName) + '.'
			+ QUOTENAME(TableName) + ' REBUILD;'
		WHEN [Fragmentation%] > 10
		THEN CHAR(10) + 'ALTER INDEX ' + QUOTENAME(IndexName) + ' ON '
		+ QUOTENAME(SchemaName) + '.'
		+ QUOTENAME(TableName) + ' REORGANIZE;'
	END
	FROM #FragmentedIndexes
	WHERE [Fragmentation%] > 10
	DECLARE @StartOffset INT
	DECLARE @Length INT
	SET @StartOffset = 0
	SET @Length = 4000
	WHILE (@StartOffset < LEN(@RebuildIndexesSQL))
	BEGIN
		PRINT SUBSTRING(@RebuildIndexesSQL, @StartOffset, @Length)
		SET @StartOffset = @StartOffset + @Length
	END
	PRINT SUBSTRING(@RebuildIndexesSQL, @StartOffset, @Length)
	EXECUTE sp_executesql @RebuildIndexesSQL
	DROP TABLE #FragmentedIndexes
END";
            ExecuteCommand(cmdText);
            // The procedure takes no parameters, so only its name is passed.
            cmdText = "[dbo].[usp_FragmentedIndexes]";
            return ExecuteCommandLong(cmdText);
        }
        /// <summary>
        /// Installs the sales profit-and-loss procedure.
        /// </summary>
        private void usp_ProfitSanadSelectAll()
        {
            string cmdText = @"CREATE PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(cmdText);
            // #TempAccount classifies accounts into kind 1 and kind 2, and the kind becomes the
            // RowId. Kind 1 takes the global sale accounts, the sale-document setting accounts and
            // the item and service group sales accounts. Kind 2 takes the sale-return accounts of
            // tblGlobalValue and the group return and discount accounts. Kind 4 is the net amount
            // account. All other temporary accounts (TempKind '2') land in RowId 6. Vouchers with
            // Status 9 and closing vouchers are excluded. A null @GSubDetailID means no sub-detail
            // filter, and otherwise any of the three sub-detail columns may match.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
(
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@LenKol int,
	@GSubDetailID uniqueidentifier
)
AS
BEGIN
	CREATE TABLE #TempAccount
	(
		GAccId uniqueidentifier,
		AccKind int,
		OrderNo int
	)
	INSERT INTO #TempAccount (GAccId, AccKind, OrderNo)
	SELECT GMSaleAccCodeID, 1, 1 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMSaleAccCodeID IS NOT NULL
	UNION ALL
	SELECT GMSaleServiceAccID, 1, 1 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMSaleServiceAccID IS NOT NULL
	UNION ALL
	SELECT GAccID, 1, 1 FROM SaleSanadSettingDetail AS SSSD INNER JOIN SaleSanadSetting AS SSS ON SSSD.SaleSanadSettingID = SSS.SaleSanadSettingID WHERE FinancialYear = @FinancialYear AND GAccID IS NOT NULL
	UNION ALL
	SELECT CreditAccID, 1, 1 FROM SaleSanadSettingDetail AS SSSD INNER JOIN SaleSanadSetting AS SSS ON SSSD.SaleSanadSettingID = SSS.SaleSanadSettingID WHERE FinancialYear = @FinancialYear AND GAccID IS NOT NULL AND CreditAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT ForoshAccID, 1, 1 FROM KalaGroup WHERE ForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT ForoshAccID, 1, 1 FROM ServiceGroup WHERE ForoshAccID IS NOT NULL
	UNION ALL
	SELECT GMReSaleAccCodeID, 2, 2 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMReSaleAccCodeID IS NOT NULL
	UNION ALL
	SELECT DISTINCT BForoshAccID, 2, 2 FROM KalaGroup WHERE BForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT BForoshAccID, 2, 2 FROM ServiceGroup WHERE BForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT DiscountAccID, 2, 2 FROM KalaGroup WHERE DiscountAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT DiscountAccID, 2, 2 FROM ServiceGroup WHERE DiscountAccID IS NOT NULL
	UNION ALL
	SELECT GMNetAmountAccCodeID, 4, 4 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMNetAmountAccCodeID IS NOT NULL
	SELECT RowId, GAccID, AccCode, AccName, AccKind, Debit, Credit, CAST(0 AS decimal(25, 0)) AS Remain
	INTO #tmp FROM
		(SELECT TAcc.AccKind AS RowId, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind, ISNULL(SUM(Srad.Debit), 0) AS Debit, ISNULL(SUM(Srad.Credit), 0) AS Credit
		 FROM dbo.tblCoding AS Cd INNER JOIN
			(SELECT DISTINCT GAccId, AccKind FROM #TempAccount) AS TAcc ON Cd.GAccID = TAcc.GAccID INNER JOIN
			dbo.tblSanadrad AS Srad ON Cd.GAccID = Srad.GAccID INNER JOIN
			dbo.tblSanad AS Snd ON Snd.GSanadID = Srad.GSanadID
		 WHERE Snd.FinancialYear = @FinancialYear AND Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Cd.TempKind = '2' AND Snd.Status <> 9
			AND Snd.GSanadID NOT IN (SELECT GCloseTempSanadID FROM [tblGlobalValue] WHERE GCloseTempSanadID IS NOT NULL)
			AND (@GSubDetailID IS NULL OR GSubDetailID = @GSubDetailID OR GSubDetailID5 = @GSubDetailID OR GSubDetailID6 = @GSubDetailID)
		 GROUP BY TAcc.AccKind, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind
		 UNION ALL
		 SELECT TOP 1 3 AS RowId, NULL AS GAccID, '0000000000' AS AccCode, N'فروش خالص' AS AccName, 0 AS AccKind, 0 AS Debit, 0 AS Credit FROM tblSanad
		 UNION ALL
		 SELECT TOP 1 5 AS RowId, NULL AS GAccID, '0000000000' AS AccCode, N'سود(زیان) حاصل از فروش کالا و خدمات' AS AccName, 0 AS AccKind, 0 AS Debit, 0 AS Credit FROM tblSanad
		 UNION ALL
		 SELECT 6 AS RowId, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind, ISNULL(SUM(Srad.Debit), 0) AS Debit, ISNULL(SUM(Srad.Credit), 0) AS Credit
		 FROM dbo.tblCoding AS Cd INNER JOIN
			dbo.tblSanadrad AS Srad ON Cd.GAccID = Srad.GAccID INNER JOIN
			dbo.tblSanad AS Snd ON Snd.GSanadID = Srad.GSanadID
		 WHERE Snd.FinancialYear = @FinancialYear AND Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Cd.TempKind = '2' AND Snd.Status <> 9
			AND Snd.GSanadID NOT IN (SELECT GCloseTempSanadID FROM [tblGlobalValue] WHERE GCloseTempSanadID IS NOT NULL)
			AND (@GSubDetailID IS NULL OR GSubDetailID = @GSubDetailID OR GSubDetailID5 = @GSubDetailID OR GSubDetailID6 = @GSubDetailID)
			AND Srad.GAccID NOT IN (SELECT GAccID FROM #TempAccount)
		 GROUP BY Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind) AS Snrd
	UPDATE #tmp SET Debit = (CASE WHEN Smd.Debit - Smd.Credit > 0 THEN Smd.Debit - Smd.Credit ELSE 0 END),
				   Credit = (CASE WHEN Smd.Credit - Smd.Debit > 0 THEN Smd.Credit - Smd.Debit ELSE 0 END)
	FROM #tmp OUTER APPLY (SELECT SUM(Debit) AS Debit, SUM(Credit) AS Credit FROM #tmp WHERE RowId < 3) AS Smd
	WHERE RowId = 3
	UPDATE #tmp SET Debit = (CASE WHEN Smd.Debit - Smd.Credit > 0 THEN Smd.Debit - Smd.Credit ELSE 0 END),
				   Credit = (CASE WHEN Smd.Credit - Smd.Debit > 0 THEN Smd.Credit - Smd.Debit ELSE 0 END)
	FROM #tmp OUTER APPLY (SELECT SUM(Debit) AS Debit, SUM(Credit) AS Credit FROM #tmp WHERE RowId < 5 AND RowId <> 3) AS Smd
	WHERE RowId = 5
	SELECT RowId, c.AccKind, c.GAccID, SUM(#tmp.Debit) AS Debit, SUM(#tmp.Credit) AS Credit, SUM(Remain) AS Remain,
		SUBSTRING(#tmp.AccCode, 1, @LenKol) AS AccCode, ISNULL(c.AccName, #tmp.AccName) AS [Description]
	FROM #tmp LEFT OUTER JOIN tblCoding c On SUBSTRING(#tmp.AccCode,1, @LenKol) = c.AccCode
	GROUP BY RowId, SUBSTRING(#tmp.AccCode, 1, @LenKol), ISNULL(c.AccName, #tmp.AccName), c.GAccID, c.AccKind
	ORDER BY RowId
END";
            // Row 3 nets rows 1 and 2: a credit of 1000 and a debit of 150 give Credit 850. Row 5
            // nets rows 1, 2 and 4, so adding a debit of 600 on row 4 gives Credit 250. Both rows
            // exist only if tblSanad has a row. The final SELECT merges accounts by the first
            // @LenKol characters of AccCode, so with @LenKol 4 the codes 4101001 and 4101002
            // become one line named after account 4101. When no coding row matches the prefix, the
            // row keeps its own name. Remain is always 0.
            ExecuteCommand(cmdText);
        }
    }
}
