/*
 * Creates the SQL Server schema for assembly headers (Montaj) and their product lines
 * (MontajProduct), together with the stored procedures used to read and write them. Each method
 * builds T-SQL text in one local string and hands it to ExecuteCommand one batch at a time. Every
 * CREATE or ALTER PROCEDURE sits in its own batch because T-SQL requires such a statement to be
 * first in its batch. Batches run in order, so each table exists before its defaults, keys and
 * procedures are added. Montaj must run before MontajProduct, because the line table's foreign key
 * points at Montaj.
 */
using System.Data.SqlClient;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the header table, its two defaults and five procedures: select one, insert,
        /// delete, select by financial year, and update. GMontajID is the clustered primary key,
        /// while MontajID is a separate IDENTITY counter starting at 1.
        /// </summary>
        void Montaj()
        {
            // All date columns are nvarchar(10) text, so the database does not check them as dates
            // and the caller must supply the format. StatusCode is only a tinyint here; status
            // titles are added by the select procedures through a join.
            string sql = @"CREATE TABLE [dbo].[Montaj](
	[GMontajID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[MontajNo] [nvarchar](10) NOT NULL,
	[MontajAtf] [nvarchar](10) NOT NULL,
	[MontajDate] [nvarchar](10) NOT NULL,
	[MontajDescription] [nvarchar](500) NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[OperKind] [tinyint] NOT NULL,
	[GOperID] [uniqueidentifier] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[FinancialYear] [int] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[MontajID] [int] IDENTITY(1,1) NOT NULL,
	[StatusCode] [tinyint] NOT NULL,
	[IsMontaj] [bit] NOT NULL,
 CONSTRAINT [PK_Montaj] PRIMARY KEY CLUSTERED
(
	[GMontajID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            // When an insert leaves out GMontajID, newid() fills it in, and IsMontaj defaults to
            // 1. Both ALTER statements can share one batch because ALTER TABLE does not need to be
            // alone in its batch.
            sql = @"ALTER TABLE [dbo].[Montaj] ADD  CONSTRAINT [DF_Montaj_GAssemblyKalaID]  DEFAULT (newid()) FOR [GMontajID]
ALTER TABLE [dbo].[Montaj] ADD  CONSTRAINT [DF_Montaj_IsMontaj]  DEFAULT ((1)) FOR [IsMontaj]";
            this.ExecuteCommand(sql);
            // Uses LEFT OUTER JOINs, so a header is still returned when its StatusCode has no
            // FinalStatus row or a user GUID has no TUA_User row; those name columns then come
            // back NULL. TUA_User is joined twice under different aliases to get the creator's
            // name and the last updater's name. An unknown GUID returns zero rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajSelect] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.Montaj.GMontajID, dbo.Montaj.MontajNo, dbo.Montaj.MontajAtf, dbo.Montaj.MontajDate,
        dbo.Montaj.MontajDescription, dbo.Montaj.GSanadID, dbo.Montaj.OperKind, dbo.Montaj.GOperID,
        dbo.Montaj.GCompanyID, dbo.Montaj.CreatedBy, dbo.Montaj.CreatedDate, dbo.Montaj.LastUpdatedBy,
        dbo.Montaj.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.Montaj.MontajID,
        dbo.Montaj.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj
FROM    dbo.Montaj LEFT OUTER JOIN
        dbo.FinalStatus ON dbo.Montaj.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
        dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.Montaj.CreatedBy LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.Montaj.LastUpdatedBy = TUA_User_1.GuCode
WHERE [GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
            // The procedure generates the key with NEWID() and takes no @GMontajID, so the caller
            // learns the new key only from the final SELECT. That SELECT returns the whole stored
            // row, including the IDENTITY MontajID, but not the joined user or status names. None
            // of the parameters has a default, so callers must pass all fifteen.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajInsert] (
	@MontajNo nvarchar(10),
	@MontajAtf nvarchar(10),
	@MontajDate nvarchar(10),
	@MontajDescription nvarchar(500),
	@GSanadID uniqueidentifier,
	@OperKind tinyint,
	@FinancialYear int,
	@GOperID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@StatusCode tinyint,
	@IsMontaj bit
)
AS
SET NOCOUNT ON
DECLARE @GMontajID uniqueidentifier
SET @GMontajID = NEWID()
INSERT INTO [Montaj] (
	[GMontajID],
	[MontajNo],
	[MontajAtf],
	[MontajDate],
	[MontajDescription],
	[GSanadID],
	[OperKind],
	[GOperID],
	[FinancialYear],
	[GCompanyID],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
	[StatusCode],
	[IsMontaj]
) VALUES (
	@GMontajID,
	@MontajNo,
	@MontajAtf,
	@MontajDate,
	@MontajDescription,
	@GSanadID,
	@OperKind,
	@GOperID,
	@FinancialYear,
	@GCompanyID,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
	@StatusCode,
	@IsMontaj
)
SELECT * FROM Montaj WHERE GMontajID = @GMontajID";
            this.ExecuteCommand(sql);
            // Deletes a header by its GUID. FK_MontajProduct_Montaj is declared ON DELETE CASCADE,
            // so deleting a header also deletes its MontajProduct lines. A GUID with no match
            // deletes nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajDelete] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Montaj]
WHERE
	[GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
            // Returns every header for one financial year, using the same joins as
            // usp_MontajSelect. MontajNo is nvarchar, so the descending order is text order: "9"
            // is listed before "10" because '9' sorts above '1'.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT dbo.Montaj.GMontajID, dbo.Montaj.MontajNo, dbo.Montaj.MontajAtf, dbo.Montaj.MontajDate,
    dbo.Montaj.MontajDescription, dbo.Montaj.GSanadID, dbo.Montaj.OperKind, dbo.Montaj.GOperID,
    dbo.Montaj.GCompanyID, dbo.Montaj.CreatedBy, dbo.Montaj.CreatedDate, dbo.Montaj.LastUpdatedBy,
    dbo.Montaj.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.Montaj.MontajID,
    dbo.Montaj.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj
FROM  dbo.Montaj LEFT OUTER JOIN
	dbo.FinalStatus ON dbo.Montaj.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
	dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.Montaj.CreatedBy LEFT OUTER JOIN
	dbo.TUA_User AS TUA_User_1 ON dbo.Montaj.LastUpdatedBy = TUA_User_1.GuCode
WHERE FinancialYear = @FinancialYear
ORDER BY Montaj.MontajNo DESC";
            this.ExecuteCommand(sql);
            // Overwrites every column except the key, including CreatedBy and CreatedDate. A
            // caller that wants to keep the original creator values must read them and send them
            // back. The procedure returns no row, and a GUID that matches no row changes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajUpdate] (
	@GMontajID uniqueidentifier,
	@MontajNo nvarchar(10),
	@MontajAtf nvarchar(10),
	@MontajDate nvarchar(10),
	@MontajDescription nvarchar(500),
	@GSanadID uniqueidentifier,
	@OperKind tinyint,
	@FinancialYear int,
	@GOperID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@StatusCode tinyint,
	@IsMontaj bit
)
AS
SET NOCOUNT ON
UPDATE
	[Montaj]
SET
	[MontajNo] = @MontajNo,
	[MontajAtf] = @MontajAtf,
	[MontajDate] = @MontajDate,
	[MontajDescription] = @MontajDescription,
	[GSanadID] = @GSanadID,
	[OperKind] = @OperKind,
	[GOperID] = @GOperID,
	[GCompanyID] = @GCompanyID,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [FinancialYear] = @FinancialYear,
    [StatusCode] = @StatusCode,
    [IsMontaj] = @IsMontaj
WHERE
	[GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// Builds the line table, its defaults and foreign keys, and its procedures, then widens
        /// the quantity columns and adds TotalPrice. Finally it redefines the insert, update and
        /// select-by-header procedures so they carry TotalPrice. The batches after the first CREATE
        /// PROCEDURE statements depend on the earlier ones having run.
        /// </summary>
        void MontajProduct()
        {
            // CostPrice is decimal(18,0) and holds no fractional part, whereas UnitPrice keeps
            // four decimal places. Quantity and SecUnitQuantity start as decimal(18,4) and are
            // widened further down.
            string sql = @"CREATE TABLE [dbo].[MontajProduct](
	[GMontajProductID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMontajID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](18, 4) NULL,
	[CostPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[UnitPrice] [decimal](18, 4) NULL,
	[GSaleRequestId] [uniqueidentifier] NULL,
	[SefareshNo] [nvarchar](50) NULL,
	[RadyabiNo] [nvarchar](50) NULL,
	[MontajProductID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NULL,
 CONSTRAINT [PK_MontajProduct] PRIMARY KEY CLUSTERED
(
	[GMontajProductID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            // WITH CHECK validates existing rows when each key is added, and CHECK CONSTRAINT
            // leaves the key enabled. The header key cascades deletes. The tblKala key does not,
            // so SQL Server refuses to delete a tblKala row while lines still reference it.
            sql = @"ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_GMontajProductID]  DEFAULT (newid()) FOR [GMontajProductID]
ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_Quantity]  DEFAULT ((0)) FOR [Quantity]
ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_CostUnitPrice]  DEFAULT ((0)) FOR [CostPrice]
ALTER TABLE [dbo].[MontajProduct]  WITH CHECK ADD  CONSTRAINT [FK_MontajProduct_Montaj] FOREIGN KEY([GMontajID])
REFERENCES [dbo].[Montaj] ([GMontajID])
ON DELETE CASCADE
ALTER TABLE [dbo].[MontajProduct] CHECK CONSTRAINT [FK_MontajProduct_Montaj]
ALTER TABLE [dbo].[MontajProduct]  WITH CHECK ADD  CONSTRAINT [FK_MontajProduct_tblKala] FOREIGN KEY([GKalaID])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[MontajProduct] CHECK CONSTRAINT [FK_MontajProduct_tblKala]";
            this.ExecuteCommand(sql);
            // Deletes a single line by its own GUID and leaves its header untouched.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductDelete] (
	@GMontajProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GMontajProductID] = @GMontajProductID";
            this.ExecuteCommand(sql);
            // Clears every line of one header while keeping the header row. Deleting the header
            // through usp_MontajDelete removes the lines anyway through the cascade.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductDeleteByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
            // Deletes every line that references one goods row, across all headers. Afterwards
            // FK_MontajProduct_tblKala no longer blocks deleting that tblKala row.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductDeleteByGKalaID] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GKalaID] = @GKalaID";
            this.ExecuteCommand(sql);
            // Changes both quantity columns to decimal(20,8), which holds 12 digits before the
            // point and 8 after. This runs before the insert and update procedures are created, so
            // their decimal(20,8) parameters match the columns. For example, 0.12345678 is now
            // stored as given, whereas under decimal(18,4) it would have been rounded to 0.1235.
            sql = @"ALTER TABLE MontajProduct ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE MontajProduct ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            this.ExecuteCommand(sql);
            // Unlike the header insert, this procedure returns only the new key, as a single
            // column named GMontajProductID, and not the whole row. It is replaced further down by
            // a version that also takes TotalPrice.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductInsert] (
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@CostPrice decimal(18, 0),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 4),
	@GSaleRequestId uniqueidentifier,
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GMontajProductID uniqueidentifier
SET @GMontajProductID = NEWID()
INSERT INTO [MontajProduct] (
	[GMontajProductID],
	[GMontajID],
	[GKalaID],
	[GInvID],
	[Quantity],
	[CostPrice],
	[GCompanyID],
	[UnitPrice],
    [GSaleRequestId],
	[SefareshNo],
	[RadyabiNo],
	[GKalaSecUnitID],
	[SecUnitQuantity]
) VALUES (
	@GMontajProductID,
	@GMontajID,
	@GKalaID,
	@GInvID,
	@Quantity,
	@CostPrice,
	@GCompanyID,
	@UnitPrice,
    @GSaleRequestId,
	@SefareshNo,
	@RadyabiNo,
	@GKalaSecUnitID,
	@SecUnitQuantity
)
SELECT @GMontajProductID AS GMontajProductID";
            this.ExecuteCommand(sql);
            // Uses INNER JOINs to tblKala and tblInv, so a line whose goods or inventory row is
            // missing is not returned at all. LEFT JOINs keep lines that have no secondary unit or
            // sale request; SecUnitName and SaleRequestNo then come back NULL.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelect] (
	@GMontajProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.MontajProduct.GMontajProductID, dbo.MontajProduct.GMontajID, dbo.MontajProduct.GKalaID,
      dbo.MontajProduct.GInvID, dbo.MontajProduct.Quantity, dbo.MontajProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
      dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.MontajProduct.CostPrice,
      dbo.MontajProduct.UnitPrice, dbo.MontajProduct.SefareshNo, dbo.MontajProduct.RadyabiNo, dbo.MontajProduct.SecUnitQuantity,
      dbo.MontajProduct.MontajProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.MontajProduct.GKalaSecUnitID,
      dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.MontajProduct.GSaleRequestId, SaleRequestNo
FROM         dbo.MontajProduct INNER JOIN
      dbo.tblKala ON dbo.MontajProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
      dbo.tblInv ON dbo.MontajProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits ON dbo.MontajProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
      dbo.SaleRequestMaster ON dbo.MontajProduct.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID
WHERE
	[GMontajProductID] = @GMontajProductID";
            this.ExecuteCommand(sql);
            // Has the same columns and joins as the single-row select, but no filter, so it
            // returns lines from every header and financial year.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.MontajProduct.GMontajProductID, dbo.MontajProduct.GMontajID, dbo.MontajProduct.GKalaID,
      dbo.MontajProduct.GInvID, dbo.MontajProduct.Quantity, dbo.MontajProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
      dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.MontajProduct.CostPrice,
      dbo.MontajProduct.UnitPrice, dbo.MontajProduct.SefareshNo, dbo.MontajProduct.RadyabiNo, dbo.MontajProduct.SecUnitQuantity,
      dbo.MontajProduct.MontajProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.MontajProduct.GKalaSecUnitID,
      dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.MontajProduct.GSaleRequestId, SaleRequestNo
FROM         dbo.MontajProduct INNER JOIN
      dbo.tblKala ON dbo.MontajProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
      dbo.tblInv ON dbo.MontajProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits ON dbo.MontajProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
      dbo.SaleRequestMaster ON dbo.MontajProduct.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID";
            this.ExecuteCommand(sql);
            // This first version lacks TotalPrice; it is replaced at the end of this method by a
            // version that returns that column.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.MontajProduct.GMontajProductID, dbo.MontajProduct.GMontajID, dbo.MontajProduct.GKalaID,
      dbo.MontajProduct.GInvID, dbo.MontajProduct.Quantity, dbo.MontajProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
      dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.MontajProduct.CostPrice,
      dbo.MontajProduct.UnitPrice, dbo.MontajProduct.SefareshNo, dbo.MontajProduct.RadyabiNo, dbo.MontajProduct.SecUnitQuantity,
      dbo.MontajProduct.MontajProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.MontajProduct.GKalaSecUnitID,
      dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.MontajProduct.GSaleRequestId, SaleRequestNo
FROM         dbo.MontajProduct INNER JOIN
      dbo.tblKala ON dbo.MontajProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
      dbo.tblInv ON dbo.MontajProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits ON dbo.MontajProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
      dbo.SaleRequestMaster ON dbo.MontajProduct.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID
WHERE
	[GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
            // Works as an existence check. It returns a single row containing the constant 1 when
            // the header has at least one line, and no rows when it has none, so the caller only
            // tests whether any row came back.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGMontajIDTop] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajProduct]
WHERE
	[GMontajID] = @GMontajID";
            this.ExecuteCommand(sql);
            // GMontajID can be updated as well, which moves the line to another header. The new
            // value must satisfy the foreign key to Montaj, or the update fails.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductUpdate] (
	@GMontajProductID uniqueidentifier,
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@CostPrice decimal(18, 0),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 4),
	@GSaleRequestId uniqueidentifier,
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
UPDATE
	[MontajProduct]
SET
	[GMontajID] = @GMontajID,
	[GKalaID] = @GKalaID,
	[GInvID] = @GInvID,
	[Quantity] = @Quantity,
	[CostPrice] = @CostPrice,
	[GCompanyID] = @GCompanyID,
	[UnitPrice] = @UnitPrice,
	[GSaleRequestId] = @GSaleRequestId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity
WHERE
	[GMontajProductID] = @GMontajProductID";
            this.ExecuteCommand(sql);
            // Works as the same existence check as the header version, but asks whether any line
            // in any header references the given goods row.
            sql = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGKalaIDTop] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajProduct]
WHERE
	[GKalaID] = @GKalaID";
            this.ExecuteCommand(sql);
            // Adding a NOT NULL column with a named default fills every existing row with 0. Later
            // inserts that leave out TotalPrice also receive 0.
            sql = @"ALTER TABLE dbo.MontajProduct ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_MontajProduct_TotalPrice DEFAULT 0";
            this.ExecuteCommand(sql);
            // Adds @TotalPrice without a default value. Once this runs, callers that still pass
            // the old twelve-parameter list fail until they also supply TotalPrice.
            sql = @"ALTER PROCEDURE [dbo].[usp_MontajProductInsert]
(
    @GMontajID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(20, 8),
    @CostPrice decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 4),
    @GSaleRequestId uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @TotalPrice decimal(18, 0)
)
AS

SET NOCOUNT ON

DECLARE @GMontajProductID uniqueidentifier
SET @GMontajProductID = NEWID()

INSERT INTO [MontajProduct]
(
    [GMontajProductID],
    [GMontajID],
    [GKalaID],
    [GInvID],
    [Quantity],
    [CostPrice],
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
    @GMontajProductID,
    @GMontajID,
    @GKalaID,
    @GInvID,
    @Quantity,
    @CostPrice,
    @GCompanyID,
    @UnitPrice,
    @GSaleRequestId,
    @SefareshNo,
    @RadyabiNo,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @TotalPrice
)

SELECT @GMontajProductID AS GMontajProductID";
            this.ExecuteCommand(sql);
            // Redefined so callers can pass TotalPrice with an edited line; when @TotalPrice is
            // omitted or NULL, the stored total is kept.
            sql = @"ALTER PROCEDURE [dbo].[usp_MontajProductUpdate] (
	@GMontajProductID uniqueidentifier,
	@GMontajID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@CostPrice decimal(18, 0),
	@GCompanyID uniqueidentifier,
	@UnitPrice decimal(18, 4),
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
	[MontajProduct]
SET
	[GMontajID] = @GMontajID,
	[GKalaID] = @GKalaID,
	[GInvID] = @GInvID,
	[Quantity] = @Quantity,
	[CostPrice] = @CostPrice,
	[GCompanyID] = @GCompanyID,
	[UnitPrice] = @UnitPrice,
	[GSaleRequestId] = @GSaleRequestId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
	[TotalPrice] = COALESCE(@TotalPrice, [TotalPrice])
WHERE
	[GMontajProductID] = @GMontajProductID";
            this.ExecuteCommand(sql);
            // Adds TotalPrice as the last output column and qualifies GMontajID in the WHERE
            // clause with its table name. The shown code redefines only this select:
            // usp_MontajProductSelect and usp_MontajProductSelectAll still return rows without
            // TotalPrice.
            sql = @"ALTER PROCEDURE [dbo].[usp_MontajProductSelectByGMontajID]
(
    @GMontajID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
    dbo.MontajProduct.GMontajProductID,
    dbo.MontajProduct.GMontajID,
    dbo.MontajProduct.GKalaID,
    dbo.MontajProduct.GInvID,
    dbo.MontajProduct.Quantity,
    dbo.MontajProduct.GCompanyID,
    dbo.tblInv.InvCode,
    dbo.tblInv.InvName,
    dbo.tblKala.KalaNo,
    dbo.tblKala.KalaName,
    dbo.tblKala.vahed1,
    dbo.tblKala.FaniNo,
    dbo.tblKala.barCode,
    dbo.MontajProduct.CostPrice,
    dbo.MontajProduct.UnitPrice,
    dbo.MontajProduct.SefareshNo,
    dbo.MontajProduct.RadyabiNo,
    dbo.MontajProduct.SecUnitQuantity,
    dbo.MontajProduct.MontajProductID,
    dbo.tblInv.InvID,
    dbo.tblKala.KalaID,
    dbo.MontajProduct.GKalaSecUnitID,
    dbo.tblSecondaryUnits.SecUnitName,
    dbo.tblKala.SerialForce,
    dbo.MontajProduct.GSaleRequestId,
    SaleRequestNo,
    dbo.MontajProduct.TotalPrice

FROM dbo.MontajProduct
INNER JOIN dbo.tblKala
    ON dbo.MontajProduct.GKalaID = dbo.tblKala.GKalaID
INNER JOIN dbo.tblInv
    ON dbo.MontajProduct.GInvID = dbo.tblInv.GInvID
LEFT OUTER JOIN dbo.tblSecondaryUnits
    ON dbo.MontajProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
LEFT OUTER JOIN dbo.SaleRequestMaster
    ON dbo.MontajProduct.GSaleRequestId = dbo.SaleRequestMaster.GSaleRequestMasterID

WHERE dbo.MontajProduct.GMontajID = @GMontajID";
            this.ExecuteCommand(sql);
        }
    }
}
