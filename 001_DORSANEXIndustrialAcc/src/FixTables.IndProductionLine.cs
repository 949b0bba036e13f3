/*
 * Builds part of an industrial-accounting database schema by sending fixed T-SQL batches through
 * the class's ExecuteCommand method, one call per batch. CreateType seeds the CreateType lookup
 * with five titles and can be rerun, because each insert is guarded by an existence check.
 * Create_IndProductionLine creates the production-line, serial-ring, ring-status and
 * barcode-setting tables, then adds their keys and defaults. It then creates the stored procedures
 * that read and write those tables and finally seeds the three ring statuses. Nothing in it guards
 * against repeats, so it needs a database where these tables and procedures do not exist yet.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Seeds CreateType with codes 1 to 5. Each IF NOT EXISTS checks CreateTypeCode but inserts
        /// only CreateTypeTitle, so the code value of a new row comes from the table's own column
        /// definition rather than from this statement.
        /// </summary>
        private void CreateType()
        {
            // The four guarded statements run in order within one batch, so each check sees the
            // rows inserted by the statements before it.
            string sql = @"IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 1) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ثبت دستی')
IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 2) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'فروش')
IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 3) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ایجاد به علت سفارش دیگر')
IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 4) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'برنامه ریزی تولید')";
            this.ExecuteCommand(sql);
            // Code 5 is sent as its own batch but follows the same pattern, so a database that
            // already has codes 1 to 4 gains only this row.
            sql = @"IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 5) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'پروژه ها')";
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// The steps must keep this order: tables first, then the ALTER batch that needs both ends
        /// of every foreign key, then the procedures, then the status rows. The CREATE TABLE
        /// statements have no existence guard, so on a database that already holds
        /// IndProductionLine the first command fails.
        /// </summary>
        private void Create_IndProductionLine()
        {
            // Rows are keyed by the GUID column, which forms the clustered primary key. The int
            // IDENTITY column is a second number that starts at 1 and rises by 1, and the
            // *SelectByIndProductionLineId procedure looks rows up by it.
            string sql = @"CREATE TABLE [dbo].[IndProductionLine](
	[GIndProductionLineID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[IndProductionLineID] [int] IDENTITY(1,1) NOT NULL,
	[ProductionLineCode] [nvarchar](10) NOT NULL,
	[ProductionLineName] [nvarchar](100) NOT NULL,
 CONSTRAINT [PK_IndProductionLine] PRIMARY KEY CLUSTERED 
(
	[GIndProductionLineID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // GIndProductionLineID is nullable, so a ring can exist without a production line.
            // KalaSerialRingStatusCode is NOT NULL and, after the ALTER batch, must match a row in
            // IndKalaSerialRingStatus.
            sql = @"CREATE TABLE [dbo].[IndSerialRings](
	[GIndSerialRingsID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[IndSerialRingsID] [int] IDENTITY(1,1) NOT NULL,
	[StartNumber] [bigint] NOT NULL,
	[Amount] [int] NOT NULL,
	[KalaSerialRingStatusCode] [tinyint] NOT NULL,
	[GIndProductionLineID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_IndSerialRings] PRIMARY KEY CLUSTERED 
(
	[GIndSerialRingsID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Lookup table with a hand-assigned tinyint key rather than an identity, so the seed
            // inserts at the end give the codes 1, 2 and 3 themselves.
            sql = @"CREATE TABLE [dbo].[IndKalaSerialRingStatus](
	[KalaSerialRingStatusCode] [tinyint] NOT NULL,
	[KalaSerialRingStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_IndKalaSerialRingStatus] PRIMARY KEY CLUSTERED 
(
	[KalaSerialRingStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Holds four bit flags. The select procedure below reads only one row of it.
            sql = @"CREATE TABLE [dbo].[IndBarcodeSetting](
	[GIndBarcodeSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[IndBarcodeSettingID] [int] IDENTITY(1,1) NOT NULL,
	[TajmiProgramming] [bit] NOT NULL,
	[AutoSend] [bit] NOT NULL,
	[PrintBarcodeWithProduct] [bit] NOT NULL,
	[DefPlanning] [bit] NOT NULL,
 CONSTRAINT [PK_IndBarcodeSetting] PRIMARY KEY CLUSTERED 
(
	[GIndBarcodeSettingID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Adds newid() defaults so that direct inserts without a GUID still get a key, and
            // adds both foreign keys of IndSerialRings. WITH CHECK validates existing rows, which
            // are none at this point, and CHECK CONSTRAINT leaves the constraints enforced.
            sql = @"ALTER TABLE [dbo].[IndProductionLine] ADD  CONSTRAINT [DF_IndProductionLine_GIndProductionLineID]  DEFAULT (newid()) FOR [GIndProductionLineID]
ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndProductionLine] FOREIGN KEY([GIndProductionLineID])
REFERENCES [dbo].[IndProductionLine] ([GIndProductionLineID])
ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndProductionLine]
ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus] FOREIGN KEY([KalaSerialRingStatusCode])
REFERENCES [dbo].[IndKalaSerialRingStatus] ([KalaSerialRingStatusCode])
ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus]
ALTER TABLE [dbo].[IndSerialRings] ADD  CONSTRAINT [DF_IndSerialRings_GIndSerialRingsID]  DEFAULT (newid()) FOR [GIndSerialRingsID]
ALTER TABLE [dbo].[IndBarcodeSetting] ADD  CONSTRAINT [DF_IndBarcodeSetting_GIndBarcodeSettingID]  DEFAULT (newid()) FOR [GIndBarcodeSettingID]";
            ExecuteCommand(sql);

            // SQL Server requires CREATE PROCEDURE to be the first statement in its batch, which
            // is why every procedure is sent in its own ExecuteCommand call. This insert generates
            // the GUID itself and returns it with a final SELECT, so the caller learns the new
            // key.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingInsert] (
	@TajmiProgramming bit,
	@AutoSend bit,
	@PrintBarcodeWithProduct bit,
	@DefPlanning bit
)
AS

SET NOCOUNT ON

DECLARE @GIndBarcodeSettingID uniqueidentifier
SET @GIndBarcodeSettingID = NEWID()

INSERT INTO [IndBarcodeSetting] (
	[GIndBarcodeSettingID],
	[TajmiProgramming],
	[AutoSend],
	[PrintBarcodeWithProduct],
	[DefPlanning]
) VALUES (
	@GIndBarcodeSettingID,
	@TajmiProgramming,
	@AutoSend,
	@PrintBarcodeWithProduct,
	@DefPlanning
)

SELECT @GIndBarcodeSettingID AS GIndBarcodeSettingID";
            ExecuteCommand(sql);

            // TOP 1 with no ORDER BY: when the table holds more than one row, which one comes back
            // is not defined, and when it is empty the result set has no rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingSelect] 
AS

SET NOCOUNT ON

SELECT TOP 1
	[GIndBarcodeSettingID],
	[IndBarcodeSettingID],
	[TajmiProgramming],
	[AutoSend],
	[PrintBarcodeWithProduct],
	[DefPlanning]
FROM
	[IndBarcodeSetting]";
            ExecuteCommand(sql);

            // Matches the row only by GUID; the stored flags are overwritten with the values
            // passed in.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingUpdate] (
	@GIndBarcodeSettingID uniqueidentifier,
	@IndBarcodeSettingID int,
	@TajmiProgramming bit,
	@AutoSend bit,
	@PrintBarcodeWithProduct bit,
	@DefPlanning bit
)
AS

SET NOCOUNT ON

UPDATE
	[IndBarcodeSetting]
SET
	[TajmiProgramming] = @TajmiProgramming,
	[AutoSend] = @AutoSend,
	[PrintBarcodeWithProduct] = @PrintBarcodeWithProduct,
	[DefPlanning] = @DefPlanning
WHERE
	[GIndBarcodeSettingID] = @GIndBarcodeSettingID";
            ExecuteCommand(sql);

            // Same pattern as the other inserts: NEWID() is set first, then inserted, then
            // selected back as the result.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineInsert] (
	@ProductionLineCode nvarchar(10),
	@ProductionLineName nvarchar(100)
)
AS

SET NOCOUNT ON

DECLARE @GIndProductionLineID uniqueidentifier
SET @GIndProductionLineID = NEWID()

INSERT INTO [IndProductionLine] (
	[GIndProductionLineID],
	[ProductionLineCode],
	[ProductionLineName]
) VALUES (
	@GIndProductionLineID,
	@ProductionLineCode,
	@ProductionLineName
)

SELECT @GIndProductionLineID AS GIndProductionLineID";
            ExecuteCommand(sql);

            // Returns zero or one row, since the GUID is the primary key.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelect] (
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GIndProductionLineID],
	[IndProductionLineID],
	[ProductionLineCode],
	[ProductionLineName]
FROM
	[IndProductionLine]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectByIndProductionLineId] (
	@IndProductionLineID int
)
AS

SET NOCOUNT ON

SELECT
	[GIndProductionLineID],
	[IndProductionLineID],
	[ProductionLineCode],
	[ProductionLineName]
FROM
	[IndProductionLine]
WHERE
	[IndProductionLineID] = @IndProductionLineID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectAll] AS

SET NOCOUNT ON

SELECT
	[GIndProductionLineID],
	[IndProductionLineID],
	[ProductionLineCode],
	[ProductionLineName]
FROM
	[IndProductionLine]";
            ExecuteCommand(sql);

            // Changes only code and name; the two ID columns stay as they are.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineUpdate] (
	@GIndProductionLineID uniqueidentifier,
	@IndProductionLineID int,
	@ProductionLineCode nvarchar(10),
	@ProductionLineName nvarchar(100)
)
AS

SET NOCOUNT ON

UPDATE
	[IndProductionLine]
SET
	[ProductionLineCode] = @ProductionLineCode,
	[ProductionLineName] = @ProductionLineName
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // The foreign key from IndSerialRings makes this delete fail while any ring still
            // points at the line; usp_IndSerialRingsDeleteByGIndProductionLineID or the *Top
            // existence check can be used first.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndProductionLineDelete] (
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndProductionLine]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // @GIndProductionLineID may be NULL, and the nullable column accepts it;
            // @KalaSerialRingStatusCode must be 1, 2 or 3 once the status rows exist, or the
            // foreign key rejects the insert.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsInsert] (
	@StartNumber bigint,
	@Amount int,
	@KalaSerialRingStatusCode tinyint,
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

DECLARE @GIndSerialRingsID uniqueidentifier
SET @GIndSerialRingsID = NEWID()

INSERT INTO [IndSerialRings] (
	[GIndSerialRingsID],
	[StartNumber],
	[Amount],
	[KalaSerialRingStatusCode],
	[GIndProductionLineID]
) VALUES (
	@GIndSerialRingsID,
	@StartNumber,
	@Amount,
	@KalaSerialRingStatusCode,
	@GIndProductionLineID
)

SELECT @GIndSerialRingsID AS GIndSerialRingsID";
            ExecuteCommand(sql);

            // The INNER JOIN to the status table never drops a ring, because the foreign key
            // guarantees a match. The LEFT OUTER JOIN keeps rings with no production line and
            // returns ProductionLineName as NULL for them. The unqualified WHERE column exists
            // only in IndSerialRings, so it resolves without a prefix.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelect] (
	@GIndSerialRingsID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount, 
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName, 
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID
WHERE
	[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByIndSerialRingsId] (
	@IndSerialRingsID int
)
AS

SET NOCOUNT ON

SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount, 
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName, 
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID
WHERE
	[IndSerialRingsID] = @IndSerialRingsID";
            ExecuteCommand(sql);

            // The WHERE column is qualified with IndSerialRings because IndProductionLine also has
            // GIndProductionLineID, and an unqualified name would be ambiguous here. A NULL
            // argument matches no rows, since = NULL is never true.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineID] (
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount, 
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName, 
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID
WHERE
	IndSerialRings.[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Qualified for the same reason: KalaSerialRingStatusCode exists in both joined
            // tables.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCode] (
	@KalaSerialRingStatusCode tinyint
)
AS

SET NOCOUNT ON

SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount, 
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName, 
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID
WHERE
	IndSerialRings.[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);

            // An existence probe: it returns one row holding the constant 1 if any ring uses the
            // line, and an empty result otherwise, without reading the ring columns.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineIDTop] (
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[IndSerialRings]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCodeTop] (
	@KalaSerialRingStatusCode tinyint
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[IndSerialRings]
WHERE
	[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);

            // Same joins as the single-row selects, with no filter, so every ring is returned
            // together with its status name.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectAll] AS

SET NOCOUNT ON

SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount, 
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName, 
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID";
            ExecuteCommand(sql);

            // Keyed by GUID; every editable column, including the nullable production-line link,
            // is replaced by the passed values.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsUpdate] (
	@GIndSerialRingsID uniqueidentifier,
	@IndSerialRingsID int,
	@StartNumber bigint,
	@Amount int,
	@KalaSerialRingStatusCode tinyint,
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

UPDATE
	[IndSerialRings]
SET
	[StartNumber] = @StartNumber,
	[Amount] = @Amount,
	[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode,
	[GIndProductionLineID] = @GIndProductionLineID
WHERE
	[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDelete] (
	@GIndSerialRingsID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndSerialRings]
WHERE
	[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            // Removes all rings of one line in a single statement, which clears the foreign-key
            // references that block usp_IndProductionLineDelete.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByGIndProductionLineID] (
	@GIndProductionLineID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndSerialRings]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // The status rows themselves stay; only the rings that use the given code are removed.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByKalaSerialRingStatusCode] (
	@KalaSerialRingStatusCode tinyint
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndSerialRings]
WHERE
	[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);

            // Returns the whole lookup, which after the seeds below holds codes 1 to 3.
            sql = @"CREATE PROCEDURE [dbo].[usp_IndKalaSerialRingStatusSelectAll] AS

SET NOCOUNT ON

SELECT
	[KalaSerialRingStatusCode],
	[KalaSerialRingStatusName]
FROM
	[IndKalaSerialRingStatus]";
            ExecuteCommand(sql);

            // Plain inserts with no existence check: because the code is the primary key, running
            // them again fails on the duplicate key instead of adding rows.
            sql = @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (1, N'فعال')";
            ExecuteCommand(sql);

            sql = @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (2, N'غیر فعال')";
            ExecuteCommand(sql);

            // Code 3 completes the set that IndSerialRings.KalaSerialRingStatusCode may refer to.
            sql = @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (3, N'تمام شده')";
            ExecuteCommand(sql);
        }
        
    }
}
