/*
 * Builds the database side of production lines, serial number ranges, range statuses and barcode
 * settings, and fills the CreateType lookup. Each step is a SQL text handed to ExecuteCommand,
 * another member of the partial FixTables class, one command at a time. Create_IndProductionLine
 * keeps a fixed order: tables first, then defaults and foreign keys, then stored procedures, and
 * last the three status rows. CreateType can be run again without effect once its rows exist.
 * Create_IndProductionLine has no guards and succeeds only on a database that lacks all of its
 * objects.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Seeds CreateType so that codes 1 to 5 each have a title. No existing row is changed, so
        /// a code that is already present keeps whatever title it has.
        /// </summary>
        private void CreateType()
        {
            // Each title is inserted only when its code is missing, so running this again adds
            // nothing once codes 1 to 4 exist. The insert gives only the title, so the code comes
            // from the table itself.
            var sQuery = "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 1) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ثبت دستی')\r\nIF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 2) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'فروش')\r\nIF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 3) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ایجاد به علت سفارش دیگر')\r\nIF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 4) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'برنامه ریزی تولید')";
            // The codes are checked in the order the rows are written, and the statements in this
            // batch run in that order.
            ExecuteCommand(sQuery);
            // Code 5 runs as its own command after the first four. Its IF NOT EXISTS guard makes
            // it safe to run again without duplicating the row.
            sQuery = "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 5) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'پروژه ها')";
            // This check runs in a later command, so code 5 is looked for only after the batch for
            // codes 1 to 4 has been sent.
            ExecuteCommand(sQuery);
        }
        /// <summary>
        /// Creates the production line, serial range, range status and barcode setting tables, then
        /// their constraints, procedures and status rows. Nothing here checks whether an object
        /// already exists. A second run fails at the first CREATE TABLE.
        /// </summary>
        private void Create_IndProductionLine()
        {
            // GIndProductionLineID is the clustered key that other tables reference.
            // IndProductionLineID is a separate identity number for lookups by int.
            var sQuery =
           @"CREATE TABLE [dbo].[IndProductionLine](
	[GIndProductionLineID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[IndProductionLineID] [int] IDENTITY(1,1) NOT NULL,
	[ProductionLineCode] [nvarchar](10) NOT NULL,
	[ProductionLineName] [nvarchar](100) NOT NULL,
 CONSTRAINT [PK_IndProductionLine] PRIMARY KEY CLUSTERED
(
	[GIndProductionLineID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The GIndProductionLineID default is added later, in the constraint batch. Until then
            // an insert must supply the GUID itself. ProductionLineCode has no unique constraint
            // here, so only the GUID key keeps rows apart.
            ExecuteCommand(sQuery);

            // GIndProductionLineID is nullable, so a serial range may belong to no production
            // line. The procedures below read it with a LEFT JOIN for that reason.
            sQuery =
            @"CREATE TABLE [dbo].[IndSerialRings](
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
            // No foreign key is declared inline, so this table can be created before
            // IndKalaSerialRingStatus. Its links to the status and line tables come from the
            // constraint batch.
            ExecuteCommand(sQuery);

            // Status codes are given explicitly, not by identity. Only the rows inserted at the
            // end of this method exist, with codes 1 to 3.
            sQuery =
            @"CREATE TABLE [dbo].[IndKalaSerialRingStatus](
	[KalaSerialRingStatusCode] [tinyint] NOT NULL,
	[KalaSerialRingStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_IndKalaSerialRingStatus] PRIMARY KEY CLUSTERED
(
	[KalaSerialRingStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The tinyint code limits statuses to the values 0 to 255. IndSerialRings uses the
            // same type, so the foreign key columns match.
            ExecuteCommand(sQuery);

            // The procedures below treat this table as holding the settings row. Select returns at
            // most one row.
            sQuery =
            @"CREATE TABLE [dbo].[IndBarcodeSetting](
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
            // The four bit columns are NOT NULL and have no defaults. Every insert, including
            // usp_IndBarcodeSettingInsert, must therefore supply all four flags.
            ExecuteCommand(sQuery);

            // Constraints are added only after all four tables exist, because each foreign key
            // needs the table it references. WITH CHECK makes the keys check existing rows too.
            // From then on, a serial range must carry an existing status code, and its line ID
            // must be null or an existing line.
            sQuery =
            @"ALTER TABLE [dbo].[IndProductionLine] ADD  CONSTRAINT [DF_IndProductionLine_GIndProductionLineID]  DEFAULT (newid()) FOR [GIndProductionLineID]
ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndProductionLine] FOREIGN KEY([GIndProductionLineID])
REFERENCES [dbo].[IndProductionLine] ([GIndProductionLineID])
ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndProductionLine]
ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus] FOREIGN KEY([KalaSerialRingStatusCode])
REFERENCES [dbo].[IndKalaSerialRingStatus] ([KalaSerialRingStatusCode])
ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus]
ALTER TABLE [dbo].[IndSerialRings] ADD  CONSTRAINT [DF_IndSerialRings_GIndSerialRingsID]  DEFAULT (newid()) FOR [GIndSerialRingsID]
ALTER TABLE [dbo].[IndBarcodeSetting] ADD  CONSTRAINT [DF_IndBarcodeSetting_GIndBarcodeSettingID]  DEFAULT (newid()) FOR [GIndBarcodeSettingID]";
            // Each of the three defaults is NEWID(), so a row inserted without a GUID still gets
            // one. The CHECK CONSTRAINT lines enable the keys just added. Several ALTER statements
            // can share this batch, but a CREATE PROCEDURE could not. Neither key declares a
            // cascade. A line or status that a range still uses therefore cannot be deleted.
            ExecuteCommand(sQuery);


            #region usp_IndBarcodeSettingInsert
            // CREATE PROCEDURE must be the only statement in its batch. That is why each procedure
            // is sent through its own ExecuteCommand call.
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingInsert] (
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
            // The GUID is made before the insert and selected back afterwards, so the caller reads
            // the new key from the single result row. SET NOCOUNT ON keeps the insert's row-count
            // message out of that result. Each call adds another row, and nothing limits the table
            // to one.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndBarcodeSettingSelect
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingSelect]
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
            // Takes no parameters. Returns one row when the table has any and an empty result when
            // it has none, so callers meet the empty case until settings are first inserted.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndBarcodeSettingUpdate
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingUpdate] (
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
            // The row is found by its GUID alone. An unknown GUID updates nothing and raises no
            // error. The identity number and the GUID stay unchanged.
            ExecuteCommand(sQuery);
            #endregion


            #region usp_IndProductionLineInsert
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndProductionLineInsert] (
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
            // Follows the same pattern as the settings insert and returns the new key as
            // GIndProductionLineID. The identity number IndProductionLineID is assigned by the
            // table and is not returned. Read it back with usp_IndProductionLineSelect.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndProductionLineSelect
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelect] (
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
            // Returns at most one row, because GIndProductionLineID is the primary key. An unknown
            // GUID gives an empty result.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndProductionLineSelectByIndProductionLineId
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectByIndProductionLineId] (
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
            // Looks the line up by its identity number instead of its GUID. A number with no row
            // gives an empty result. No unique constraint covers this column.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndProductionLineSelectAll
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectAll] AS
SET NOCOUNT ON
SELECT
	[GIndProductionLineID],
	[IndProductionLineID],
	[ProductionLineCode],
	[ProductionLineName]
FROM
	[IndProductionLine]";
            // There is no ORDER BY, so callers get the rows in no fixed order.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndProductionLineUpdate
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndProductionLineUpdate] (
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
            // Only the code and name change. The GUID stays the same, so serial ranges that point
            // at this line keep their link.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndProductionLineDelete
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndProductionLineDelete] (
	@GIndProductionLineID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndProductionLine]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            // Ranges are linked by a foreign key with no cascade, so this delete fails while any
            // range still points at the line. usp_IndSerialRingsSelectByGIndProductionLineIDTop
            // reports whether such a range exists, and
            // usp_IndSerialRingsDeleteByGIndProductionLineID removes them.
            ExecuteCommand(sQuery);
            #endregion


            #region usp_IndSerialRingsInsert
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsInsert] (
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
            // Passing NULL for @GIndProductionLineID stores a range with no line. The status
            // foreign key rejects any status code that has no row in IndKalaSerialRingStatus, so
            // only codes 1 to 3 are accepted after this method runs.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelect
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelect] (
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
            // The INNER JOIN on status drops no rows, because the foreign key requires a matching
            // status. A range with no line survives the LEFT JOIN. It comes back with both
            // GIndProductionLineID and ProductionLineName NULL.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectByIndSerialRingsId
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByIndSerialRingsId] (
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
            // Uses the same columns and joins as the GUID lookup, keyed on the identity number
            // instead.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectByGIndProductionLineID
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineID] (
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
            // The filter is prefixed with IndSerialRings because GIndProductionLineID exists in
            // both IndSerialRings and IndProductionLine and would otherwise be ambiguous. With
            // ANSI_NULLS ON, a NULL argument matches nothing. Ranges with no line cannot be listed
            // this way.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectByKalaSerialRingStatusCode
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCode] (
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
            // KalaSerialRingStatusCode is also in both joined tables, hence the prefix. Passing
            // code 2, for example, lists every range whose status code is 2, with its status name
            // and line name.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectByGIndProductionLineIDTop
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineIDTop] (
	@GIndProductionLineID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[IndSerialRings]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            // Returns one row holding the constant 1 if any range references the line, and no rows
            // if none does. Callers test whether a row came back, not its value. A row here means
            // usp_IndProductionLineDelete would fail on the foreign key.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectByKalaSerialRingStatusCodeTop
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCodeTop] (
	@KalaSerialRingStatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[IndSerialRings]
WHERE
	[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            // Runs the same existence test for a status code. A returned row means at least one
            // range still uses that code.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsSelectAll
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,
                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,
                      dbo.IndProductionLine.ProductionLineName
FROM         dbo.IndSerialRings INNER JOIN
                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN
                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID";
            // Lists every range with its status name. Ranges with no line carry a NULL line name.
            // There is no ORDER BY, so the order is not fixed.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsUpdate
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsUpdate] (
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
            // All four data columns are overwritten. A caller changing one field must pass the
            // current values of the others. Passing NULL for the line detaches the range, and the
            // foreign keys check the new status code and line.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsDelete
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDelete] (
	@GIndSerialRingsID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndSerialRings]
WHERE
	[GIndSerialRingsID] = @GIndSerialRingsID";
            // Deletes one range by GUID. No foreign key in this schema points at IndSerialRings,
            // so nothing blocks the delete.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsDeleteByGIndProductionLineID
            sQuery =
            @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByGIndProductionLineID] (
	@GIndProductionLineID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndSerialRings]
WHERE
	[GIndProductionLineID] = @GIndProductionLineID";
            // Removes every range of the line, after which usp_IndProductionLineDelete no longer
            // meets the foreign key. A NULL argument removes nothing, so ranges with no line stay.
            ExecuteCommand(sQuery);
            #endregion
            #region usp_IndSerialRingsDeleteByKalaSerialRingStatusCode
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByKalaSerialRingStatusCode] (
	@KalaSerialRingStatusCode tinyint
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndSerialRings]
WHERE
	[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            // Removes every range that has the given status code. The status row itself stays.
            ExecuteCommand(sQuery);
            #endregion

            #region usp_IndKalaSerialRingStatusSelectAll
            sQuery =
           @"CREATE PROCEDURE [dbo].[usp_IndKalaSerialRingStatusSelectAll] AS
SET NOCOUNT ON
SELECT
	[KalaSerialRingStatusCode],
	[KalaSerialRingStatusName]
FROM
	[IndKalaSerialRingStatus]";
            // Returns the status rows, codes 1 to 3 once the inserts below have run, in no fixed
            // order.
            ExecuteCommand(sQuery);
            #endregion

            // These inserts are unguarded. Running them again breaks the primary key on
            // KalaSerialRingStatusCode.
            sQuery =
            @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (1, N'فعال')";
            // These rows go in after the status foreign key exists. That works because the key
            // only constrains IndSerialRings. Until these rows exist, any range insert fails its
            // status check.
            ExecuteCommand(sQuery);
            sQuery =
            @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (2, N'غیر فعال')";
            ExecuteCommand(sQuery);
            sQuery =
            @"INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (3, N'تمام شده')";
            // With this row, codes 1, 2 and 3 make up the full set of status codes the foreign key
            // accepts.
            ExecuteCommand(sQuery);
        }

    }
}
