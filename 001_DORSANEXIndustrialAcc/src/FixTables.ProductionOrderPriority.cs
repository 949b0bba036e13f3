/*
 * Sets up the database objects for production-order priorities and estimate planning by sending a
 * long, fixed series of T-SQL batches, one at a time, to ExecuteCommand from a single private
 * method. It creates five tables: priority, priority detail, estimate plan, plan detail, and
 * per-stock plan detail. It then adds their defaults, foreign keys and extra nullable link
 * columns. For each table it creates stored procedures to insert, select, update and delete rows,
 * and then uses ALTER to redefine many of them so they take the optional link columns and join
 * lookup views. It ends with three procedures that turn one estimate plan into transfer requests,
 * goods requests and production orders. The order of the batches matters: a column must exist
 * before a procedure names it, and a procedure must exist before it is altered.
 */
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;


namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {

        /// <summary>
        /// Runs every statement in the order written, each as its own ExecuteCommand call, so one
        /// batch's outcome does not stop the next call from being made. Tables come first, then
        /// constraints, then added columns, and then the procedures that read or write those
        /// columns. The procedures that rely on added columns appear after the ALTER TABLE that
        /// adds them, because SQL Server checks column names on existing tables when a procedure is
        /// created or altered.
        /// </summary>
        private void ProductionOrderPriority()
        {
            // Header table for a priority list. The GUID column is the clustered primary key. Its
            // NEWID default is only attached later, in the constraint batch. The IDENTITY int
            // gives a running number but is not a key. The number and the date are both stored as
            // nvarchar(10) text, so nothing here checks that the date is a valid date.
            string cmd = @"CREATE TABLE [dbo].[ProductionOrderPriority](
	[GProductionOrderPriorityID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ProductionOrderPriorityID] [int] IDENTITY(1,1) NOT NULL,
	[ProductionOrderPriorityNo] [nvarchar](10) NOT NULL,
	[ProductionOrderPriorityDate] [nvarchar](10) NOT NULL,
	[PriorityDesc] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_ProductionOrderPriority_1] PRIMARY KEY CLUSTERED 
(
	[GProductionOrderPriorityID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);


            // Each detail row ties one production order, through GProductionOrderId, to a priority
            // header and gives it an integer PriorityNo. No foreign key is declared on
            // GProductionOrderId in this method. The detail select procedures below reach the
            // order through INNER JOIN, so rows whose order is missing do not appear in their
            // results.
            cmd = @"CREATE TABLE [dbo].[ProductionOrderPriorityDetail](
	[GProductionOrderPriorityDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ProductionOrderPriorityDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GProductionOrderPriorityID] [uniqueidentifier] NOT NULL,
	[PriorityNo] [int] NOT NULL,
	[GProductionOrderId] [uniqueidentifier] NOT NULL,
	[PriorityDetailDesc] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_ProductionOrderPriorityDetail] PRIMARY KEY CLUSTERED 
(
	[GProductionOrderPriorityDetailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);



            // Plan lines: each row gives a goods item (GKalaID), a stock (GInvID) and two
            // decimal(20, 8) quantities. Because this table is created before IndEstimatePlanning,
            // its foreign key to the plan cannot be declared here. It is added in the constraint
            // batch below, after both tables exist.
            cmd = @"CREATE TABLE [dbo].[IndEstimatePlanningDetail](
	[GEstimatePlanningDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[EstimatePlanningDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GEstimatePlanningID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[AmountInWay] [decimal](20, 8) NOT NULL,
 CONSTRAINT [PK_EstimatePlanningDetail] PRIMARY KEY CLUSTERED 
(
	[GEstimatePlanningDetailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);


            // Plan header. GProductionOrderPriorityID is NOT NULL and later gets a foreign key to
            // ProductionOrderPriority, so every plan must point at an existing priority header.
            // EstimatePlanningNo is the text that the three generator procedures at the end copy
            // into the descriptions and reference numbers of the documents they create.
            cmd = @"CREATE TABLE [dbo].[IndEstimatePlanning]
(
	[GEstimatePlanningID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[EstimatePlanningID] [int] IDENTITY(1,1) NOT NULL,
	[EstimatePlanningNo] [nvarchar](10) NOT NULL,
	[EstimatePlanningDate] [nvarchar](10) NOT NULL,
	[GProductionOrderPriorityID] [uniqueidentifier] NOT NULL,
	[EstimatePlanningDesc] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_IndEstimatePlanning] PRIMARY KEY CLUSTERED 
(
	[GEstimatePlanningID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);

            // The DEFAULT is needed so that a NOT NULL column can be added to a table that already
            // has rows: SQL Server fills existing rows with 1. It also fills new rows, because
            // none of the insert procedures below list EpStatusCode. None of the update procedures
            // write it either.
            cmd = "ALTER TABLE dbo.IndEstimatePlanning ADD EpStatusCode int NOT NULL CONSTRAINT DF_IndEstimatePlanning_EpStatusCode DEFAULT 1";
            this.ExecuteCommand(cmd);


            // One batch adds the remaining keys and defaults, after all four tables exist. WITH
            // CHECK validates existing rows, and CHECK CONSTRAINT leaves each key enforced.
            // Deleting a plan cascades to its detail lines, and deleting a priority cascades to
            // its detail rows. The plan-to-priority key has no cascade, so a priority that some
            // plan still points to cannot be deleted. The newid() defaults apply only when an
            // insert leaves the GUID key out.
            cmd = @"ALTER TABLE [dbo].[IndEstimatePlanningDetail]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetail_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningID])
REFERENCES [dbo].[IndEstimatePlanning] ([GEstimatePlanningID])
ON DELETE CASCADE
ALTER TABLE [dbo].[IndEstimatePlanningDetail] CHECK CONSTRAINT [FK_IndEstimatePlanningDetail_IndEstimatePlanning]
ALTER TABLE [dbo].[IndEstimatePlanningDetail] ADD  CONSTRAINT [DF_EstimatePlanningDetail_GEstimatePlanningDetailID]  DEFAULT (newid()) FOR [GEstimatePlanningDetailID]
ALTER TABLE [dbo].[IndEstimatePlanning]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanning_ProductionOrderPriority] FOREIGN KEY([GProductionOrderPriorityID])
REFERENCES [dbo].[ProductionOrderPriority] ([GProductionOrderPriorityID])
ALTER TABLE [dbo].[IndEstimatePlanning] CHECK CONSTRAINT [FK_IndEstimatePlanning_ProductionOrderPriority]
ALTER TABLE [dbo].[IndEstimatePlanning] ADD  CONSTRAINT [DF_IndEstimatePlanning_GEstimatePlanningID]  DEFAULT (newid()) FOR [GEstimatePlanningID]
ALTER TABLE [dbo].[ProductionOrderPriority] ADD  CONSTRAINT [DF_ProductionOrderPriority_GProductionOrderPriorityID]  DEFAULT (newid()) FOR [GProductionOrderPriorityID]
ALTER TABLE [dbo].[ProductionOrderPriorityDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionOrderPriorityDetail_ProductionOrderPriority] FOREIGN KEY([GProductionOrderPriorityID])
REFERENCES [dbo].[ProductionOrderPriority] ([GProductionOrderPriorityID])
ON DELETE CASCADE
ALTER TABLE [dbo].[ProductionOrderPriorityDetail] CHECK CONSTRAINT [FK_ProductionOrderPriorityDetail_ProductionOrderPriority]
ALTER TABLE [dbo].[ProductionOrderPriorityDetail] ADD  CONSTRAINT [DF_ProductionOrderPriorityDetail_GProductionOrderPriorityDetailID]  DEFAULT (newid()) FOR [GProductionOrderPriorityDetailID]";
            this.ExecuteCommand(cmd);


            // GCbId is nullable, so a plan line may have no center-project link. Later selects
            // reach it through LEFT OUTER JOIN so that such lines still appear. The generator
            // procedures compare it with a null-safe test when they match lines to the masters
            // they created.
            cmd = "ALTER TABLE dbo.IndEstimatePlanningDetail ADD GCbId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Adds the four optional link columns, a sale request, two center-project ids and a
            // MasrafUnitId, to the priority header. They are nullable, so existing rows stay valid
            // and callers that never send them store NULL.
            cmd = @"ALTER TABLE dbo.ProductionOrderPriority ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Adds the same four nullable link columns to the priority detail rows. The altered
            // detail insert, select and select-all procedures below read and write them.
            cmd = @"ALTER TABLE dbo.ProductionOrderPriorityDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Adds the same four nullable link columns to plan lines. The altered plan-detail
            // procedures below name these columns, so this statement has to run before them or
            // their ALTER would fail on an unknown column.
            cmd = @"ALTER TABLE dbo.IndEstimatePlanningDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);



            // Insert procedure for plan lines. It makes the new key with NEWID() itself rather
            // than relying on the column default, and returns it as a one-row, one-column result
            // named GEstimatePlanningDetailID, which is how a caller learns the new line's id.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert] 
(
	@GEstimatePlanningID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@AmountInWay decimal(20, 8)
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningDetailID uniqueidentifier
SET @GEstimatePlanningDetailID = NEWID()

INSERT INTO [IndEstimatePlanningDetail] (
	[GEstimatePlanningDetailID],
	[GEstimatePlanningID],
	[GKalaID],
	[GInvID],
	[Amount],
	[AmountInWay]
) VALUES (
	@GEstimatePlanningDetailID,
	@GEstimatePlanningID,
	@GKalaID,
	@GInvID,
	@Amount,
	@AmountInWay
)

SELECT @GEstimatePlanningDetailID AS GEstimatePlanningDetailID";
            this.ExecuteCommand(cmd);

            // Sets both quantity columns again to decimal(20, 8) NOT NULL, so their type matches
            // the procedure parameters whatever type the columns had before this ran.
            cmd = @"ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN AmountInWay decimal(20, 8) NOT NULL";
            this.ExecuteCommand(cmd);



            // Redefines the insert so it also takes GCbId and the four link ids. Each new
            // parameter defaults to NULL, so a caller passing only the first five values still
            // works and stores NULL links. The returned result is the same single new-key column.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert] 
(
	@GEstimatePlanningID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@AmountInWay decimal(20, 8),
    @GCbId uniqueidentifier = NULL,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningDetailID uniqueidentifier
SET @GEstimatePlanningDetailID = NEWID()

INSERT INTO [IndEstimatePlanningDetail] (
	[GEstimatePlanningDetailID],
	[GEstimatePlanningID],
	[GKalaID],
	[GInvID],
	[GCbId],
	[Amount],
	[AmountInWay],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GEstimatePlanningDetailID,
	@GEstimatePlanningID,
	@GKalaID,
	@GInvID,
	@GCbId,
	@Amount,
	@AmountInWay,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GEstimatePlanningDetailID AS GEstimatePlanningDetailID";
            this.ExecuteCommand(cmd);


            // First version of the per-plan line listing. INNER JOIN to tblKala and tblInv means
            // that a line is returned only when both its goods row and its stock row exist.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID] (
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.IndEstimatePlanningDetail.GEstimatePlanningDetailID, dbo.IndEstimatePlanningDetail.EstimatePlanningDetailID, 
    dbo.IndEstimatePlanningDetail.GEstimatePlanningID, dbo.IndEstimatePlanningDetail.GKalaID, dbo.IndEstimatePlanningDetail.GInvID, 
    dbo.IndEstimatePlanningDetail.Amount, dbo.IndEstimatePlanningDetail.AmountInWay, dbo.tblInv.InvCode, dbo.tblInv.InvName, 
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM  dbo.IndEstimatePlanningDetail INNER JOIN dbo.tblKala ON dbo.IndEstimatePlanningDetail.GKalaID = dbo.tblKala.GKalaID INNER JOIN
      dbo.tblInv ON dbo.IndEstimatePlanningDetail.GInvID = dbo.tblInv.GInvID
WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Redefines the per-plan listing. It selects Iepd.* so that columns added to the table
            // later appear without editing, and adds goods type, center-project and cost-unit
            // names. The INNER JOIN to InvKalaType also drops lines whose goods have no matching
            // type row. View_CenterProjects is joined three times under separate aliases, once
            // each for GCbId, CenterProjectId1 and CenterProjectId2. The LEFT OUTER JOINs return
            // NULL names when a link is empty.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID] 
(
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Iepd.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, 
    dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN 
	InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Iepd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Iepd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Iepd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Iepd.MasrafUnitId = Mu.MasrafUnitId
WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Lists every plan line across all plans, with the same INNER JOIN rules as the
            // per-plan listing, so lines missing their goods, stock or goods type row are left
            // out.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS

SET NOCOUNT ON

SELECT Iepd.GEstimatePlanningDetailID, Iepd.EstimatePlanningDetailID, Iepd.GEstimatePlanningID, Iepd.GKalaID, Iepd.GInvID, 
    Iepd.Amount, Iepd.AmountInWay, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, 
	dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, Iepd.GCbId, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName
FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN
      dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN 
	  InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN
	  View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId";
            this.ExecuteCommand(cmd);


            // Redefines the all-plans listing to match the per-plan version column for column. The
            // only difference is that it has no WHERE, so the caller receives every plan's lines
            // and has to filter them itself.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS

SET NOCOUNT ON

SELECT Iepd.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, 
	dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, 
Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN 
	InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId  LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Iepd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Iepd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Iepd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Iepd.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(cmd);
            

            // Removes all lines of one plan. If no line matches, it deletes nothing and raises no
            // error. Stock rows in IndEstimatePlanningDetailInv that point at these lines go too,
            // through that table's cascading key.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID] (
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndEstimatePlanningDetail]
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Existence check: it returns one row holding the value 1 if the plan has at least one
            // line, and an empty result if it has none. Unlike the other procedures it does not
            // set NOCOUNT ON.
            cmd = @"CREATE PROCEDURE dbo.usp_IndEstimatePlanningDetailSelectByGEstimatePlanningIDTop
(
	@GEstimatePlanningID uniqueidentifier
)
AS 

SELECT TOP 1 1 FROM IndEstimatePlanningDetail WHERE GEstimatePlanningID = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);



            // Adds the four nullable link columns to the plan header. This must come before the
            // ALTERs of the plan insert, select and update procedures below, since they name these
            // columns.
            cmd = @"ALTER TABLE dbo.IndEstimatePlanning ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Plan insert that makes and returns the new GUID key. EpStatusCode is not listed, so
            // every new plan gets that column's default of 1.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningInsert] 
(
	@EstimatePlanningNo nvarchar(10),
	@EstimatePlanningDate nvarchar(10),
	@GProductionOrderPriorityID uniqueidentifier,
	@EstimatePlanningDesc nvarchar(200)
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningID uniqueidentifier
SET @GEstimatePlanningID = NEWID()

INSERT INTO [IndEstimatePlanning] (
	[GEstimatePlanningID],
	[EstimatePlanningNo],
	[EstimatePlanningDate],
	[GProductionOrderPriorityID],
	[EstimatePlanningDesc]
) VALUES (
	@GEstimatePlanningID,
	@EstimatePlanningNo,
	@EstimatePlanningDate,
	@GProductionOrderPriorityID,
	@EstimatePlanningDesc
)

SELECT @GEstimatePlanningID AS GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Redefines the plan insert to accept the four link ids, each defaulting to NULL. It
            // still returns the new key as GEstimatePlanningID and still leaves EpStatusCode to
            // its default.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningInsert] 
(
	@EstimatePlanningNo nvarchar(10),
	@EstimatePlanningDate nvarchar(10),
	@GProductionOrderPriorityID uniqueidentifier,
	@EstimatePlanningDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningID uniqueidentifier
SET @GEstimatePlanningID = NEWID()

INSERT INTO [IndEstimatePlanning] (
	[GEstimatePlanningID],
	[EstimatePlanningNo],
	[EstimatePlanningDate],
	[GProductionOrderPriorityID],
	[EstimatePlanningDesc],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GEstimatePlanningID,
	@EstimatePlanningNo,
	@EstimatePlanningDate,
	@GProductionOrderPriorityID,
	@EstimatePlanningDesc,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GEstimatePlanningID AS GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Single-plan select joined to its priority header. Because the plan's priority key is
            // NOT NULL and enforced, the INNER JOIN finds a header for every existing plan.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT     dbo.IndEstimatePlanning.GEstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningNo, 
                      dbo.IndEstimatePlanning.EstimatePlanningDate, dbo.IndEstimatePlanning.GProductionOrderPriorityID, dbo.IndEstimatePlanning.EstimatePlanningDesc, 
                      dbo.ProductionOrderPriority.ProductionOrderPriorityNo, dbo.ProductionOrderPriority.ProductionOrderPriorityDate, dbo.ProductionOrderPriority.PriorityDesc
FROM         dbo.IndEstimatePlanning INNER JOIN dbo.ProductionOrderPriority ON dbo.IndEstimatePlanning.GProductionOrderPriorityID = dbo.ProductionOrderPriority.GProductionOrderPriorityID
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);



            // Redefines the single-plan select to return IEP.* plus the priority number, date and
            // text, and the sale-request, center-project and cost-unit names. These are reached
            // through LEFT OUTER JOINs, so a plan with empty links is still returned with NULL
            // names.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT IEP.*, Pop.ProductionOrderPriorityNo, 
	Pop.ProductionOrderPriorityDate, Pop.PriorityDesc, IEP.EpStatusCode, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanning AS IEP INNER JOIN  dbo.ProductionOrderPriority AS Pop ON IEP.GProductionOrderPriorityID = Pop.GProductionOrderPriorityID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON IEP.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON IEP.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON IEP.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON IEP.MasrafUnitId = Mu.MasrafUnitId
WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);


            // Lists every plan with its priority header, using the same INNER JOIN as the single
            // select but with no filter.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS

SET NOCOUNT ON

SELECT     dbo.IndEstimatePlanning.GEstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningNo, 
                      dbo.IndEstimatePlanning.EstimatePlanningDate, dbo.IndEstimatePlanning.GProductionOrderPriorityID, dbo.IndEstimatePlanning.EstimatePlanningDesc, 
                      dbo.ProductionOrderPriority.ProductionOrderPriorityNo, dbo.ProductionOrderPriority.ProductionOrderPriorityDate, dbo.ProductionOrderPriority.PriorityDesc
FROM         dbo.IndEstimatePlanning INNER JOIN dbo.ProductionOrderPriority ON dbo.IndEstimatePlanning.GProductionOrderPriorityID = dbo.ProductionOrderPriority.GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Redefines the plan list with the same columns and joins as the redefined single-plan
            // select, so both procedures give callers the same result shape.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS

SET NOCOUNT ON

SELECT IEP.*, Pop.ProductionOrderPriorityNo, Pop.ProductionOrderPriorityDate, Pop.PriorityDesc, IEP.EpStatusCode, 
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanning AS IEP INNER JOIN  dbo.ProductionOrderPriority AS Pop ON IEP.GProductionOrderPriorityID = Pop.GProductionOrderPriorityID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON IEP.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON IEP.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON IEP.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON IEP.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(cmd);


            // Plan update keyed by the GUID. It overwrites number, date, priority and description,
            // and leaves EpStatusCode untouched.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate] 
(
	@GEstimatePlanningID uniqueidentifier,
	@EstimatePlanningID int,
	@EstimatePlanningNo nvarchar(10),
	@EstimatePlanningDate nvarchar(10),
	@GProductionOrderPriorityID uniqueidentifier,
	@EstimatePlanningDesc nvarchar(200)
)
AS

SET NOCOUNT ON

UPDATE
	[IndEstimatePlanning]
SET
	[EstimatePlanningNo] = @EstimatePlanningNo,
	[EstimatePlanningDate] = @EstimatePlanningDate,
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID,
	[EstimatePlanningDesc] = @EstimatePlanningDesc
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);



            // Redefines the update to also write the four link columns. Each is set from its
            // parameter, which defaults to NULL, so a caller that leaves a link out clears it
            // rather than keeping the stored value.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate] 
(
	@GEstimatePlanningID uniqueidentifier,
	@EstimatePlanningID int,
	@EstimatePlanningNo nvarchar(10),
	@EstimatePlanningDate nvarchar(10),
	@GProductionOrderPriorityID uniqueidentifier,
	@EstimatePlanningDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

UPDATE
	[IndEstimatePlanning]
SET
	[EstimatePlanningNo] = @EstimatePlanningNo,
	[EstimatePlanningDate] = @EstimatePlanningDate,
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID,
	[EstimatePlanningDesc] = @EstimatePlanningDesc,
    [GSaleRequestID] =  @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);



            // Deletes one plan by its GUID. The cascading foreign key on IndEstimatePlanningDetail
            // removes the plan's lines in the same statement.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDelete] (
	@GEstimatePlanningID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndEstimatePlanning]
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
            this.ExecuteCommand(cmd);



            // Priority-header insert that makes the GUID with NEWID() and returns it as a one-row
            // result for the caller.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (
	@ProductionOrderPriorityNo nvarchar(10),
	@ProductionOrderPriorityDate nvarchar(10),
	@PriorityDesc nvarchar(200)
   
)
AS

SET NOCOUNT ON

DECLARE @GProductionOrderPriorityID uniqueidentifier
SET @GProductionOrderPriorityID = NEWID()

INSERT INTO [ProductionOrderPriority] (
	[GProductionOrderPriorityID],
	[ProductionOrderPriorityNo],
	[ProductionOrderPriorityDate],
	[PriorityDesc]  
) VALUES (
	@GProductionOrderPriorityID,
	@ProductionOrderPriorityNo,
	@ProductionOrderPriorityDate,
	@PriorityDesc
)

SELECT @GProductionOrderPriorityID AS GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Redefines the priority insert to accept the four optional link ids, each defaulting
            // to NULL, and to store them with the header.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (
	@ProductionOrderPriorityNo nvarchar(10),
	@ProductionOrderPriorityDate nvarchar(10),
	@PriorityDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL   
)
AS

SET NOCOUNT ON

DECLARE @GProductionOrderPriorityID uniqueidentifier
SET @GProductionOrderPriorityID = NEWID()

INSERT INTO [ProductionOrderPriority] (
	[GProductionOrderPriorityID],
	[ProductionOrderPriorityNo],
	[ProductionOrderPriorityDate],
	[PriorityDesc],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProductionOrderPriorityID,
	@ProductionOrderPriorityNo,
	@ProductionOrderPriorityDate,
	@PriorityDesc,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GProductionOrderPriorityID AS GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Single-header select returning the five original columns only.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GProductionOrderPriorityID],
	[ProductionOrderPriorityID],
	[ProductionOrderPriorityNo],
	[ProductionOrderPriorityDate],
	[PriorityDesc]
FROM
	[ProductionOrderPriority]
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);

            // Redefines the header select as ProductionOrderPriority.* plus looked-up names. Every
            // join is LEFT OUTER, so the header is returned even when none of its links is set.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT ProductionOrderPriority.*, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM [ProductionOrderPriority] LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriority.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriority.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriority.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrderPriority.MasrafUnitId = Mu.MasrafUnitId
WHERE [GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Lists every priority header with the original five columns.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS

SET NOCOUNT ON

SELECT
	[GProductionOrderPriorityID],
	[ProductionOrderPriorityID],
	[ProductionOrderPriorityNo],
	[ProductionOrderPriorityDate],
	[PriorityDesc]
FROM
	[ProductionOrderPriority]";
            this.ExecuteCommand(cmd);

            // Redefines the header list with the same columns and LEFT OUTER JOINs as the single
            // select, but without a filter.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS

SET NOCOUNT ON

SELECT ProductionOrderPriority.*, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM [ProductionOrderPriority] LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriority.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriority.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriority.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrderPriority.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(cmd);


            // Header update by GUID that overwrites number, date and description.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (
	@GProductionOrderPriorityID uniqueidentifier,
	@ProductionOrderPriorityID int,
	@ProductionOrderPriorityNo nvarchar(10),
	@ProductionOrderPriorityDate nvarchar(10),
	@PriorityDesc nvarchar(200)
)
AS

SET NOCOUNT ON

UPDATE
	[ProductionOrderPriority]
SET
	[ProductionOrderPriorityNo] = @ProductionOrderPriorityNo,
	[ProductionOrderPriorityDate] = @ProductionOrderPriorityDate,
	[PriorityDesc] = @PriorityDesc

WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);

            // Redefines the header update to also set the four link columns. As with the plan
            // update, any link the caller leaves out is written as NULL.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (
	@GProductionOrderPriorityID uniqueidentifier,
	@ProductionOrderPriorityID int,
	@ProductionOrderPriorityNo nvarchar(10),
	@ProductionOrderPriorityDate nvarchar(10),
	@PriorityDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL   
)
AS

SET NOCOUNT ON

UPDATE
	[ProductionOrderPriority]
SET
	[ProductionOrderPriorityNo] = @ProductionOrderPriorityNo,
	[ProductionOrderPriorityDate] = @ProductionOrderPriorityDate,
	[PriorityDesc] = @PriorityDesc,
    [GSaleRequestID] =  @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Deletes a priority header. Its detail rows go with it through ON DELETE CASCADE. If
            // any plan still references the header, the non-cascading plan key makes the delete
            // fail instead.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDelete] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[ProductionOrderPriority]
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);




            // Detail insert for a priority list. It stores the order id and its PriorityNo, makes
            // the detail GUID with NEWID(), and returns it.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (
	@GProductionOrderPriorityID uniqueidentifier,
	@PriorityNo int,
	@GProductionOrderId uniqueidentifier,
	@PriorityDetailDesc nvarchar(200)
)
AS

SET NOCOUNT ON

DECLARE @GProductionOrderPriorityDetailID uniqueidentifier
SET @GProductionOrderPriorityDetailID = NEWID()

INSERT INTO [ProductionOrderPriorityDetail] (
	[GProductionOrderPriorityDetailID],
	[GProductionOrderPriorityID],
	[PriorityNo],
	[GProductionOrderId],
	[PriorityDetailDesc] 
  
) VALUES (
	@GProductionOrderPriorityDetailID,
	@GProductionOrderPriorityID,
	@PriorityNo,
	@GProductionOrderId,
	@PriorityDetailDesc
   
)

SELECT @GProductionOrderPriorityDetailID AS GProductionOrderPriorityDetailID";
            this.ExecuteCommand(cmd);


            // Redefines the detail insert to also take the four link ids, each defaulting to NULL.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (
	@GProductionOrderPriorityID uniqueidentifier,
	@PriorityNo int,
	@GProductionOrderId uniqueidentifier,
	@PriorityDetailDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GProductionOrderPriorityDetailID uniqueidentifier
SET @GProductionOrderPriorityDetailID = NEWID()

INSERT INTO [ProductionOrderPriorityDetail] (
	[GProductionOrderPriorityDetailID],
	[GProductionOrderPriorityID],
	[PriorityNo],
	[GProductionOrderId],
	[PriorityDetailDesc], 
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProductionOrderPriorityDetailID,
	@GProductionOrderPriorityID,
	@PriorityNo,
	@GProductionOrderId,
	@PriorityDetailDesc,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GProductionOrderPriorityDetailID AS GProductionOrderPriorityDetailID";
            this.ExecuteCommand(cmd);

            // Single-detail select joined to ProductionOrder and, through the order's GCustomerID,
            // to tblCustomer. Both joins are INNER, so the row comes back only if the order and
            // its customer both exist.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (
	@GProductionOrderPriorityDetailID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT     dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityDetailID, dbo.ProductionOrderPriorityDetail.ProductionOrderPriorityDetailID, 
                      dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityID, dbo.ProductionOrderPriorityDetail.PriorityNo, dbo.ProductionOrderPriorityDetail.GProductionOrderId, 
                      dbo.ProductionOrderPriorityDetail.PriorityDetailDesc, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE
	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            this.ExecuteCommand(cmd);


            // Redefines the single-detail select to return all detail columns plus sale-request,
            // center-project and cost-unit names. These are added through LEFT OUTER JOINs, while
            // the order and customer joins stay INNER.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (
	@GProductionOrderPriorityDetailID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT     dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            this.ExecuteCommand(cmd);


            // Returns every detail row of one priority header with its order number, date and
            // customer. Rows whose order or customer is missing are left out by the INNER JOINs.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT   dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID 
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Redefines the per-header detail listing with the same extra lookup columns as the
            // redefined single-detail select.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT   dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);


            // Lists every priority detail row across all headers, with the same INNER JOIN rules
            // to orders and customers.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS

SET NOCOUNT ON

SELECT     dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityDetailID, dbo.ProductionOrderPriorityDetail.ProductionOrderPriorityDetailID, 
                      dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityID, dbo.ProductionOrderPriorityDetail.PriorityNo, dbo.ProductionOrderPriorityDetail.GProductionOrderId, 
                      dbo.ProductionOrderPriorityDetail.PriorityDetailDesc, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID";
            this.ExecuteCommand(cmd);


            // Redefines the all-detail listing to add the link lookups, with the same shape as the
            // per-header version.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS

SET NOCOUNT ON

SELECT     dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, 
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(cmd);


            // Deletes a single priority detail row by its own GUID.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDelete] (
	@GProductionOrderPriorityDetailID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[ProductionOrderPriorityDetail]
WHERE
	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            this.ExecuteCommand(cmd);


            // Deletes every detail row of one header without touching the header itself. A caller
            // can then insert a new set of detail rows under the same header.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDeleteByGProductionOrderPriorityID] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[ProductionOrderPriorityDetail]
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            this.ExecuteCommand(cmd);



            // Per-stock breakdown of a plan line: each row gives, for one stock (GInvId), an
            // Amount and a TransferAmount. It keeps both the line id and the plan id, so rows can
            // be filtered or deleted by plan without joining to the lines.
            cmd = @"CREATE TABLE [dbo].[IndEstimatePlanningDetailInv](
	[GEstimatePlanningDetailInvId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GEstimatePlanningDetailId] [uniqueidentifier] NOT NULL,
	[GEstimatePlanningId] [uniqueidentifier] NOT NULL,
	[GInvId] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[TransferAmount] [numeric](20, 8) NOT NULL,
 CONSTRAINT [PK_EstimatePlanningDetailInv] PRIMARY KEY CLUSTERED 
(
	[GEstimatePlanningDetailInvId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);



            // TransferAmount defaults to 0, and the transfer generator skips rows whose
            // TransferAmount is not above 0. Deleting a plan line cascades to its stock rows. The
            // key to the plan header has no cascade, and
            // usp_IndEstimatePlanningDetailInvDeleteByGEstimatePlanningID removes a plan's stock
            // rows directly.
            cmd = @"ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_GEstimatePlanningDetailInvId]  DEFAULT (newid()) FOR [GEstimatePlanningDetailInvId]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]  DEFAULT ((0)) FOR [TransferAmount]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningId])
REFERENCES [dbo].[IndEstimatePlanning] ([GEstimatePlanningID])
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail] FOREIGN KEY([GEstimatePlanningDetailId])
REFERENCES [dbo].[IndEstimatePlanningDetail] ([GEstimatePlanningDetailID])
ON DELETE CASCADE
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail]";
            this.ExecuteCommand(cmd);


            // Removes all stock rows of one plan by the plan id stored on each row, without going
            // through the plan lines.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvDeleteByGEstimatePlanningID] 
(
	@GEstimatePlanningId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[IndEstimatePlanningDetailInv]
WHERE
	[GEstimatePlanningId] = @GEstimatePlanningId";
            this.ExecuteCommand(cmd);


            // Stock-row insert that makes and returns the new GUID key. The caller must supply
            // both the line id and the plan id, and the foreign keys reject values that do not
            // exist.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert] 
(
	@GEstimatePlanningId uniqueidentifier,
	@GEstimatePlanningDetailId uniqueidentifier,
	@GInvId uniqueidentifier,
	@Amount decimal(20, 8),
	@TransferAmount decimal(20, 8)
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningDetailInvId uniqueidentifier
SET @GEstimatePlanningDetailInvId = NEWID()

INSERT INTO [IndEstimatePlanningDetailInv] (
	[GEstimatePlanningDetailInvId],
	[GEstimatePlanningDetailId],
	[GEstimatePlanningId],
	[GInvId],
	[Amount],
	[TransferAmount]
) VALUES (
	@GEstimatePlanningDetailInvId,
	@GEstimatePlanningDetailId,
	@GEstimatePlanningId,
	@GInvID,
	@Amount,
	@TransferAmount   
)

SELECT @GEstimatePlanningDetailInvId AS GEstimatePlanningDetailInvId";
            this.ExecuteCommand(cmd);


            // This keeps the declared types in line with the procedure parameters and both columns
            // NOT NULL; TransferAmount's default is dropped for its change and added again.
            cmd = @"ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] DROP CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN TransferAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]  DEFAULT ((0)) FOR [TransferAmount]";
            this.ExecuteCommand(cmd);


            // These are the same optional links at stock-row level. They are nullable so existing
            // rows accept them.
            cmd = @"ALTER TABLE dbo.IndEstimatePlanningDetailInv ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Redefines the stock-row insert to also store the four optional link ids, each
            // defaulting to NULL. It returns the same single new-key column.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert] 
(
	@GEstimatePlanningId uniqueidentifier,
	@GEstimatePlanningDetailId uniqueidentifier,
	@GInvId uniqueidentifier,
	@Amount decimal(20, 8),
	@TransferAmount decimal(20, 8),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GEstimatePlanningDetailInvId uniqueidentifier
SET @GEstimatePlanningDetailInvId = NEWID()

INSERT INTO [IndEstimatePlanningDetailInv] (
	[GEstimatePlanningDetailInvId],
	[GEstimatePlanningDetailId],
	[GEstimatePlanningId],
	[GInvId],
	[Amount],
	[TransferAmount], 
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GEstimatePlanningDetailInvId,
	@GEstimatePlanningDetailId,
	@GEstimatePlanningId,
	@GInvID,
	@Amount,
	@TransferAmount,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GEstimatePlanningDetailInvId AS GEstimatePlanningDetailInvId";
            this.ExecuteCommand(cmd);

            // First version of the per-plan stock listing, joined only to tblInv for the stock
            // code and name.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID] 
(
	@GEstimatePlanningId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT IEP.GEstimatePlanningDetailInvId, IEP.GEstimatePlanningDetailId, IEP.GEstimatePlanningId, IEP.GInvId, 
    IEP.Amount, IEP.TransferAmount, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.IndEstimatePlanningDetailInv AS IEP INNER JOIN dbo.tblInv ON IEP.GInvId = dbo.tblInv.GInvID
WHERE [GEstimatePlanningId] = @GEstimatePlanningId";
            this.ExecuteCommand(cmd);



            // Redefines the per-plan stock listing to add goods, center-project, sale-request and
            // cost-unit details. These come from the parent plan line (IED), not from the stock
            // row's own link columns. The INNER JOINs to the line and to tblKala drop stock rows
            // whose line or goods is missing.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID] 
(
	@GEstimatePlanningId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT IEP.*, Inv.InvCode, Inv.InvName, IED.GKalaID, KalaNo, KalaName, vahed1, FaniNo, IED.GCbId, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, 
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanningDetailInv AS IEP INNER JOIN dbo.tblInv AS Inv ON IEP.GInvId = Inv.GInvID INNER JOIN 
	dbo.IndEstimatePlanningDetail AS IED ON IEP.GEstimatePlanningDetailId = IED.GEstimatePlanningDetailID INNER JOIN 
	dbo.tblKala AS Kala ON IED.GKalaID = Kala.GKalaID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON VCp.gID = IED.GCbId LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON IED.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON IED.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON IED.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON IED.MasrafUnitId = Mu.MasrafUnitId
WHERE IEP.[GEstimatePlanningId] = @GEstimatePlanningId";
            this.ExecuteCommand(cmd);



            // Adds a nullable plan id to the transfer request, goods request and production order
            // tables. The three generator procedures below stamp each document they create with
            // this column, and use it to find and delete those documents on the next run. It
            // therefore has to run before their ALTERs.
            cmd = @"ALTER TABLE dbo.TransferRequest ADD GEstimatePlanningID uniqueidentifier NULL
ALTER TABLE dbo.RequestKalaMaster ADD GEstimatePlanningID uniqueidentifier NULL
ALTER TABLE dbo.ProductionOrder ADD GEstimatePlanningID uniqueidentifier NULL";
            this.ExecuteCommand(cmd);


            // Creates the transfer procedure with a minimal body. ALTER PROCEDURE works only on a
            // procedure that already exists, and the ALTER below then gives it its parameters and
            // working body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest] 
AS

SELECT * FROM IndEstimatePlanningDetail";
            this.ExecuteCommand(cmd);


            // Rebuilds one plan's stock transfers. It first deletes the items, then the masters,
            // that this plan made earlier, because items refer to their master. It then inserts
            // one master for each distinct pair of source stock and target stock and each GCbId:
            // the source is the stock row's GInvId and the target is the plan line's GInvID. Only
            // stock rows with TransferAmount above 0 and a source different from the target
            // qualify. Finally it returns how many masters the plan now has.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest] 
(
	@GEstimatePlanningId uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GuCode uniqueidentifier
)
AS

BEGIN 
	DELETE FROM TransferRequestItems WHERE GTransferRequestID IN (SELECT GTransferRequestID FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId)
	DELETE FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId

	DECLARE @RequestNo int
	SELECT @RequestNo = ISNULL(MAX(CAST([TransferRequestNo] AS int)), 0) FROM [TransferRequest]

	INSERT INTO [dbo].[TransferRequest] ([TransferRequestNo], [TransferRequestDate], [Description], [RegDate], [CreatedDate], 
		[LastUpdatedDate], [OkBy], [OkDate], [FinalStatusCode], [FinancialYear], [AtfNo], [GFromInvID], [GToInvID], [GCreatedBy], 
		[GSaleRequestId], [CenterProjectId1], [CenterProjectId2], [MasrafUnitId], [GEstimatePlanningID])
	SELECT RIGHT('00000' + CAST(@RequestNo + ROW_NUMBER() OVER (ORDER BY GFromInvID) AS nvarchar(10)), 6), @CreatedDate AS [TransferRequestDate], 
		N'درخواست انتقال بین انبار به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [Description], 
		@CreatedDate AS [RegDate], @CreatedDate AS [CreatedDate], '' [LastUpdatedDate], '' [OkBy], '' [OkDate], 1 AS [FinalStatusCode], 
		SUBSTRING(@CreatedDate, 1, 4) AS [FinancialYear], EstimatePlanningNo AS [AtfNo], [GFromInvID], [GToInvID], @GuCode AS [GCreatedBy], 
		NULL [GSaleRequestId], [CenterProjectId1], NULL [CenterProjectId2], NULL [MasrafUnitId], GEstimatePlanningID
	FROM (SELECT DISTINCT Iep.GEstimatePlanningID, Iep.EstimatePlanningNo, Iev.GInvId AS [GFromInvID], Ied.GInvID AS [GToInvID], GCbId AS [CenterProjectId1]
			FROM IndEstimatePlanning AS Iep INNER JOIN 
				 IndEstimatePlanningDetail AS Ied ON Ied.GEstimatePlanningID = Iep.GEstimatePlanningId INNER JOIN 
				IndEstimatePlanningDetailInv Iev ON Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId 
			WHERE TransferAmount > 0 AND Iev.GInvId <> Ied.GInvID AND Iep.GEstimatePlanningID = @GEstimatePlanningId) AS Trt

	INSERT INTO [dbo].[TransferRequestItems] ([Quantityv1], [QualityCode], [RadyabiNo], [SefareshNo], [GTransferRequestID], [GKalaID], 
		[GSaleRequestId], [CenterProjectId1], [CenterProjectId2], [MasrafUnitId], [TransferItemsDesc])
	SELECT [Quantityv1], 1 AS [QualityCode], '' AS [RadyabiNo], '' AS [SefareshNo], [GTransferRequestID], [GKalaID], 
				 NULL [GSaleRequestId], prt.[CenterProjectId1], NULL [CenterProjectId2], NULL [MasrafUnitId], '' [TransferItemsDesc]
	FROM (SELECT Ied.GEstimatePlanningID, SUM(TransferAmount) AS [Quantityv1], [GKalaID], GCbId AS [CenterProjectId1],
					Iev.GInvId AS [GFromInvID], Ied.GInvID AS [GToInvID]
		   FROM IndEstimatePlanningDetail AS Ied INNER JOIN 
				IndEstimatePlanningDetailInv Iev ON Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId
			WHERE TransferAmount > 0 AND Iev.GInvId <> Ied.GInvID AND Ied.GEstimatePlanningID = @GEstimatePlanningID
			GROUP BY Ied.GEstimatePlanningID, [GKalaID], GCbId, Iev.GInvId, Ied.GInvID) AS prt INNER JOIN 
		TransferRequest AS Tr ON prt.GEstimatePlanningID = Tr.GEstimatePlanningId AND prt.GFromInvID = Tr.GFromInvID AND prt.GToInvID = Tr.GToInvID
			AND (prt.CenterProjectId1 = Tr.CenterProjectId1 OR (prt.CenterProjectId1 IS NULL AND Tr.CenterProjectId1 IS NULL))
	WHERE prt.GEstimatePlanningID = @GEstimatePlanningId
	

	SELECT COUNT(*) AS TCount FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId
END";
            // Master numbers continue from the largest existing TransferRequestNo, so every stored
            // number must convert to int. For example, with a maximum of 41 and two new masters,
            // ROW_NUMBER gives 42 and 43. '00000' + '42' keeps its right six characters as
            // '000042'. FinancialYear is the first four characters of @CreatedDate. Items sum
            // TransferAmount per goods, GCbId and stock pair. They attach to masters through a
            // null-safe CenterProjectId1 test, because a plain equality never matches NULL and
            // would leave lines without a GCbId orphaned.
            this.ExecuteCommand(cmd);


            // Creates the goods-request procedure with a minimal body so that the ALTER below,
            // which needs an existing procedure, can define it fully.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala] 
AS

SELECT * FROM IndEstimatePlanningDetail";
            // Must run before the ALTER of usp_IndEstimatePlanning_RequestKala, since that
            // statement fails if the procedure does not yet exist.
            this.ExecuteCommand(cmd);


            // Regenerates the goods requests for one estimate plan. Master and detail rows this
            // plan produced earlier are deleted first, so a rerun replaces them. A detail line is
            // requested only when its planned Amount exceeds Mojodi, the sum of Amount over its
            // IndEstimatePlanningDetailInv rows. Only goods whose InvKalaTypeID is 2 or 6 qualify.
            // For example, planned 100 with stock rows of 30 and 25 gives Mojodi 55 and a
            // RequestAmount of 45. A line with no stock rows has Mojodi 0 and requests its whole
            // Amount. It returns the number
            // of masters now linked to the plan.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala] 
(
	@GEstimatePlanningId uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GuCode uniqueidentifier
)
AS

BEGIN 
	DELETE FROM [RequestKalaDetail] WHERE GRequestKalaMasterID IN (SELECT GRequestKalaMasterID FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId)
	DELETE FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId

	DECLARE @RequestNo int
	SELECT @RequestNo = ISNULL(MAX(CAST([RequestNo] AS int)), 0) FROM [RequestKalaMaster]

	INSERT INTO [RequestKalaMaster] ([RequestNo], [RequestDate], [AtfNumber], [RequestKindCode], [RequestStatus], [ReqDesc], [GInvID], 
									 [GCbID], [RequestTime], [GCreatedBy], [CreatedDate], [CenterProjectId1], [GEstimatePlanningID])
	SELECT RIGHT('00000' + CAST(@RequestNo + ROW_NUMBER() OVER (ORDER BY GInvID) AS nvarchar(10)), 6), @CreatedDate AS [RequestDate], 
		EstimatePlanningNo AS [AtfNumber], 2, 1, N'درخواست کالا به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [ReqDesc], 
		GInvID, GCbId, '10:10', @GuCode AS [GCreatedBy], @CreatedDate AS [CreatedDate], GCbId AS [CenterProjectId1], Iep.GEstimatePlanningID
	FROM IndEstimatePlanning AS Iep INNER JOIN 
		(SELECT DISTINCT GInvID, GCbId, GEstimatePlanningID
		 FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID OUTER APPLY (
				SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM 
		 WHERE Kala.InvKalaTypeID IN (2, 6) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId) AS Ieed ON Ieed.GEstimatePlanningID = Iep.GEstimatePlanningId 
	WHERE Iep.GEstimatePlanningID = @GEstimatePlanningId

	INSERT INTO [RequestKalaDetail] ([GRequestKalaMasterID], [GKalaID], [RequestAmount], [ApprovedAmount], [OrderedAmount], [CenterProjectId1], [KalaDescript],
									 [SecUnitRequestAmount], [SecUnitApprovedAmount], [SecUnitOrderedAmount])
	SELECT [GRequestKalaMasterID], Ied.GKalaID, Ied.Amount - Mojodi AS [RequestAmount], 0, 0, Ied.GCbID, '', 0, 0, 0
	FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID  INNER JOIN 
		[RequestKalaMaster] AS Tr ON Ied.GEstimatePlanningID = Tr.GEstimatePlanningId AND Ied.GInvID = Tr.GInvID
			AND (Ied.GCbId = Tr.CenterProjectId1 OR (Ied.GCbId IS NULL AND Tr.CenterProjectId1 IS NULL)) OUTER APPLY (
			SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM
	WHERE Kala.InvKalaTypeID IN (2, 6) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId
	

	SELECT COUNT(*) AS TCount FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId
END";
            // One master is created for each distinct pair of plan-line stock and GCbId among the
            // qualifying lines. Masters are numbered in six-digit, zero-padded form after the
            // largest RequestNo, in GInvID order. Unlike the transfer items, details are not
            // grouped: each qualifying line becomes its own detail row. The line matches its
            // master by plan, stock and a null-safe GCbId test. The stock-sum subquery is written
            // twice, and both copies must follow the same rule. Otherwise a master could end up
            // with no details, or a line with no master.
            this.ExecuteCommand(cmd);



            // Creates the production-order procedure with a minimal body. The ALTER below replaces
            // it with the parameterised version.
            cmd = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder] 
AS

SELECT * FROM IndEstimatePlanningDetail";
            // Must run before the ALTER of usp_IndEstimatePlanning_ProductionOrder, which can only
            // change a procedure that already exists.
            this.ExecuteCommand(cmd);


            // Regenerates the production orders for one estimate plan, using the same shortfall
            // rule as the goods request procedure but for InvKalaTypeID 1 or 3. Old orders and
            // their details linked to the plan are deleted first, so a rerun replaces them.
            // OrderAmount is Amount minus the summed stock Amount. For example, planned 40 with
            // stock 12 gives 28. A line with no stock rows has a sum of 0 and orders its whole
            // Amount. It returns the number of orders now linked to the plan.
            cmd = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder] 
(
	@GEstimatePlanningId uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GuCode uniqueidentifier
)
AS

BEGIN 
	DELETE FROM [ProductionOrderDetail] WHERE GProductionOrderId IN (SELECT GProductionOrderId FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId)
	DELETE FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId

	DECLARE @OrderNo int
	SELECT @OrderNo = ISNULL(MAX(CAST([OrderNo] AS int)), 0) FROM [ProductionOrder]

	INSERT INTO [ProductionOrder] ([OrderNo], [OrderDate], [AtfNo], [OrderDescription], [GInvID], [OrderCreateTypeCode], [OrderStatusCode], 
									[GCreatedBy], [CreatedDate], [OrderTypeCode], [CenterProjectId1], [GEstimatePlanningID])
	SELECT RIGHT('00000' + CAST(@OrderNo + ROW_NUMBER() OVER (ORDER BY GInvID) AS nvarchar(10)), 6), @CreatedDate AS [OrderDate], 
		EstimatePlanningNo AS [AtfNo], N'سفارش تولید به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [OrderDescription], 
		GInvID, 4, 1, @GuCode AS [GCreatedBy], @CreatedDate AS [CreatedDate], 1, GCbId AS [CenterProjectId1], Iep.GEstimatePlanningID
	FROM IndEstimatePlanning AS Iep INNER JOIN 
		(SELECT DISTINCT GInvID, GCbId, GEstimatePlanningID
		 FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID OUTER APPLY (
				SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM 
		 WHERE Kala.InvKalaTypeID IN (1, 3) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId) AS Ieed ON Ieed.GEstimatePlanningID = Iep.GEstimatePlanningId 
	WHERE Iep.GEstimatePlanningID = @GEstimatePlanningId

	INSERT INTO [ProductionOrderDetail] ([GProductionOrderId], [GKalaID], [OrderAmount], [OrderDetailDesc], [ProductionOrderStatusCode], [CenterProjectId1], [OrderTahvilDate])
	SELECT [GProductionOrderId], Ied.GKalaID, Ied.Amount - Mojodi AS [OrderAmount], '', 1, Ied.GCbID, ''
	FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID  INNER JOIN 
		[ProductionOrder] AS Tr ON Ied.GEstimatePlanningID = Tr.GEstimatePlanningId AND Ied.GInvID = Tr.GInvID
			AND (Ied.GCbId = Tr.CenterProjectId1 OR (Ied.GCbId IS NULL AND Tr.CenterProjectId1 IS NULL)) OUTER APPLY (
			SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM
	WHERE Kala.InvKalaTypeID IN (1, 3) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId
	

	SELECT COUNT(*) AS TCount FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId
END";
            // Orders are grouped the same way as goods requests: one order for each distinct pair
            // of line stock and GCbId, numbered in six-digit, zero-padded form after the largest
            // OrderNo in GInvID order. Every stored OrderNo must convert to int. Each qualifying
            // line becomes one detail row with an empty OrderTahvilDate, joined to its order by
            // plan, stock and null-safe GCbId. As with the goods requests, the stock-sum subquery
            // appears in both inserts and the two copies must stay identical.
            this.ExecuteCommand(cmd);
        }
    
    }
}
