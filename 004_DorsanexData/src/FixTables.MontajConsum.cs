/*
 * Creates the MontajConsum table and its stored procedures by passing one SQL batch at a time to
 * ExecuteCommand, all from a single method. The table records items from tblKala consumed by a
 * Montaj row. The order of batches matters. The table must exist before its constraints and
 * procedures are created. Quantity and SecUnitQuantity are widened to decimal(20, 8) before the
 * insert and update procedures declare that precision. TotalPrice is added before the ALTER
 * PROCEDURE batches that read or write it. Each CREATE or ALTER PROCEDURE gets its own call
 * because such a statement must be the only one in its batch.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs seventeen ExecuteCommand calls in a fixed sequence, reusing the creatSql variable
        /// for each batch. The foreign keys created here require the Montaj and tblKala tables to
        /// exist already.
        /// </summary>
        void MontajConsum()
        {
            // GMontajConsumID is the clustered primary key. MontajConsumID is a separate IDENTITY
            // counter starting at 1 that is not the key. Quantity starts as decimal(18, 4) and is
            // widened further down. UnitPrice is decimal(18, 0), so it holds whole numbers only: a
            // price of 12.75 is rounded to 13 when stored.
            string creatSql = @"CREATE TABLE [dbo].[MontajConsum](
	[GMontajConsumID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMontajID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](18, 4) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GSaleRequestId] [uniqueidentifier] NULL,
	[SefareshNo] [nvarchar](50) NULL,
	[RadyabiNo] [nvarchar](50) NULL,
	[MontajConsumID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NULL,
 CONSTRAINT [PK_MontajConsum] PRIMARY KEY CLUSTERED
(
	[GMontajConsumID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(creatSql);

            // Adds a NEWID default for the key and a 0 default for Quantity, then foreign keys
            // from GMontajID to Montaj and from GKalaID to tblKala. After this, a row naming a
            // missing Montaj or item is rejected. GInvID and the other reference columns get no
            // foreign key here.
            creatSql =
            @"ALTER TABLE [dbo].[MontajConsum] ADD  CONSTRAINT [DF_MontajConsum_GMontajProductID]  DEFAULT (newid()) FOR [GMontajConsumID]
ALTER TABLE [dbo].[MontajConsum] ADD  CONSTRAINT [DF_MontajConsum_Quantity]  DEFAULT ((0)) FOR [Quantity]
ALTER TABLE [dbo].[MontajConsum]  WITH CHECK ADD  CONSTRAINT [FK_MontajConsum_Montaj] FOREIGN KEY([GMontajID])
REFERENCES [dbo].[Montaj] ([GMontajID])
ALTER TABLE [dbo].[MontajConsum] CHECK CONSTRAINT [FK_MontajConsum_Montaj]
ALTER TABLE [dbo].[MontajConsum]  WITH CHECK ADD  CONSTRAINT [FK_MontajConsum_tblKala] FOREIGN KEY([GKalaID])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[MontajConsum] CHECK CONSTRAINT [FK_MontajConsum_tblKala]";
             ExecuteCommand(creatSql);

            // Deletes one row by its key. An unknown key deletes nothing and raises no error.
            creatSql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumDelete] (
	@GMontajConsumID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GMontajConsumID] = @GMontajConsumID";
            ExecuteCommand(creatSql);
            
            // Removes every consumption row of one Montaj. Because of FK_MontajConsum_Montaj, the
            // Montaj row itself cannot be deleted while these rows still reference it.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumDeleteByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GMontajID] = @GMontajID";
            ExecuteCommand(creatSql);
            
            // Removes every row that consumes a given item. The foreign key to tblKala blocks
            // deleting the item while such rows remain.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumDeleteByGKalaID] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GKalaID] = @GKalaID";
            ExecuteCommand(creatSql);
            
            // Changes the precision from (18, 4) to (20, 8), which gives eight fractional digits
            // but twelve integer digits instead of fourteen. For example, 1.23456789 now fits
            // exactly, while any stored value of 10^12 or more cannot be converted.
            creatSql =
            @"ALTER TABLE MontajConsum ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE MontajConsum ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(creatSql);
            
            // Generates the key with NEWID inside the procedure so it can be returned as the
            // one-row result column GMontajConsumID. MontajConsumID receives the next identity
            // value automatically. The Quantity default of 0 applies only when the column is
            // omitted, so passing NULL here stores NULL.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumInsert] (
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 0),
	@GSaleRequestId uniqueidentifier,
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GMontajConsumID uniqueidentifier
SET @GMontajConsumID = NEWID()
INSERT INTO [MontajConsum] (
	[GMontajConsumID],
	[GMontajID],
	[GKalaID],
	[GInvID],
	[Quantity],
	[GCompanyID],
	[UnitPrice],
	[GSaleRequestId],
	[SefareshNo],
	[RadyabiNo],
	[GKalaSecUnitID],
	[SecUnitQuantity]
) VALUES (
	@GMontajConsumID,
	@GMontajID,
	@GKalaID,
	@GInvID,
	@Quantity,
	@GCompanyID,
	@UnitPrice,
	@GSaleRequestId,
	@SefareshNo,
	@RadyabiNo,
	@GKalaSecUnitID,
	@SecUnitQuantity
)
SELECT @GMontajConsumID AS GMontajConsumID";
            ExecuteCommand(creatSql);

            // Returns a single row holding 1 if any consumption row references the item, and an
            // empty result otherwise. This lets a caller test for use of an item without reading
            // full rows.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGKalaIDTop] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajConsum]
WHERE
	[GKalaID] = @GKalaID";
            ExecuteCommand(creatSql);
            
            // Returns the row columns together with item and inventory details. The INNER JOINs
            // drop any row whose GKalaID or GInvID has no matching tblKala or tblInv row. The LEFT
            // JOINs keep rows with a NULL secondary unit or sale request and return NULL
            // SecUnitName and SaleRequestNo for them. SaleRequestNo is unqualified, so it must
            // exist in only one of the joined tables.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGKalaID] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.MontajConsum.MontajConsumID, dbo.MontajConsum.GMontajConsumID, dbo.MontajConsum.GMontajID, dbo.MontajConsum.GKalaID, dbo.MontajConsum.GInvID,
    dbo.MontajConsum.Quantity, dbo.MontajConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.MontajConsum.UnitPrice,
    dbo.MontajConsum.GSaleRequestId, SaleRequestNo, dbo.MontajConsum.SefareshNo, dbo.MontajConsum.RadyabiNo, dbo.tblInv.InvID,
    dbo.MontajConsum.GKalaSecUnitID, dbo.MontajConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.MontajConsum INNER JOIN
    dbo.tblKala ON dbo.MontajConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.MontajConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.MontajConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.MontajConsum.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID
WHERE [MontajConsum].[GKalaID] = @GKalaID";
            ExecuteCommand(creatSql);
            
            // Overwrites every column of the row, including nullable ones, so a NULL argument
            // clears that field. TotalPrice is added to this procedure by a later step, once that
            // column exists.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumUpdate] (
	@GMontajConsumID uniqueidentifier,
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 0),
	@GSaleRequestId uniqueidentifier,
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
UPDATE
	[MontajConsum]
SET
	[GMontajID] = @GMontajID,
	[GKalaID] = @GKalaID,
	[GInvID] = @GInvID,
	[Quantity] = @Quantity,
	[GCompanyID] = @GCompanyID,
	[UnitPrice] = @UnitPrice,
	[GSaleRequestId] = @GSaleRequestId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity
WHERE
	[GMontajConsumID] = @GMontajConsumID";
            ExecuteCommand(creatSql);
            
            // Uses the same column list and joins as the GKalaID query, with no filter. Neither
            // this procedure nor usp_MontajConsumSelect or usp_MontajConsumSelectByGKalaID is
            // altered after TotalPrice is added, so they never return that column.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectAll] AS
SET NOCOUNT ON
SELECT dbo.MontajConsum.MontajConsumID, dbo.MontajConsum.GMontajConsumID, dbo.MontajConsum.GMontajID, dbo.MontajConsum.GKalaID, dbo.MontajConsum.GInvID,
    dbo.MontajConsum.Quantity, dbo.MontajConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.MontajConsum.UnitPrice,
    dbo.MontajConsum.GSaleRequestId, SaleRequestNo, dbo.MontajConsum.SefareshNo, dbo.MontajConsum.RadyabiNo, dbo.tblInv.InvID,
    dbo.MontajConsum.GKalaSecUnitID, dbo.MontajConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.MontajConsum INNER JOIN
    dbo.tblKala ON dbo.MontajConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.MontajConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.MontajConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.MontajConsum.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID";
            ExecuteCommand(creatSql);
            
            // Filters on the primary key, so it returns at most one row, and none if the INNER
            // JOINs find no match.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelect] (
	@GMontajConsumID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.MontajConsum.MontajConsumID, dbo.MontajConsum.GMontajConsumID, dbo.MontajConsum.GMontajID, dbo.MontajConsum.GKalaID, dbo.MontajConsum.GInvID,
    dbo.MontajConsum.Quantity, dbo.MontajConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.MontajConsum.UnitPrice,
    dbo.MontajConsum.GSaleRequestId, SaleRequestNo, dbo.MontajConsum.SefareshNo, dbo.MontajConsum.RadyabiNo, dbo.tblInv.InvID,
    dbo.MontajConsum.GKalaSecUnitID, dbo.MontajConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.MontajConsum INNER JOIN
    dbo.tblKala ON dbo.MontajConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.MontajConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.MontajConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.MontajConsum.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID
WHERE [GMontajConsumID] = @GMontajConsumID";
            ExecuteCommand(creatSql);
            
            // This first version is replaced further down by one that also returns TotalPrice.
            creatSql =
            @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.MontajConsum.MontajConsumID, dbo.MontajConsum.GMontajConsumID, dbo.MontajConsum.GMontajID, dbo.MontajConsum.GKalaID, dbo.MontajConsum.GInvID,
    dbo.MontajConsum.Quantity, dbo.MontajConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.MontajConsum.UnitPrice,
    dbo.MontajConsum.GSaleRequestId, SaleRequestNo, dbo.MontajConsum.SefareshNo, dbo.MontajConsum.RadyabiNo, dbo.tblInv.InvID,
    dbo.MontajConsum.GKalaSecUnitID, dbo.MontajConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.MontajConsum INNER JOIN
    dbo.tblKala ON dbo.MontajConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.MontajConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.MontajConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.MontajConsum.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID
WHERE [GMontajID] = @GMontajID";
            ExecuteCommand(creatSql);
            
            // Because the new column is NOT NULL with a default, existing rows are filled with 0
            // when it is added.
            creatSql =
            @"ALTER TABLE dbo.MontajConsum ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_MontajConsum_TotalPrice DEFAULT 0";
            ExecuteCommand(creatSql);
            
            // @TotalPrice has no default value, so every caller must now supply it. Passing NULL
            // makes the insert fail, because the column is NOT NULL and an explicit NULL overrides
            // the 0 default.
            creatSql =
            @"ALTER PROCEDURE [dbo].[usp_MontajConsumInsert]
(
    @GMontajID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(20, 8),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 0),
    @GSaleRequestId uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @TotalPrice decimal(18, 0)
)
AS

SET NOCOUNT ON

DECLARE @GMontajConsumID uniqueidentifier
SET @GMontajConsumID = NEWID()

INSERT INTO [MontajConsum]
(
    [GMontajConsumID],
    [GMontajID],
    [GKalaID],
    [GInvID],
    [Quantity],
    [GCompanyID],
    [UnitPrice],
    [GSaleRequestId],
    [SefareshNo],
    [RadyabiNo],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [TotalPrice]
)
VALUES
(
    @GMontajConsumID,
    @GMontajID,
    @GKalaID,
    @GInvID,
    @Quantity,
    @GCompanyID,
    @UnitPrice,
    @GSaleRequestId,
    @SefareshNo,
    @RadyabiNo,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @TotalPrice
)

SELECT @GMontajConsumID AS GMontajConsumID";
            ExecuteCommand(creatSql);

            // Replaces the earlier update procedure so callers can pass TotalPrice. When
            // @TotalPrice is omitted or NULL, the stored total is kept.
            creatSql =
            @"ALTER PROCEDURE [dbo].[usp_MontajConsumUpdate] (
	@GMontajConsumID uniqueidentifier,
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 0),
	@GSaleRequestId uniqueidentifier,
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@TotalPrice decimal(18, 0) = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[MontajConsum]
SET
	[GMontajID] = @GMontajID,
	[GKalaID] = @GKalaID,
	[GInvID] = @GInvID,
	[Quantity] = @Quantity,
	[GCompanyID] = @GCompanyID,
	[UnitPrice] = @UnitPrice,
	[GSaleRequestId] = @GSaleRequestId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
	[TotalPrice] = COALESCE(@TotalPrice, [TotalPrice])
WHERE
	[GMontajConsumID] = @GMontajConsumID";
            // Passing 0 stores 0. Only a NULL or omitted argument leaves the current total
            // unchanged.
            ExecuteCommand(creatSql);

            // Keeps the earlier joins and filter and adds TotalPrice as the last column, so the
            // columns that came before it keep their positions.
            creatSql =
            @"ALTER PROCEDURE [dbo].[usp_MontajConsumSelectByGMontajID]
(
    @GMontajID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
    dbo.MontajConsum.MontajConsumID,
    dbo.MontajConsum.GMontajConsumID,
    dbo.MontajConsum.GMontajID,
    dbo.MontajConsum.GKalaID,
    dbo.MontajConsum.GInvID,
    dbo.MontajConsum.Quantity,
    dbo.MontajConsum.GCompanyID,
    dbo.tblKala.KalaNo,
    dbo.tblKala.KalaName,
    dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo,
    dbo.tblInv.InvCode,
    dbo.tblInv.InvName,
    dbo.tblKala.barCode,
    dbo.MontajConsum.UnitPrice,
    dbo.MontajConsum.GSaleRequestId,
    SaleRequestNo,
    dbo.MontajConsum.SefareshNo,
    dbo.MontajConsum.RadyabiNo,
    dbo.tblInv.InvID,
    dbo.MontajConsum.GKalaSecUnitID,
    dbo.MontajConsum.SecUnitQuantity,
    dbo.tblSecondaryUnits.SecUnitName,
    dbo.tblKala.SerialForce,
    dbo.MontajConsum.TotalPrice

FROM dbo.MontajConsum
INNER JOIN dbo.tblKala
    ON dbo.MontajConsum.GKalaID = dbo.tblKala.GKalaID
INNER JOIN dbo.tblInv
    ON dbo.MontajConsum.GInvID = dbo.tblInv.GInvID
LEFT OUTER JOIN dbo.tblSecondaryUnits
    ON dbo.MontajConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
LEFT OUTER JOIN dbo.SaleRequestMaster
    ON dbo.MontajConsum.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID

WHERE dbo.MontajConsum.GMontajID = @GMontajID";
            ExecuteCommand(creatSql);
        }

    }
}
