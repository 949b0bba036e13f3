/*
 * Schema-migration steps for a SQL Server database: each private method builds T-SQL text and
 * hands it to ExecuteCommand one batch at a time, so statements run in the order written.
 * StockInventoryBalancing reshapes an existing table, renumbers duplicate document numbers before
 * making them unique, drops the old columns and redefines the procedures and view that use the
 * table. ChangeSerial and ChangeSerialDetail create new tables, then define their procedures by
 * creating a placeholder and altering it. CalculateWeightedAveragePriceUSD installs a scalar
 * function the same way. WantedKala and ProductSend add a table and a column.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Upgrades StockInventoryBalancing in place. Columns are added before the procedures and
        /// view are altered, because the altered definitions refer to GKalaSecUnitID,
        /// SecUnitQuantity, IsFromInd, CreatedName and SentStatusCode and would fail against the
        /// old table.
        /// </summary>
        private void StockInventoryBalancing()
        {
            // Amount moves to four decimal places, and the two secondary-unit columns are nullable
            // so existing rows stay valid without a value.
            string sql = @"ALTER TABLE dbo.StockInventoryBalancing ALTER COLUMN Amount decimal(18, 4) NULL
        ALTER TABLE dbo.StockInventoryBalancing ADD GKalaSecUnitID uniqueidentifier NULL
        ALTER TABLE dbo.StockInventoryBalancing ADD SecUnitQuantity decimal(18, 4) NULL";
            ExecuteCommand(sql);

            // A NOT NULL column can only be added to a populated table with a default, so every
            // existing row gets IsFromInd = 0.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD IsFromInd bit NOT NULL CONSTRAINT DF_StockInventoryBalancing_IsFromInd DEFAULT 0";
            ExecuteCommand(sql);

            // Runs only when some number appears more than once, and then renumbers every row, not
            // only the duplicates. ROW_NUMBER orders rows by DateRegister, then the old number,
            // then StockInventoryBalancingID, and the result is zero-padded to six characters: NID
            // 42 gives '00000042', and RIGHT(…, 6) keeps '000042'. Past 999999, only the last six
            // digits remain.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[StockInventoryBalancing] GROUP BY StockInventoryBalancingNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE StockInventoryBalancing SET [StockInventoryBalancingNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM StockInventoryBalancing INNER JOIN (
		SELECT GStockInventoryBalancingID, ROW_NUMBER() OVER (ORDER BY DateRegister, StockInventoryBalancingNo, StockInventoryBalancingID) AS NID
		FROM StockInventoryBalancing) AS PPT ON StockInventoryBalancing.GStockInventoryBalancingID = PPT.GStockInventoryBalancingID
END";
            ExecuteCommand(sql);
            // Must follow the renumbering, because the unique index cannot be built while
            // duplicates exist. With IGNORE_DUP_KEY = OFF, a later insert or update that repeats a
            // number raises an error instead of being skipped.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_StockInventoryBalancingNo ON dbo.StockInventoryBalancing
	(
	StockInventoryBalancingNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Drops the older key columns. The procedures below write only their G-prefixed
            // uniqueidentifier counterparts.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing DROP COLUMN KalaID, InvID, DebitMoinId, DebitTafzilId, DebitTafzil5Id, DebitTafzil6Id, CreditMoinId, CreditTafzilId, CreditTafzil5Id, CreditTafzil6Id, SanadKalaID, SanadID, GInventoryBalancingTypeCode";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD CreatedName nvarchar(50) NULL";
            ExecuteCommand(sql);

            // Existing rows start with SentStatusCode 0, the same value the insert and update
            // procedures write.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD
	SentStatusCode int NOT NULL CONSTRAINT DF_StockInventoryBalancing_SentStatusCode DEFAULT 0";
            ExecuteCommand(sql);

            // Inserts one row from the caller's values and always sets SentStatusCode to 0,
            // whatever the caller passes. It returns the caller-supplied
            // GStockInventoryBalancingID as a one-row result set rather than generating one.
            sql = @"ALTER PROCEDURE [dbo].[usp_StockInventoryBalancingInsert]
(
    @GStockInventoryBalancingID uniqueidentifier,
    @StockInventoryBalancingNo nvarchar(50),
    @DateRegister datetime,
    @Amount decimal(18, 4),
    @Price decimal(18, 0),
    @Description nvarchar(50),
    @RadyabiNo nvarchar(20),
    @SefareshNo nvarchar(20),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GSanadKalaID uniqueidentifier,
    @InventoryBalancingTypeCode tinyint,
    @GDebitMoinId uniqueidentifier,
    @GDebitTafzilId uniqueidentifier,
    @GDebitTafzil5Id uniqueidentifier,
    @GDebitTafzil6Id uniqueidentifier,
    @GCreditMoinId uniqueidentifier,
    @GCreditTafzilId uniqueidentifier,
    @GCreditTafzil5Id uniqueidentifier,
    @GCreditTafzil6Id uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @IsFromInd bit,
    @CreatedName nvarchar(50)
)
AS
INSERT INTO [StockInventoryBalancing]
(
    [GStockInventoryBalancingID],
    [StockInventoryBalancingNo],
    [DateRegister],
    [Amount],
    [Price],
    [Description],
    [RadyabiNo],
    [SefareshNo],
    [GCompanyID],
    [GInvID],
    [GKalaID],
    [GSanadID],
    [GSanadKalaID],
    [InventoryBalancingTypeCode],
    [GDebitMoinId],
    [GDebitTafzilId],
    [GDebitTafzil5Id],
    [GDebitTafzil6Id],
    [GCreditMoinId],
    [GCreditTafzilId],
    [GCreditTafzil5Id],
    [GCreditTafzil6Id],
    [GkalaSecUnitID],
    [SecUnitQuantity],
    [IsFromInd],
    [CreatedName],
    [SentStatusCode]
) VALUES (
    @GStockInventoryBalancingID,
    @StockInventoryBalancingNo,
    @DateRegister,
    @Amount,
    @Price,
    @Description,
    @RadyabiNo,
    @SefareshNo,
    @GCompanyID,
    @GInvID,
    @GKalaID,
    @GSanadID,
    @GSanadKalaID,
    @InventoryBalancingTypeCode,
    @GDebitMoinId,
    @GDebitTafzilId,
    @GDebitTafzil5Id,
    @GDebitTafzil6Id,
    @GCreditMoinId,
    @GCreditTafzilId,
    @GCreditTafzil5Id,
    @GCreditTafzil6Id,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @IsFromInd,
    @CreatedName,
    0
)
SELECT @GStockInventoryBalancingID AS GStockInventoryBalancingID";
            ExecuteCommand(sql);
            // Every update resets SentStatusCode to 0. IsFromInd is not a parameter, so the value
            // set at insert is kept.
            sql = @"ALTER PROCEDURE [dbo].[usp_StockInventoryBalancingUpdate]
(
    @GStockInventoryBalancingID uniqueidentifier,
    @StockInventoryBalancingNo nvarchar(50),
    @DateRegister datetime,
    @Amount decimal(18, 4),
    @Price decimal(18, 0),
    @Description nvarchar(50),
    @RadyabiNo nvarchar(20),
    @SefareshNo nvarchar(20),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GSanadKalaID uniqueidentifier,
    @InventoryBalancingTypeCode tinyint,
    @GDebitMoinId uniqueidentifier,
    @GDebitTafzilId uniqueidentifier,
    @GDebitTafzil5Id uniqueidentifier,
    @GDebitTafzil6Id uniqueidentifier,
    @GCreditMoinId uniqueidentifier,
    @GCreditTafzilId uniqueidentifier,
    @GCreditTafzil5Id uniqueidentifier,
    @GCreditTafzil6Id uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @CreatedName nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
    [StockInventoryBalancing]
SET
    [StockInventoryBalancingNo] = @StockInventoryBalancingNo,
    [DateRegister] = @DateRegister,
    [Amount] = @Amount,
    [Price] = @Price,
    [Description] = @Description,
    [RadyabiNo] = @RadyabiNo,
    [SefareshNo] = @SefareshNo,
    [GCompanyID] = @GCompanyID,
    [GInvID] = @GInvID,
    [GKalaID] = @GKalaID,
    [GSanadID] = @GSanadID,
    [GSanadKalaID] = @GSanadKalaID,
    [InventoryBalancingTypeCode] = @InventoryBalancingTypeCode,
    [GDebitMoinId] = @GDebitMoinId,
    [GDebitTafzilId] = @GDebitTafzilId,
    [GDebitTafzil5Id] = @GDebitTafzil5Id,
    [GDebitTafzil6Id] = @GDebitTafzil6Id,
    [GCreditMoinId] = @GCreditMoinId,
    [GCreditTafzilId] = @GCreditTafzilId,
    [GCreditTafzil5Id] = @GCreditTafzil5Id,
    [GCreditTafzil6Id] = @GCreditTafzil6Id,
    [GKalaSecUnitID] = @GKalaSecUnitID,
    [SecUnitQuantity] = @SecUnitQuantity,
    [CreatedName] = @CreatedName,
    [SentStatusCode] = 0
WHERE
    [GStockInventoryBalancingID] = @GStockInventoryBalancingID";
            ExecuteCommand(sql);

            // All joins are LEFT OUTER, so a balancing row still appears when its kala, inventory,
            // account, sub-detail or sanad is missing, with nulls in those columns. CreatedName
            // falls back to the name of the user who created the linked sanad when the row's own
            // CreatedName is null.
            sql = @"ALTER VIEW [dbo].[View_StockInventoryBalancing]
AS
SELECT SIB.StockInventoryBalancingNo, SIB.DateRegister, SIB.Amount, SIB.Price, SIB.[Description], SIB.RadyabiNo, SIB.SefareshNo,
    SIB.GCompanyID, SIB.GStockInventoryBalancingID, SIB.GInvID, SIB.GKalaID, SIB.GSanadID, SIB.GSanadKalaID, SIB.IsFromInd,
    SIB.GDebitMoinId, SIB.GDebitTafzilId, SIB.GDebitTafzil5Id, SIB.GDebitTafzil6Id, SIB.GCreditMoinId, SIB.GCreditTafzilId,
	SIB.GCreditTafzil5Id, SIB.GCreditTafzil6Id, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Iv.InvCode, Iv.InvName,
	DM.AccCode AS DebitAccCode, DM.AccName AS DebitAccName, Sdbt4.SubDetailCode AS DebitSubDetailCode, Kl.SerialForce,
	Sdbt4.SubDetailName AS DebitSubDetailName, Sdbt5.SubDetailCode AS DebitSubDetailCode5, Sdbt5.SubDetailName AS DebitSubDetailName5,
	Sdbt6.SubDetailCode AS DebitSubDetailCode6, Sdbt6.SubDetailName AS DebitSubDetailName6, CM.AccCode AS CreditAccCode,
	CM.AccName AS CreditAccName, Scdt4.SubDetailCode AS CreditSubDetailCode, Scdt4.SubDetailName AS CreditSubDetailName,
    Scdt5.SubDetailCode AS CreditSubDetailCode5, Scdt5.SubDetailName AS CreditSubDetailName5, Scdt6.SubDetailCode AS CreditSubDetailCode6,
	Scdt6.SubDetailName AS CreditSubDetailName6, Sibt.StockInventoryBalancingTypeTitle, Sibt.StockInventoryBalancingTypeCode, SIB.GKalaSecUnitID,
	SIB.SecUnitQuantity, Su.SecUnitName, ISNULL(SIB.CreatedName, Cr.uName) AS CreatedName, Snd.SanadNo, Okb.uName AS SanadOkName, SIB.SentStatusCode
FROM  dbo.StockInventoryBalancing AS SIB LEFT OUTER JOIN dbo.tblKala AS Kl ON SIB.GKalaID = Kl.GKalaID LEFT OUTER JOIN
	dbo.tblSecondaryUnits AS Su ON SIB.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Scdt5 ON Scdt5.GSubDetailID = SIB.GCreditTafzil5Id LEFT OUTER JOIN
    dbo.tblCoding AS DM ON DM.GAccID = SIB.GDebitMoinId LEFT OUTER JOIN
    dbo.StockInventoryBalancingType AS Sibt ON Sibt.StockInventoryBalancingTypeCode = SIB.InventoryBalancingTypeCode LEFT OUTER JOIN
    dbo.tblInv AS Iv ON SIB.GInvID = Iv.GInvID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdbt4 ON SIB.GDebitTafzilId = Sdbt4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdbt5 ON SIB.GDebitTafzil5Id = Sdbt5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdbt6 ON SIB.GDebitTafzil6Id = Sdbt6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Scdt6 ON SIB.GCreditTafzil6Id = Scdt6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Scdt4 ON SIB.GCreditTafzilId = Scdt4.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS CM ON SIB.GCreditMoinId = CM.GAccID LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON SIB.GSanadID = Snd.GSanadID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Okb ON Snd.OkBy = Okb.GuCode";
            ExecuteCommand(sql);
            // Replaces the stock-ledger rows of one operation. It first deletes every SanadKala
            // row with the same GOperID and OperKind, so calling it again replaces rows rather
            // than duplicating them. A negative @Kind stops right after the delete: Kind = -1 only
            // removes the operation's rows.
            sql = @"ALTER PROCEDURE [dbo].[stp_SanadKalaBalancing]
(
    @GSanadKalaID uniqueidentifier,
	@GOperID uniqueidentifier,
	@OperKind tinyint,
	@Kind int,
	@UnitPrice decimal(20, 8),
	@TotalPrice decimal(25, 8),
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Date nvarchar(10),
	@Varedeh decimal(20, 8),
	@Sadere decimal(20, 8),
	@OtherCost decimal(18, 0),
	@FinancialYear int,
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitSadere decimal(20, 8),
	@SecUnitVarede decimal(20, 8),
    @IsAward bit
)
AS
DELETE FROM SanadKala Where GOperID = @GOperID And OperKind = @OperKind
IF (@Kind < 0)
BEGIN
    RETURN
END
INSERT INTO SanadKala
(
	GSanadKalaID,
	GKalaID,
	GInvID,
	OperDate,
	UnitPrice,
	TotalPrice,
	OperKind,
	GOperID,
	Varede,
	Sadere,
	OtherCost,
	FinancialYear,
	SefareshNo,
	RadyabiNo,
	GKalaSecUnitID,
	SecUnitSadere,
	SecUnitVarede,
    IsAward
)
VALUES
(
	@GSanadKalaID,
    @GKalaID,
    @GInvID,
    @Date,
    @UnitPrice,
    @TotalPrice,
    @OperKind,
    @GOperID,
    @Varedeh,
    @Sadere,
    @OtherCost,
    @FinancialYear,
    @SefareshNo,
    @RadyabiNo,
	@GKalaSecUnitID,
	@SecUnitSadere,
	@SecUnitVarede,
    @IsAward
)";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the ChangeSerial table, its GUID default, its insert and update procedures and a
        /// view over it. The table must exist before the view is created.
        /// </summary>
        private void ChangeSerial()
        {
            // ChangeSerialID is an identity counter starting at 1. No primary key or unique
            // constraint is declared, so the GUID column is unique only through how the procedures
            // fill it.
            string sql = @"CREATE TABLE [dbo].[ChangeSerial](
	[ChangeSerialID] [int] IDENTITY(1,1) NOT NULL,
	[GChangeSerialID] [uniqueidentifier] NOT NULL,
	[ChangeSerialNo] [nvarchar](50) NOT NULL,
	[ChangeSerialDate] [nvarchar](10) NOT NULL,
	[Amount] [decimal](18, 4) NULL,
	[Description] [nvarchar](200) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[CreatedName] [nvarchar](50) NULL,
	[ToGkalaId] [uniqueidentifier] NULL,
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Rows inserted without an explicit GChangeSerialID get a new GUID from this default.
            sql = @"ALTER TABLE [dbo].[ChangeSerial] ADD  CONSTRAINT [DF_ChangeSerial_GChangeSerialID]  DEFAULT (newid()) FOR [GChangeSerialID]";
            ExecuteCommand(sql);

            // Placeholder body so that the following ALTER has an object to change. The ALTER
            // carries the real parameters.
            sql = @"CREATE PROCEDURE [dbo].[usp_ChangeSerialInsert]
AS
SELECT * FROM [dbo].[ChangeSerial]";
            ExecuteCommand(sql);

            // Generates its own GUID, does not use the column default, and returns it as the
            // single result row. The caller cannot choose the key.
            sql = @"ALTER PROCEDURE [dbo].[usp_ChangeSerialInsert]
(
    @ChangeSerialNo nvarchar(50),
    @ChangeSerialDate nvarchar(10),
    @Amount decimal(18, 4),
    @Description nvarchar(200),
    @GCompanyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @CreatedName nvarchar(50),
    @ToGkalaId uniqueidentifier
)
AS
DECLARE @GChangeSerialID uniqueidentifier
SET @GChangeSerialID = NEWID()
SET NOCOUNT ON
INSERT INTO [ChangeSerial] (
    [GChangeSerialID],
    [ChangeSerialNo],
    [ChangeSerialDate],
    [Amount],
    [Description],
    [GCompanyID],
    [GKalaID],
    [CreatedName],
    [ToGKalaID]
) VALUES (
    @GChangeSerialID,
    @ChangeSerialNo,
    @ChangeSerialDate,
    @Amount,
    @Description,
    @GCompanyID,
    @GKalaID,
    @CreatedName,
    @ToGkalaId
)
SELECT @GChangeSerialID AS GChangeSerialID";
            ExecuteCommand(sql);

            // Unlike the insert procedure, this one is created directly with its final body. It
            // changes the row with the given GChangeSerialID, and affects nothing if none matches.
            sql = @"CREATE PROCEDURE [dbo].[usp_ChangeSerialUpdate]
(
    @GChangeSerialID uniqueidentifier,
    @ChangeSerialNo nvarchar(50),
    @ChangeSerialDate nvarchar(10),
    @Amount decimal(18, 4),
    @Description nvarchar(200),
    @GCompanyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @CreatedName nvarchar(50),
    @ToGkalaId uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
    [ChangeSerial]
SET
    [ChangeSerialNo] = @ChangeSerialNo,
    [ChangeSerialDate] = @ChangeSerialDate,
    [Amount] = @Amount,
    [Description] = @Description,
    [GCompanyID] = @GCompanyID,
    [GKalaID] = @GKalaID,
    [CreatedName] = @CreatedName,
    [ToGKalaID] = @ToGKalaID
WHERE
    [GChangeSerialID] = @GChangeSerialID";
            ExecuteCommand(sql);

            // Joins tblKala twice, once for the source kala (GKalaID) and once for the target
            // (ToGkalaId), and exposes the target's fields with a To prefix. Both joins are outer,
            // so either side may be null.
            sql = @"CREATE VIEW [dbo].[View_ChangeSerial]
AS
SELECT SIB.ChangeSerialID, SIB.GChangeSerialID, SIB.ChangeSerialNo, SIB.ChangeSerialDate, SIB.Amount, SIB.Description,
    SIB.GCompanyID, SIB.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, SIB.ToGkalaId, TKl.KalaNo AS ToKalaNo,
    TKl.KalaName AS ToKalaName, TKl.vahed1 AS ToVahed1, TKl.FaniNo AS ToFaniNo, SIB.CreatedName
FROM dbo.ChangeSerial AS SIB LEFT OUTER JOIN
	dbo.tblKala AS Kl ON SIB.GKalaID = Kl.GKalaID LEFT OUTER JOIN
	dbo.tblKala AS TKl ON SIB.ToGkalaId = TKl.GKalaID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the detail table linking a ChangeSerial header, by its GUID, to individual kala
        /// serial GUIDs, plus an insert procedure. No foreign keys are declared.
        /// </summary>
        private void ChangeSerialDetail()
        {
            string sql = @"CREATE TABLE [dbo].[ChangeSerialDetail](
	[ChangeSerialDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GChangeSerialDetailID] [uniqueidentifier] NOT NULL,
	[GChangeSerialID] [uniqueidentifier] NOT NULL,
	[GKalaSerialID] [uniqueidentifier] NOT NULL,
) ON [PRIMARY]";
            // The table must exist before the default constraint and the procedure that refer to
            // it.
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ChangeSerialDetail] ADD  CONSTRAINT [DF_ChangeSerialDetail_GChangeSerialDetailID]  DEFAULT (newid()) FOR [GChangeSerialDetailID]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_ChangeSerialDetailInsert]
AS
SELECT * FROM [dbo].[ChangeSerialDetail]";
            ExecuteCommand(sql);

            // Generates the detail GUID inside the procedure and returns it as a one-row result.
            sql = @"ALTER PROCEDURE [dbo].[usp_ChangeSerialDetailInsert]
(
    @GKalaSerialID uniqueidentifier,
    @GChangeSerialID uniqueidentifier
)
AS
DECLARE @GChangeSerialDetailID uniqueidentifier
SET @GChangeSerialDetailID = NEWID()
SET NOCOUNT ON
INSERT INTO [ChangeSerialDetail] (
    [GChangeSerialDetailID],
    [GKalaSerialID],
    [GChangeSerialID]
) VALUES (
    @GChangeSerialDetailID,
    @GKalaSerialID,
    @GChangeSerialID
)
SELECT @GChangeSerialDetailID AS GChangeSerialDetailID";
            ExecuteCommand(sql);
        }

        private void CalculateWeightedAveragePriceUSD()
        {
            // Stub that returns NULL, replaced by the ALTER below.
            string sql = @"CREATE FUNCTION [dbo].[CalculateWeightedAveragePriceUSD] (
    @cnt INT,
    @GCurrencyTypeID UNIQUEIDENTIFIER,
    @GKalaID UNIQUEIDENTIFIER
)
RETURNS NVARCHAR(MAX)
AS
BEGIN
    DECLARE @Result NVARCHAR(MAX);
    RETURN @Result
END";
            ExecuteCommand(sql);

            // Collects the currency rates for @GCurrencyTypeID, and the dated receipts of the kala
            // that have OperKind 133 and OperKindCode 1. A running sum of Varede, newest first,
            // keeps receipts until @cnt units are covered: a row stays when the units before it
            // are fewer than @cnt. Each row's USD value is Varede × (VaredePrice / Varede) / rate.
            // Intermediate values are DECIMAL(18,2), so they are rounded to two places. The result
            // is text: either the number or a message.
            sql = @"ALTER FUNCTION [dbo].[CalculateWeightedAveragePriceUSD] (
    @cnt INT,
    @GCurrencyTypeID UNIQUEIDENTIFIER,
    @GKalaID UNIQUEIDENTIFIER
)
RETURNS NVARCHAR(MAX)
AS
BEGIN
    DECLARE @Result NVARCHAR(MAX);
    DECLARE @CTEMP TABLE (
        EffectiveDate nchar(10),
        Price DECIMAL(18,2),
        GCurrencyTypeID UNIQUEIDENTIFIER
    )
    INSERT INTO @CTEMP
    SELECT EffectiveDate, Price, GCurrencyTypeID
    FROM CurrencyPrice
    WHERE GCurrencyTypeID = @GCurrencyTypeID
    DECLARE @TEMP TABLE (
        GKalaID UNIQUEIDENTIFIER,
        OperDate nchar(10),
        Varede DECIMAL(18,2),
        VaredePrice DECIMAL(18,2),
        UnitPrice DECIMAL(18,2)
    )
    INSERT INTO @TEMP
    SELECT  GKalaID, OperDate, Varede, VaredePrice, UnitPrice
    FROM View_SanadKala
    WHERE OperKind = 133 AND OperKindCode = 1 AND GKalaID = @GKalaID AND OperDate <> '' AND OperDate IS NOT NULL
    ORDER BY OperDate DESC
    DECLARE @TEMP2 TABLE (
        GKalaID UNIQUEIDENTIFIER,
        OperDate nchar(10),
        Varede DECIMAL(18,2),
        VaredePrice DECIMAL(18,2),
        Price DECIMAL(18,2),
        UnitPriceUSD DECIMAL(18,2),
        PriceUSD DECIMAL(18,2)
    )
	;WITH RunningTotals AS (
    SELECT
        *,
        SUM(Varede) OVER (ORDER BY OperDate Desc ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW) AS CumulativeSum
    FROM @TEMP
	)
    INSERT INTO @TEMP2
    SELECT
        t.GKalaID,
        t.OperDate,
        t.Varede,
        t.VaredePrice,
        cp.Price,
        ((t.VaredePrice / NULLIF(t.Varede, 0)) / NULLIF(cp.Price, 0)) AS UnitPriceUSD,
        (t.Varede * ((t.VaredePrice / NULLIF(t.Varede, 0)) / NULLIF(cp.Price, 0))) AS PriceUSD
    FROM RunningTotals t
    LEFT OUTER JOIN @CTEMP cp ON t.OperDate = cp.EffectiveDate
	WHERE CumulativeSum - Varede < @cnt
    ORDER BY t.OperDate DESC;
    -- بررسی وجود داده ناقص
    IF EXISTS (SELECT TOP 1 1 FROM @TEMP2 WHERE PriceUSD IS NULL)
    BEGIN
        SELECT TOP 1 @Result = N'شما در تاریخ ' + OperDate + N' تعرفه ارز ندارید'
        FROM @TEMP2
        WHERE PriceUSD IS NULL
    END
    ELSE IF (SELECT COUNT(*) FROM @TEMP2) = 1 AND EXISTS (SELECT 1 FROM @TEMP2 WHERE Varede >= @cnt)
    BEGIN
        SELECT @Result = CAST(SUM(PriceUSD) / NULLIF(SUM(Varede), 0) AS NVARCHAR(100))
        FROM @TEMP2
        WHERE Varede >= @cnt
    END
    ELSE
    BEGIN
        WITH RunningSum AS (
            SELECT
                *,
                SUM(Varede) OVER (ORDER BY OperDate DESC ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW) AS CumulativeSum
            FROM @TEMP2
        ),
        FilteredData AS (
            SELECT
                *,
                CASE
                    WHEN LAG(CumulativeSum, 1, 0) OVER (ORDER BY OperDate DESC) < @cnt
                         AND CumulativeSum >= @cnt
                    THEN @cnt - LAG(CumulativeSum, 1, 0) OVER (ORDER BY OperDate DESC)
                    ELSE Varede
                END AS AdjustedVarede
            FROM RunningSum
            WHERE CumulativeSum - Varede < @cnt
        )
        SELECT @Result = CAST(SUM(PriceUSD * (AdjustedVarede / NULLIF(Varede, 0))) / NULLIF(SUM(AdjustedVarede), 0) AS NVARCHAR(100))
        FROM FilteredData
    END
	if(@Result = '' OR @Result is null)
		SET @Result = N'عدم وجود داده کافی برای محاسبه';
    RETURN @Result
END";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates a table of requested items keyed by a clustered GUID primary key. Quantity is
        /// stored as text.
        /// </summary>
        private void WantedKala()
        {
            string sql = @"CREATE TABLE [dbo].[WantedKala](
	[GWantedKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[KalaName] [nvarchar](200) NOT NULL,
	[Quantity] [nvarchar](50) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [datetime] NOT NULL,
 CONSTRAINT [PK_WantedKala] PRIMARY KEY CLUSTERED
(
	[GWantedKalaId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Supplies a new GUID when an insert omits GWantedKalaId.
            sql = @"ALTER TABLE [dbo].[WantedKala] ADD  CONSTRAINT [DF_WantedKala_GKalaId]  DEFAULT (newid()) FOR [GWantedKalaId]";
            ExecuteCommand(sql);
        }

        private void ProductSend()
        {
            // Nullable, so existing ProductSend rows need no value for the new link.
            string sql = @"ALTER TABLE dbo.ProductSend ADD GOrderStockID uniqueidentifier NULL";
            ExecuteCommand(sql);
        }
    }
}
