/*
 * Builds the SQL Server schema for assembly documents: the Montaj header table and the
 * MontajProduct line table, each with stored procedures to select, insert, update and delete rows.
 * Each method puts one T-SQL batch into a single string variable and passes it to ExecuteCommand,
 * one batch per call. Later batches rely on earlier ones: constraints follow their table, and
 * ALTER PROCEDURE follows the matching CREATE PROCEDURE. Montaj must run before MontajProduct,
 * because the line table's foreign key points at Montaj, and tblKala must already exist for the
 * second foreign key.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Montaj

        /// <summary>
        /// Creates the header table, its defaults and its five procedures. Each CREATE PROCEDURE is
        /// sent as its own batch because SQL Server requires it to be the first statement in a
        /// batch.
        /// </summary>
        private void Montaj()
        {
            // GMontajID is the clustered primary key, and MontajID is a separate IDENTITY counter
            // starting at 1. MontajDate and CreatedDate are stored as text of at most 10
            // characters, not as date types. FinancialYear is required and is the only filter used
            // by usp_MontajSelectAll.
            string script = @"CREATE TABLE [dbo].[Montaj](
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
            ExecuteCommand(script);

            // Constraints can only be added once the table exists, so they come after CREATE
            // TABLE. With these defaults, an insert that leaves out GMontajID gets a new GUID, and
            // one that leaves out IsMontaj stores 1.
            script = @"ALTER TABLE [dbo].[Montaj] ADD  CONSTRAINT [DF_Montaj_GAssemblyKalaID]  DEFAULT (newid()) FOR [GMontajID]
ALTER TABLE [dbo].[Montaj] ADD  CONSTRAINT [DF_Montaj_IsMontaj]  DEFAULT ((1)) FOR [IsMontaj]";
            ExecuteCommand(script);

            // Returns at most one row because GMontajID is the primary key. FinalStatus and
            // TUA_User are LEFT OUTER joins, so the document is still returned when its status
            // code or user GUIDs have no match; StatusName, CreatedByName or LastUpdatedByName is
            // NULL in that case. TUA_User is joined twice, the second time under the alias
            // TUA_User_1, to resolve creator and last updater separately.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajSelect] (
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

            ExecuteCommand(script);

            // The key is generated here with NEWID() instead of relying on the column default, so
            // the procedure can read the new row back. SELECT * returns the stored row, including
            // the IDENTITY MontajID that the caller cannot know in advance. The parameter order
            // differs from the column order, but the INSERT maps values by its column list.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajInsert] (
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
            ExecuteCommand(script);

            // Matching MontajProduct lines are removed with the header by the cascading foreign
            // key added in MontajProduct. An unknown GMontajID deletes nothing and raises no
            // error.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajDelete] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Montaj]
WHERE
	[GMontajID] = @GMontajID";
            ExecuteCommand(script);

            // Returns only documents of one financial year. MontajNo is nvarchar, so the DESC
            // order is by text: '9' comes before '10'.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajSelectAll]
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
            ExecuteCommand(script);

            // Every listed column is overwritten from the parameters, including CreatedBy and
            // CreatedDate, so a caller must pass the stored creator values back or they are
            // replaced. GMontajID and the identity MontajID are not changed. An unknown GMontajID
            // updates no row.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajUpdate] (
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
            ExecuteCommand(script);
        }
        
        #endregion Montaj

        #region MontajProduct

        /// <summary>
        /// Must run after Montaj. The steps are: create the table, add constraints, add the delete
        /// procedures, widen the quantity columns, add the insert, select and update procedures,
        /// then add TotalPrice and alter three procedures to use it.
        /// </summary>
        private void MontajProduct()
        {
            // Each row is one line of a Montaj document, linked by GMontajID. GMontajProductID is
            // the clustered key, and MontajProductID is a separate IDENTITY counter. CostPrice has
            // scale 0, so it holds whole numbers only.
            string script = @"CREATE TABLE [dbo].[MontajProduct](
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
            ExecuteCommand(script);

            // WITH CHECK validates existing rows when each foreign key is added, and CHECK
            // CONSTRAINT keeps the key enforced. The key to Montaj cascades deletes. The key to
            // tblKala does not, so a tblKala row cannot be deleted while any line still references
            // it.
            script = @"ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_GMontajProductID]  DEFAULT (newid()) FOR [GMontajProductID]
ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_Quantity]  DEFAULT ((0)) FOR [Quantity]
ALTER TABLE [dbo].[MontajProduct] ADD  CONSTRAINT [DF_MontajProduct_CostUnitPrice]  DEFAULT ((0)) FOR [CostPrice]
ALTER TABLE [dbo].[MontajProduct]  WITH CHECK ADD  CONSTRAINT [FK_MontajProduct_Montaj] FOREIGN KEY([GMontajID])
REFERENCES [dbo].[Montaj] ([GMontajID])
ON DELETE CASCADE
ALTER TABLE [dbo].[MontajProduct] CHECK CONSTRAINT [FK_MontajProduct_Montaj]
ALTER TABLE [dbo].[MontajProduct]  WITH CHECK ADD  CONSTRAINT [FK_MontajProduct_tblKala] FOREIGN KEY([GKalaID])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[MontajProduct] CHECK CONSTRAINT [FK_MontajProduct_tblKala]";
            ExecuteCommand(script);

            // Removes a single line by its own key and leaves the header and its other lines in
            // place.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductDelete] (
	@GMontajProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GMontajProductID] = @GMontajProductID";
            ExecuteCommand(script);

            // Removes every line of one document but keeps the Montaj header, unlike
            // usp_MontajDelete, whose cascade removes both.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductDeleteByGMontajID] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GMontajID] = @GMontajID";
            ExecuteCommand(script);

            // Removes all lines that use one item across every document, which clears the
            // references that the tblKala foreign key would otherwise enforce.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductDeleteByGKalaID] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MontajProduct]
WHERE
	[GKalaID] = @GKalaID";
            ExecuteCommand(script);

            // Moving from decimal(18,4) to decimal(20,8) leaves 12 integer digits instead of 14. A
            // stored value with 13 or more integer digits would overflow and make this ALTER fail.
            // The change runs before the insert and update procedures are created, so their
            // decimal(20,8) parameters match the columns.
            script = @"ALTER TABLE MontajProduct ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE MontajProduct ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(script);

            // Unlike usp_MontajInsert, this returns only the new GMontajProductID; the identity
            // MontajProductID has to be read back with a select. @CostPrice is decimal(18,0), so a
            // value such as 12.6 arrives rounded to 13.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductInsert] (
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
            ExecuteCommand(script);
            // The INNER joins to tblKala and tblInv mean a line whose GInvID has no tblInv row is
            // not returned at all. The LEFT joins give NULL SecUnitName or SaleRequestNo when the
            // line has no secondary unit or sale request. SaleRequestNo is unqualified and is
            // resolved against the joined tables.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelect] (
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
            ExecuteCommand(script);

            // Uses the same joins and columns with no filter, so it returns the lines of every
            // document.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectAll] AS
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
            ExecuteCommand(script);

            // Same column list, filtered to one document. It is redefined further down to add
            // TotalPrice, so this first version only needs to exist for that ALTER to succeed.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGMontajID] (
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
            ExecuteCommand(script);

            // Returns a single row holding 1 if the document has at least one line, and an empty
            // result otherwise. TOP 1 stops at the first match.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGMontajIDTop] (
	@GMontajID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajProduct]
WHERE
	[GMontajID] = @GMontajID";
            ExecuteCommand(script);

            // Overwrites every column, including GMontajID, so a line can be moved to another
            // document; the foreign key still requires that document to exist. An unknown
            // GMontajProductID updates nothing.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductUpdate] (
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
            ExecuteCommand(script);

            // Returns one row holding 1 while any line references the item, and an empty result
            // otherwise. This is the same condition under which the tblKala foreign key blocks
            // deleting that item.
            script = @"CREATE PROCEDURE [dbo].[usp_MontajProductSelectByGKalaIDTop] (
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[MontajProduct]
WHERE
	[GKalaID] = @GKalaID";
            ExecuteCommand(script);
            // Adding a NOT NULL column with a default fills existing rows with 0, so the change
            // works on a table that already has data. Like CostPrice, it has scale 0.
            script =
                @"ALTER TABLE dbo.MontajProduct ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_MontajProduct_TotalPrice DEFAULT 0";
            ExecuteCommand(script);

            // ALTER keeps the procedure's name and grants and replaces its body. @TotalPrice has
            // no default, so every call must now supply it; a call without it fails. The column
            // default of 0 applies only when an INSERT leaves the column out, which this one never
            // does.
            script =
                @"ALTER PROCEDURE [dbo].[usp_MontajProductInsert]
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
            ExecuteCommand(script);

            // Redefined so callers can pass TotalPrice with an edited line; when @TotalPrice is
            // omitted or NULL, the stored total is kept.
            script = @"ALTER PROCEDURE [dbo].[usp_MontajProductUpdate] (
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
            ExecuteCommand(script);

            // Adds TotalPrice as the last result column and qualifies GMontajID in the WHERE
            // clause with its table. usp_MontajProductSelect and usp_MontajProductSelectAll are
            // not altered and keep their earlier column lists.
            script =
            @"ALTER PROCEDURE [dbo].[usp_MontajProductSelectByGMontajID]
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
            ExecuteCommand(script);
        }
        
        #endregion MontajProduct
    }
}
