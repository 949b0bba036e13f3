/*
 * Upgrades a SQL Server database in place by sending a series of T-SQL statements, one batch per
 * ExecuteCommand call. TankhahCost adds petty-cash cost columns, backfills existing rows and
 * renumbers them, then makes numbers unique per financial year and redefines the procedures and
 * view that use those columns. OperKind seeds operation codes and rewrites the function that maps
 * a code and a record GUID to its display number. CreditParty creates a new table with its view
 * and its insert, update and delete procedures. Inside each method the order matters, because
 * later statements refer to columns or objects that earlier ones create.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Statements run in dependency order. Columns are added before the procedures and view
        /// that name them, and duplicate numbers are removed before the unique index is built. Only
        /// the IsLegal backfill depends on an earlier result; every other statement is sent whether
        /// or not the one before it succeeded.
        /// </summary>
        private void TankhahCost()
        {
            string SQLCommand;

            // TankhahDesc is nullable, so existing rows need no value when it is added.
            SQLCommand = @"ALTER TABLE dbo.TankhahCost ADD TankhahDesc nvarchar(100) NULL";
            ExecuteCommand(SQLCommand);

            // The named default of 0 lets a NOT NULL column be added to a table that already has
            // rows; every existing row starts as 0.
            SQLCommand = @"ALTER TABLE dbo.TankhahCost ADD IsLegal bit NOT NULL CONSTRAINT DF_TankhahCost_IsLegal DEFAULT 0";
            // The backfill runs only when ExecuteCommand returns true for adding the column, so
            // IsLegal is set to 1 only in the same pass that creates it.
            if (ExecuteCommand(SQLCommand))
            {
                // A cost row is marked legal when its GTankhahCostID appears as a GOperID in
                // VatOperation; all other rows keep the default 0.
                SQLCommand = @"UPDATE dbo.TankhahCost SET IsLegal = CAST(1 AS BIT) WHERE GTankhahCostID IN (SELECT GOperID FROM dbo.VatOperation)";
                ExecuteCommand(SQLCommand);
            }

            // If any financial year holds two rows with the same TankhahCostNo, every row in every
            // year is renumbered, not only the duplicates. ROW_NUMBER restarts at 1 for each
            // FinancialYear and orders by CreateDate, then the old number, then TankhahCostID as a
            // tie-breaker. RIGHT keeps the last six characters of the zero-padded number: row 7
            // becomes 000007 and row 123 becomes 000123.
            SQLCommand = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[TankhahCost] GROUP BY [FinancialYear], [TankhahCostNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE TankhahCost SET [TankhahCostNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM TankhahCost INNER JOIN (
		SELECT GTankhahCostID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY CreateDate, TankhahCostNo, TankhahCostID) AS NID
		FROM TankhahCost) AS PPT ON TankhahCost.GTankhahCostID = PPT.GTankhahCostID
END";
            ExecuteCommand(SQLCommand);

            // The unique index on number plus year cannot be built while duplicates remain, which
            // is why the renumbering runs first. With IGNORE_DUP_KEY OFF, a later insert or update
            // that repeats a number within the same year is rejected with an error rather than
            // silently skipped.
            SQLCommand = @"CREATE UNIQUE NONCLUSTERED INDEX IX_TankhahCostNo ON dbo.TankhahCost
	(
	TankhahCostNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(SQLCommand);

            // Uses the same default-0 pattern as IsLegal so the NOT NULL column can be added to
            // existing rows. No backfill follows, so every existing row reads as 0.
            SQLCommand = @"ALTER TABLE dbo.TankhahCost ADD IsDetail bit NOT NULL CONSTRAINT DF_TankhahCost_IsDetail DEFAULT 0";
            ExecuteCommand(SQLCommand);

            // The procedure creates the key itself with NEWID and returns it through the final
            // SELECT. Callers therefore read the new GTankhahCostID from a one-row result set, not
            // from an output parameter. SET NOCOUNT ON keeps row-count messages out of the
            // response. A TankhahCostNo already used in the same FinancialYear makes the insert
            // fail on IX_TankhahCostNo.
            SQLCommand = @"ALTER PROCEDURE [dbo].[usp_TankhahCostInsert] (
	@GTankhahID uniqueidentifier,
    @IsLegal bit,
    @IsDetail bit,
    @TankhahCostNo nvarchar(50),
	@TankhahDesc nvarchar(100),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@CreateDate nvarchar(10),
	@Atf int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@OkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@FinancialYear int,
    @GSanadId uniqueidentifier,
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
Declare @GTankhahCostID uniqueidentifier
Set @GTankhahCostID = NEWID()
INSERT INTO [TankhahCost] (
	[GTankhahCostID],
	[GTankhahID],
	[TankhahDesc],
	[FromDate],
	[ToDate],
	[CreateDate],
	[Atf],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
	[OkBy],
	[OkDate],
	[FinancialYear],
    [TankhahCostNo],
    [GSanadId],
    [GCompanyID],
    [IsLegal],
    [IsDetail]
) VALUES (
	@GTankhahCostID,
	@GTankhahID,
	@TankhahDesc,
	@FromDate,
	@ToDate,
	@CreateDate,
	@Atf,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
	@OkBy,
	@OkDate,
	@FinancialYear,
    @TankhahCostNo,
    @GSanadId,
    @GCompanyID,
    @IsLegal,
    @IsDetail
)
SELECT @GTankhahCostID AS GTankhahCostID";
            ExecuteCommand(SQLCommand);

            // Every listed column is overwritten on each call, so callers must pass the current
            // values of fields they do not mean to change. GCompanyID is not a parameter, so a row
            // keeps the company set at insert time. Changing TankhahCostNo to a number already
            // used in that FinancialYear is rejected by the unique index.
            SQLCommand = @"ALTER PROCEDURE [dbo].[usp_TankhahCostUpdate] (
	@GTankhahCostID uniqueidentifier,
	@GTankhahID uniqueidentifier,
    @IsLegal bit,
    @IsDetail bit,
	@TankhahDesc nvarchar(100),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@CreateDate nvarchar(10),
	@Atf int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@OkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@FinancialYear int,
    @TankhahCostNo nvarchar(50),
    @GSanadId uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[TankhahCost]
SET
	[GTankhahID] = @GTankhahID,
    [IsLegal] = @IsLegal,
    [IsDetail] = @IsDetail,
	[TankhahDesc] = @TankhahDesc,
	[FromDate] = @FromDate,
	[ToDate] = @ToDate,
	[CreateDate] = @CreateDate,
	[Atf] = @Atf,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[OkBy] = @OkBy,
	[OkDate] = @OkDate,
	[FinancialYear] = @FinancialYear,
    TankhahCostNo =@TankhahCostNo,
    GSanadId = @GSanadId
WHERE
	[GTankhahCostID] = @GTankhahCostID";
            ExecuteCommand(SQLCommand);

            // TanKhah is inner-joined, so a cost row whose GTankhahID has no matching TanKhah row
            // does not appear in the view. The document and the three user joins are outer joins,
            // so a missing match gives NULL columns. CreatedBy is read from the joined user's
            // GuCode, so it is NULL when no user matches. LastUpdatedBy and OkBy come straight
            // from the cost row.
            SQLCommand = @"ALTER VIEW [dbo].[View_TankhahCost]
AS
SELECT  Tc.TankhahCostID, Tc.GTankhahCostID, Tc.GTankhahID, Tc.FromDate, Tc.ToDate, Tc.CreateDate, Tc.Atf,
	Cr.GuCode AS CreatedBy, Tc.CreatedDate, Tc.LastUpdatedBy, Tc.LastUpdatedDate, Tc.OkBy, Tc.OkDate, Tc.FinancialYear,
	Tc.TankhahCostNo, Tc.GSanadID, dbo.tblSanad.SanadNo, Tk.TankhahName, Tk.FirstPrice, Tk.GAccID, Tk.GTafzilID,
    Tk.GTafzilID5, Tk.GTafzilID6, Tc.GCompanyID, Tc.TankhahDesc, Tc.IsLegal, Tc.IsDetail, Cr.uName AS CreatedByName,
	Lu.uName AS LastUpdatedByName, Oo.uName AS OkByName
FROM dbo.TankhahCost AS Tc INNER JOIN
    dbo.TanKhah AS Tk ON Tc.GTankhahID = Tk.GTankhahID LEFT OUTER JOIN
    dbo.tblSanad ON Tc.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN
	TUA_User AS Cr ON Cr.GuCode = Tc.CreatedBy LEFT OUTER JOIN
	TUA_User AS Lu ON Lu.GuCode = Tc.LastUpdatedBy LEFT OUTER JOIN
	TUA_User AS Oo ON Oo.GuCode = Tc.OkBy";
            ExecuteCommand(SQLCommand);
        }

        /// <summary>
        /// Each statement checks Code with IF NOT EXISTS, so running this again leaves existing
        /// rows untouched and never adds a second row for the same code.
        /// </summary>
        private void OperKind()
        {
            var SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 155) INSERT INTO OperKind (Code, Title) VALUES (155, N'بهای تمام شده انبار')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 105) INSERT INTO OperKind (Code, Title) VALUES (105, N'درخواست وجه')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 106) INSERT INTO OperKind (Code, Title) VALUES (106, N'دستور پرداخت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 107) INSERT INTO OperKind (Code, Title) VALUES (107, N'پرداخت حقوق')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 108) INSERT INTO OperKind (Code, Title) VALUES (108, N'پرداخت مساعده')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 109) INSERT INTO OperKind (Code, Title) VALUES (109, N'تسویه کارتخوان')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 117) INSERT INTO OperKind (Code, Title) VALUES (117, N'تراکنش بانک')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 119) INSERT INTO OperKind (Code, Title) VALUES (119, N'خرج چک دریافتی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 128) INSERT INTO OperKind (Code, Title) VALUES (128, N'عودت چک از مشتری')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 252) INSERT INTO OperKind (Code, Title) VALUES (252, N'استهلاک اموال')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 210) INSERT INTO OperKind (Code, Title) VALUES (210, N'انتقال وجوه')";
            ExecuteCommand(SQLCommand);

            // Unlike the plain inserts, this form also updates: if a row for code 141 already
            // exists, its Title is replaced. The text therefore ends up the same on a new or an
            // existing database. Codes 142, 143 and 202 use the same pattern.
            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 141) INSERT INTO OperKind (Code, Title) VALUES (141, N'مونتاژ و دمونتاژ')
                        ELSE UPDATE OperKind SET Title = N'مونتاژ و دمونتاژ' WHERE Code = 141";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 142) INSERT INTO OperKind (Code, Title) VALUES (142, N'ارسال کالای پیمانکاری')
                        ELSE UPDATE OperKind SET Title = N'ارسال کالای پیمانکاری' WHERE Code = 142";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 143) INSERT INTO OperKind (Code, Title) VALUES (143, N'دریافت کالای پیمانکاری')
                        ELSE UPDATE OperKind SET Title = N'دریافت کالای پیمانکاری' WHERE Code = 143";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 144) INSERT INTO OperKind (Code, Title) VALUES (144, N'فروش داخلی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 145) INSERT INTO OperKind (Code, Title) VALUES (145, N'فاکتور سرویس')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 146) INSERT INTO OperKind (Code, Title) VALUES (146, N'هزینه حواله انبار')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 147) INSERT INTO OperKind (Code, Title) VALUES (147, N'برون سپاری-ارسال کالا')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 148) INSERT INTO OperKind (Code, Title) VALUES (148, N'برون سپاری-دریافت کالا')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 151) INSERT INTO OperKind (Code, Title) VALUES (151, N'تکمیل محصول')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 111) INSERT INTO OperKind (Code, Title) VALUES (111, N'هزینه فروش')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 112) INSERT INTO OperKind (Code, Title) VALUES (112, N'پرداخت سفارشات خارجی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 113) INSERT INTO OperKind (Code, Title) VALUES (113, N'پرداخت سفارشات داخلی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 171) INSERT INTO OperKind (Code, Title) VALUES (171, N'پیش فاکتور')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 172) INSERT INTO OperKind (Code, Title) VALUES (172, N'درخواست فروش')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 173) INSERT INTO OperKind (Code, Title) VALUES (173, N'تور ویزیت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 174) INSERT INTO OperKind (Code, Title) VALUES (174, N'نحوه دریافت فاکتور فروش')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 175) INSERT INTO OperKind (Code, Title) VALUES (175, N'درخواست خرید')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 176) INSERT INTO OperKind (Code, Title) VALUES (176, N'این کوئری')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 129) INSERT INTO OperKind (Code, Title) VALUES (129, N'جابجایی اسناد دریافتی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 177) INSERT INTO OperKind (Code, Title) VALUES (177, N'عوامل فاکتور فروش')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 181) INSERT INTO OperKind (Code, Title) VALUES (181, N'خرید دارائی ثابت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 182) INSERT INTO OperKind (Code, Title) VALUES (182, N'فروش دارائی ثابت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 183) INSERT INTO OperKind (Code, Title) VALUES (183, N'اسقاط دارائی ثابت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 191) INSERT INTO OperKind (Code, Title) VALUES (191, N'جابجایی سریال کالا')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 248) INSERT INTO OperKind (Code, Title) VALUES (248, N'فرم های سازمانی')";
            ExecuteCommand(SQLCommand);

            // The codes seeded here range from 11 to 252, so all of them fit the tinyint @OperKind
            // parameter of GetOperNoByOperKind.
            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 11) INSERT INTO OperKind (Code, Title) VALUES (11, N'بونوس اول دوره')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 12) INSERT INTO OperKind (Code, Title) VALUES (12, N'محاسبه بونوس')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 13) INSERT INTO OperKind (Code, Title) VALUES (13, N'توافق تاریخ چک')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 201) INSERT INTO OperKind (Code, Title) VALUES (201, N'عیدی و پاداش')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 202) INSERT INTO OperKind (Code, Title) VALUES (202, N'بازخرید سنوات') ELSE UPDATE OperKind SET Title = N'بازخرید سنوات' WHERE Code = 202";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 203) INSERT INTO OperKind (Code, Title) VALUES (203, N'مالیات دارائی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 204) INSERT INTO OperKind (Code, Title) VALUES (204, N'بازخرید مرخصی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 221) INSERT INTO OperKind (Code, Title) VALUES (221, N'نامه وارده')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 222) INSERT INTO OperKind (Code, Title) VALUES (222, N'نامه صادره')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 223) INSERT INTO OperKind (Code, Title) VALUES (223, N'نامه داخلی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 224) INSERT INTO OperKind (Code, Title) VALUES (224, N'پیش نویس نامه')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 225) INSERT INTO OperKind (Code, Title) VALUES (225, N'درخواست مرخصی')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 226) INSERT INTO OperKind (Code, Title) VALUES (226, N'درخواست ماموریت')";
            ExecuteCommand(SQLCommand);

            SQLCommand = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Language] WHERE [LanguageID] = 2)
INSERT INTO [dbo].[Language] ([LanguageID], [LanguageName], [LanguageDirection], [GLanguageID], [GCompanyID])
     VALUES (2, N'انگلیسی', 'LTR', 'F194469A-814A-48E9-B05A-C1C47A3D5A03', NULL)";
            ExecuteCommand(SQLCommand);

            // ALTER requires the function to exist already. The CASE chooses the table that stores
            // the operation's header and returns its number for the row with GUID @GOperId. A code
            // with no WHEN branch, or a GUID with no matching row, gives NULL. For example, kind
            // 117 with a BankTrans GUID returns that row's BankTransNo. The kinds that share
            // TransChkdMaster also match its OperKind column, so a GUID saved under another
            // transfer kind returns NULL. Kinds 131 and 161 both read SaleFactorMaster.
            SQLCommand = @"ALTER FUNCTION [dbo].[GetOperNoByOperKind]
(
	@OperKind tinyint,
	@OperId int,
	@GOperId uniqueidentifier
)
RETURNS Nvarchar(10)
AS
BEGIN
	DECLARE @ReturnValue Nvarchar(10)
	SET @ReturnValue = CASE @OperKind
		WHEN 100 THEN (SELECT TOP 1 DaryaftNo FROM tblDaryaft WHERE GDaryaftID = @GOperId)
		WHEN 101 THEN (SELECT TOP 1 PardakhtNo FROM tblPardakht WHERE GPardakhtID = @GOperId)
		WHEN 102 THEN (SELECT TOP 1 TankhahCostNo FROM TankhahCost WHERE GTankhahCostID = @GOperId)
		WHEN 103 THEN (SELECT TOP 1 PassID FROM tblChkpPass WHERE GPassID = @GOperId)
		WHEN 104 THEN (SELECT TOP 1 EbtalID FROM tblChkpEbtal WHERE GEbtalID = @GOperId)
		WHEN 109 THEN (SELECT TOP 1 TasvNo FROM TasvKartkhan WHERE GTasvID = @GOperId)
		WHEN 110 THEN (SELECT TOP 1 SanadNo FROM tblSanad WHERE GSanadID = @GOperId)
		WHEN 117 THEN (SELECT TOP 1 BankTransNo FROM BankTrans WHERE GBankTransID = @GOperId)
		WHEN 120 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 121 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 122 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 124 THEN (SELECT TOP 1 BankToCashID FROM tblBankToCashChkp WHERE GSerialID = @GOperId)
		WHEN 125 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 126 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 127 THEN (SELECT TOP 1 TransChkdNo FROM TransChkdMaster WHERE GTransChkdMasterId = @GOperId AND OperKind = @OperKind)
		WHEN 130 THEN (SELECT TOP 1 BuyFactureNo FROM BuyFacture WHERE GBuyFactureID = @GOperId)
		WHEN 131 THEN (SELECT TOP 1 SaleFactorNo FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GOperId)
		WHEN 133 THEN (SELECT TOP 1 ReceiptStockNo FROM tblReceiptStock WHERE GReceiptStockID = @GOperId)
		WHEN 134 THEN (SELECT TOP 1 OrderStockNo FROM tblOrderStock WHERE GOrderStockID = @GOperId)
		WHEN 135 THEN (SELECT TOP 1 TransferNo FROM tblTransfer WHERE GTransferID = @GOperId)
		WHEN 136 THEN (SELECT TOP 1 StockInventoryBalancingNo FROM StockInventoryBalancing WHERE GStockInventoryBalancingID = @GOperId)
		WHEN 137 THEN (SELECT TOP 1 SaleReturnFactorNo FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GOperId)
		WHEN 150 THEN (SELECT TOP 1 ProductionNo FROM Production WHERE GProductionId = @GOperId)
		WHEN 161 THEN (SELECT TOP 1 SaleFactorNo FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GOperId)
	END
	RETURN @ReturnValue
END";
            ExecuteCommand(SQLCommand);
        }

        /// <summary>
        /// Every statement here uses CREATE, so the objects must not exist before the method runs.
        /// The table is created first because the view and procedures refer to it. Each object is
        /// sent as its own batch because SQL Server requires CREATE VIEW and CREATE PROCEDURE to be
        /// the first statement in a batch.
        /// </summary>
        private void CreditParty()
        {
            // Each row has two keys. The identity CreditPartyID is the clustered primary key.
            // GCreditPartyID, filled by NEWID and kept unique, is the key the procedures use.
            // FirstPrice is decimal(18,0), so it holds whole amounts only and defaults to 0.
            var SQLCommand = @"CREATE TABLE [dbo].[CreditParty]
(
    [CreditPartyID] [int] IDENTITY(1,1) NOT NULL,
    [CreditPartyName] [nvarchar](50) NOT NULL,
    [FirstPrice] [decimal](18,0) NULL CONSTRAINT [DF_CreditParty_FirstPrice] DEFAULT ((0)),
    [GCreditPartyID] [uniqueidentifier] ROWGUIDCOL NOT NULL
        CONSTRAINT [DF_CreditParty_GCreditPartyID] DEFAULT (NEWID()),
    [GCompanyID] [uniqueidentifier] NULL,
    [GAccID] [uniqueidentifier] NULL,
    [GTafzilID] [uniqueidentifier] NULL,
    [GTafzilID5] [uniqueidentifier] NULL,
    [GTafzilID6] [uniqueidentifier] NULL,
    CONSTRAINT [PK_CreditParty] PRIMARY KEY CLUSTERED ([CreditPartyID] ASC),
    CONSTRAINT [UQ_CreditParty_GCreditPartyID] UNIQUE NONCLUSTERED ([GCreditPartyID])
);";
            ExecuteCommand(SQLCommand);

            // tblCoding is inner-joined on GAccID, so a party with a NULL or unmatched account
            // does not appear. The three subdetail joins are outer joins, so an unset level shows
            // NULL codes and names.
            SQLCommand = @"CREATE VIEW [dbo].[View_CreditParty]
AS
SELECT tn.CreditPartyID, tn.GCreditPartyID, tn.CreditPartyName, tn.FirstPrice, tn.GCompanyID, tn.GAccID, Cd.AccCode, Cd.AccName, tn.GTafzilID,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName, tn.GTafzilID5, Sdtl5.SubDetailCode AS TafzilCode5,
	Sdtl5.SubDetailName AS TafzilName5, tn.GTafzilID6, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6
FROM dbo.CreditParty AS tn INNER JOIN dbo.tblCoding AS Cd ON tn.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON tn.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON tn.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = tn.GTafzilID6";
            ExecuteCommand(SQLCommand);

            // As with the petty-cash insert, the GUID is created inside the procedure and returned
            // through a one-row SELECT. CreditPartyID is left to the identity column.
            SQLCommand = @"CREATE PROCEDURE [dbo].[usp_CreditPartyInsert]
    @CreditPartyName nvarchar(50),
    @FirstPrice decimal(18,0),
    @GAccID uniqueidentifier,
    @GTafzilID uniqueidentifier,
    @GTafzilID5 uniqueidentifier,
    @GTafzilID6 uniqueidentifier,
    @GCompanyID uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @GCreditPartyID uniqueidentifier = NEWID();
    INSERT INTO [dbo].[CreditParty]
        ([GCreditPartyID], [CreditPartyName], [FirstPrice], [GAccID],
         [GTafzilID], [GTafzilID5], [GTafzilID6], [GCompanyID])
    VALUES
        (@GCreditPartyID, @CreditPartyName, @FirstPrice, @GAccID,
         NULLIF(@GTafzilID, '00000000-0000-0000-0000-000000000000'),
         NULLIF(@GTafzilID5, '00000000-0000-0000-0000-000000000000'),
         NULLIF(@GTafzilID6, '00000000-0000-0000-0000-000000000000'),
         @GCompanyID);
    SELECT @GCreditPartyID AS GCreditPartyID;
END";
            ExecuteCommand(SQLCommand);

            // All editable fields are overwritten on each call. GCompanyID and CreditPartyID are
            // not parameters, so they keep their values from insert time. An unknown
            // GCreditPartyID updates no rows and raises no error.
            SQLCommand = @"CREATE PROCEDURE [dbo].[usp_CreditPartyUpdate]
    @GCreditPartyID uniqueidentifier,
    @CreditPartyName nvarchar(50),
    @FirstPrice decimal(18,0),
    @GAccID uniqueidentifier,
    @GTafzilID uniqueidentifier,
    @GTafzilID5 uniqueidentifier,
    @GTafzilID6 uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[CreditParty]
    SET [CreditPartyName] = @CreditPartyName,
        [FirstPrice] = @FirstPrice,
        [GAccID] = @GAccID,
        [GTafzilID] = NULLIF(@GTafzilID, '00000000-0000-0000-0000-000000000000'),
        [GTafzilID5] = NULLIF(@GTafzilID5, '00000000-0000-0000-0000-000000000000'),
        [GTafzilID6] = NULLIF(@GTafzilID6, '00000000-0000-0000-0000-000000000000')
    WHERE [GCreditPartyID] = @GCreditPartyID;
END";
            ExecuteCommand(SQLCommand);

            // Deletes by GUID; a GUID that matches no row deletes nothing and raises no error.
            SQLCommand = @"CREATE PROCEDURE [dbo].[usp_CreditPartyDelete]
    @GCreditPartyID uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[CreditParty] WHERE [GCreditPartyID] = @GCreditPartyID;
END";
            ExecuteCommand(SQLCommand);
        }
    }
}
