/*
 * Applies schema changes to an existing SQL Server database by passing one T-SQL batch at a time
 * to ExecuteCommand. Each method handles one table or object group, reusing its local sql string
 * for each step. Within a method the order matters: columns are added before the procedures and
 * views that name them, duplicate numbers are rewritten before a unique index is built, and an
 * empty CREATE comes before the ALTER that supplies the real body. The methods share no state
 * beyond the database they change.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes StockInventoryBalancing in dependent steps, then rewrites its insert, update
        /// and view, and the SanadKala procedure. SQL Server rejects a procedure or view that names
        /// a missing column of an existing table, so the ALTER PROCEDURE and ALTER VIEW batches
        /// must run after the column changes above them.
        /// </summary>
        private void StockInventoryBalancing()
        {
            // Amount becomes decimal(18, 4), matching SecUnitQuantity and the @Amount parameter of
            // both procedures below; the two new columns are nullable, so existing rows simply get
            // NULL.
            string sql = @"ALTER TABLE dbo.StockInventoryBalancing ALTER COLUMN Amount decimal(18, 4) NULL
        ALTER TABLE dbo.StockInventoryBalancing ADD GKalaSecUnitID uniqueidentifier NULL
        ALTER TABLE dbo.StockInventoryBalancing ADD SecUnitQuantity decimal(18, 4) NULL";
            ExecuteCommand(sql);

            // A NOT NULL column can only be added to a table that already has rows if it carries a
            // default; the named constraint fills every existing row with 0.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD IsFromInd bit NOT NULL CONSTRAINT DF_StockInventoryBalancing_IsFromInd DEFAULT 0";
            ExecuteCommand(sql);

            // Runs only when some StockInventoryBalancingNo appears more than once, and then
            // renumbers every row, not just the duplicates. Rows are ranked by DateRegister, then
            // the old number, then StockInventoryBalancingID, and the rank is left-padded to six
            // characters: rank 7 gives '000007'.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[StockInventoryBalancing] GROUP BY StockInventoryBalancingNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE StockInventoryBalancing SET [StockInventoryBalancingNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM StockInventoryBalancing INNER JOIN (
		SELECT GStockInventoryBalancingID, ROW_NUMBER() OVER (ORDER BY DateRegister, StockInventoryBalancingNo, StockInventoryBalancingID) AS NID
		FROM StockInventoryBalancing) AS PPT ON StockInventoryBalancing.GStockInventoryBalancingID = PPT.GStockInventoryBalancingID
END";
            ExecuteCommand(sql);

            // Must follow the renumbering, because building a unique index fails while duplicate
            // values exist; from here on, inserts and updates that repeat a number are rejected.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_StockInventoryBalancingNo ON dbo.StockInventoryBalancing
	(
	StockInventoryBalancingNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // All the columns dropped here are left out of the procedures and view below, which
            // use the G-prefixed columns instead.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing DROP COLUMN KalaID, InvID, DebitMoinId, DebitTafzilId, DebitTafzil5Id, DebitTafzil6Id, CreditMoinId, CreditTafzilId, CreditTafzil5Id, CreditTafzil6Id, SanadKalaID, SanadID, GInventoryBalancingTypeCode";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD CreatedName nvarchar(50) NULL";
            ExecuteCommand(sql);

            // Same default pattern as IsFromInd: existing rows start with SentStatusCode 0.
            sql = @"ALTER TABLE dbo.StockInventoryBalancing ADD
	SentStatusCode int NOT NULL CONSTRAINT DF_StockInventoryBalancing_SentStatusCode DEFAULT 0";
            ExecuteCommand(sql);

            // Writes SentStatusCode as the literal 0 rather than taking a parameter, and returns
            // the caller's own GStockInventoryBalancingID as a one-row result set so the caller
            // can read back the key.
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

            // Unlike the insert, this takes no @IsFromInd, so an update leaves that flag as it
            // was. It resets SentStatusCode to 0 on every update and matches on
            // GStockInventoryBalancingID only; an unknown id changes no rows.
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

            // Every join is LEFT OUTER, so a balancing row still appears when its Kala, unit,
            // account or Sanad is missing, with NULLs in those columns. tblSubDetailGroup is
            // joined six times, once for each debit and credit tafzil level. CreatedName falls
            // back to the user who created the linked Sanad when the row's own value is NULL.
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

            // First deletes every SanadKala row for this GOperID and OperKind, so calling it again
            // replaces the entry instead of adding a second one. A negative @Kind stops after the
            // delete, which removes the entry and inserts nothing.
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
        /// Creates the ChangeSerial header table, its insert and update procedures, and a view that
        /// shows both the source Kala and the target Kala.
        /// </summary>
        private void ChangeSerial()
        {
            // ChangeSerialDate is stored as nvarchar(10) text, and Description is NOT NULL, so
            // callers must always pass a description.
            string sql = "CREATE TABLE [dbo].[ChangeSerial](\r\n\t[ChangeSerialID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GChangeSerialID] [uniqueidentifier] NOT NULL,\r\n\t[ChangeSerialNo] [nvarchar](50) NOT NULL,\r\n\t[ChangeSerialDate] [nvarchar](10) NOT NULL,\r\n\t[Amount] [decimal](18, 4) NULL,\r\n\t[Description] [nvarchar](200) NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[CreatedName] [nvarchar](50) NULL,\r\n\t[ToGkalaId] [uniqueidentifier] NULL,\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ChangeSerial] ADD  CONSTRAINT [DF_ChangeSerial_GChangeSerialID]  DEFAULT (newid()) FOR [GChangeSerialID]";
            ExecuteCommand(sql);

            // A throwaway body whose only purpose is to give the next ALTER a procedure to change;
            // only the ALTER's body is kept.
            sql = "CREATE PROCEDURE [dbo].[usp_ChangeSerialInsert]\r\nAS\r\nSELECT * FROM [dbo].[ChangeSerial]";
            ExecuteCommand(sql);

            // Generates the key itself with NEWID() instead of relying on the column default, so
            // it can return the new GChangeSerialID to the caller in a result set.
            sql = "ALTER PROCEDURE [dbo].[usp_ChangeSerialInsert]\r\n(\r\n    @ChangeSerialNo nvarchar(50),\r\n    @ChangeSerialDate nvarchar(10),\r\n    @Amount decimal(18, 4),\r\n    @Description nvarchar(200),\r\n    @GCompanyID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @CreatedName nvarchar(50),\r\n    @ToGkalaId uniqueidentifier\r\n)\r\nAS\r\nDECLARE @GChangeSerialID uniqueidentifier\r\nSET @GChangeSerialID = NEWID()\r\nSET NOCOUNT ON\r\nINSERT INTO [ChangeSerial] (\r\n    [GChangeSerialID],\r\n    [ChangeSerialNo],\r\n    [ChangeSerialDate],\r\n    [Amount],\r\n    [Description],\r\n    [GCompanyID],\r\n    [GKalaID],\r\n    [CreatedName],\r\n    [ToGKalaID]\r\n) VALUES (\r\n    @GChangeSerialID,\r\n    @ChangeSerialNo,\r\n    @ChangeSerialDate,\r\n    @Amount,\r\n    @Description,\r\n    @GCompanyID,\r\n    @GKalaID,\r\n    @CreatedName,\r\n    @ToGkalaId\r\n)\r\nSELECT @GChangeSerialID AS GChangeSerialID";
            ExecuteCommand(sql);

            // Overwrites every editable column, including ToGkalaId, for the row with the given
            // GChangeSerialID.
            sql = "CREATE PROCEDURE [dbo].[usp_ChangeSerialUpdate]\r\n(\r\n    @GChangeSerialID uniqueidentifier,\r\n    @ChangeSerialNo nvarchar(50),\r\n    @ChangeSerialDate nvarchar(10),\r\n    @Amount decimal(18, 4),\r\n    @Description nvarchar(200),\r\n    @GCompanyID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @CreatedName nvarchar(50),\r\n    @ToGkalaId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [ChangeSerial]\r\nSET\r\n    [ChangeSerialNo] = @ChangeSerialNo,\r\n    [ChangeSerialDate] = @ChangeSerialDate,\r\n    [Amount] = @Amount,\r\n    [Description] = @Description,\r\n    [GCompanyID] = @GCompanyID,\r\n    [GKalaID] = @GKalaID,\r\n    [CreatedName] = @CreatedName,\r\n    [ToGKalaID] = @ToGKalaID\r\nWHERE\r\n    [GChangeSerialID] = @GChangeSerialID";
            ExecuteCommand(sql);

            // tblKala is joined twice: Kl for GKalaID and TKl for ToGkalaId, so one row shows both
            // items side by side; with LEFT joins a missing item leaves only its columns NULL.
            sql = "CREATE VIEW [dbo].[View_ChangeSerial]\r\nAS\r\nSELECT SIB.ChangeSerialID, SIB.GChangeSerialID, SIB.ChangeSerialNo, SIB.ChangeSerialDate, SIB.Amount, SIB.Description,\r\n    SIB.GCompanyID, SIB.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, SIB.ToGkalaId, TKl.KalaNo AS ToKalaNo,\r\n    TKl.KalaName AS ToKalaName, TKl.vahed1 AS ToVahed1, TKl.FaniNo AS ToFaniNo, SIB.CreatedName\r\nFROM dbo.ChangeSerial AS SIB LEFT OUTER JOIN\r\n\tdbo.tblKala AS Kl ON SIB.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n\tdbo.tblKala AS TKl ON SIB.ToGkalaId = TKl.GKalaID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the child table that ties individual Kala serials to a ChangeSerial header, one
        /// row per serial, plus its insert procedure.
        /// </summary>
        private void ChangeSerialDetail()
        {
            // Both GChangeSerialID and GKalaSerialID are NOT NULL, but no foreign key is declared,
            // so their matching rows are not checked here.
            string sql = "CREATE TABLE [dbo].[ChangeSerialDetail](\r\n\t[ChangeSerialDetailID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GChangeSerialDetailID] [uniqueidentifier] NOT NULL,\r\n\t[GChangeSerialID] [uniqueidentifier] NOT NULL,\r\n\t[GKalaSerialID] [uniqueidentifier] NOT NULL,\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ChangeSerialDetail] ADD  CONSTRAINT [DF_ChangeSerialDetail_GChangeSerialDetailID]  DEFAULT (newid()) FOR [GChangeSerialDetailID]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ChangeSerialDetailInsert]\r\nAS\r\nSELECT * FROM [dbo].[ChangeSerialDetail]";
            ExecuteCommand(sql);

            // Uses the same empty-CREATE-then-ALTER pattern as the header, and returns the new
            // GChangeSerialDetailID that it generated.
            sql = "ALTER PROCEDURE [dbo].[usp_ChangeSerialDetailInsert]\r\n(\r\n    @GKalaSerialID uniqueidentifier,\r\n    @GChangeSerialID uniqueidentifier\r\n)\r\nAS\r\nDECLARE @GChangeSerialDetailID uniqueidentifier\r\nSET @GChangeSerialDetailID = NEWID()\r\nSET NOCOUNT ON\r\nINSERT INTO [ChangeSerialDetail] (\r\n    [GChangeSerialDetailID],\r\n    [GKalaSerialID],\r\n    [GChangeSerialID]\r\n) VALUES (\r\n    @GChangeSerialDetailID,\r\n    @GKalaSerialID,\r\n    @GChangeSerialID\r\n)\r\nSELECT @GChangeSerialDetailID AS GChangeSerialDetailID";
            ExecuteCommand(sql);
        }

        private void CalculateWeightedAveragePriceUSD()
        {
            // The stub only has to exist so the ALTER below can replace it; it always returns
            // NULL.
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

            // Takes receipt rows for one Kala with the fixed OperKind and OperKindCode values and
            // a non-empty OperDate. It ranks them newest first by OperDate with a running sum of
            // Varede, and keeps only the rows whose earlier total is still below @cnt. Example
            // with @cnt = 10 and Varede 4, 5, 3, 6: the running sums are 4, 9, 12, 18; the earlier
            // totals are 0, 4, 9, 12; so the first three rows are kept. Each kept row's PriceUSD
            // equals VaredePrice divided by the currency price on that exact date.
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
            // PriceUSD is NULL when no currency price shares the row's date, or when Varede or the
            // price is zero; the first branch then returns a message with one such OperDate.
            // Otherwise, if the only kept row alone covers @cnt, that row is averaged. If not,
            // the row that crosses @cnt counts only @cnt minus the earlier total. For Varede 4, 5,
            // 3 with PriceUSD 8, 15, 6, the last row counts 1 of its 3 units, giving (8 + 15 + 2)
            // / 10 = 2.5. When there are no rows, the result is NULL and becomes the fallback
            // message.
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates a table of Kala names and quantities keyed by a GUID that defaults to NEWID().
        /// </summary>
        private void WantedKala()
        {
            // Quantity is free text in nvarchar(50), not a number, and GCreatedBy and CreatedDate
            // have no defaults, so every insert must supply them.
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
            // With this default an insert may leave out GWantedKalaId and still satisfy the
            // clustered primary key.
            sql = "ALTER TABLE [dbo].[WantedKala] ADD  CONSTRAINT [DF_WantedKala_GKalaId]  DEFAULT (newid()) FOR [GWantedKalaId]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds an optional order reference to ProductSend.
        /// </summary>
        private void ProductSend()
        {
            // The column is nullable with no default, so existing ProductSend rows get NULL and
            // current inserts that do not name it keep working.
            string sql = "ALTER TABLE dbo.ProductSend ADD GOrderStockID uniqueidentifier NULL";

            ExecuteCommand(sql);
        }
    }
}
