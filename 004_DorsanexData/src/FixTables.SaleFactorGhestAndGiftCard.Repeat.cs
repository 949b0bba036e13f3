/*
 * Changes the database schema and its stored objects by sending literal T-SQL text through
 * ExecuteCommand, one statement per call. It redefines a sales summary view and adds columns to
 * SaleFactorGhest, then fills them. It also swaps that table's datetime date columns for string
 * date columns and redefines the view and procedures that read or write the table. Two GiftKardex
 * procedures are redefined as well. The statements for SaleFactorGhest must run in the order
 * written, because each later statement refers to columns that an earlier one adds or drops.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Redefines the view so that each group row carries separate totals for rows with salekind
        /// 1 and rows with salekind -1. Any other salekind adds 0 to all six sums. Example: a
        /// salekind 1 row with Quantity 3, UnitPrice 100, Discount 20 and a NULL SCALE adds 280 to
        /// the first amount, 3 to the first quantity and 0 to the first weight. Because SDate is in
        /// the GROUP BY, rows on different SDate values never merge.
        /// </summary>
        private void ALTER_View_RepGen_ManageSale_Month()
        {
            string sqlCommandText = @"ALTER VIEW [dbo].[View_RepGen_ManageSale_Month] AS
SELECT GroupName AS [گروه کالا], BranchName AS [شعبه فروش], KalaNo AS [کد کالا], [KalaName] AS [نام کالا],
	SUM(CASE WHEN salekind = 1 THEN Quantity * UnitPrice - Discount ELSE 0 END) AS [مبلغ فروش],
	SUM(CASE WHEN salekind = 1 THEN Quantity ELSE 0 END) AS [مقدار فروش],
	SUM(CASE WHEN salekind = 1 THEN Quantity * IsNull([SCALE],0) ELSE 0 END) AS [وزن فروش],
	SUM(CASE WHEN salekind = -1 THEN Quantity * UnitPrice - Discount ELSE 0 END ) AS [مبلغ برگشت از فروش],
	SUM(CASE WHEN salekind = -1 THEN Quantity ELSE 0 END) AS [مقدار برگشت از فروش],
	SUM(CASE WHEN salekind = -1 THEN Quantity * IsNull([SCALE],0) ELSE 0 END ) AS [وزن برگشت از فروش],
    GCustomerID, GKalaId, GGroupID, GBranchID, SDate
FROM view_sale
GROUP BY GCustomerID, GKalaId, GGroupID, GroupName, GBranchID, BranchName, KalaNo, [KalaName], [SDate]";
            this.ExecuteCommand(sqlCommandText);
        }
        /// <summary>
        /// Migrates SaleFactorGhest and the objects built on it. The order of the statements below
        /// matters: DaryaftTypeCode must exist before the backfill insert and the view use it. The
        /// account columns must exist before they are filled. The string date columns must be
        /// filled before GhestDate and PayDate are dropped.
        /// </summary>
        private void SaleFactorGhest()
        {
            // Adding the column as NOT NULL with a named default gives every existing row the
            // value 1, so the view's MAX(DaryaftTypeCode) below never sees NULL from old rows.
            string sqlCommandText = @"ALTER TABLE dbo.SaleFactorGhest ADD DaryaftTypeCode tinyint NOT NULL CONSTRAINT DF_SaleFactorGhest_DaryaftTypeCode DEFAULT 1";
            this.ExecuteCommand(sqlCommandText);

            // The procedure returns the input unchanged when its length is not 10. Otherwise it
            // converts the date with dbo.DateSHDTOMD, shifts it with DATEADD and converts the
            // result back with dbo.DateMDToSHD2. @Type 1 shifts by days, 2 by months, and any
            // other value by years. For example, @Type 2 with @TotalDay 3 adds three months.
            sqlCommandText = @"CREATE PROCEDURE [dbo].[usp_GetNewDate]
(
	@FactDate nvarchar(10),
	@TotalDay int,
	@Type int
)
AS
BEGIN
	IF LEN(@FactDate) <> 10
		SELECT @FactDate
	ELSE
	BEGIN
		IF @Type = 1
			SELECT dbo.DateMDToSHD2(DATEADD(DAY, @TotalDay, dbo.DateSHDTOMD(@FactDate)))
		ELSE IF @Type = 2
			SELECT dbo.DateMDToSHD2(DATEADD(MONTH, @TotalDay, dbo.DateSHDTOMD(@FactDate)))
		ELSE
			SELECT dbo.DateMDToSHD2(DATEADD(YEAR, @TotalDay, dbo.DateSHDTOMD(@FactDate)))
	END
END";
            this.ExecuteCommand(sqlCommandText);

            // Backfills one SaleFactorGhest row for each master that has detail lines but no
            // SaleFactorGhest row yet, so rerunning it skips masters already covered. The price is
            // the sum over the master's lines. For example, lines of 2*50+0+0-10 and 1*30 give a
            // GhestPrice of 120. PayPrice is 0 and GDaryaftID is NULL, so no receipt is linked
            // yet.
            sqlCommandText = @"INSERT INTO SaleFactorGhest
(
     [GhestNo]
    ,[GhestDate]
    ,[GhestPrice]
    ,[PayDate]
    ,[PayPrice]
    ,[GSaleFactorMasterID]
    ,[GDaryaftID]
    ,[UserCreate]
    ,[DaryaftTypeCode]
)
SELECT 1 AS [GhestNo]
    ,GETDATE() AS [GhestDate]
    ,SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli - Discount - Discount_Koli) AS [GhestPrice]
    ,NULL AS [PayDate]
    ,0 AS [PayPrice]
    ,[GSaleFactorMasterID]
    ,NULL AS [GDaryaftID]
    ,CAST(0 AS bit) AS UserCreate
    ,1
FROM SaleFactorDetail
WHERE GSaleFactorMasterID NOT IN (SELECT GSaleFactorMasterID FROM SaleFactorGhest)
GROUP BY GSaleFactorMasterID";
            this.ExecuteCommand(sqlCommandText);

            // The four account columns are nullable, so existing rows stay valid until the update
            // below fills them.
            sqlCommandText = @"ALTER TABLE dbo.SaleFactorGhest ADD
	GAccId uniqueidentifier NULL,
	GSubDetailId uniqueidentifier NULL,
	GSubDetailId5 uniqueidentifier NULL,
	GSubDetailId6 uniqueidentifier NULL";
            this.ExecuteCommand(sqlCommandText);

            // Copies the account and sub-detail ids from the tblSanadrad debit lines of the sanad
            // whose GOperID is the sale master and whose account equals the master's
            // GMDaryaftAccID. Only rows whose GAccID is still NULL are touched.
            sqlCommandText = @"UPDATE SaleFactorGhest SET GAccID = FF.GAccID,
	GSubDetailID = FF.GSubDetailID,
	GSubDetailID5 = FF.GSubDetailID5,
	GSubDetailID6 = FF.GSubDetailID6
FROM SaleFactorGhest INNER JOIN (
	SELECT DISTINCT GSaleFactorMasterID, GAccID, GSubDetailID, tblSanadrad.GSubDetailID5, GSubDetailID6, Debit, Credit
	FROM tblSanadrad INNER JOIN tblSanad ON tblSanad.GSanadID = tblSanadrad.GSanadID INNER JOIN
		SaleFactorMaster ON GOperID = GSaleFactorMasterID AND GAccID = GMDaryaftAccID
	WHERE OperKind = 131 AND Debit > 0) AS FF ON FF.GSaleFactorMasterID = SaleFactorGhest.GSaleFactorMasterID
WHERE SaleFactorGhest.GAccID IS NULL";
            this.ExecuteCommand(sqlCommandText);

            // The new string date columns are added as nullable so they can be filled from the old
            // datetime columns before those columns are dropped.
            sqlCommandText = @"ALTER TABLE dbo.SaleFactorGhest ADD
	ShGhestDate nvarchar(10) NULL,
	ShPayDate nvarchar(10) NULL";
            this.ExecuteCommand(sqlCommandText);

            // Converts every row's datetime values into the string columns. This must run before
            // the DROP below, or the dates are lost.
            sqlCommandText = @"UPDATE [dbo].[SaleFactorGhest] SET
	[ShGhestDate] = dbo.DateMDToSHD2([GhestDate]),
	[ShPayDate] = dbo.DateMDToSHD2([PayDate])";
            this.ExecuteCommand(sqlCommandText);

            sqlCommandText = @"ALTER TABLE dbo.SaleFactorGhest DROP COLUMN GhestDate, PayDate";
            this.ExecuteCommand(sqlCommandText);

            // The inner query first collapses SaleFactorGhest to one row per (master, GDaryaftID).
            // The inner join to tblDaryaft then drops rows with no receipt. The cheque and KASr
            // sums are pre-grouped per receipt, so joining them does not repeat receipt rows.
            // Example: TotPrice 1000, CashPrice 300, FishPrice 200, KASr 0 and cheques 400 give
            // NaghdPrice 500 and SayerPrice 100.
            sqlCommandText = @"ALTER VIEW [dbo].[View_SumSaleFactorDaryaft]
AS
SELECT SUM(dbo.tblDaryaft.TotPrice) AS TotPrice, SUM(dbo.tblDaryaft.CashPrice) AS CashPrice, SUM(dbo.tblDaryaft.FishPrice) AS FishPrice,
    SUM(ISNULL(KASrPrice, 0)) AS KASrPrice, SUM(ISNULL(ChequePrice, 0)) AS ChequePrice, SUM(dbo.tblDaryaft.CashPrice) + SUM(dbo.tblDaryaft.FishPrice) AS NaghdPrice,
    SUM(dbo.tblDaryaft.TotPrice) - SUM(dbo.tblDaryaft.CashPrice) - SUM(dbo.tblDaryaft.FishPrice) - SUM(ISNULL(KASrPrice, 0)) - SUM(ISNULL(ChequePrice, 0)) AS SayerPrice,
    dbo.SaleFactorMaster.GSaleFactorMasterID, MAX(SaleFactorGhest.DaryaftTypeCode) AS DaryaftTypeCode
FROM   (SELECT SUM(GhestPrice) AS GhestPrice, SUM(PayPrice) AS PayPrice, MAX(DaryaftTypeCode) AS DaryaftTypeCode, GSaleFactorMasterID, GDaryaftID
    FROM SalefactorGhest GROUP BY GSaleFactorMasterID, GDaryaftID) AS SaleFactorGhest INNER JOIN
    dbo.tblDaryaft ON SaleFactorGhest.GDaryaftID = dbo.tblDaryaft.GDaryaftID INNER JOIN
    dbo.SaleFactorMaster ON SaleFactorGhest.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID LEFT OUTER JOIN
    (SELECT SUM(CheckPrice) AS ChequePrice, GOperID FROM tblChkd GROUP BY GOperID) AS Cheque ON tblDaryaft.GDaryaftID = Cheque.GOperID LEFT OUTER JOIN
    (SELECT SUM(Price) AS KASrPrice, GPardakhtDaryaftID AS GOperID FROM KASrDetail GROUP BY GPardakhtDaryaftID) AS KASriat ON tblDaryaft.GDaryaftID = KASriat.GOperID
GROUP BY dbo.SaleFactorMaster.GSaleFactorMasterID";
            this.ExecuteCommand(sqlCommandText);

            // Generates the new row id with NEWID() and returns it as a one-row result set, so
            // callers read the id from the result rather than from an output parameter.
            // DaryaftTypeCode defaults to 1 and the account ids default to NULL, so callers that
            // omit them still work.
            sqlCommandText = @"ALTER PROCEDURE [dbo].[usp_SaleFactorGhestInsert]
(
    @GSaleFactorMasterID uniqueidentifier,
    @GSaleFactorDetailID uniqueidentifier,
    @GhestNo int,
    @ShGhestDate nvarchar(10),
    @GhestPrice decimal(18, 0),
    @ShPayDate nvarchar(10),
    @PayPrice decimal(18, 0),
    @GDaryaftID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @UserCreate bit,
    @DaryaftTypeCode tinyint = 1,
	@GAccId uniqueidentifier = NULL,
	@GSubDetailId uniqueidentifier = NULL,
	@GSubDetailId5 uniqueidentifier = NULL,
	@GSubDetailId6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GSaleFactorGhestID uniqueidentifier
SET @GSaleFactorGhestID = NEWID()
INSERT INTO [SaleFactorGhest] (
    [GSaleFactorGhestID],
    [GSaleFactorMasterID],
    [GSaleFactorDetailID],
    [GhestNo],
    [ShGhestDate],
    [GhestPrice],
    [ShPayDate],
    [PayPrice],
    [GDaryaftID],
    [UserCreate],
    [GCompanyID],
    [DaryaftTypeCode],
	[GAccId],
	[GSubDetailId],
	[GSubDetailId5],
	[GSubDetailId6]
) VALUES (
    @GSaleFactorGhestID,
    @GSaleFactorMasterID,
    @GSaleFactorDetailID,
    @GhestNo,
    @ShGhestDate,
    @GhestPrice,
    @ShPayDate,
    @PayPrice,
    @GDaryaftID,
    @UserCreate,
    @GCompanyID,
    @DaryaftTypeCode,
	@GAccId,
	@GSubDetailId,
	@GSubDetailId5,
	@GSubDetailId6
)
SELECT @GSaleFactorGhestID AS GSaleFactorGhestID";
            this.ExecuteCommand(sqlCommandText);

            // Creates the procedure with a minimal body so that the ALTER that follows, which
            // requires an existing procedure, can give it the full definition.
            sqlCommandText = @"CREATE PROCEDURE [dbo].[usp_SaleFactorGhestReportByDate]
(
	@GCustomerID uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SELECT TOP 1 * FROM  dbo.SaleFactorGhest ";
            this.ExecuteCommand(sqlCommandText);

            // Access is limited to rows whose creator, inventory and branch are linked to @GuCode
            // in TUA_ChildUser (with CanView = 1), InvUser and BranchUser. A NULL @GCustomerID or
            // @GBranchID turns that filter off. ShGhestDate is compared as a string, so rows with
            // a NULL ShGhestDate never match. GhestPrice must be greater than 0. When @ShowZero is
            // 0, only rows with Kosor <= 0 and an unpaid remainder are kept.
            sqlCommandText = @"ALTER PROCEDURE [dbo].[usp_SaleFactorGhestReportByDate]
(
	@GCustomerID uniqueidentifier, -- = NULL,
	@GBranchID uniqueidentifier, -- = NULL,
	@FromDate nvarchar(10), -- = '1401/01/01',
	@ToDate nvarchar(10),-- = '1401/12/29'
	@ShowZero bit, --= 1
	@GuCode uniqueidentifier
)
AS
BEGIN
	UPDATE SaleFactorGhest SET ShPayDate = NULL WHERE ShPayDate = ''
	DECLARE @Today nvarchar(10) = dbo.DateMDTOSHD2(GETDATE())
	SELECT SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], SaleFact.SaleFactorNo AS [شماره فاکتور], TypeSaleName AS [نوع فروش],
        BranchName AS [شعبه], Visitors AS [بازاریاب], Phone AS [تلفن], Mobile AS [موبایل], SFGH.GhestNo AS [شماره قسط], SaleFact.SaleFactorDate AS [تاریخ فاکتور],
		ShGhestDate AS [تاریخ قسط], SFGH.GhestPrice AS [مبلغ قسط], SaleFact.Kosor AS [مبلغ تسویه با کسور پرداختی],
		CASE WHEN SaleFact.Kosor > 0 THEN SFGH.GhestPrice ELSE SFGH.PayPrice END AS [مبلغ پرداختی], SFGH.ShPayDate AS [تاریخ پرداختی],
		DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) AS [وعده],
		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today))) AS [تاخیر به روز],
		DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) +
		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today))) AS [مدت وصول],
		(DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) +
		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today)))) * SFGH.GhestPrice AS [وزن مدت وصول بر اساس مبلغ],
		CASE WHEN SaleFact.Kosor > 0 THEN 0 ELSE SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) END AS [مبلغ مانده],
		CASE WHEN SaleFact.Kosor > 0 OR SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) = 0 THEN N'---' ELSE N'بد' END AS [تشخیص],
		CRTafzil4.SubDetailCode AS [کد تفصیل بستانکار], CRTafzil4.SubDetailName AS [نام تفصیل بستانکار], CRTafzil5.SubDetailCode AS [کد سطح5 بستانکار],
		CRTafzil5.SubDetailName AS [نام سطح5 بستانکار], CRTafzil6.SubDetailCode AS [کد سطح6 بستانکار], CRTafzil6.SubDetailName AS [نام سطح6 بستانکار],
		DBTafzil4.SubDetailCode AS [کد تفصیل بدهکار], 	DBTafzil4.SubDetailName AS [نام تفصیل بدهکار], DBTafzil5.SubDetailCode AS [کد سطح5 بدهکار],
		DBTafzil5.SubDetailName AS [نام سطح5 بدهکار], 	DBTafzil6.SubDetailCode AS [کد سطح6 بدهکار], DBTafzil6.SubDetailName AS [نام سطح6 بدهکار],
		ISNULL(drf.SumDaryaftPrice, 0) AS [مبلغ برگه دریافت]
	FROM  dbo.SaleFactorGhest AS SFGH INNER JOIN
		dbo.View_SaleFactorMaster AS SaleFact ON SFGH.GSaleFactorMasterID = SaleFact.GSaleFactorMasterID INNER JOIN
		dbo.Branches AS Br ON SaleFact.GBranchID = Br.GBranchId LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS CRTafzil4 ON SaleFact.CreditTafzilID4 = CRTafzil4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS CRTafzil5 ON SaleFact.CreditTafzilID5 = CRTafzil5.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS CRTafzil6 ON SaleFact.CreditTafzilID6 = CRTafzil6.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS DBTafzil4 ON SaleFact.DebitTafzilID4 = DBTafzil4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS DBTafzil5 ON SaleFact.DebitTafzilID5 = DBTafzil5.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS DBTafzil6 ON SaleFact.DebitTafzilID6 = DBTafzil6.GSubDetailID LEFT OUTER JOIN
		View_SaleFactorToVisitor AS Sftv ON SaleFact.GSaleFactorMasterID = Sftv.GSaleFactorId OUTER APPLY
		(SELECT SUM(Price) AS SumDaryaftPrice FROM DaryaftDetail WHERE DaryaftDetail.GDaryaftID = SFGH.GDaryaftID) AS drf
	WHERE (@ShowZero = 1 OR (SaleFact.Kosor <= 0 AND SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) > 0))
	  AND SFGH.GhestPrice > 0
	  AND (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)
	  AND ShGhestDate BETWEEN @FromDate AND @ToDate
	  AND (SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @GuCode AND CanView = 1))
	  AND (SaleFact.GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode))
	  AND (SaleFact.GBranchID IN (SELECT GBranchID FROM BranchUser WHERE GuCode = @GuCode))
	  AND (SaleFact.GBranchID = @GBranchID OR @GBranchID IS NULL)
END";
            this.ExecuteCommand(sqlCommandText);

            // Creates the procedure with a minimal body so that the ALTER that follows has an
            // existing object to redefine.
            sqlCommandText = @"CREATE PROCEDURE [dbo].[usp_SaleFactorDaryaftReport]
(
	@GCustomerID uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SELECT TOP 1 * FROM  dbo.SaleFactorGhest ";
            this.ExecuteCommand(sqlCommandText);

            // Returns three row sets joined by UNION ALL. The first holds receipts linked to
            // factors through SaleFactorGhest, saved in #TmpSaleDaryaft. The second holds receipts
            // in the date range that are not in that set, with the factor columns blanked. The
            // third holds factors in the date range that are not in that set, with the receipt
            // columns blanked. The first set filters on receipt date and the third on factor date.
            // A factor whose receipt falls outside the range therefore appears in the third set.
            sqlCommandText = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDaryaftReport]
(
	@GCustomerID uniqueidentifier, -- = NULL,
	@FromDate nvarchar(10), -- = '1401/01/01',
	@ToDate nvarchar(10) -- = '1401/12/29'
)
AS
BEGIN
	SELECT dry.DaryaftNo AS [شماره دریافت], dry.DaryaftDate AS [تاریخ دریافت], dry.SubDetailName AS [طرف حساب], dry.TotPrice AS [مبلغ دریافتی],
		dry.CashPrice AS [مبلغ نقد], dry.CashName AS [صندوق], dry.FishPrice AS [مبلغ حواله], dry.BankName AS [بانک حواله], dry.FishNo AS [شماره پیگیری],
		dry.OtherTafzilName AS [تفصیلی سایر], ISNULL(dryc.CheckPrice, 0) AS [مبلغ کل چک], dc.ChkdNumbers AS [شماره چک ها], SaleFact.SaleFactorNo AS [شماره فاکتور],
		SaleFact.SaleFactorDate AS [تاریخ فاکتور], SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], ISNULL(Sldtl.SalePrice, 0) AS [مبلغ فاکتور],
        SFGH.PayPrice AS [مبلغ قسط پرداختی], drySnd.SanadNo AS [شماره سند دریافت], Snd.SanadNo AS [شماره سند فاکتور], SaleFact.SaleFactorDesc AS [شرح فاکتور],
		dry.Description AS [شرح دریافت], Snd.SanadDesc AS [شرح سند فاکتور], drySnd.SanadDesc AS [شرح سند دریافت], Snd.SanadMosalsal AS [مسلسل سند فاکتور],
		drySnd.SanadMosalsal AS [مسلسل سند دریافت], SaleFact.[GsaleFactorMasterId], dry.[GDaryaftID]
	INTO #TmpSaleDaryaft
	FROM View_Daryaft dry INNER JOIN dbo.SaleFactorGhest AS SFGH ON SFGH.GDaryaftID = dry.GDaryaftID INNER JOIN
		dbo.tblSanad AS drySnd ON drySnd.GSanadID = dry.GSanadID INNER JOIN
		dbo.View_SaleFactorMaster AS SaleFact ON SFGH.GSaleFactorMasterID = SaleFact.GSaleFactorMasterID INNER JOIN
		dbo.tblSanad AS Snd ON SaleFact.GSanadID = Snd.GSanadID LEFT OUTER JOIN
		View_DaryaftCheck AS dc ON dry.GDaryaftID = dc.GDaryaftID OUTER APPLY
		(SELECT SUM(CheckPrice) AS CheckPrice FROM tblChkd WHERE GOperID = dry.GDaryaftID) AS dryc OUTER APPLY
		(SELECT SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli + OtherCost_Koli2 - Discount - Discount_Koli - Discount_Koli2) AS SalePrice
			FROM SaleFactorDetail WHERE GSaleFactorMasterID = SaleFact.GSaleFactorMasterID) AS Sldtl
	WHERE (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)
	  AND dry.DaryaftDate BETWEEN @FromDate AND @ToDate
	SELECT [شماره دریافت], [تاریخ دریافت], [طرف حساب], [مبلغ دریافتی], [مبلغ نقد], [صندوق], [مبلغ حواله], [بانک حواله], [شماره پیگیری],
		[تفصیلی سایر], [مبلغ کل چک], [شماره چک ها], [شماره فاکتور], [تاریخ فاکتور], [کد مشتری], [نام مشتری], [مبلغ فاکتور],
        [مبلغ قسط پرداختی], [شماره سند دریافت], [شماره سند فاکتور], [شرح فاکتور], [شرح دریافت], [شرح سند فاکتور], [شرح سند دریافت],
		[مسلسل سند فاکتور], [مسلسل سند دریافت], [GsaleFactorMasterId], [GDaryaftID]
	FROM #TmpSaleDaryaft
	UNION ALL
	SELECT dry.DaryaftNo AS [شماره دریافت], dry.DaryaftDate AS [تاریخ دریافت], dry.SubDetailName AS [طرف حساب], dry.TotPrice AS [مبلغ دریافتی],
		dry.CashPrice AS [مبلغ نقد], dry.CashName AS [صندوق], dry.FishPrice AS [مبلغ حواله], dry.BankName AS [بانک حواله], dry.FishNo AS [شماره پیگیری],
		dry.OtherTafzilName AS [تفصیلی سایر], ISNULL(dryc.CheckPrice, 0) AS [مبلغ کل چک], dc.ChkdNumbers AS [شماره چک ها], '' AS [شماره فاکتور],
		'' AS [تاریخ فاکتور], '' AS [کد مشتری], N'' AS [نام مشتری], 0 AS [مبلغ فاکتور], 0 AS [مبلغ قسط پرداختی], drySnd.SanadNo AS [شماره سند دریافت],
		'' AS [شماره سند فاکتور], N'' AS [شرح فاکتور], dry.Description AS [شرح دریافت], N'' AS [شرح سند فاکتور], drySnd.SanadDesc AS [شرح سند دریافت],
		0 AS [مسلسل سند فاکتور], drySnd.SanadMosalsal AS [مسلسل سند دریافت], NULL AS [GsaleFactorMasterId], dry.[GDaryaftID]
	FROM View_Daryaft dry INNER JOIN
		dbo.tblSanad AS drySnd ON drySnd.GSanadID = dry.GSanadID LEFT OUTER JOIN
		View_DaryaftCheck AS dc ON dry.GDaryaftID = dc.GDaryaftID OUTER APPLY
		(SELECT SUM(CheckPrice) AS CheckPrice FROM tblChkd WHERE GOperID = dry.GDaryaftID) AS dryc
	WHERE (@GCustomerID IS NULL OR dry.GTafzilID IN (SELECT GSubDetailId FROM tblCustomer WHERE GCustomerID = @GCustomerID))
	  AND dry.DaryaftDate BETWEEN @FromDate AND @ToDate
	  AND dry.[GDaryaftID] NOT IN (SELECT [GDaryaftID] FROM #TmpSaleDaryaft)
	UNION ALL
	SELECT '' AS [شماره دریافت], '' AS [تاریخ دریافت], N'' AS [طرف حساب], 0 AS [مبلغ دریافتی], 0 AS [مبلغ نقد], N'' AS [صندوق], 0 AS [مبلغ حواله],
		N'' AS [بانک حواله], '' AS [شماره پیگیری], N'' AS [تفصیلی سایر], 0 AS [مبلغ کل چک], '' AS [شماره چک ها], SaleFact.SaleFactorNo AS [شماره فاکتور],
		SaleFact.SaleFactorDate AS [تاریخ فاکتور], SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], ISNULL(Sldtl.SalePrice, 0) AS [مبلغ فاکتور],
        0 AS [مبلغ قسط پرداختی], '' AS [شماره سند دریافت], Snd.SanadNo AS [شماره سند فاکتور], SaleFact.SaleFactorDesc AS [شرح فاکتور],
		N'' AS [شرح دریافت], Snd.SanadDesc AS [شرح سند فاکتور], N'' AS [شرح سند دریافت], Snd.SanadMosalsal AS [مسلسل سند فاکتور],
		0 AS [مسلسل سند دریافت], SaleFact.[GsaleFactorMasterId], NULL AS [GDaryaftID]
	FROM dbo.View_SaleFactorMaster AS SaleFact INNER JOIN
		dbo.tblSanad AS Snd ON SaleFact.GSanadID = Snd.GSanadID OUTER APPLY
		(SELECT SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli + OtherCost_Koli2 - Discount - Discount_Koli - Discount_Koli2) AS SalePrice
			FROM SaleFactorDetail WHERE GSaleFactorMasterID = SaleFact.GSaleFactorMasterID) AS Sldtl
	WHERE (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)
	  AND SaleFact.SaleFactorDate BETWEEN @FromDate AND @ToDate
	  AND SaleFact.[GsaleFactorMasterId] NOT IN (SELECT [GsaleFactorMasterId] FROM #TmpSaleDaryaft)
	DROP TABLE #TmpSaleDaryaft
END";
            this.ExecuteCommand(sqlCommandText);
        }

        /// <summary>
        /// Redefines the GiftKardex delete and insert procedures.
        /// </summary>
        private void GiftCard()
        {
            // Deletes every GiftKardex row for the given operation id, not a single row, so one
            // call clears all entries written for that operation.
            string sqlCommandText = @"ALTER PROCEDURE [dbo].[usp_GiftKardexDelete]
(
    @GOperID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
    [GiftKardex]
WHERE
    [GOperID] = @GOperID";
            this.ExecuteCommand(sqlCommandText);

            // Generates the row id with NEWID() and returns it as a one-row result set. Every
            // column is a required parameter, and no default values are declared.
            sqlCommandText = @"ALTER PROCEDURE [dbo].[usp_GiftKardexInsert] (
	@CustomerGiftCardID uniqueidentifier,
	@GEshterakTypeId uniqueidentifier,
	@OperDate nvarchar(10),
	@OperTime nvarchar(5),
	@ExpireDate nvarchar(10),
	@ExpireTime nvarchar(5),
	@OperKindCode tinyint,
	@GOperID uniqueidentifier,
	@Varede int,
	@Sadere int,
	@GiftUnitPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GGiftKardexID uniqueidentifier
SET @GGiftKardexID = NEWID()
INSERT INTO [GiftKardex] (
	[GGiftKardexID],
	[CustomerGiftCardID],
	[GEshterakTypeId],
	[OperDate],
	[OperTime],
	[ExpireDate],
	[ExpireTime],
	[OperKindCode],
	[GOperID],
	[Varede],
	[Sadere],
	[GiftUnitPrice]
) VALUES (
	@GGiftKardexID,
	@CustomerGiftCardID,
	@GEshterakTypeId,
	@OperDate,
	@OperTime,
	@ExpireDate,
	@ExpireTime,
	@OperKindCode,
	@GOperID,
	@Varede,
	@Sadere,
	@GiftUnitPrice
)
SELECT @GGiftKardexID AS GGiftKardexID";
            this.ExecuteCommand(sqlCommandText);
        }
    }
}
