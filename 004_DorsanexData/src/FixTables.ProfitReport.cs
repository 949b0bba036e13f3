/*
 * Builds the database objects for a profit-and-loss report and a cost-of-goods-sold report by
 * sending a fixed series of T-SQL batches, one per ExecuteCommand call. Three tables come first,
 * each keyed by an identity column that forms its clustered primary key. Two procedures are then
 * created with minimal bodies and later redefined with ALTER, so each ALTER must run after its
 * CREATE. The steps share only the SQL string variable, which each step overwrites before its
 * call. No batch reads the tables created here.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the report tables and procedures in a fixed order. Both ALTER statements depend
        /// on the CREATE PROCEDURE placeholders having run first.
        /// </summary>
        private void ProfitReport()
        {
            // All amount columns are decimal(18, 0), so any fractional part is rounded away when
            // stored.
            string SQL = @"CREATE TABLE [dbo].[ProfitReport](
	[ProfitReportId] [int] IDENTITY(1,1) NOT NULL,
	[AccCode] [nvarchar](10) NOT NULL,
	[AccName] [nvarchar](200) NOT NULL,
	[SumDebit1] [decimal](18, 0) NOT NULL,
	[SumCredit1] [decimal](18, 0) NOT NULL,
	[SumDebit2] [decimal](18, 0) NOT NULL,
	[SumCredit2] [decimal](18, 0) NOT NULL,
	[SumDebit3] [decimal](18, 0) NOT NULL,
	[SumCredit3] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_ProfitReport] PRIMARY KEY CLUSTERED
(
	[ProfitReportId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The statement assumes no ProfitReport table exists yet, because SQL Server rejects
            // CREATE TABLE for a name already in use. Every column is NOT NULL, so an insert must
            // supply all six sums and use 0 where a side has nothing. With precision 18 and scale
            // 0 a sum holds at most 18 digits, so a value of 10^18 or more raises an arithmetic
            // overflow instead of being stored. AccCode takes at most 10 characters, so under SQL
            // Server's default settings an 11-character code fails with a truncation error.
            ExecuteCommand(SQL);

            // TCode and TName are limited to 100 characters each, and no column here accepts NULL.
            SQL = @"CREATE TABLE [dbo].[SmSodZian](
	[SmSodZianId] [int] IDENTITY(1,1) NOT NULL,
	[TCode] [nvarchar](100) NOT NULL,
	[TName] [nvarchar](100) NOT NULL,
	[FirstPrice] [decimal](18, 0) NOT NULL,
	[EndPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_SmSodZian] PRIMARY KEY CLUSTERED
(
	[SmSodZianId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // IDENTITY(1,1) gives the first row id 1 and each later row the next value. SQL Server
            // does not reuse ids freed by deletes or rolled-back inserts, so gaps are normal and
            // ids are not row counts. Both prices are NOT NULL, so a row needs a first and an end
            // price when it is inserted. IGNORE_DUP_KEY = OFF makes a duplicate key fail the whole
            // insert statement instead of skipping the row.
            ExecuteCommand(SQL);

            // Radif holds the row number, matching the Radif values returned by
            // usp_SelectSaleCost.
            SQL = @"CREATE TABLE [dbo].[SaleCost](
	[SaleCostId] [int] IDENTITY(1,1) NOT NULL,
	[Radif] [int] NOT NULL,
	[ProfitTitle] [nvarchar](150) NOT NULL,
	[SalePrice_In] [decimal](18, 0) NOT NULL,
	[SalePrice_Out] [decimal](18, 0) NOT NULL,
	[SumSalePrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_SaleCost] PRIMARY KEY CLUSTERED
(
	[SaleCostId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Radif, ProfitTitle, SalePrice_In and SalePrice_Out share their names with the result
            // columns of usp_SelectSaleCost. That procedure returns no SumSalePrice, and the
            // column is NOT NULL, so a row built from its output needs that value supplied
            // separately. Every title the procedure returns fits within the 150 characters of
            // ProfitTitle. Radif has no unique constraint, so two rows with the same Radif are
            // accepted, and only SaleCostId is unique.
            ExecuteCommand(SQL);

            // The procedure is first created with a placeholder body and then redefined by ALTER,
            // so the ALTER step always has an existing procedure to change.
            SQL = @"CREATE PROCEDURE [dbo].[usp_SelectSaleProfit] AS
SELECT TOP 1 1 AS ID FROM tblSanad ";
            // SQL Server requires CREATE PROCEDURE to be the first statement in its batch, so each
            // procedure is sent in its own call. In the later ALTER, row 1 uses SUM without
            // ISNULL, so when no sale or return falls in either period every value comes back
            // NULL, not 0. Example: a sale of 3 at 100 with Discount 20 and Discount_Koli 10, plus
            // a return of 1 at 100, gives SalePrice 300 and RetSalePrice 30 + 100 = 130. The same
            // documents in the second period give 270 - 100 = 170. Only sales filter on
            // SaleFactorStatusCode below 3.
            ExecuteCommand(SQL);

            // Same pattern as usp_SelectSaleProfit. The placeholder only returns a constant row
            // and must exist before the ALTER below runs.
            SQL = @"CREATE PROCEDURE [dbo].[usp_SelectSaleCost] AS
SELECT TOP 1 1 AS ID FROM tblSanad";
            // The later ALTER reads account and sub-detail ids from IndustrySanadSetting. If that
            // table is empty, the ids stay NULL, GAccID = NULL matches no row, and ISNULL turns
            // rows 1 to 3 into 0. A NULL sub-detail id turns off the filter for that level. Row 1
            // adds Debit - Credit while rows 2 and 3 add Credit - Debit, so a line with Debit 500
            // adds 500 to row 1 but -500 to row 2. ISNULL inside NOT IN keeps a NULL
            // closing-document id from excluding every row. Rows 4, 7, 10, 12 and 13 are constant
            // zero rows.
            ExecuteCommand(SQL);

            // Report dates are NVARCHAR(10) and are compared as strings. BETWEEN and < only order
            // correctly when every date uses the same zero-padded, fixed-width layout, with year
            // first.
            SQL = @"ALTER PROCEDURE [dbo].[usp_SelectSaleCost]
(
	@FromDate NVARCHAR(10),
	@ToDate NVARCHAR(10),
	@FinancialYear int
)
AS
DECLARE @GAbsHeadAccId uniqueidentifier, @GAbsHeadSubDetailId4 uniqueidentifier, @GAbsHeadSubDetailId5 uniqueidentifier, @GAbsHeadSubDetailId6 uniqueidentifier,
	@GAbsMaterialAccId uniqueidentifier, @GAbsMaterialSubDetailId4 uniqueidentifier, @GAbsMaterialSubDetailId5 uniqueidentifier, @GAbsMaterialSubDetailId6 uniqueidentifier,
	@GAbsPaymentAccId uniqueidentifier, @GAbsPaymentSubDetailId4 uniqueidentifier, @GAbsPaymentSubDetailId5 uniqueidentifier, @GAbsPaymentSubDetailId6 uniqueidentifier,
	@GIngCostAccId uniqueidentifier, @GIngCostSubDetailId4 uniqueidentifier, @GIngCostSubDetailId5 uniqueidentifier, @GIngCostSubDetailId6 uniqueidentifier,
	@GAbsPaymankarAccId uniqueidentifier, @GAbsPaymankarSubDetailId4 uniqueidentifier, @GAbsPaymankarSubDetailId5 uniqueidentifier, @GAbsPaymankarSubDetailId6 uniqueidentifier
SELECT @GAbsHeadAccId = [GAbsHeadAccId], @GAbsHeadSubDetailId4 = [GAbsHeadSubDetailId4], @GAbsHeadSubDetailId5 = [GAbsHeadSubDetailId5],
	@GAbsHeadSubDetailId6 = [GAbsHeadSubDetailId6], @GAbsMaterialAccId = [GAbsMaterialAccId], @GAbsMaterialSubDetailId4 = [GAbsMaterialSubDetailId4],
	@GAbsMaterialSubDetailId5 = [GAbsMaterialSubDetailId5], @GAbsMaterialSubDetailId6 = [GAbsMaterialSubDetailId6], @GAbsPaymentAccId = [GAbsPaymentAccId],
	@GAbsPaymentSubDetailId4 = [GAbsPaymentSubDetailId4], @GAbsPaymentSubDetailId5 = [GAbsPaymentSubDetailId5], @GAbsPaymentSubDetailId6 = [GAbsPaymentSubDetailId6],
	@GIngCostAccId = [GIngCostAccId], @GIngCostSubDetailId4 = [GIngCostSubDetailId4], @GIngCostSubDetailId5 = [GIngCostSubDetailId5],
	@GIngCostSubDetailId6 = [GIngCostSubDetailId6], @GAbsPaymankarAccId = [GAbsPaymankarAccId], @GAbsPaymankarSubDetailId4 = [GAbsPaymankarSubDetailId4],
	@GAbsPaymankarSubDetailId5 = [GAbsPaymankarSubDetailId5], @GAbsPaymankarSubDetailId6 = [GAbsPaymankarSubDetailId6]
FROM [IndustrySanadSetting]
SELECT  1 AS Radif, N'مواد مصرفی مستقیم' AS ProfitTitle,  ISNULL(SUM(dbo.tblSanadrad.Debit - dbo.tblSanadrad.Credit), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM   dbo.tblSanad INNER JOIN dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID
WHERE  dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate AND
        dbo.tblSanadrad.GAccID = @GIngCostAccId AND
        (dbo.tblSanadrad.GSubDetailID = @GIngCostSubDetailId4 OR @GIngCostSubDetailId4 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID5 = @GIngCostSubDetailId5 OR @GIngCostSubDetailId5 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID6 = @GIngCostSubDetailId6 OR @GIngCostSubDetailId6 IS NULL) AND
    tblSanad.GSanadId NOT IN (  SELECT ISNULL(GCloseTempSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear
                                UNION ALL
                                SELECT ISNULL(GCloseYearSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear)
UNION ALL
SELECT  2 AS Radif, N'دستمزد مستقیم' AS ProfitTitle,  ISNULL(SUM(dbo.tblSanadrad.Credit - dbo.tblSanadrad.Debit), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM   dbo.tblSanad INNER JOIN dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID
WHERE  dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate AND
        dbo.tblSanadrad.GAccID = @GAbsPaymentAccId AND
        (dbo.tblSanadrad.GSubDetailID = @GAbsPaymentSubDetailId4 OR @GAbsPaymentSubDetailId4 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID5 = @GAbsPaymentSubDetailId5 OR @GAbsPaymentSubDetailId5 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID6 = @GAbsPaymentSubDetailId6 OR @GAbsPaymentSubDetailId6 IS NULL) AND
    tblSanad.GSanadId NOT IN (  SELECT ISNULL(GCloseTempSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear
                                UNION ALL
                                SELECT ISNULL(GCloseYearSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear)
UNION ALL
SELECT  3 AS Radif, N'سربار ساخت' AS ProfitTitle,  ISNULL(SUM(dbo.tblSanadrad.Credit - dbo.tblSanadrad.Debit), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM   dbo.tblSanad INNER JOIN dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID
WHERE  dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate AND
        dbo.tblSanadrad.GAccID = @GAbsHeadAccId AND
        (dbo.tblSanadrad.GSubDetailID = @GAbsHeadSubDetailId4 OR @GAbsHeadSubDetailId4 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID5 = @GAbsHeadSubDetailId5 OR @GAbsHeadSubDetailId5 IS NULL) AND
        (dbo.tblSanadrad.GSubDetailID6 = @GAbsHeadSubDetailId6 OR @GAbsHeadSubDetailId6 IS NULL) AND
    tblSanad.GSanadId NOT IN (  SELECT ISNULL(GCloseTempSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear
                                UNION ALL
                                SELECT ISNULL(GCloseYearSanadID, '00000000-0000-0000-0000-000000000000') FROM tblGlobalValue WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear)
UNION ALL
SELECT  TOP 1 4 AS Radif, N'جمع هزینه های تولید' AS ProfitTitle,  0 AS SalePrice_In, 0 AS SalePrice_Out
UNION ALL
SELECT 5 AS Radif, N'اضافه میشود: موجودی کالای درجریان ساخت اول دوره' AS ProfitTitle, ISNULL(SUM(dbo.View_SanadKala.VaredePrice - dbo.View_SanadKala.SaderePrice), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = 3) AND dbo.View_SanadKala.OperDate < @FromDate AND FinancialYear = @FinancialYear
UNION ALL
SELECT 6 AS Radif, N'کسر میشود: موجودی کالای درجریان ساخت پایان دوره' AS ProfitTitle, ISNULL(SUM(dbo.View_SanadKala.VaredePrice - dbo.View_SanadKala.SaderePrice), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = 3) AND dbo.View_SanadKala.OperDate <= @ToDate AND FinancialYear = @FinancialYear
UNION ALL
SELECT  TOP 1 7 AS Radif, N'بهای تمام شده کالای تولید شده' AS ProfitTitle,  0 AS SalePrice_In, 0 AS SalePrice_Out
UNION ALL
SELECT 8 AS Radif, N'اضافه میشود: کالای ساخته شده / موجودی اول دوره' AS ProfitTitle, ISNULL(SUM(dbo.View_SanadKala.VaredePrice - dbo.View_SanadKala.SaderePrice), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = 1) AND dbo.View_SanadKala.OperDate < @FromDate AND FinancialYear = @FinancialYear
UNION ALL
SELECT 9 AS Radif, N'اضافه میشود: کالای خریداری شده طی دوره' AS ProfitTitle, ISNULL(SUM(dbo.View_SanadKala.VaredePrice), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = 1) AND dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate
        AND FinancialYear = @FinancialYear AND OperKind = 133 AND OperKindCode = 1
UNION ALL
SELECT  TOP 1 10 AS Radif, N'کالای آماده فروش' AS ProfitTitle,  0 AS SalePrice_In, 0 AS SalePrice_Out
UNION ALL
SELECT 11 AS Radif, N'کسر میشود: موجودی کالای پایان دوره' AS ProfitTitle, ISNULL(SUM(dbo.View_SanadKala.VaredePrice - dbo.View_SanadKala.SaderePrice), 0) AS SalePrice_In, 0 AS SalePrice_Out
FROM    dbo.View_SanadKala INNER JOIN
        dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
WHERE   (dbo.tblKala.InvKalaTypeID = 1) AND dbo.View_SanadKala.OperDate <= @ToDate AND FinancialYear = @FinancialYear
UNION ALL
SELECT  TOP 1 12 AS Radif, N'سایر' AS ProfitTitle,  0 AS SalePrice_In, 0 AS SalePrice_Out
UNION ALL
SELECT  TOP 1 13 AS Radif, N'بهای تمام شده کالای فروش رفته (نقل به صورت سود و زیان)' AS ProfitTitle,  0 AS SalePrice_In, 0 AS SalePrice_Out";
            // This replaces the placeholder body of usp_SelectSaleCost with the 13-row
            // cost-of-sales statement.
            ExecuteCommand(SQL);

            // @FromDate1 and @ToDate1 define the current period and fill SalePrice and
            // RetSalePrice. @FromDate2 and @ToDate2 define the comparison period and fill only
            // SumSalePrice_LastYear, which is the net of sales minus returns.
            SQL = @"ALTER PROCEDURE [dbo].[usp_SelectSaleProfit]
(
	@FromDate1 NVARCHAR(10),
	@ToDate1 NVARCHAR(10),
	@FromDate2 NVARCHAR(10),
	@ToDate2 NVARCHAR(10)
)
AS
SELECT 1 AS Radif, N'داخلی' AS TName, SUM(SalePrice) AS SalePrice, SUM(RetSalePrice) AS RetSalePrice, SUM(SumSalePrice_LastYear) AS SumSalePrice_LastYear
FROM
(
	SELECT SFD.Quantity * SFD.UnitPrice AS SalePrice, SFD.Discount + SFD.Discount_Koli AS RetSalePrice, 0 AS SumSalePrice_LastYear
	FROM   dbo.SaleFactorMaster AS SFM INNER JOIN dbo.SaleFactorDetail AS SFD ON SFM.GSaleFactorMasterID = SFD.GSaleFactorMasterID
	WHERE  SFM.SaleFactorDate BETWEEN @FromDate1 AND @ToDate1 AND SFM.SaleFactorStatusCode < 3
	UNION ALL
	SELECT 0 AS SalePrice, SFD.Quantity * SFD.UnitPrice - SFD.Discount - SFD.Discount_Koli AS RetSalePrice, 0 AS SumSalePrice_LastYear
	FROM   dbo.SaleReturnFactorMaster AS SFM INNER JOIN dbo.SaleReturnFactorDetail AS SFD ON SFM.GSaleReturnFactorMasterID = SFD.GSaleReturnFactorMasterID
	WHERE  SFM.SaleReturnFactorDate BETWEEN @FromDate1 AND @ToDate1
	UNION ALL
	SELECT 0 AS SalePrice, 0 AS RetSalePrice, SFD.Quantity * SFD.UnitPrice - SFD.Discount - SFD.Discount_Koli AS SumSalePrice_LastYear
	FROM   dbo.SaleFactorMaster AS SFM INNER JOIN dbo.SaleFactorDetail AS SFD ON SFM.GSaleFactorMasterID = SFD.GSaleFactorMasterID
	WHERE  SFM.SaleFactorDate BETWEEN @FromDate2 AND @ToDate2 AND SFM.SaleFactorStatusCode < 3
	UNION ALL
	SELECT 0 AS SalePrice, 0 AS RetSalePrice, -1 * (SFD.Quantity * SFD.UnitPrice - SFD.Discount - SFD.Discount_Koli) AS SumSalePrice_LastYear
	FROM   dbo.SaleReturnFactorMaster AS SFM INNER JOIN dbo.SaleReturnFactorDetail AS SFD ON SFM.GSaleReturnFactorMasterID = SFD.GSaleReturnFactorMasterID
	WHERE  SFM.SaleReturnFactorDate BETWEEN @FromDate2 AND @ToDate2
) AS SaleP
UNION ALL
SELECT  2 AS Radif, N'خارجی (صادرات)' AS TName, 0 AS SalePrice, 0 AS RetSalePrice, 0 AS SumSalePrice_LastYear";
            // This replaces the placeholder body of usp_SelectSaleProfit with the two-row sales
            // summary.
            ExecuteCommand(SQL);
        }
    }
}
