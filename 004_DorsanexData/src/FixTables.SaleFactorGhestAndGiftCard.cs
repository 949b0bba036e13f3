/*
 * Runs a one-way schema upgrade on SQL Server by passing T-SQL batches to ExecuteCommand, one
 * statement per call. ALTER_View_RepGen_ManageSale_Month rewrites a monthly sales view,
 * SaleFactorGhest migrates the installment table and installs date, insert and report procedures,
 * and GiftCard rewrites two gift kardex procedures. Inside SaleFactorGhest the order of calls is
 * binding: each column is added before the statement that fills or reads it, old date columns are
 * copied before they are dropped, and each report procedure is created as a stub before it is
 * altered. Many statements add columns or create objects, so SQL Server rejects them if the method
 * runs a second time against the same database.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Replaces the body of an existing view, so View_RepGen_ManageSale_Month must already
        /// exist; ALTER VIEW keeps its permissions, which a drop and re-create would not.
        /// </summary>
        private void ALTER_View_RepGen_ManageSale_Month()
        {
            // Each SUM splits view_sale rows by salekind: 1 feeds the sale columns, -1 feeds the
            // return columns, and any other value adds 0 to every column. For a row with salekind
            // 1, Quantity 2, UnitPrice 100, Discount 10 and SCALE NULL, the sale amount gains
            // 2*100-10 = 190, the sale quantity gains 2 and the sale weight gains 0 because ISNULL
            // turns the missing scale into 0. Rows are grouped per customer, item, group, branch
            // and SDate, so a month total needs a further sum over SDate.
            string strCmd = "ALTER VIEW [dbo].[View_RepGen_ManageSale_Month] AS\r\n" +
                "SELECT GroupName AS [گروه کالا], BranchName AS [شعبه فروش], KalaNo AS [کد کالا], [KalaName] AS [نام کالا],\r\n" +
                "	SUM(CASE WHEN salekind = 1 THEN Quantity * UnitPrice - Discount ELSE 0 END) AS [مبلغ فروش],\r\n" +
                "	SUM(CASE WHEN salekind = 1 THEN Quantity ELSE 0 END) AS [مقدار فروش],\r\n" +
                "	SUM(CASE WHEN salekind = 1 THEN Quantity * IsNull([SCALE],0) ELSE 0 END) AS [وزن فروش],\r\n" +
                "	SUM(CASE WHEN salekind = -1 THEN Quantity * UnitPrice - Discount ELSE 0 END ) AS [مبلغ برگشت از فروش],\r\n" +
                "	SUM(CASE WHEN salekind = -1 THEN Quantity ELSE 0 END) AS [مقدار برگشت از فروش],\r\n" +
                "	SUM(CASE WHEN salekind = -1 THEN Quantity * IsNull([SCALE],0) ELSE 0 END ) AS [وزن برگشت از فروش],\r\n" +
                "    GCustomerID, GKalaId, GGroupID, GBranchID, SDate\r\n" +
                "FROM view_sale\r\n" +
                "GROUP BY GCustomerID, GKalaId, GGroupID, GroupName, GBranchID, BranchName, KalaNo, [KalaName], [SDate]";
            // The view text is sent in a single call because ALTER VIEW must be the only statement
            // in its batch.
            ExecuteCommand(strCmd);
        }

        /// <summary>
        /// Steps must run in this exact order: the new columns exist before the backfill and
        /// updates use them, ShGhestDate and ShPayDate are filled before GhestDate and PayDate are
        /// dropped, and GPreFactor columns exist before usp_SaleFactorGhestInsert writes to them.
        /// </summary>
        private void SaleFactorGhest()
        {
            // NOT NULL is allowed on a table that already has rows only because the DEFAULT
            // constraint fills 1 into every existing row; the backfill and the insert procedure
            // below also use 1 as the default code.
            string strCmd = "ALTER TABLE dbo.SaleFactorGhest ADD DaryaftTypeCode tinyint NOT NULL CONSTRAINT DF_SaleFactorGhest_DaryaftTypeCode DEFAULT 1";
            ExecuteCommand(strCmd);

            // Shifts a date string by @TotalDay units. Input not exactly 10 characters long is
            // returned unchanged; otherwise it is converted with dbo.DateSHDTOMD, moved with
            // DATEADD and converted back with dbo.DateMDToSHD2. @Type 1 adds days, 2 adds months,
            // and any other value adds years, so @Type 2 with @TotalDay 3 adds three months. A
            // negative @TotalDay moves the date back.
            strCmd = "CREATE PROCEDURE [dbo].[usp_GetNewDate]\r\n"
                + "(\r\n"
                + "	@FactDate nvarchar(10),\r\n"
                + "	@TotalDay int,\r\n"
                + "	@Type int\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "BEGIN\r\n"
                + "	IF LEN(@FactDate) <> 10\r\n"
                + "		SELECT @FactDate\r\n"
                + "	ELSE\r\n"
                + "	BEGIN\r\n"
                + "		IF @Type = 1\r\n"
                + "			SELECT dbo.DateMDToSHD2(DATEADD(DAY, @TotalDay, dbo.DateSHDTOMD(@FactDate)))\r\n"
                + "		ELSE IF @Type = 2\r\n"
                + "			SELECT dbo.DateMDToSHD2(DATEADD(MONTH, @TotalDay, dbo.DateSHDTOMD(@FactDate)))\r\n"
                + "		ELSE\r\n"
                + "			SELECT dbo.DateMDToSHD2(DATEADD(YEAR, @TotalDay, dbo.DateSHDTOMD(@FactDate)))\r\n"
                + "	END\r\n"
                + "END";
            ExecuteCommand(strCmd);

            strCmd = "INSERT INTO SaleFactorGhest\r\n"
                + "(\r\n"
                + "     [GhestNo]\r\n"
                + "    ,[GhestDate]\r\n"
                + "    ,[GhestPrice]\r\n"
                + "    ,[PayDate]\r\n"
                + "    ,[PayPrice]\r\n"
                + "    ,[GSaleFactorMasterID]\r\n"
                + "    ,[GDaryaftID]\r\n"
                + "    ,[UserCreate]\r\n"
                + "    ,[DaryaftTypeCode]\r\n"
                + ")\r\n"
                + "SELECT 1 AS [GhestNo]\r\n"
                + "    ,GETDATE() AS [GhestDate]\r\n"
                + "    ,SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli - Discount - Discount_Koli) AS [GhestPrice]\r\n"
                + "    ,NULL AS [PayDate]\r\n"
                + "    ,0 AS [PayPrice]\r\n"
                + "    ,[GSaleFactorMasterID]\r\n"
                + "    ,NULL AS [GDaryaftID]\r\n"
                + "    ,CAST(0 AS bit) AS UserCreate\r\n"
                + "    ,1\r\n"
                + "FROM SaleFactorDetail\r\n"
                + "WHERE GSaleFactorMasterID NOT IN (SELECT GSaleFactorMasterID FROM SaleFactorGhest)\r\n"
                + "GROUP BY GSaleFactorMasterID";
            ExecuteCommand(strCmd);

            // Nullable account columns are added so that existing rows stay valid until the next
            // update fills them.
            strCmd = "ALTER TABLE dbo.SaleFactorGhest ADD\r\n" +
                "	GAccId uniqueidentifier NULL,\r\n" +
                "	GSubDetailId uniqueidentifier NULL,\r\n" +
                "	GSubDetailId5 uniqueidentifier NULL,\r\n" +
                "	GSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Copies the account and sub-detail ids from the accounting entry lines of each
            // invoice: entries whose operation is the invoice, whose account equals the invoice's
            // GMDaryaftAccID, with OperKind 131 and a positive debit. Only installments whose
            // GAccID is still NULL are written, so values already set are kept, and installments
            // with no matching entry stay NULL.
            strCmd = "UPDATE SaleFactorGhest SET GAccID = FF.GAccID,\r\n" +
                "	GSubDetailID = FF.GSubDetailID,\r\n" +
                "	GSubDetailID5 = FF.GSubDetailID5,\r\n" +
                "	GSubDetailID6 = FF.GSubDetailID6\r\n" +
                "FROM SaleFactorGhest INNER JOIN (\r\n" +
                "	SELECT DISTINCT GSaleFactorMasterID, GAccID, GSubDetailID, tblSanadrad.GSubDetailID5, GSubDetailID6, Debit, Credit\r\n" +
                "	FROM tblSanadrad INNER JOIN tblSanad ON tblSanad.GSanadID = tblSanadrad.GSanadID INNER JOIN\r\n" +
                "		SaleFactorMaster ON GOperID = GSaleFactorMasterID AND GAccID = GMDaryaftAccID\r\n" +
                "	WHERE OperKind = 131 AND Debit > 0) AS FF ON FF.GSaleFactorMasterID = SaleFactorGhest.GSaleFactorMasterID\r\n" +
                "WHERE SaleFactorGhest.GAccID IS NULL";
            ExecuteCommand(strCmd);

            // These text columns take over the role of GhestDate and PayDate, which are dropped
            // after their values are copied below.
            strCmd = "ALTER TABLE dbo.SaleFactorGhest ADD\r\n" +
                "	ShGhestDate nvarchar(10) NULL,\r\n" +
                "	ShPayDate nvarchar(10) NULL";
            ExecuteCommand(strCmd);

            // With no WHERE clause every row is converted, including the rows just backfilled;
            // this must run before the DROP below, which discards the source columns for good.
            strCmd = "UPDATE [dbo].[SaleFactorGhest] SET\r\n" +
                "	[ShGhestDate] = dbo.DateMDToSHD2([GhestDate]),\r\n" +
                "	[ShPayDate] = dbo.DateMDToSHD2([PayDate])";
            ExecuteCommand(strCmd);

            // After this drop, the procedures below read and write only ShGhestDate and ShPayDate.
            strCmd = "ALTER TABLE dbo.SaleFactorGhest DROP COLUMN GhestDate, PayDate";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE dbo.SaleFactorGhest ADD\r\n" +
                "	GPreFactorMasterID uniqueidentifier NULL,\r\n" +
                "	GPreFactorDetailID uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Installments are first summed per invoice and receipt, then inner-joined to
            // tblDaryaft, so installments with no GDaryaftID drop out of this view. Cheque and
            // KASr totals are left-joined per receipt and wrapped in ISNULL, so a receipt with
            // neither counts 0. NaghdPrice is cash plus fish and SayerPrice is what is left of
            // TotPrice: 1000 total with 300 cash, 200 fish, 0 KASr and 400 cheque gives NaghdPrice
            // 500 and SayerPrice 100. DaryaftTypeCode is the highest code among the invoice's
            // installments, so the view keeps one row per invoice.
            strCmd = "ALTER VIEW [dbo].[View_SumSaleFactorDaryaft]\r\n" +
                "AS\r\n" +
                "SELECT SUM(dbo.tblDaryaft.TotPrice) AS TotPrice, SUM(dbo.tblDaryaft.CashPrice) AS CashPrice, SUM(dbo.tblDaryaft.FishPrice) AS FishPrice,\r\n" +
                "    SUM(ISNULL(KASrPrice, 0)) AS KASrPrice, SUM(ISNULL(ChequePrice, 0)) AS ChequePrice, SUM(dbo.tblDaryaft.CashPrice) + SUM(dbo.tblDaryaft.FishPrice) AS NaghdPrice,\r\n" +
                "    SUM(dbo.tblDaryaft.TotPrice) - SUM(dbo.tblDaryaft.CashPrice) - SUM(dbo.tblDaryaft.FishPrice) - SUM(ISNULL(KASrPrice, 0)) - SUM(ISNULL(ChequePrice, 0)) AS SayerPrice,\r\n" +
                "    dbo.SaleFactorMaster.GSaleFactorMasterID, MAX(SaleFactorGhest.DaryaftTypeCode) AS DaryaftTypeCode\r\n" +
                "FROM   (SELECT SUM(GhestPrice) AS GhestPrice, SUM(PayPrice) AS PayPrice, MAX(DaryaftTypeCode) AS DaryaftTypeCode, GSaleFactorMasterID, GDaryaftID\r\n" +
                "    FROM SalefactorGhest GROUP BY GSaleFactorMasterID, GDaryaftID) AS SaleFactorGhest INNER JOIN\r\n" +
                "    dbo.tblDaryaft ON SaleFactorGhest.GDaryaftID = dbo.tblDaryaft.GDaryaftID INNER JOIN\r\n" +
                "    dbo.SaleFactorMaster ON SaleFactorGhest.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID LEFT OUTER JOIN\r\n" +
                "    (SELECT SUM(CheckPrice) AS ChequePrice, GOperID FROM tblChkd GROUP BY GOperID) AS Cheque ON tblDaryaft.GDaryaftID = Cheque.GOperID LEFT OUTER JOIN\r\n" +
                "    (SELECT SUM(Price) AS KASrPrice, GPardakhtDaryaftID AS GOperID FROM KASrDetail GROUP BY GPardakhtDaryaftID) AS KASriat ON tblDaryaft.GDaryaftID = KASriat.GOperID\r\n" +
                "GROUP BY dbo.SaleFactorMaster.GSaleFactorMasterID";
            ExecuteCommand(strCmd);

            // Generates the installment's key with NEWID() and returns it as a one-row result, so
            // callers read the new id from that result set. The trailing parameters have defaults,
            // so callers that stop after @UserCreate still work: DaryaftTypeCode then takes 1, the
            // same as the column default, and the account ids stay NULL.
            strCmd = "ALTER PROCEDURE [dbo].[usp_SaleFactorGhestInsert]\r\n" +
                "(\r\n" +
                "    @GSaleFactorMasterID uniqueidentifier,\r\n" +
                "    @GSaleFactorDetailID uniqueidentifier,\r\n" +
                "    @GPreFactorMasterID uniqueidentifier,\r\n" +
                "    @GPreFactorDetailID uniqueidentifier,\r\n" +
                "    @GhestNo int,\r\n" +
                "    @ShGhestDate nvarchar(10),\r\n" +
                "    @GhestPrice decimal(18, 0),\r\n" +
                "    @ShPayDate nvarchar(10),\r\n" +
                "    @PayPrice decimal(18, 0),\r\n" +
                "    @GDaryaftID uniqueidentifier,\r\n" +
                "    @GCompanyID uniqueidentifier,\r\n" +
                "    @UserCreate bit,\r\n" +
                "    @DaryaftTypeCode tinyint = 1,\r\n" +
                "	@GAccId uniqueidentifier = NULL,\r\n" +
                "	@GSubDetailId uniqueidentifier = NULL,\r\n" +
                "	@GSubDetailId5 uniqueidentifier = NULL,\r\n" +
                "	@GSubDetailId6 uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GSaleFactorGhestID uniqueidentifier\r\n" +
                "SET @GSaleFactorGhestID = NEWID()\r\n" +
                "INSERT INTO [SaleFactorGhest] (\r\n" +
                "    [GSaleFactorGhestID],\r\n" +
                "    [GSaleFactorMasterID],\r\n" +
                "    [GSaleFactorDetailID],\r\n" +
                "    [GPreFactorMasterID],\r\n" +
                "    [GPreFactorDetailID],\r\n" +
                "    [GhestNo],\r\n" +
                "    [ShGhestDate],\r\n" +
                "    [GhestPrice],\r\n" +
                "    [ShPayDate],\r\n" +
                "    [PayPrice],\r\n" +
                "    [GDaryaftID],\r\n" +
                "    [UserCreate],\r\n" +
                "    [GCompanyID],\r\n" +
                "    [DaryaftTypeCode],\r\n" +
                "	[GAccId],\r\n" +
                "	[GSubDetailId],\r\n" +
                "	[GSubDetailId5],\r\n" +
                "	[GSubDetailId6]\r\n" +
                ") VALUES (\r\n" +
                "    @GSaleFactorGhestID,\r\n" +
                "    @GSaleFactorMasterID,\r\n" +
                "    @GSaleFactorDetailID,\r\n" +
                "    @GPreFactorMasterID,\r\n" +
                "    @GPreFactorDetailID,\r\n" +
                "    @GhestNo,\r\n" +
                "    @ShGhestDate,\r\n" +
                "    @GhestPrice,\r\n" +
                "    @ShPayDate,\r\n" +
                "    @PayPrice,\r\n" +
                "    @GDaryaftID,\r\n" +
                "    @UserCreate,\r\n" +
                "    @GCompanyID,\r\n" +
                "    @DaryaftTypeCode,\r\n" +
                "	@GAccId,\r\n" +
                "	@GSubDetailId,\r\n" +
                "	@GSubDetailId5,\r\n" +
                "	@GSubDetailId6\r\n" +
                ")\r\n" +
                "SELECT @GSaleFactorGhestID AS GSaleFactorGhestID";
            ExecuteCommand(strCmd);

            // ALTER PROCEDURE needs the procedure to exist, so a minimal body is created first and
            // replaced by the full report in the next statement.
            strCmd = "CREATE PROCEDURE [dbo].[usp_SaleFactorGhestReportByDate]\r\n" +
                "(\r\n" +
                "	@GCustomerID uniqueidentifier,\r\n" +
                "	@FromDate nvarchar(10),\r\n" +
                "	@ToDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SELECT TOP 1 * FROM  dbo.SaleFactorGhest ";
            ExecuteCommand(strCmd);

            // Before selecting, empty ShPayDate strings are turned into NULL in the table itself,
            // so ISNULL(ShPayDate, @Today) treats them as unpaid up to today. The promise days run
            // from invoice date to installment date and the delay days from installment date to
            // payment or today; their sum is weighted by GhestPrice, so 30 + 10 days on a price of
            // 500 gives 40 and 20000. When Kosor > 0 the paid column shows the full price and
            // nothing remains. @ShowZero 0 keeps only rows with a remaining balance, NULL customer
            // or branch means all, and @GuCode limits rows to creators, inventories and branches
            // the user may see.
            strCmd = "ALTER PROCEDURE [dbo].[usp_SaleFactorGhestReportByDate]\r\n" +
                "(\r\n" +
                "	@GCustomerID uniqueidentifier, -- = NULL,\r\n" +
                "	@GBranchID uniqueidentifier, -- = NULL,\r\n" +
                "	@FromDate nvarchar(10), -- = '1401/01/01',\r\n" +
                "	@ToDate nvarchar(10),-- = '1401/12/29'\r\n" +
                "	@ShowZero bit, --= 1\r\n" +
                "	@GuCode uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	UPDATE SaleFactorGhest SET ShPayDate = NULL WHERE ShPayDate = ''\r\n" +
                "	DECLARE @Today nvarchar(10) = dbo.DateMDTOSHD2(GETDATE())\r\n" +
                "	SELECT SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], SaleFact.SaleFactorNo AS [شماره فاکتور], TypeSaleName AS [نوع فروش],\r\n" +
                "        BranchName AS [شعبه], Visitors AS [بازاریاب], Phone AS [تلفن], Mobile AS [موبایل], SFGH.GhestNo AS [شماره قسط], SaleFact.SaleFactorDate AS [تاریخ فاکتور],\r\n" +
                "		ShGhestDate AS [تاریخ قسط], SFGH.GhestPrice AS [مبلغ قسط], SaleFact.Kosor AS [مبلغ تسویه با کسور پرداختی],\r\n" +
                "		CASE WHEN SaleFact.Kosor > 0 THEN SFGH.GhestPrice ELSE SFGH.PayPrice END AS [مبلغ پرداختی], SFGH.ShPayDate AS [تاریخ پرداختی],\r\n" +
                "		DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) AS [وعده],\r\n" +
                "		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today))) AS [تاخیر به روز],\r\n" +
                "		DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) +\r\n" +
                "		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today))) AS [مدت وصول],\r\n" +
                "		(DATEDIFF(DAY, dbo.DateSHDTOMD(SaleFactorDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShGhestDate, @Today))) +\r\n" +
                "		DATEDIFF(DAY, dbo.DateSHDTOMD(SFGH.ShGhestDate), dbo.DateSHDTOMD(ISNULL(SFGH.ShPayDate, @Today)))) * SFGH.GhestPrice AS [وزن مدت وصول بر اساس مبلغ],\r\n" +
                "		CASE WHEN SaleFact.Kosor > 0 THEN 0 ELSE SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) END AS [مبلغ مانده],\r\n" +
                "		CASE WHEN SaleFact.Kosor > 0 OR SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) = 0 THEN N'---' ELSE N'بد' END AS [تشخیص],\r\n" +
                "		CRTafzil4.SubDetailCode AS [کد تفصیل بستانکار], CRTafzil4.SubDetailName AS [نام تفصیل بستانکار], CRTafzil5.SubDetailCode AS [کد سطح5 بستانکار],\r\n" +
                "		CRTafzil5.SubDetailName AS [نام سطح5 بستانکار], CRTafzil6.SubDetailCode AS [کد سطح6 بستانکار], CRTafzil6.SubDetailName AS [نام سطح6 بستانکار],\r\n" +
                "		DBTafzil4.SubDetailCode AS [کد تفصیل بدهکار], \tDBTafzil4.SubDetailName AS [نام تفصیل بدهکار], DBTafzil5.SubDetailCode AS [کد سطح5 بدهکار],\r\n" +
                "		DBTafzil5.SubDetailName AS [نام سطح5 بدهکار], \tDBTafzil6.SubDetailCode AS [کد سطح6 بدهکار], DBTafzil6.SubDetailName AS [نام سطح6 بدهکار],\r\n" +
                "		ISNULL(drf.SumDaryaftPrice, 0) AS [مبلغ برگه دریافت]\r\n" +
                "	FROM  dbo.SaleFactorGhest AS SFGH INNER JOIN\r\n" +
                "		dbo.View_SaleFactorMaster AS SaleFact ON SFGH.GSaleFactorMasterID = SaleFact.GSaleFactorMasterID INNER JOIN\r\n" +
                "		dbo.Branches AS Br ON SaleFact.GBranchID = Br.GBranchId LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS CRTafzil4 ON SaleFact.CreditTafzilID4 = CRTafzil4.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS CRTafzil5 ON SaleFact.CreditTafzilID5 = CRTafzil5.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS CRTafzil6 ON SaleFact.CreditTafzilID6 = CRTafzil6.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS DBTafzil4 ON SaleFact.DebitTafzilID4 = DBTafzil4.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS DBTafzil5 ON SaleFact.DebitTafzilID5 = DBTafzil5.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS DBTafzil6 ON SaleFact.DebitTafzilID6 = DBTafzil6.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		View_SaleFactorToVisitor AS Sftv ON SaleFact.GSaleFactorMasterID = Sftv.GSaleFactorId OUTER APPLY\r\n" +
                "		(SELECT SUM(Price) AS SumDaryaftPrice FROM DaryaftDetail WHERE DaryaftDetail.GDaryaftID = SFGH.GDaryaftID) AS drf\r\n" +
                "	WHERE (@ShowZero = 1 OR (SaleFact.Kosor <= 0 AND SFGH.GhestPrice - ISNULL(SFGH.PayPrice, 0) > 0))\r\n" +
                "	  AND SFGH.GhestPrice > 0\r\n" +
                "	  AND (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)\r\n" +
                "	  AND ShGhestDate BETWEEN @FromDate AND @ToDate\r\n" +
                "	  AND (SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @GuCode AND CanView = 1))\r\n" +
                "	  AND (SaleFact.GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode))\r\n" +
                "	  AND (SaleFact.GBranchID IN (SELECT GBranchID FROM BranchUser WHERE GuCode = @GuCode))\r\n" +
                "	  AND (SaleFact.GBranchID = @GBranchID OR @GBranchID IS NULL)\r\n" +
                "END";
            ExecuteCommand(strCmd);

            // Created as a stub only so the following ALTER PROCEDURE has an existing object to
            // replace.
            strCmd = "CREATE PROCEDURE [dbo].[usp_SaleFactorDaryaftReport]\r\n" +
                "(\r\n" +
                "	@GCustomerID uniqueidentifier,\r\n" +
                "	@FromDate nvarchar(10),\r\n" +
                "	@ToDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SELECT TOP 1 * FROM  dbo.SaleFactorGhest ";
            ExecuteCommand(strCmd);

            // Builds one list from three UNION ALL parts with the same column order: receipts
            // paired with the installments they paid, receipts in range with no such pairing
            // (matched to the customer through GTafzilID), and invoices in range that no paired
            // receipt covers. The first part is saved in #TmpSaleDaryaft so the other two can
            // exclude its receipts and invoices with NOT IN; a receipt paying two installments
            // appears twice there. Dates are filtered with BETWEEN on the text values, and the
            // temporary table is dropped at the end.
            strCmd = "ALTER PROCEDURE [dbo].[usp_SaleFactorDaryaftReport]\r\n" +
                "(\r\n" +
                "	@GCustomerID uniqueidentifier, -- = NULL,\r\n" +
                "	@FromDate nvarchar(10), -- = '1401/01/01',\r\n" +
                "	@ToDate nvarchar(10) -- = '1401/12/29'\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	SELECT dry.DaryaftNo AS [شماره دریافت], dry.DaryaftDate AS [تاریخ دریافت], dry.SubDetailName AS [طرف حساب], dry.TotPrice AS [مبلغ دریافتی],\r\n" +
                "		dry.CashPrice AS [مبلغ نقد], dry.CashName AS [صندوق], dry.FishPrice AS [مبلغ حواله], dry.BankName AS [بانک حواله], dry.FishNo AS [شماره پیگیری],\r\n" +
                "		dry.OtherTafzilName AS [تفصیلی سایر], ISNULL(dryc.CheckPrice, 0) AS [مبلغ کل چک], dc.ChkdNumbers AS [شماره چک ها], SaleFact.SaleFactorNo AS [شماره فاکتور],\r\n" +
                "		SaleFact.SaleFactorDate AS [تاریخ فاکتور], SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], ISNULL(Sldtl.SalePrice, 0) AS [مبلغ فاکتور],\r\n" +
                "        SFGH.PayPrice AS [مبلغ قسط پرداختی], drySnd.SanadNo AS [شماره سند دریافت], Snd.SanadNo AS [شماره سند فاکتور], SaleFact.SaleFactorDesc AS [شرح فاکتور],\r\n" +
                "		dry.Description AS [شرح دریافت], Snd.SanadDesc AS [شرح سند فاکتور], drySnd.SanadDesc AS [شرح سند دریافت], Snd.SanadMosalsal AS [مسلسل سند فاکتور],\r\n" +
                "		drySnd.SanadMosalsal AS [مسلسل سند دریافت], SaleFact.[GsaleFactorMasterId], dry.[GDaryaftID]\r\n" +
                "	INTO #TmpSaleDaryaft\r\n" +
                "	FROM View_Daryaft dry INNER JOIN dbo.SaleFactorGhest AS SFGH ON SFGH.GDaryaftID = dry.GDaryaftID INNER JOIN\r\n" +
                "		dbo.tblSanad AS drySnd ON drySnd.GSanadID = dry.GSanadID INNER JOIN\r\n" +
                "		dbo.View_SaleFactorMaster AS SaleFact ON SFGH.GSaleFactorMasterID = SaleFact.GSaleFactorMasterID INNER JOIN\r\n" +
                "		dbo.tblSanad AS Snd ON SaleFact.GSanadID = Snd.GSanadID LEFT OUTER JOIN\r\n" +
                "		View_DaryaftCheck AS dc ON dry.GDaryaftID = dc.GDaryaftID OUTER APPLY\r\n" +
                "		(SELECT SUM(CheckPrice) AS CheckPrice FROM tblChkd WHERE GOperID = dry.GDaryaftID) AS dryc OUTER APPLY\r\n" +
                "		(SELECT SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli + OtherCost_Koli2 - Discount - Discount_Koli - Discount_Koli2) AS SalePrice\r\n" +
                "			FROM SaleFactorDetail WHERE GSaleFactorMasterID = SaleFact.GSaleFactorMasterID) AS Sldtl\r\n" +
                "	WHERE (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)\r\n" +
                "	  AND dry.DaryaftDate BETWEEN @FromDate AND @ToDate\r\n" +
                "	SELECT [شماره دریافت], [تاریخ دریافت], [طرف حساب], [مبلغ دریافتی], [مبلغ نقد], [صندوق], [مبلغ حواله], [بانک حواله], [شماره پیگیری],\r\n" +
                "		[تفصیلی سایر], [مبلغ کل چک], [شماره چک ها], [شماره فاکتور], [تاریخ فاکتور], [کد مشتری], [نام مشتری], [مبلغ فاکتور],\r\n" +
                "        [مبلغ قسط پرداختی], [شماره سند دریافت], [شماره سند فاکتور], [شرح فاکتور], [شرح دریافت], [شرح سند فاکتور], [شرح سند دریافت],\r\n" +
                "		[مسلسل سند فاکتور], [مسلسل سند دریافت], [GsaleFactorMasterId], [GDaryaftID]\r\n" +
                "	FROM #TmpSaleDaryaft\r\n" +
                "	UNION ALL\r\n" +
                "	SELECT dry.DaryaftNo AS [شماره دریافت], dry.DaryaftDate AS [تاریخ دریافت], dry.SubDetailName AS [طرف حساب], dry.TotPrice AS [مبلغ دریافتی],\r\n" +
                "		dry.CashPrice AS [مبلغ نقد], dry.CashName AS [صندوق], dry.FishPrice AS [مبلغ حواله], dry.BankName AS [بانک حواله], dry.FishNo AS [شماره پیگیری],\r\n" +
                "		dry.OtherTafzilName AS [تفصیلی سایر], ISNULL(dryc.CheckPrice, 0) AS [مبلغ کل چک], dc.ChkdNumbers AS [شماره چک ها], '' AS [شماره فاکتور],\r\n" +
                "		'' AS [تاریخ فاکتور], '' AS [کد مشتری], N'' AS [نام مشتری], 0 AS [مبلغ فاکتور], 0 AS [مبلغ قسط پرداختی], drySnd.SanadNo AS [شماره سند دریافت],\r\n" +
                "		'' AS [شماره سند فاکتور], N'' AS [شرح فاکتور], dry.Description AS [شرح دریافت], N'' AS [شرح سند فاکتور], drySnd.SanadDesc AS [شرح سند دریافت],\r\n" +
                "		0 AS [مسلسل سند فاکتور], drySnd.SanadMosalsal AS [مسلسل سند دریافت], NULL AS [GsaleFactorMasterId], dry.[GDaryaftID]\r\n" +
                "	FROM View_Daryaft dry INNER JOIN\r\n" +
                "		dbo.tblSanad AS drySnd ON drySnd.GSanadID = dry.GSanadID LEFT OUTER JOIN\r\n" +
                "		View_DaryaftCheck AS dc ON dry.GDaryaftID = dc.GDaryaftID OUTER APPLY\r\n" +
                "		(SELECT SUM(CheckPrice) AS CheckPrice FROM tblChkd WHERE GOperID = dry.GDaryaftID) AS dryc\r\n" +
                "	WHERE (@GCustomerID IS NULL OR dry.GTafzilID IN (SELECT GSubDetailId FROM tblCustomer WHERE GCustomerID = @GCustomerID))\r\n" +
                "	  AND dry.DaryaftDate BETWEEN @FromDate AND @ToDate\r\n" +
                "	  AND dry.[GDaryaftID] NOT IN (SELECT [GDaryaftID] FROM #TmpSaleDaryaft)\r\n" +
                "	UNION ALL\r\n" +
                "	SELECT '' AS [شماره دریافت], '' AS [تاریخ دریافت], N'' AS [طرف حساب], 0 AS [مبلغ دریافتی], 0 AS [مبلغ نقد], N'' AS [صندوق], 0 AS [مبلغ حواله],\r\n" +
                "		N'' AS [بانک حواله], '' AS [شماره پیگیری], N'' AS [تفصیلی سایر], 0 AS [مبلغ کل چک], '' AS [شماره چک ها], SaleFact.SaleFactorNo AS [شماره فاکتور],\r\n" +
                "		SaleFact.SaleFactorDate AS [تاریخ فاکتور], SaleFact.CustNo AS [کد مشتری], SaleFact.CustName AS [نام مشتری], ISNULL(Sldtl.SalePrice, 0) AS [مبلغ فاکتور],\r\n" +
                "        0 AS [مبلغ قسط پرداختی], '' AS [شماره سند دریافت], Snd.SanadNo AS [شماره سند فاکتور], SaleFact.SaleFactorDesc AS [شرح فاکتور],\r\n" +
                "		N'' AS [شرح دریافت], Snd.SanadDesc AS [شرح سند فاکتور], N'' AS [شرح سند دریافت], Snd.SanadMosalsal AS [مسلسل سند فاکتور],\r\n" +
                "		0 AS [مسلسل سند دریافت], SaleFact.[GsaleFactorMasterId], NULL AS [GDaryaftID]\r\n" +
                "	FROM dbo.View_SaleFactorMaster AS SaleFact INNER JOIN\r\n" +
                "		dbo.tblSanad AS Snd ON SaleFact.GSanadID = Snd.GSanadID OUTER APPLY\r\n" +
                "		(SELECT SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli + OtherCost_Koli2 - Discount - Discount_Koli - Discount_Koli2) AS SalePrice\r\n" +
                "			FROM SaleFactorDetail WHERE GSaleFactorMasterID = SaleFact.GSaleFactorMasterID) AS Sldtl\r\n" +
                "	WHERE (SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL)\r\n" +
                "	  AND SaleFact.SaleFactorDate BETWEEN @FromDate AND @ToDate\r\n" +
                "	  AND SaleFact.[GsaleFactorMasterId] NOT IN (SELECT [GsaleFactorMasterId] FROM #TmpSaleDaryaft)\r\n" +
                "	DROP TABLE #TmpSaleDaryaft\r\n" +
                "END";
            ExecuteCommand(strCmd);
        }

        /// <summary>
        /// Both statements use ALTER PROCEDURE, so usp_GiftKardexDelete and usp_GiftKardexInsert
        /// must already exist in the target database.
        /// </summary>
        private void GiftCard()
        {
            // Removes every kardex row of one operation, so a caller can drop all rows for that
            // operation and write them again through usp_GiftKardexInsert.
            string strCmd = "ALTER PROCEDURE [dbo].[usp_GiftKardexDelete]\r\n" +
                "(\r\n" +
                "    @GOperID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "    [GiftKardex]\r\n" +
                "WHERE\r\n" +
                "    [GOperID] = @GOperID";
            ExecuteCommand(strCmd);

            // Creates the row id with NEWID() and returns it as a one-row result; all parameters
            // are required and are stored as given, with no check on Varede, Sadere or the dates.
            strCmd = "ALTER PROCEDURE [dbo].[usp_GiftKardexInsert] (\r\n" +
                "	@CustomerGiftCardID uniqueidentifier,\r\n" +
                "	@GEshterakTypeId uniqueidentifier,\r\n" +
                "	@OperDate nvarchar(10),\r\n" +
                "	@OperTime nvarchar(5),\r\n" +
                "	@ExpireDate nvarchar(10),\r\n" +
                "	@ExpireTime nvarchar(5),\r\n" +
                "	@OperKindCode tinyint,\r\n" +
                "	@GOperID uniqueidentifier,\r\n" +
                "	@Varede int,\r\n" +
                "	@Sadere int,\r\n" +
                "	@GiftUnitPrice decimal(18, 0)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GGiftKardexID uniqueidentifier\r\n" +
                "SET @GGiftKardexID = NEWID()\r\n" +
                "INSERT INTO [GiftKardex] (\r\n" +
                "	[GGiftKardexID],\r\n" +
                "	[CustomerGiftCardID],\r\n" +
                "	[GEshterakTypeId],\r\n" +
                "	[OperDate],\r\n" +
                "	[OperTime],\r\n" +
                "	[ExpireDate],\r\n" +
                "	[ExpireTime],\r\n" +
                "	[OperKindCode],\r\n" +
                "	[GOperID],\r\n" +
                "	[Varede],\r\n" +
                "	[Sadere],\r\n" +
                "	[GiftUnitPrice]\r\n" +
                ") VALUES (\r\n" +
                "	@GGiftKardexID,\r\n" +
                "	@CustomerGiftCardID,\r\n" +
                "	@GEshterakTypeId,\r\n" +
                "	@OperDate,\r\n" +
                "	@OperTime,\r\n" +
                "	@ExpireDate,\r\n" +
                "	@ExpireTime,\r\n" +
                "	@OperKindCode,\r\n" +
                "	@GOperID,\r\n" +
                "	@Varede,\r\n" +
                "	@Sadere,\r\n" +
                "	@GiftUnitPrice\r\n" +
                ")\r\n" +
                "SELECT @GGiftKardexID AS GGiftKardexID";
            ExecuteCommand(strCmd);
        }
    }
}
