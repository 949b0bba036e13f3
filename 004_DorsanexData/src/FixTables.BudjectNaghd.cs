/*
 * Installs SQL Server stored procedures by sending their text through ExecuteCommand, and for
 * index maintenance also runs one through ExecuteCommandLong. Two of them form a budget report: a
 * summary that returns one row per BoudjectId, and a drill-down that takes one of those ids and
 * returns the lines behind that row, using the same parameters and filters. A third procedure
 * lists the fragmented indexes of the current database and then rebuilds or reorganizes them. The
 * profit procedure tags accounts by role, totals their tblSanadrad lines for a date range and
 * derives subtotal rows from them. Each installer sends its statements in a fixed order and shares
 * no state beyond the qry string it reuses.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region PatchCommand_2026_1_31_13_54

        /// <summary>
        /// Installs the cash budget summary and its drill-down. The BoudjectId values must stay the
        /// same in both procedures.
        /// </summary>
        private void BudjectNaghd()
        {
            #region usp_BudjectDaryaftPardakht
              // The procedure is created as a one-line stub first so that the ALTER below always
              // has something to replace. If the procedure already exists, this CREATE fails on
              // the server, and the ALTER still installs the current body.
              string qry = @"CREATE PROCEDURE [dbo].[usp_BudjectDaryaftPardakht]
AS
SELECT TOP 1 * FROM tblSanad";
              // The stub must run before the ALTER. On a database without the procedure, ALTER
              // PROCEDURE alone raises an error and nothing would be installed. The stub only
              // needs tblSanad to exist in order to compile. Its result shape has no bearing on
              // the report, because the ALTER replaces the whole body, including the parameter
              // list, in one statement.
              ExecuteCommand(qry);
              // Dates are nvarchar(10) and are compared as strings in BETWEEN and <. This only
              // orders correctly when every stored date and parameter uses the same zero-padded
              // fixed-width format, such as yyyy/mm/dd.
              qry = @"ALTER PROCEDURE [dbo].[usp_BudjectDaryaftPardakht]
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
            // BoudjectId 1 comes from three UNION ALL branches over Cash, tblAccountNo and TanKhah
            // that share one id, label and empty bDate, so the outer GROUP BY adds them into a
            // single row. For example, branch totals of 500, 1200 and -100 give row 1 a CalcPrice
            // of 1600. A branch with no matching lines yields NULL, which the outer SUM skips; if
            // all three are NULL, row 1 is NULL. The ISNULL wrapping on both sides of each join
            // lets a NULL sub-detail match a NULL sub-detail, which plain equality never does.
            ExecuteCommand(qry);
              #endregion
            #region usp_BudjectDaryaftPardakhtDetail
              // Same stub-then-ALTER pattern as above, so the ALTER works whether or not the
              // procedure already exists.
              qry = "CREATE PROCEDURE [dbo].[usp_BudjectDaryaftPardakhtDetail]\r\n" +
                "AS\r\n" +
                "SELECT TOP 1 * FROM tblSanad";
              // Summary rows 3, 5, 20, 53 and 60 are label rows with CalcPrice 0 that the summary
              // does not compute, and the drill-down below has no branch for them. Each one comes
              // from TOP 1 over tblSanad, so it appears only when tblSanad holds at least one row.
              // The two procedures do not call each other; they are tied only by the shared
              // parameter list and the BoudjectId numbering. A new summary row therefore needs a
              // matching ELSE IF here before it can be drilled into.
              ExecuteCommand(qry);
              // This is the drill-down for the summary procedure. Each BoudjectId branch repeats
              // the filters of the matching summary row, so the detail totals agree with it.
              qry = "ALTER PROCEDURE [dbo].[usp_BudjectDaryaftPardakhtDetail]\r\n" +
                "(\r\n" +
                "    @GDaryaftAccId uniqueidentifier,\r\n" +
                "    @GPardakhtAccId uniqueidentifier,\r\n" +
                "    @FromDate nvarchar(10),\r\n" +
                "    @ToDate nvarchar(10),\r\n" +
                "    @FinancialYear int,\r\n" +
                "	@BoudjectId int\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "DECLARE @NewGID uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\n" +
                "IF @BoudjectId = 1\r\n" +
                "BEGIN\r\n" +
                "    SELECT Csh.CashName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]\r\n" +
                "    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN\r\n" +
                "         dbo.Cash AS Csh ON Srd.GAccID = Csh.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Csh.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Csh.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Csh.GTafzilID6, @NewGID)\r\n" +
                "    WHERE Snd.FinancialYear = @FinancialYear AND\r\n" +
                "		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))\r\n" +
                "	GROUP BY Csh.CashName\r\n" +
                "    UNION ALL\r\n" +
                "    SELECT Acn.AccountName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]\r\n" +
                "    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN\r\n" +
                "         dbo.tblAccountNo AS Acn ON Srd.GAccID = Acn.GBankID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Acn.GBankSubDetailID4, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Acn.GBankSubDetailID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Acn.GBankSubDetailID6, @NewGID)\r\n" +
                "    WHERE Snd.FinancialYear = @FinancialYear AND\r\n" +
                "		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))\r\n" +
                "	GROUP BY Acn.AccountName\r\n" +
                "    UNION ALL\r\n" +
                "    SELECT Tk.TankhahName AS [عنوان حساب], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]\r\n" +
                "    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN\r\n" +
                "         dbo.TanKhah AS Tk ON Srd.GAccID = Tk.GAccID AND ISNULL(Srd.GSubDetailID, @NewGID) = ISNULL(Tk.GTafzilID, @NewGID) AND ISNULL(Srd.GSubDetailID5, @NewGID) = ISNULL(Tk.GTafzilID5, @NewGID) AND ISNULL(Srd.GSubDetailID6, @NewGID) = ISNULL(Tk.GTafzilID6, @NewGID)\r\n" +
                "    WHERE Snd.FinancialYear = @FinancialYear AND\r\n" +
                "		(Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGID) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))\r\n" +
                "	GROUP BY Tk.TankhahName\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 2\r\n" +
                "BEGIN\r\n" +
                "    SELECT DaryaftNo AS [شماره دریافت], DaryaftDate AS [تاریخ], CashPrice AS [مبلغ نقد], FishPrice AS [حواله بانکی], CashPrice + FishPrice AS [جمع مبالغ]\r\n" +
                "    FROM dbo.tblDaryaft\r\n" +
                "    WHERE DaryaftDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 4\r\n" +
                "BEGIN\r\n" +
                "    SELECT PardakhtNo AS [شماره پرداخت], PardakhtDate AS [تاریخ], CashPrice AS [مبلغ نقد], BankPrice AS [حواله بانکی], CashPrice + BankPrice AS [جمع مبالغ]\r\n" +
                "    FROM dbo.tblPardakht\r\n" +
                "    WHERE PardakhtDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 11\r\n" +
                "BEGIN\r\n" +
                "    SELECT CheckNo AS [شماره چک], SarDate AS [تاریخ سررسید], CheckPrice AS [مبلغ چک]\r\n" +
                "    FROM dbo.tblChkd\r\n" +
                "    WHERE SarDate BETWEEN @FromDate AND @ToDate AND ISNULL(CheckStatus, ' ') IN (' ', '', '1')\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 12\r\n" +
                "BEGIN\r\n" +
                "    SELECT CustNo AS [کد مشتری], CustName AS [نام مشتری], Mobile AS [موبایل], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Debit - Srd.Credit) AS [مانده]\r\n" +
                "    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN\r\n" +
                "         dbo.tblCustomer AS Tk ON Srd.GAccID = @GDaryaftAccId AND Srd.GSubDetailID = Tk.GSubDetailID\r\n" +
                "    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear\r\n" +
                "	GROUP BY CustNo, CustName, Mobile\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 51\r\n" +
                "BEGIN\r\n" +
                "    SELECT CheckSerial AS [شماره چک], CheckDate AS [تاریخ سررسید], CheckPrice AS [مبلغ چک]\r\n" +
                "    FROM dbo.tblCheckDetail\r\n" +
                "    WHERE CheckDate BETWEEN @FromDate AND @ToDate AND CheckStatus = 1\r\n" +
                "END\r\n" +
                "ELSE IF @BoudjectId = 52\r\n" +
                "BEGIN\r\n" +
                "    SELECT CustNo AS [کد مشتری], CustName AS [نام مشتری], Mobile AS [موبایل], SUM(Srd.Debit) AS [جمع بدهکار],  SUM(Srd.Credit)  AS [جمع بستانکار], SUM(Srd.Credit - Srd.Debit) AS [مانده]\r\n" +
                "    FROM dbo.tblSanad AS Snd INNER JOIN dbo.tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN\r\n" +
                "         dbo.tblCustomer AS Tk ON Srd.GAccID = @GPardakhtAccId AND Srd.GSubDetailID = Tk.GSubDetailID\r\n" +
                "    WHERE Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.FinancialYear = @FinancialYear\r\n" +
                "	GROUP BY CustNo, CustName, Mobile\r\n" +
                "END";
            // The IF chain returns one result set for ids 1, 2, 4, 11, 12, 51 and 52, with
            // different columns per branch, all aliased with Persian headings. Any other id,
            // including the label-only rows, matches no branch and returns no result set. Branch 1
            // groups each of its three parts by account name, so two cash rows that share a
            // CashName merge into one line. Branch 52 shows Credit minus Debit, like summary row
            // 52, so a customer with credit 900 and debit 300 shows 600. BETWEEN includes both
            // @FromDate and @ToDate.
            ExecuteCommand(qry);
              #endregion
        }

        /// <summary>
        /// Unlike the other installers, this method sends only CREATE PROCEDURE with no ALTER step,
        /// so an edited body here does not replace a usp_FragmentedIndexes that already exists in
        /// the database. The procedure reads sys.dm_db_index_physical_stats in SAMPLED mode for the
        /// current database. It skips heaps (index_id 0), indexes with no records and objects
        /// shipped with SQL Server. It reads under READ UNCOMMITTED, copies the candidates into
        /// #FragmentedIndexes, then builds a single batch of ALTER INDEX statements.
        /// </summary>
        public bool FragmentedIndexes()
        {
            // Indexes above 30% fragmentation are rebuilt, those between 10% and 30% are
            // reorganized, and those at 10% or below are skipped by the WHERE clause.
            string qry = @"CREATE PROCEDURE [dbo].[usp_FragmentedIndexes]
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
            // Inside the procedure, each statement starts with CHAR(10) and has its names wrapped
            // in QUOTENAME, so names with spaces or brackets still parse. For example, indexes at
            // 45%, 20% and 8% produce one REBUILD line, one REORGANIZE line and nothing. The batch
            // is printed in 4000-character pieces because PRINT truncates longer nvarchar text. It
            // then runs as one sp_executesql call, and the temp table is dropped at the end.
            ExecuteCommand(qry);
            // The procedure is run right after it is installed. The bool result is whatever
            // ExecuteCommandLong returns for this call.
            qry = "[dbo].[usp_FragmentedIndexes]";
            // All of the rebuild and reorganize work happens inside this one call, so its running
            // time grows with the number and size of indexes above 10% fragmentation.
            return ExecuteCommandLong(qry);
        }

        #endregion

        /// <summary>
        /// Installs the profit-and-loss procedure, using the same stub-then-ALTER pattern as the
        /// budget procedures.
        /// </summary>
        void usp_ProfitSanadSelectAll()
        {
            #region usp_ProfitSanadSelectAll
            // As with the budget procedures, the stub must be sent before the ALTER. In the body,
            // rows 3 and 5 are first seeded with zero amounts by TOP 1 over tblSanad and then
            // filled by the two UPDATE statements. If tblSanad is empty, those rows are never
            // created and the UPDATEs change nothing.
            string qry = @"CREATE PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
AS
SELECT TOP 1 * FROM tblSanad";
            // The same account can enter #TempAccount more than once, from several settings or
            // groups, because every part is joined with UNION ALL. The report reads it through
            // SELECT DISTINCT GAccId, AccKind, so each line is counted once per kind. An account
            // listed under both kind 1 and kind 2 still has its lines counted in both rows. Row 6
            // excludes every account in #TempAccount, whatever its kind, so no tagged account also
            // shows there.
            ExecuteCommand(qry);
            // #TempAccount tags the accounts by role. Kind 1 is sales, kind 2 is returns and
            // discounts, and kind 4 is the net amount account. That kind becomes the RowId of
            // their lines in the report.
            qry = @"ALTER PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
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
	SELECT CreditAccID, 1, 1 FROM SaleSanadSettingDetail AS SSSD INNER JOIN SaleSanadSetting AS SSS ON SSSD.SaleSanadSettingID = SSS.SaleSanadSettingID WHERE FinancialYear = @FinancialYear AND CreditAccID IS NOT NULL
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
            // The tagged-account part and row 6 both keep only tblCoding rows with TempKind '2',
            // skip tblSanad rows with Status 9 or listed as GCloseTempSanadID, and apply
            // @GSubDetailID only when it is not NULL, against any of the three sub-detail columns.
            // Row 3 nets rows 1 and 2, and row 5 nets rows 1, 2 and 4, each into one side. Credit
            // 10,000 and debit 1,500 give row 3 credit 8,500; adding a row 4 debit of 6,000 gives
            // row 5 credit 2,500. The final SELECT groups by the first @LenKol characters of
            // AccCode, naming each group from tblCoding or else from #tmp.
            ExecuteCommand(qry);
            #endregion
        }
    }
}
