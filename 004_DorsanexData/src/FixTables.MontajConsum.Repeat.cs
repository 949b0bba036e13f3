/*
 * Creates the MontajConsum table of assembly consumption lines in SQL Server, then its stored
 * procedures, by sending one batch after another through ExecuteCommand. Each batch relies on the
 * ones before it. Constraints need the table, and the procedures declare quantity parameters that
 * match the widened columns. The later ALTER PROCEDURE batches need both the procedures created
 * earlier and the TotalPrice column. A second run fails at the first CREATE TABLE because the
 * table already exists.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region فاکتورمونتاژ_مصرف
        /// <summary>
        /// Takes no input and returns nothing; its work is the fixed sequence of batches below, and
        /// moving a batch ahead of one it depends on makes that batch fail.
        /// </summary>
        void MontajConsum()
        {
            // The clustered primary key is the GUID GMontajConsumID. MontajConsumID is a separate
            // IDENTITY counter starting at 1, which the select procedures also return. Quantity
            // columns start as decimal(18,4) and are widened further down. UnitPrice is
            // decimal(18,0), so it holds whole numbers only.
            string sql = @"CREATE TABLE [dbo].[MontajConsum](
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

            ExecuteCommand(sql);

            // Gives GMontajConsumID a NEWID() default and Quantity a default of 0, then ties each
            // line to its Montaj document and its tblKala item with checked foreign keys. WITH
            // CHECK validates rows already present, and the CHECK CONSTRAINT lines leave both keys
            // enabled. GInvID, GCompanyID and GSaleRequestId get no foreign key here.
            sql = @"ALTER TABLE [dbo].[MontajConsum] ADD  CONSTRAINT [DF_MontajConsum_GMontajProductID]  DEFAULT (newid()) FOR [GMontajConsumID]
ALTER TABLE [dbo].[MontajConsum] ADD  CONSTRAINT [DF_MontajConsum_Quantity]  DEFAULT ((0)) FOR [Quantity]
ALTER TABLE [dbo].[MontajConsum]  WITH CHECK ADD  CONSTRAINT [FK_MontajConsum_Montaj] FOREIGN KEY([GMontajID])
REFERENCES [dbo].[Montaj] ([GMontajID])
ALTER TABLE [dbo].[MontajConsum] CHECK CONSTRAINT [FK_MontajConsum_Montaj]
ALTER TABLE [dbo].[MontajConsum]  WITH CHECK ADD  CONSTRAINT [FK_MontajConsum_tblKala] FOREIGN KEY([GKalaID])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[MontajConsum] CHECK CONSTRAINT [FK_MontajConsum_tblKala]";

            ExecuteCommand(sql);

            // Removes a single line by its GUID; an unknown id deletes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumDelete] (
	@GMontajConsumID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GMontajConsumID] = @GMontajConsumID";

            ExecuteCommand(sql);

            // Removes every line of one assembly document, so FK_MontajConsum_Montaj no longer
            // blocks deleting the referenced Montaj row afterwards.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumDeleteByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GMontajID] = @GMontajID";

            ExecuteCommand(sql);

            // Removes every line that uses the given item, across all assembly documents.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumDeleteByGKalaID] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajConsum]
WHERE
	[GKalaID] = @GKalaID";

            ExecuteCommand(sql);

            // Widens both quantity columns to decimal(20,8), which allows twelve digits before the
            // point and eight after, so 1.5 is stored as 1.50000000. This runs before the
            // procedures below, whose quantity parameters are declared with the same type.
            sql = @"ALTER TABLE MontajConsum ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE MontajConsum ALTER COLUMN SecUnitQuantity decimal(20, 8)";

            ExecuteCommand(sql);

            // The procedure makes the key itself with NEWID() instead of relying on the column
            // default, so the final SELECT can return it as a one-row, one-column result. SET
            // NOCOUNT ON keeps the insert's row-count message out of the results. UnitPrice has
            // scale 0, so a fractional price cannot be kept.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumInsert] (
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

            ExecuteCommand(sql);

            // Works as an existence check. It returns one row holding the constant 1 if any line
            // uses the item, and an empty result otherwise; Top 1 stops after the first match.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGKalaIDTop] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajConsum]
WHERE
	[GKalaID] = @GKalaID";

            ExecuteCommand(sql);

            // Returns the item's lines joined to item and inventory details. The INNER JOINs drop
            // any line whose GKalaID or GInvID has no match in tblKala or tblInv. The LEFT OUTER
            // JOINs keep lines without a secondary unit or sale request and give null for the
            // columns from those tables.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGKalaID] (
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

            ExecuteCommand(sql);

            // Overwrites every column except the key, finding the row by GMontajConsumID, so the
            // caller must send all values, including unchanged ones. No row changes when the id is
            // unknown. TotalPrice, added later, is added to this procedure once the column exists.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumUpdate] (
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

            ExecuteCommand(sql);

            // Uses the same column list and joins as the by-item query but has no filter, so it
            // returns every line that has a matching item and inventory row.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectAll] AS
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

            ExecuteCommand(sql);

            // Returns at most one line because GMontajConsumID is the primary key. The same INNER
            // JOIN rules apply, so a line whose inventory row is missing is not returned even by
            // its own id.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelect] (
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

            ExecuteCommand(sql);

            // Lists the lines of one assembly document. This version is replaced further down by
            // one that also returns TotalPrice.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajConsumSelectByGMontajID] (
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

            ExecuteCommand(sql);

            // Because the column is added as NOT NULL with the DF_MontajConsum_TotalPrice default,
            // every row already in the table gets 0, so the statement works on a populated table.
            // Like UnitPrice, it has scale 0.
            sql = @"ALTER TABLE dbo.MontajConsum ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_MontajConsum_TotalPrice DEFAULT 0";

            ExecuteCommand(sql);

            // Replaces the insert procedure, so callers must now also pass @TotalPrice. It has to
            // run after the column is added, because the INSERT names TotalPrice. The procedure
            // stores the given value as it is and does not derive it from UnitPrice and Quantity.
            sql = @"ALTER PROCEDURE [dbo].[usp_MontajConsumInsert]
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

            ExecuteCommand(sql);

            // Replaces the earlier update procedure so callers can pass TotalPrice. When
            // @TotalPrice is omitted or NULL, the stored total is kept.
            sql =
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
            ExecuteCommand(sql);

            // Replaces the by-document query with the same joins and a TotalPrice column at the
            // end. The by-id, by-item and select-all queries still return rows without it. The
            // WHERE now qualifies GMontajID with its table name.
            sql = @"ALTER PROCEDURE [dbo].[usp_MontajConsumSelectByGMontajID]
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

            ExecuteCommand(sql);
        }
#endregion
    }
}
