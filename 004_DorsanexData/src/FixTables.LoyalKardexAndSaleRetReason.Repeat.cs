/*
 * Adds and reshapes database objects through ExecuteCommand, one SQL batch per call, across three
 * areas: sale return reasons, the loyalty card ledger, and supplementary (Takmil) fields. A fourth
 * method rewrites province codes and names. Some steps are guarded by the bool that ExecuteCommand
 * returns, so that follow-up data work runs only after its schema change has gone through. In
 * LoyalKardex the order is fixed: columns are added, TotalPrice is backfilled, the table is
 * rebuilt into its new layout, and then the procedures that depend on that layout are altered.
 * Alter_Takmil adds the OperKindCodes column and fills it before the procedures that read and
 * write it are altered.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
	    /// <summary>
	    /// Creates the return-reason table and its insert and update procedures; because these are
	    /// CREATE statements, they succeed only on a database where the objects do not yet exist.
	    /// </summary>
	    private void SaleRetReason()
	    {
            var sql = @"CREATE TABLE [dbo].[SaleRetReason](
	[GSaleRetReasonId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleRetReasonId] [int] IDENTITY(1,1) NOT NULL,
	[SaleRetReasonCode] [nvarchar](5) NOT NULL,
	[SaleRetReasonName] [nvarchar](500) NOT NULL
 CONSTRAINT [PK_SaleRetReason] PRIMARY KEY CLUSTERED
(
	[GSaleRetReasonId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The NEWID default covers rows inserted without going through
            // usp_SaleRetReasonInsert, which supplies its own GUID.
            sql = @"ALTER TABLE [dbo].[SaleRetReason] ADD  CONSTRAINT [DF_SaleRetReason_GSaleRetReasonId]  DEFAULT (newid()) FOR [GSaleRetReasonId]";
            ExecuteCommand(sql);

            // The procedure generates the row GUID itself and returns it as a one-row result set,
            // so callers read the new key from the query result rather than from an output
            // parameter.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleRetReasonInsert]
(
    @SaleRetReasonCode nvarchar(5),
    @SaleRetReasonName nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @GSaleRetReasonID uniqueidentifier
SET @GSaleRetReasonID = NEWID()
INSERT INTO [SaleRetReason] (
    [GSaleRetReasonID],
    [SaleRetReasonCode],
    [SaleRetReasonName]
) VALUES (
    @GSaleRetReasonID,
    @SaleRetReasonCode,
    @SaleRetReasonName
)
SELECT @GSaleRetReasonID AS GSaleRetReasonId";
            ExecuteCommand(sql);

            // Rows are located by GSaleRetReasonId alone, and the code and name are overwritten
            // together.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleRetReasonUpdate]
(
    @GSaleRetReasonId uniqueidentifier,
    @SaleRetReasonCode nvarchar(5),
    @SaleRetReasonName nvarchar(500)
)
AS
SET NOCOUNT ON
UPDATE
    [SaleRetReason]
SET
    [SaleRetReasonCode] = @SaleRetReasonCode,
    [SaleRetReasonName] = @SaleRetReasonName
WHERE
    [GSaleRetReasonId] = @GSaleRetReasonId";
            ExecuteCommand(sql);
	    }

        /// <summary>
        /// Builds the ledger in its early layout, upgrades it step by step, and, when the old
        /// LoyalUnitPrice layout is still present, rebuilds it into the split-price layout before
        /// altering the procedures that use the new columns.
        /// </summary>
        private void LoyalKardex()
	    {
            var sql = @"CREATE TABLE [dbo].[LoyalKardex]
(
    [LoyalKardexID] [int] IDENTITY(1,1) NOT NULL,
    [GLoyalKardexID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
    [CustomerLoyalCardID] [uniqueidentifier] NOT NULL,
    [GEshterakTypeId] [uniqueidentifier] NOT NULL,
    [OperDate] [nvarchar](10) NOT NULL,
    [OperTime] [nvarchar](5) NOT NULL,
    [ExpireDate] [nvarchar](10) NULL,
    [ExpireTime] [nvarchar](5) NULL,
    [OperKindCode] [tinyint] NOT NULL,
    [GOperID] [uniqueidentifier] NOT NULL,
    [Varede] [int] NOT NULL,
    [Sadere] [int] NOT NULL,
    [LoyalUnitPrice] [decimal](18, 0) NOT NULL,
    CONSTRAINT [PK_LoyalKardex] PRIMARY KEY CLUSTERED
(
    [GLoyalKardexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[LoyalKardex] ADD CONSTRAINT [DF_LoyalKardex_GLoyalKardexID] DEFAULT (newid()) FOR [GLoyalKardexID]";
            ExecuteCommand(sql);	        

            // Widens the unit price to decimal(25, 8) and adds the bonus-type and status columns,
            // all in a single batch.
            sql = @"ALTER TABLE dbo.LoyalKardex ALTER COLUMN LoyalUnitPrice decimal(25, 8) NOT NULL
ALTER TABLE dbo.LoyalKardex ADD FinancialYear int NOT NULL CONSTRAINT DF_LoyalKardex_FinancialYear DEFAULT 1401
ALTER TABLE dbo.LoyalKardex ADD KalaBonusTypeCode tinyint NOT NULL CONSTRAINT DF_LoyalKardex_KalaBonusTypeCode DEFAULT 0
ALTER TABLE dbo.LoyalKardex ADD LoyalKardexStatusCode tinyint NOT NULL CONSTRAINT DF_LoyalKardex_LoyalKardexStatusCode DEFAULT 1";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.LoyalKardex ADD FromDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_FromDate DEFAULT '1403/01/01'
ALTER TABLE dbo.LoyalKardex ADD ToDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_ToDate DEFAULT '1403/01/01'";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.LoyalKardex ADD TotalPrice decimal(25, 8) NOT NULL CONSTRAINT DF_LoyalKardex_TotalPrice DEFAULT 0";
            // The backfill runs only when this ALTER reports success, so rows are recomputed just
            // once, at the moment the column first appears.
            if (ExecuteCommand(sql))
            {
                // The total is the unit price multiplied by Varede minus Sadere;
                // for example, LoyalUnitPrice 5000 with Varede 2 and Sadere 0 gives TotalPrice
                // 10000.
                sql = @"UPDATE dbo.LoyalKardex SET TotalPrice = LoyalUnitPrice * (Varede - Sadere)";
                ExecuteCommand(sql);
            }

            sql = @"ALTER TABLE dbo.LoyalKardex ADD CalcDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_CalcDate DEFAULT '1403/01/01'";
            ExecuteCommand(sql);

            // The probe succeeds only while LoyalUnitPrice exists, and the rebuilt table has no
            // such column, so the migration block below runs only against the old layout.
            // Existing rows are copied to LoyalKardex_Tmp first, because the original table is
            // dropped before being recreated and its data would otherwise be lost. If the copy
            // fails, for example because LoyalKardex_Tmp is left from an earlier run, the live
            // table is neither dropped nor rebuilt.
            sql = @"SELECT LoyalUnitPrice FROM [LoyalKardex]";
            if (ExecuteCommand(sql) && ExecuteCommand(@"SELECT * INTO [LoyalKardex_Tmp] FROM [LoyalKardex]"))
            {
                sql = @"DROP TABLE [dbo].[LoyalKardex]";
                ExecuteCommand(sql);
                // The new layout widens LoyalKardexID to bigint, makes GEshterakTypeId and GOperID
                // nullable, and replaces the quantity columns with LoyalCount plus separate
                // loyalty and wallet amounts for incoming (Varede) and outgoing (Sadere).
                sql = @"CREATE TABLE [dbo].[LoyalKardex](
	[LoyalKardexID] [bigint] IDENTITY(1,1) NOT NULL,
	[GLoyalKardexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[CustomerLoyalCardID] [uniqueidentifier] NOT NULL,
	[GEshterakTypeId] [uniqueidentifier] NULL,
	[OperDate] [nvarchar](10) NOT NULL,
	[OperTime] [nvarchar](5) NOT NULL,
	[ExpireDate] [nvarchar](10) NULL,
	[ExpireTime] [nvarchar](5) NULL,
	[OperKindCode] [tinyint] NOT NULL,
	[GOperID] [uniqueidentifier] NULL,
	[LoyalCount] [int] NOT NULL,
	[LoyalPriceVarede] [decimal](25, 8) NOT NULL,
	[LoyalPriceSadere] [decimal](25, 8) NOT NULL,
	[WalletPriceVarede] [decimal](25, 8) NOT NULL,
	[WalletPriceSadere] [decimal](25, 8) NOT NULL,
	[KalaBonusTypeCode] [tinyint] NOT NULL,
	[LoyalKardexStatusCode] [tinyint] NOT NULL,
	[FromDate] [nvarchar](10) NOT NULL,
	[ToDate] [nvarchar](10) NOT NULL,
	[TotalPrice] [decimal](25, 8) NOT NULL,
	[CalcDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_LoyalKardex] PRIMARY KEY CLUSTERED
(
	[GLoyalKardexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
                ExecuteCommand(sql);

                // The defaults let inserts leave out the counts, amounts and date-range columns;
                // OperKindCode falls back to 11 and LoyalCount to 1.
                sql = @"ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_GLoyalKardexID]  DEFAULT (newid()) FOR [GLoyalKardexID]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_FinancialYear]  DEFAULT (1403) FOR [FinancialYear]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalOperKindCode]  DEFAULT (11) FOR [OperKindCode]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalCount]  DEFAULT (1) FOR [LoyalCount]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceVarede]  DEFAULT (0) FOR [LoyalPriceVarede]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceSadere]  DEFAULT (0) FOR [LoyalPriceSadere]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_WalletPriceVarede]  DEFAULT (0) FOR [WalletPriceVarede]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceSadere1]  DEFAULT (0) FOR [WalletPriceSadere]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_KalaBonusTypeCode]  DEFAULT (0) FOR [KalaBonusTypeCode]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_FromDate]  DEFAULT ('1403/01/01') FOR [FromDate]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_ToDate]  DEFAULT ('1403/01/01') FOR [ToDate]
ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_TotalPrice]  DEFAULT (0) FOR [TotalPrice]";
                ExecuteCommand(sql);
                
                // GLoyalKardexID is copied over, so each row keeps its GUID key, while
                // LoyalKardexID is left out and is renumbered by the identity. The count and all
                // four amounts start at fixed values and are derived from TotalPrice in the next
                // step.
                sql = @"INSERT INTO [dbo].[LoyalKardex]
(
	 [GLoyalKardexID]
	,[FinancialYear]
	,[CustomerLoyalCardID]
	,[GEshterakTypeId]
	,[OperDate]
	,[OperTime]
	,[ExpireDate]
	,[ExpireTime]
	,[OperKindCode]
	,[GOperID]
	,[LoyalCount]
	,[LoyalPriceVarede]
	,[LoyalPriceSadere]
	,[WalletPriceVarede]
	,[WalletPriceSadere]
	,[KalaBonusTypeCode]
	,[LoyalKardexStatusCode]
	,[FromDate]
	,[ToDate]
	,[TotalPrice]
	,[CalcDate]
)
SELECT [GLoyalKardexID]
	,[FinancialYear]
	,[CustomerLoyalCardID]
	,[GEshterakTypeId]
	,[OperDate]
	,[OperTime]
	,[ExpireDate]
	,[ExpireTime]
	,[OperKindCode]
	,[GOperID]
	,1 AS [LoyalCount]
	,0 AS [LoyalPriceVarede]
	,0 AS [LoyalPriceSadere]
	,0 AS [WalletPriceVarede]
	,0 AS [WalletPriceSadere]
	,[KalaBonusTypeCode]
	,[LoyalKardexStatusCode]
	,[FromDate]
	,[ToDate]
	,[TotalPrice]
	,[CalcDate]
FROM [LoyalKardex_Tmp]";
                ExecuteCommand(sql);

                // The sign of TotalPrice decides which side gets the amount: 10000 becomes
                // LoyalPriceVarede 10000, while -3000 becomes LoyalPriceSadere 3000. A zero total
                // leaves both amounts at 0.
                sql = @"UPDATE [dbo].[LoyalKardex] SET LoyalPriceVarede = TotalPrice, LoyalCount = 1 WHERE TotalPrice > 0
UPDATE [dbo].[LoyalKardex] SET LoyalPriceSadere = ABS(TotalPrice), LoyalCount = 1 WHERE TotalPrice < 0";
                ExecuteCommand(sql);
            }

            // The description column is added after the rebuild, so both the rebuilt table and a
            // table already in the new layout end up with LKDesc.
            sql = @"ALTER TABLE dbo.LoyalKardex ADD LKDesc nvarchar(200) NULL";
            ExecuteCommand(sql);
            
            // Every column, including LKDesc, is passed explicitly. The procedure creates the row
            // GUID and returns it as a one-row result, as the return-reason insert does.
            sql = @"ALTER PROCEDURE [dbo].[usp_LoyalKardexInsert]
(
    @CustomerLoyalCardID uniqueidentifier,
    @GEshterakTypeId uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @OperDate nvarchar(10),
    @CalcDate nvarchar(10),
    @OperTime nvarchar(5),
    @ExpireDate nvarchar(10),
    @ExpireTime nvarchar(5),
    @OperKindCode tinyint,
    @GOperID uniqueidentifier,
    @LoyalCount int,
    @LoyalPriceVarede decimal(25, 8),
	@LoyalPriceSadere decimal(25, 8),
	@WalletPriceVarede decimal(25, 8),
	@WalletPriceSadere decimal(25, 8),
    @TotalPrice decimal(25, 8),
    @FinancialYear int,
    @KalaBonusTypeCode tinyint,
    @LoyalKardexStatusCode tinyint,
    @LKDesc nvarchar(200)
)
AS
SET NOCOUNT ON
DECLARE @GLoyalKardexID uniqueidentifier
SET @GLoyalKardexID = NEWID()
INSERT INTO [LoyalKardex] (
    [GLoyalKardexID],
	[FinancialYear],
	[CustomerLoyalCardID],
	[GEshterakTypeId],
	[OperDate],
	[OperTime],
	[ExpireDate],
	[ExpireTime],
	[OperKindCode],
	[GOperID],
	[LoyalCount],
	[LoyalPriceVarede],
	[LoyalPriceSadere],
	[WalletPriceVarede],
	[WalletPriceSadere],
	[KalaBonusTypeCode],
	[LoyalKardexStatusCode],
	[FromDate],
	[ToDate],
	[TotalPrice],
	[CalcDate],
	[LKDesc]
) VALUES (
    @GLoyalKardexID,
	@FinancialYear,
	@CustomerLoyalCardID,
	@GEshterakTypeId,
	@OperDate,
	@OperTime,
	@ExpireDate,
	@ExpireTime,
	@OperKindCode,
	@GOperID,
	@LoyalCount,
	@LoyalPriceVarede,
	@LoyalPriceSadere,
	@WalletPriceVarede,
	@WalletPriceSadere,
	@KalaBonusTypeCode,
	@LoyalKardexStatusCode,
	@FromDate,
	@ToDate,
	@TotalPrice,
	@CalcDate,
    @LKDesc
)
SELECT @GLoyalKardexID AS GLoyalKardexID";
            ExecuteCommand(sql);

            // A row is deleted only when all four values match: operation, card, financial year
            // and operation kind. The same operation can therefore hold entries for other cards,
            // years or kinds without those being removed.
            sql = @"ALTER PROCEDURE [dbo].[usp_LoyalKardexDelete]
(
    @GOperID uniqueidentifier,
    @OperKindCode tinyint,
    @CustomerLoyalCardID uniqueidentifier,
    @FinancialYear int
)
AS
SET NOCOUNT ON
DELETE FROM [LoyalKardex]
WHERE [GOperID] = @GOperID AND CustomerLoyalCardID = @CustomerLoyalCardID AND FinancialYear = @FinancialYear AND OperKindCode = @OperKindCode";
            ExecuteCommand(sql);

            // The inner joins keep only ledger rows whose GEshterakTypeId matches an EshterakType
            // row and whose card matches a CustomerLoyalCard row, so rows with a null
            // GEshterakTypeId are not returned. Results are sorted by the OperDate text in
            // descending order.
            sql = @"ALTER PROCEDURE [dbo].[usp_LoyalKardexSelectByGCustomerID]
(
    @GCustomerID uniqueidentifier,
    @FinancialYear int
)
AS
SELECT LK.LoyalKardexID, LK.GLoyalKardexID, LK.CustomerLoyalCardID, LK.GEshterakTypeId, LK.OperDate, LK.OperTime, LK.ExpireDate, LK.ExpireTime, LK.OperKindCode, LK.GOperID, ET.EshterakTypeCode,
	ET.EshterakTypeName, LK.FinancialYear, CLC.LoyalCardNo, LK.LoyalCount, LK.LoyalPriceVarede, LK.LoyalPriceSadere, LK.WalletPriceVarede, LK.WalletPriceSadere, LK.KalaBonusTypeCode,
    LK.LoyalKardexStatusCode, LK.FromDate, LK.ToDate, LK.TotalPrice, LK.CalcDate, LK.LKDesc
FROM dbo.LoyalKardex AS LK INNER JOIN
    dbo.EshterakType AS ET ON LK.GEshterakTypeId = ET.GEshterakTypeId INNER JOIN
    dbo.CustomerLoyalCard AS CLC ON LK.CustomerLoyalCardID = CLC.CustomerLoyalCardID
WHERE  CLC.GCustomerID = @GCustomerID AND LK.FinancialYear = @FinancialYear
ORDER BY LK.OperDate DESC";
            ExecuteCommand(sql);

            // Updates the card row by CustomerLoyalCardID, overwriting every listed column, so
            // callers must pass current values even for fields they do not change.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerLoyalCardUpdate]
(
	@CustomerLoyalCardID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@LoyalCardNo nvarchar(50),
	@GEshterakTypeId uniqueidentifier,
	@AwardRemainCount int,
	@AwardUnitPrice decimal(18, 0),
	@ExpireDate nvarchar(10),
	@ExpireTime nvarchar(5),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[CustomerLoyalCard]
SET
	[GCustomerID] = @GCustomerID,
	[LoyalCardNo] = @LoyalCardNo,
	[GEshterakTypeId] = @GEshterakTypeId,
	[AwardRemainCount] = @AwardRemainCount,
	[AwardUnitPrice] = @AwardUnitPrice,
	[ExpireDate] = @ExpireDate,
	[ExpireTime] = @ExpireTime,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[CustomerLoyalCardID] = @CustomerLoyalCardID";
            ExecuteCommand(sql);
	    }

        /// <summary>
        /// Gives supplementary fields an OperKindCodes list, fills it for existing rows, indexes
        /// TakmilDetail by operation, and alters the Takmil procedures to read, write and filter by
        /// that list.
        /// </summary>
        private void Alter_Takmil()
        {
            var sql = @"ALTER TABLE dbo.Takmil ADD OperKindCodes nvarchar(1000) NULL";
            // The seeding runs only when the column was just added, so lists that users have
            // already edited are not overwritten.
            if (ExecuteCommand(sql))
            {
                // FOR XML PATH('') joins every OperKind code, in ascending order, with a trailing
                // comma, and LEFT(LEN - 1) removes that last comma; codes 1, 2 and 11 become
                // "1,2,11". All Takmil rows receive the same list. When OperKind is empty, the
                // variable stays NULL.
                sql = @"DECLARE @OperKindCodes nvarchar(1000)
SET @OperKindCodes = (SELECT TOP 1 Left(Main.Opk,LEN(Main.Opk)-1) AS ""OperKindCodes""
FROM
    (
        SELECT DISTINCT SFV2.GCode,
            (
                SELECT CAST(VIS.Code AS nvarchar(3)) + ',' AS[text()]
                FROM OperKind VIS
                ORDER BY VIS.Code
                For XML PATH('')
            ) Opk
        FROM OperKind VIS2 INNER JOIN OperKind SFV2 ON VIS2.GCode = SFV2.GCode
    ) [Main])
UPDATE dbo.Takmil SET OperKindCodes = @OperKindCodes";
                ExecuteCommand(sql);
            }

            // Indexes TakmilDetail by GOperID so that detail rows can be found by operation
            // without a full scan.
            sql = @"CREATE NONCLUSTERED INDEX IX_TakmilDetail ON dbo.TakmilDetail
	(
	GOperID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // @OperKindCodes defaults to an empty string, so callers that leave it out store ''
            // rather than NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_TakmilInsert]
(
    @TakmilTitle nvarchar(50),
    @TakOrder int,
    @TakEng nvarchar(5),
    @TakDesc nvarchar(150),
    @OperKindCodes nvarchar(1000) = ''
)
AS
SET NOCOUNT ON
DECLARE @GTakmilID uniqueidentifier
SET @GTakmilID = NEWID()
INSERT INTO [Takmil] (
    [GTakmilID],
    [TakmilTitle],
    [TakOrder],
    [TakEng],
    [TakDesc],
    [OperKindCodes]
) VALUES (
    @GTakmilID,
    @TakmilTitle,
    @TakOrder,
    @TakEng,
    @TakDesc,
    @OperKindCodes
)
SELECT @GTakmilID AS GTakmilID";
            ExecuteCommand(sql);

            sql = @"ALTER PROCEDURE [dbo].[usp_TakmilSelect]
(
    @GTakmilID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM [Takmil]
WHERE [GTakmilID] = @GTakmilID";
            ExecuteCommand(sql);

            // A @OperKindCode of 0 returns every row. Otherwise a row is kept when the code's text
            // is one of the comma-separated entries of its OperKindCodes string. A NULL or empty list never matches a
            // nonzero code.
            sql = @"ALTER PROCEDURE [dbo].[usp_TakmilSelectAll]
(
    @OperKindCode int
)
AS
SET NOCOUNT ON
SELECT * FROM [Takmil]
WHERE @OperKindCode = 0 OR ',' + ISNULL(OperKindCodes, '') + ',' LIKE '%,' + CAST(@OperKindCode AS nvarchar(10)) + ',%'
ORDER BY TakOrder";
            ExecuteCommand(sql);

            // As with the insert, leaving out @OperKindCodes sets the stored list to ''.
            sql = @"ALTER PROCEDURE [dbo].[usp_TakmilUpdate]
(
    @GTakmilID uniqueidentifier,
    @TakmilTitle nvarchar(50),
    @TakOrder int,
    @TakEng nvarchar(5),
    @TakDesc nvarchar(150),
    @OperKindCodes nvarchar(1000) = ''
)
AS
SET NOCOUNT ON
UPDATE
    [Takmil]
SET
    [TakmilTitle] = @TakmilTitle,
    [TakOrder] = @TakOrder,
    [TakEng] = @TakEng,
    [TakDesc] = @TakDesc,
    [OperKindCodes] = @OperKindCodes
WHERE
    [GTakmilID] = @GTakmilID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Each call identifies one province row by its fixed GUID and sets that row's code and
        /// name to the values given.
        /// </summary>
        private void Alter_Province()
        {
            Update_Province("00CC8C28-095B-4DDF-ABC6-12FF9001EFDC", "66", "سیستان و بلوچستان");
            Update_Province("4B7699A1-33BC-4105-83B5-1EC50EF25E5E", "25", "چهارمحال بختیاری");
            Update_Province("85E82641-A155-4E1E-9971-354C448AD91B", "20", "اصفهان");
            Update_Province("7E6113A6-3F50-422A-914F-3F1EC5595577", "88", "بوشهر");
            Update_Province("ECB49B7B-30FC-472C-A1AA-45E00F329135", "49", "البرز");
            Update_Province("99E23145-93CF-416B-AEC9-473EB09EDC02", "22", "کردستان");
            Update_Province("16C2F140-7271-477F-831C-49050C4A9975", "44", "مرکزی");
            Update_Province("12BFE26A-672A-47B0-88E0-56E76CD5A4EE", "61", "اردبیل");
            Update_Province("975416AC-3D29-48B8-ACEB-5F8643F7B45C", "18", "کرمان");
            Update_Province("EA42A5B3-D031-4F67-8CCD-628317B58650", "14", "آذربایجان غربی");
            Update_Province("50A7B38F-3452-4F11-A63D-677B7C5BE890", "24", "همدان");
            Update_Province("980853CC-7224-49B7-8F99-6EE11C449C5E", "19", "خراسان رضوی");
            Update_Province("22F2D1D1-24FD-49DA-8C30-765D00EBCABC", "29", "زنجان");
            Update_Province("E0FBC950-3CF6-467B-8AF3-88A6716C84F1", "13", "آذربایجان شرقی");
            Update_Province("8AF4184B-B260-4F00-AE23-8E31027EBCC0", "31", "خراسان جنوبی");
            Update_Province("2426F072-C5D4-4F62-A087-9659BCB09FDF", "16", "خوزستان");
            Update_Province("AE34AC43-9727-4785-91CB-96BA6E091A50", "99", "سمنان");
            Update_Province("1B4125F7-E0E7-4325-B229-99953BC6E796", "12", "مازندران");
            Update_Province("E3AFDDF3-83C2-493E-AD6E-9B874AAB9796", "17", "فارس");
            Update_Province("4EA0FBBC-9997-4998-92A1-9BD902B8D960", "55", "گیلان");
            Update_Province("7E803350-B267-4D6B-80DE-A4046422C468", "64", "گلستان");
            Update_Province("A4AF12DE-7E40-4924-9905-A760BB1BDBD3", "62", "قم");
            Update_Province("47E48FB9-B463-44E7-9C8B-B0E45F2C397F", "21", "خراسان شمالی");
            Update_Province("5927AEE6-0EC9-44A4-9685-B1500F1354BD", "63", "قزوین");
            Update_Province("C5E9FD93-4A1E-44FB-B5AF-B96A2C34F2F7", "77", "یزد");
            Update_Province("D16652B9-2B68-43E8-A0C4-CED95D5AAE65", "26", "لرستان");
            Update_Province("3F684E2A-8531-4D45-851D-D263E405464A", "10", "تهران");
            Update_Province("756CD2E9-1820-4DA9-B37D-DED31FF17030", "28", "کهکیلویه و بویراحمد");
            Update_Province("6F8606CA-A79A-4518-874B-E1FBDCFA502E", "23", "هرمزگان");
            Update_Province("2A16F9CF-2827-430D-8D79-E263F4893FC4", "15", "کرمانشاه");
            Update_Province("FAC34DE4-574F-48B9-9CA7-EC747C217B2D", "27", "ایلام");
            Update_Province("278C3D35-2BDA-4905-B1C9-2FD86AE4AE63", "98", "سایر کشورها");
        }
	}
}
