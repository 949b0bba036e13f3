/*
 * Brings three parts of the database schema up to date by running one SQL batch at a time through
 * ExecuteCommand: the TankhahCost table and the procedures and view built on it, the OperKind
 * lookup rows and the function that maps an operation kind to its document number, and a new
 * CreditParty table with its view and procedures. Inside each method the order matters: columns
 * are added before the numbering fix, the unique index, the procedures and the view that depend on
 * them. Only the IsLegal backfill looks at a result from ExecuteCommand; every other batch is
 * fired whatever the earlier ones returned.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Methods

        /// <summary>
        /// Adds the TankhahDesc, IsLegal and IsDetail columns, backfills IsLegal, makes
        /// TankhahCostNo unique per FinancialYear and then redefines the insert and update
        /// procedures and the view to carry the new columns. The procedures and view name these
        /// columns, so they are altered only after the ALTER TABLE steps have run.
        /// </summary>
        private void TankhahCost()
        {
            // Nullable and added with no default, so existing rows get NULL in TankhahDesc and the
            // insert procedure stores whatever description the caller passes.
            string strCommandText = "ALTER TABLE dbo.TankhahCost ADD TankhahDesc nvarchar(100) NULL";
            ExecuteCommand(strCommandText);

            // The NOT NULL column needs the named DEFAULT 0 so that SQL Server can fill it for the
            // rows that already exist.
            strCommandText = "ALTER TABLE dbo.TankhahCost ADD IsLegal bit NOT NULL CONSTRAINT DF_TankhahCost_IsLegal DEFAULT 0";

            // The backfill runs only when ExecuteCommand returns true for this ADD, which ties it
            // to the pass that actually adds the column rather than to every run of this method.
            if (ExecuteCommand(strCommandText))
            {
                // Marks as IsLegal every cost row whose GTankhahCostID appears as a GOperID in
                // VatOperation; all other rows keep the default 0.
                strCommandText = "UPDATE dbo.TankhahCost SET IsLegal = CAST(1 AS BIT) WHERE GTankhahCostID IN (SELECT GOperID FROM dbo.VatOperation)";
                ExecuteCommand(strCommandText);
            }

            // Renumbers only when at least one (FinancialYear, TankhahCostNo) pair is duplicated,
            // but then every row in every year is renumbered, not just the duplicates. ROW_NUMBER
            // restarts at 1 for each FinancialYear and follows CreateDate, then the old number,
            // then TankhahCostID. The value is zero-padded and RIGHT keeps the last six
            // characters, so row 7 becomes '000007' and row 1234567 would become '234567'. This
            // has to run before the unique index below, because SQL Server refuses to build a
            // unique index over duplicate keys.
            strCommandText = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[TankhahCost] GROUP BY [FinancialYear], [TankhahCostNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE TankhahCost SET [TankhahCostNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM TankhahCost INNER JOIN (
		SELECT GTankhahCostID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY CreateDate, TankhahCostNo, TankhahCostID) AS NID
		FROM TankhahCost) AS PPT ON TankhahCost.GTankhahCostID = PPT.GTankhahCostID
END";
            ExecuteCommand(strCommandText);

            // From here on, the insert and update procedures fail when a number is reused within
            // the same FinancialYear. IGNORE_DUP_KEY = OFF makes such a write an error instead of
            // silently dropping the row.
            strCommandText = @"CREATE UNIQUE NONCLUSTERED INDEX IX_TankhahCostNo ON dbo.TankhahCost
	(
	TankhahCostNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(strCommandText);

            // Works like IsLegal: existing rows get 0 from the named default. There is no backfill
            // step for this column.
            strCommandText = "ALTER TABLE dbo.TankhahCost ADD IsDetail bit NOT NULL CONSTRAINT DF_TankhahCost_IsDetail DEFAULT 0";
            ExecuteCommand(strCommandText);

            // GTankhahCostID is generated here with NEWID() and returned as a one-row result set,
            // so callers must read that result to learn the key of the new row. SET NOCOUNT ON
            // suppresses the row-count message, so that result set is the only output.
            strCommandText = @"ALTER PROCEDURE [dbo].[usp_TankhahCostInsert] (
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
            ExecuteCommand(strCommandText);

            // Overwrites every column except GCompanyID, which stays as it was set at insert time.
            // The row is matched on GTankhahCostID, so an unknown id updates nothing and raises no
            // error. A TankhahCostNo already used in the same FinancialYear is rejected by
            // IX_TankhahCostNo.
            strCommandText = @"ALTER PROCEDURE [dbo].[usp_TankhahCostUpdate] (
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
            ExecuteCommand(strCommandText);

            // The INNER JOIN to TanKhah drops cost rows that have no matching GTankhahID. The LEFT
            // JOINs keep rows with no voucher or no matching user and give NULL for those columns.
            // CreatedBy is taken from Cr.GuCode, not from Tc.CreatedBy, so it reads NULL whenever
            // the creating user is not found in TUA_User. LastUpdatedBy and OkBy are exposed as
            // the raw ids, with the names alongside.
            strCommandText = @"ALTER VIEW [dbo].[View_TankhahCost]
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
            ExecuteCommand(strCommandText);
        }

        /// <summary>
        /// Seeds the OperKind lookup table, adds a Language row and redefines GetOperNoByOperKind.
        /// Each seed batch checks for its Code first, so rerunning the method does not add
        /// duplicate rows.
        /// </summary>
        private void OperKind()
        {
            // The IF NOT EXISTS guard inserts a row only when the Code is missing; an existing row
            // keeps its current Title even if that Title differs from the text here.
            string strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 155) INSERT INTO OperKind (Code, Title) VALUES (155, N'بهای تمام شده انبار')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 105) INSERT INTO OperKind (Code, Title) VALUES (105, N'درخواست وجه')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 106) INSERT INTO OperKind (Code, Title) VALUES (106, N'دستور پرداخت')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 107) INSERT INTO OperKind (Code, Title) VALUES (107, N'پرداخت حقوق')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 108) INSERT INTO OperKind (Code, Title) VALUES (108, N'پرداخت مساعده')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 109) INSERT INTO OperKind (Code, Title) VALUES (109, N'تسویه کارتخوان')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 117) INSERT INTO OperKind (Code, Title) VALUES (117, N'تراکنش بانک')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 119) INSERT INTO OperKind (Code, Title) VALUES (119, N'خرج چک دریافتی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 128) INSERT INTO OperKind (Code, Title) VALUES (128, N'عودت چک از مشتری')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 252) INSERT INTO OperKind (Code, Title) VALUES (252, N'استهلاک اموال')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 210) INSERT INTO OperKind (Code, Title) VALUES (210, N'انتقال وجوه')";
            ExecuteCommand(strCommandText);

            // This statement and those for codes 142, 143 and 202 add an ELSE UPDATE, so when the
            // Code already exists its Title is overwritten with this text rather than left alone.
            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 141) INSERT INTO OperKind (Code, Title) VALUES (141, N'مونتاژ و دمونتاژ')
                        ELSE UPDATE OperKind SET Title = N'مونتاژ و دمونتاژ' WHERE Code = 141";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 142) INSERT INTO OperKind (Code, Title) VALUES (142, N'ارسال کالای پیمانکاری')
                        ELSE UPDATE OperKind SET Title = N'ارسال کالای پیمانکاری' WHERE Code = 142";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 143) INSERT INTO OperKind (Code, Title) VALUES (143, N'دریافت کالای پیمانکاری')
                        ELSE UPDATE OperKind SET Title = N'دریافت کالای پیمانکاری' WHERE Code = 143";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 144) INSERT INTO OperKind (Code, Title) VALUES (144, N'فروش داخلی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 145) INSERT INTO OperKind (Code, Title) VALUES (145, N'فاکتور سرویس')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 146) INSERT INTO OperKind (Code, Title) VALUES (146, N'هزینه حواله انبار')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 147) INSERT INTO OperKind (Code, Title) VALUES (147, N'برون سپاری-ارسال کالا')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 148) INSERT INTO OperKind (Code, Title) VALUES (148, N'برون سپاری-دریافت کالا')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 151) INSERT INTO OperKind (Code, Title) VALUES (151, N'تکمیل محصول')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 111) INSERT INTO OperKind (Code, Title) VALUES (111, N'هزینه فروش')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 112) INSERT INTO OperKind (Code, Title) VALUES (112, N'پرداخت سفارشات خارجی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 113) INSERT INTO OperKind (Code, Title) VALUES (113, N'پرداخت سفارشات داخلی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 171) INSERT INTO OperKind (Code, Title) VALUES (171, N'پیش فاکتور')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 172) INSERT INTO OperKind (Code, Title) VALUES (172, N'درخواست فروش')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 173) INSERT INTO OperKind (Code, Title) VALUES (173, N'تور ویزیت')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 174) INSERT INTO OperKind (Code, Title) VALUES (174, N'نحوه دریافت فاکتور فروش')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 175) INSERT INTO OperKind (Code, Title) VALUES (175, N'درخواست خرید')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 176) INSERT INTO OperKind (Code, Title) VALUES (176, N'این کوئری')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 129) INSERT INTO OperKind (Code, Title) VALUES (129, N'جابجایی اسناد دریافتی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 177) INSERT INTO OperKind (Code, Title) VALUES (177, N'عوامل فاکتور فروش')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 181) INSERT INTO OperKind (Code, Title) VALUES (181, N'خرید دارائی ثابت')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 182) INSERT INTO OperKind (Code, Title) VALUES (182, N'فروش دارائی ثابت')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 183) INSERT INTO OperKind (Code, Title) VALUES (183, N'اسقاط دارائی ثابت')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 191) INSERT INTO OperKind (Code, Title) VALUES (191, N'جابجایی سریال کالا')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 248) INSERT INTO OperKind (Code, Title) VALUES (248, N'فرم های سازمانی')";
            ExecuteCommand(strCommandText);

            // The seeded codes are not sorted or grouped, and their order carries no meaning. Each
            // statement stands alone because it checks only its own Code.
            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 11) INSERT INTO OperKind (Code, Title) VALUES (11, N'بونوس اول دوره')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 12) INSERT INTO OperKind (Code, Title) VALUES (12, N'محاسبه بونوس')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 13) INSERT INTO OperKind (Code, Title) VALUES (13, N'توافق تاریخ چک')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 201) INSERT INTO OperKind (Code, Title) VALUES (201, N'عیدی و پاداش')";
            ExecuteCommand(strCommandText);

            // Same insert-or-retitle pattern as code 141, written on a single line.
            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 202) INSERT INTO OperKind (Code, Title) VALUES (202, N'بازخرید سنوات') ELSE UPDATE OperKind SET Title = N'بازخرید سنوات' WHERE Code = 202";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 203) INSERT INTO OperKind (Code, Title) VALUES (203, N'مالیات دارائی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 204) INSERT INTO OperKind (Code, Title) VALUES (204, N'بازخرید مرخصی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 221) INSERT INTO OperKind (Code, Title) VALUES (221, N'نامه وارده')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 222) INSERT INTO OperKind (Code, Title) VALUES (222, N'نامه صادره')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 223) INSERT INTO OperKind (Code, Title) VALUES (223, N'نامه داخلی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 224) INSERT INTO OperKind (Code, Title) VALUES (224, N'پیش نویس نامه')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 225) INSERT INTO OperKind (Code, Title) VALUES (225, N'درخواست مرخصی')";
            ExecuteCommand(strCommandText);

            strCommandText = @"IF NOT EXISTS (SELECT * FROM OperKind WHERE Code = 226) INSERT INTO OperKind (Code, Title) VALUES (226, N'درخواست ماموریت')";
            ExecuteCommand(strCommandText);

            // Inserts language 2 with a fixed GLanguageID, left-to-right direction and no company,
            // only when LanguageID 2 is missing; an existing row is not updated.
            strCommandText = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Language] WHERE [LanguageID] = 2)
INSERT INTO [dbo].[Language] ([LanguageID], [LanguageName], [LanguageDirection], [GLanguageID], [GCompanyID])
     VALUES (2, N'انگلیسی', 'LTR', 'F194469A-814A-48E9-B05A-C1C47A3D5A03', NULL)";
            ExecuteCommand(strCommandText);

            // Maps an operation kind and that operation's GUID to its document number by looking
            // up the table for that kind. A kind not listed in the CASE, or a GUID with no
            // matching row, returns NULL. Kinds 131 and 161 both read SaleFactorMaster. Kinds 120
            // to 127, except 123 and 124, read TransChkdMaster and also filter on its OperKind
            // column, since several kinds share that table. @OperKind is a tinyint, so a kind must
            // lie between 0 and 255. The result is declared Nvarchar(10), so numeric columns are
            // converted to text on the way out.
            strCommandText = @"ALTER FUNCTION [dbo].[GetOperNoByOperKind]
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
            ExecuteCommand(strCommandText);
        }

        /// <summary>
        /// Creates the CreditParty table, its view and its insert, update and delete procedures.
        /// Every statement is a plain CREATE with no existence check, and the view and procedures
        /// depend on the table, so the table batch runs first.
        /// </summary>
        private void CreditParty()
        {
            // CreditPartyID is the clustered identity key. GCreditPartyID is the GUID that the
            // procedures use to find a row; it is unique and defaults to NEWID(). FirstPrice
            // defaults to 0 only when the column is left out of an INSERT; an explicit NULL is
            // still stored as NULL.
            string strCommandText = @"CREATE TABLE [dbo].[CreditParty]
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
            ExecuteCommand(strCommandText);

            // The INNER JOIN to tblCoding hides any party whose GAccID has no match there,
            // including a NULL GAccID. Each of the three detail ids is joined separately to
            // tblSubDetailGroup through a LEFT JOIN, so a missing detail gives NULL code and name
            // columns instead of dropping the row.
            strCommandText = @"CREATE VIEW [dbo].[View_CreditParty]
AS
SELECT tn.CreditPartyID, tn.GCreditPartyID, tn.CreditPartyName, tn.FirstPrice, tn.GCompanyID, tn.GAccID, Cd.AccCode, Cd.AccName, tn.GTafzilID,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName, tn.GTafzilID5, Sdtl5.SubDetailCode AS TafzilCode5,
	Sdtl5.SubDetailName AS TafzilName5, tn.GTafzilID6, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6
FROM dbo.CreditParty AS tn INNER JOIN dbo.tblCoding AS Cd ON tn.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON tn.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON tn.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = tn.GTafzilID6";
            ExecuteCommand(strCommandText);

            // Generates GCreditPartyID itself and returns it as a one-row result set. Any of the
            // three detail ids passed as the all-zero GUID is stored as NULL through NULLIF.
            strCommandText = @"CREATE PROCEDURE [dbo].[usp_CreditPartyInsert]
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
            ExecuteCommand(strCommandText);

            // Applies the same NULLIF mapping to the detail ids as the insert procedure.
            // GCompanyID is left untouched. Updating by an unknown GCreditPartyID changes no rows
            // and raises no error.
            strCommandText = @"CREATE PROCEDURE [dbo].[usp_CreditPartyUpdate]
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
            ExecuteCommand(strCommandText);

            // Deletes by GUID; an id that matches nothing leaves the table unchanged and is not
            // reported as an error.
            strCommandText = @"CREATE PROCEDURE [dbo].[usp_CreditPartyDelete]
    @GCreditPartyID uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[CreditParty] WHERE [GCreditPartyID] = @GCreditPartyID;
END";
            ExecuteCommand(strCommandText);
        }



        #endregion
    }
}
