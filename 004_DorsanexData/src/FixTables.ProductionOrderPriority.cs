/*
 * Creates the SQL Server schema for production-order priorities and estimate plans by sending a
 * fixed sequence of command strings through ExecuteCommand, with the local sqlCommand reused for
 * every step. Data moves from a priority header and its lines, to a plan that names that header,
 * to plan lines per goods item and GInvID, and then to IndEstimatePlanningDetailInv rows under
 * each line. Many procedures are first created in a short form and then altered: inserts and
 * updates gain optional parameters that default to NULL, and selects gain outer-joined lookups.
 * Three generator procedures read one plan's lines and their IndEstimatePlanningDetailInv rows,
 * and rebuild the transfer requests, goods requests and production orders tagged with that plan's
 * GEstimatePlanningID.
 */
#region using

using System.Data.SqlClient;

#endregion

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Builds the production-order priority and estimate-planning schema, its stored
		/// procedures, and the procedures that turn a plan into transfer requests, goods requests
		/// and production orders. Steps run in order: tables first, then the batch of keys and
		/// defaults that refers to them, then columns added later, then the procedures that read or
		/// write those columns. A procedure body that names a column must come after the step that
		/// adds that column.
		/// </summary>
		private void ProductionOrderPriority()
		{
			// The GUID column is the clustered primary key, and ProductionOrderPriorityID is an
			// identity int outside the key. Number and date are stored as nvarchar(10) text, so
			// the database accepts any text of up to ten characters in them and checks no date
			// format.
			string sqlCommand = @"CREATE TABLE [dbo].[ProductionOrderPriority](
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
			// Each ExecuteCommand call sends only the string assigned to sqlCommand just before
			// it, so every step has to be fully assigned before its call.
			ExecuteCommand(sqlCommand);
			// Each detail row ties one header to one production order through GProductionOrderId,
			// with a PriorityNo. No unique constraint on PriorityNo is declared here, so two lines
			// of one header can hold the same number.
			sqlCommand = @"CREATE TABLE [dbo].[ProductionOrderPriorityDetail](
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
			// Until the constraint batch further down runs, no key ties these rows to a header and
			// deleting a header does not cascade to them.
			ExecuteCommand(sqlCommand);
			// Plan lines are created before their parent table IndEstimatePlanning. This works
			// only because the key between them is added later, in the constraint batch.
			// decimal(20, 8) keeps 8 digits after the point and up to 12 before it, so
			// 123456789012.12345678 fits but 1234567890123 does not.
			sqlCommand = @"CREATE TABLE [dbo].[IndEstimatePlanningDetail](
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
			// A line's Amount is what the goods-request and production-order generators compare
			// with the summed Amount of its IndEstimatePlanningDetailInv rows to find a shortfall.
			ExecuteCommand(sqlCommand);
			// GProductionOrderPriorityID is NOT NULL, so every plan names exactly one priority
			// header. Once the key below is in place, that header must exist.
			sqlCommand = @"CREATE TABLE [dbo].[IndEstimatePlanning]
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
			// The plan table is created last of the four even though the line table refers to it.
			// References are enforced only after the constraint batch runs.
			ExecuteCommand(sqlCommand);
			// The NOT NULL column gets a default of 1, which fills rows that already exist as well
			// as new inserts that leave it out.
			sqlCommand = @"ALTER TABLE dbo.IndEstimatePlanning ADD EpStatusCode int NOT NULL CONSTRAINT DF_IndEstimatePlanning_EpStatusCode DEFAULT 1";
            // The plan select procedures read EpStatusCode back. None of the insert or update
            // procedures here write it, so plans created through them keep the default 1.
            ExecuteCommand(sqlCommand);
			// This batch must run after all four tables exist. Deleting a priority cascades to its
			// detail rows, and deleting a plan cascades to its detail lines. A plan's priority
			// cannot be deleted while the plan still refers to it, because that key has no
			// cascade. The newid() defaults let inserts leave the GUID keys out.
			sqlCommand = @"ALTER TABLE [dbo].[IndEstimatePlanningDetail]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetail_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningID])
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
			// Each key is added WITH CHECK, so rows already in the tables are validated. A line
			// that names a parent which does not exist makes this batch fail.
			ExecuteCommand(sqlCommand);
			// GCbId is nullable, so plan lines without it remain valid. The goods-request and
			// production-order generators pass it on as GCbID and CenterProjectId1.
			sqlCommand = "ALTER TABLE dbo.IndEstimatePlanningDetail ADD GCbId uniqueidentifier NULL";
			ExecuteCommand(sqlCommand);
			// These are nullable so that existing priority rows need no values. The altered
			// procedures further down read and write them.
			sqlCommand = @"ALTER TABLE dbo.ProductionOrderPriority ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			// The header's four link columns are written only by the altered priority insert and
			// update, and read by the priority selects. Nothing shown copies them to plans or plan
			// lines.
			ExecuteCommand(sqlCommand);
			// The priority detail selects join these row-level columns, not the header's, so a
			// line shows its own links even when the header has different ones.
			sqlCommand = @"ALTER TABLE dbo.ProductionOrderPriorityDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sqlCommand);
			// The generator procedures read GInvID, GCbId and Amount from plan lines, and the
			// transfer generator also reads the line's GKalaID. None of them read the four link
			// columns added here.
			sqlCommand = @"ALTER TABLE dbo.IndEstimatePlanningDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			// The procedures created from here on name these columns, so they depend on this step
			// and the ones before it having run.
			ExecuteCommand(sqlCommand);
            // The new GUID is generated here and returned with SELECT, so the caller receives the
            // key of the inserted line. SET NOCOUNT ON keeps the row-count message out of the
            // results.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert]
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
			// The first insert lists only the five original columns. GCbId and the four link
			// columns stay NULL on rows it writes.
			ExecuteCommand(sqlCommand);
			// This re-applies decimal(20, 8) so that databases that already had these columns with
			// another type end up with the same precision the procedures use.
			sqlCommand = @"ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN AmountInWay decimal(20, 8) NOT NULL";
			ExecuteCommand(sqlCommand);
			// The added parameters all default to NULL. Callers that pass only the original five
			// arguments still work and leave the new columns NULL.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert]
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
			// The GEstimatePlanningDetailID returned here is the key that
			// usp_IndEstimatePlanningDetailInvInsert takes as @GEstimatePlanningDetailId. A line
			// therefore has to be inserted before its IndEstimatePlanningDetailInv rows.
			ExecuteCommand(sqlCommand);
			// The first version lists columns one by one and inner-joins tblKala and tblInv. The
			// ALTER below switches to Iepd.*, so later columns such as GCbId and the link columns
			// are returned as well.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID]
(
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
			// Neither version has an ORDER BY, so the order of the returned lines is not fixed.
			ExecuteCommand(sqlCommand);
			// LEFT OUTER JOINs keep lines whose GCbId, sale request, project centres or MasrafUnit
			// are NULL. Inner joins on tblInv, tblKala and InvKalaType drop any line that has no
			// match in those tables.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID]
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
			ExecuteCommand(sqlCommand);
            // SelectAll has no WHERE and returns lines from every plan. Its inner joins on tblInv,
            // tblKala and InvKalaType still drop any line without a match in those tables.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS
SET NOCOUNT ON
SELECT Iepd.GEstimatePlanningDetailID, Iepd.EstimatePlanningDetailID, Iepd.GEstimatePlanningID, Iepd.GKalaID, Iepd.GInvID,
    Iepd.Amount, Iepd.AmountInWay, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
	dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, Iepd.GCbId, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName
FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN
      dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN
	  InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN
	  View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId";
			ExecuteCommand(sqlCommand);
			// The altered SelectAll uses the same joins as the per-plan select, but without the
			// filter, so both return the same columns for a line.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS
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
			ExecuteCommand(sqlCommand);
			// This removes every line of a plan. Their IndEstimatePlanningDetailInv rows follow
			// through the cascade on GEstimatePlanningDetailId.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID] (
	@GEstimatePlanningID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndEstimatePlanningDetail]
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
			// After this runs the plan header stays, with no lines, and any
			// IndEstimatePlanningDetailInv rows of those lines are removed by the cascade.
			ExecuteCommand(sqlCommand);

            // This returns a single row when the plan has at least one line and an empty result
            // otherwise. It lets a caller test whether lines exist without reading them.
            sqlCommand = @"CREATE PROCEDURE dbo.usp_IndEstimatePlanningDetailSelectByGEstimatePlanningIDTop
(
	@GEstimatePlanningID uniqueidentifier
)
AS
SELECT TOP 1 1 FROM IndEstimatePlanningDetail WHERE GEstimatePlanningID = @GEstimatePlanningID";
            ExecuteCommand(sqlCommand);


			// The plan header gets the same four link columns as the lines and priorities. The
			// plan insert and update ALTERs below write them, and the plan selects outer-join
			// their lookups.
			sqlCommand = @"ALTER TABLE dbo.IndEstimatePlanning ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
		ExecuteCommand(sqlCommand);
		// Because of the key added earlier, @GProductionOrderPriorityID must name an existing
		// priority, or the INSERT fails. The GUID is made with NEWID() in the body, so callers
		// never supply it.
		sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningInsert]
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
		// The returned GEstimatePlanningID is the value that the line inserts take as
		// @GEstimatePlanningID and that the three generator procedures take as
		// @GEstimatePlanningId.
		ExecuteCommand(sqlCommand);
		// The added parameters default to NULL, so the original four-argument call still inserts a
		// plan.
		sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningInsert]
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
		ExecuteCommand(sqlCommand);
		// The first select inner-joins the priority header and returns its number, date and
		// description next to the plan's own columns. An unknown GUID returns no rows.
		sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (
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
		ExecuteCommand(sqlCommand);
		// The plan must have a matching ProductionOrderPriority row to be returned, because of the
		// inner join. The optional references are outer-joined and may come back NULL.
		sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (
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
		ExecuteCommand(sqlCommand);
		// SelectAll returns every plan that has a matching priority header, with no filter and no
		// ORDER BY.
		sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.IndEstimatePlanning.GEstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningNo,
                      dbo.IndEstimatePlanning.EstimatePlanningDate, dbo.IndEstimatePlanning.GProductionOrderPriorityID, dbo.IndEstimatePlanning.EstimatePlanningDesc,
                      dbo.ProductionOrderPriority.ProductionOrderPriorityNo, dbo.ProductionOrderPriority.ProductionOrderPriorityDate, dbo.ProductionOrderPriority.PriorityDesc
FROM         dbo.IndEstimatePlanning INNER JOIN dbo.ProductionOrderPriority ON dbo.IndEstimatePlanning.GProductionOrderPriorityID = dbo.ProductionOrderPriority.GProductionOrderPriorityID";
		ExecuteCommand(sqlCommand);
		// The altered SelectAll has the same joins as the single-plan select, without the WHERE,
		// so both list the same column set.
		sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS
SET NOCOUNT ON
SELECT IEP.*, Pop.ProductionOrderPriorityNo, Pop.ProductionOrderPriorityDate, Pop.PriorityDesc, IEP.EpStatusCode,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.IndEstimatePlanning AS IEP INNER JOIN  dbo.ProductionOrderPriority AS Pop ON IEP.GProductionOrderPriorityID = Pop.GProductionOrderPriorityID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON IEP.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON IEP.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON IEP.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON IEP.MasrafUnitId = Mu.MasrafUnitId";
		ExecuteCommand(sqlCommand);
		// The row is found by @GEstimatePlanningID alone. If no row matches, the UPDATE changes
		// nothing and raises no error.
		sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate]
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
		// Passing a different @GProductionOrderPriorityID moves the plan to another priority. The
		// new value must name an existing header, or the update fails on the key.
		ExecuteCommand(sqlCommand);
		// The added parameters default to NULL. A caller that leaves them out clears those
		// columns, because the SET always writes them.
		sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate]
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
		ExecuteCommand(sqlCommand);
		// Deleting a plan also removes its detail lines through the cascade.
		sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDelete] (
	@GEstimatePlanningID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndEstimatePlanning]
WHERE
	[GEstimatePlanningID] = @GEstimatePlanningID";
		// Deleting a plan removes its lines through the cascade and, through the lines, their
		// IndEstimatePlanningDetailInv rows. Documents the generators tagged with this plan keep
		// their GEstimatePlanningID, because those tables have no key to the plan here.
		ExecuteCommand(sqlCommand);


			// This creates only a header. Detail lines refer to it through the GUID returned here,
			// which usp_ProductionOrderPriorityDetailInsert takes as @GProductionOrderPriorityID.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (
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
            ExecuteCommand(sqlCommand);
            // The optional parameters default to NULL, so existing callers that pass only number,
            // date and description are unaffected.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (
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
            ExecuteCommand(sqlCommand);
            // The first select returns the header's five original columns for one GUID, or no rows
            // when the GUID is unknown.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (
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
		ExecuteCommand(sqlCommand);
		// All four lookups are LEFT OUTER JOINs, so a header whose links are all NULL is still
		// returned, with NULL codes and names.
		sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (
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
		ExecuteCommand(sqlCommand);
			// SelectAll lists every header with no filter and no ORDER BY.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS
SET NOCOUNT ON
SELECT
	[GProductionOrderPriorityID],
	[ProductionOrderPriorityID],
	[ProductionOrderPriorityNo],
	[ProductionOrderPriorityDate],
	[PriorityDesc]
FROM
	[ProductionOrderPriority]";
            ExecuteCommand(sqlCommand);
            // The altered SelectAll applies the same lookups as the single-header select to every
            // header.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS
SET NOCOUNT ON
SELECT ProductionOrderPriority.*, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM [ProductionOrderPriority] LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriority.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriority.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriority.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrderPriority.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(sqlCommand);
            // The row is found by @GProductionOrderPriorityID alone. Only number, date and
            // description are changed in this first version.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (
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
            ExecuteCommand(sqlCommand);
            // The added parameters default to NULL. Leaving them out writes NULL to those columns,
            // because they are always assigned.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (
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
            ExecuteCommand(sqlCommand);
            // Its detail rows are removed through the cascade. This fails while an
            // IndEstimatePlanning row still refers to this priority.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDelete] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrderPriority]
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(sqlCommand);
            // @GProductionOrderPriorityID must name an existing header because of the key.
            // @GProductionOrderId is stored as given, and the select procedures return the line
            // only when it matches a ProductionOrder row, since every one of them inner-joins
            // ProductionOrder.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (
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
            ExecuteCommand(sqlCommand);
            // The added parameters default to NULL, so earlier callers keep working.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (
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
            // As with the other inserts, the new line's GUID is returned by the final SELECT as a
            // one-row result.
            ExecuteCommand(sqlCommand);
            // The first version lists its columns one by one. The ALTER below switches to
            // ProductionOrderPriorityDetail.*, so the link columns come back as well.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (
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
		ExecuteCommand(sqlCommand);
					// This returns a row only when the production order and its customer both
					// exist, because both are inner joins.
					sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (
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
            ExecuteCommand(sqlCommand);
            // This version already outer-joins tblCustomer, which the single-line select and
            // SelectAll do not.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID]
(
	@GProductionOrderPriorityID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM dbo.ProductionOrder INNER JOIN
    dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE [GProductionOrderPriorityID] = @GProductionOrderPriorityID";
		ExecuteCommand(sqlCommand);
				// The customer join is outer here, so priority lines whose production order has no
				// matching customer are still listed.
				sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID]
(
	@GProductionOrderPriorityID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT   dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.ProductionOrder INNER JOIN
    dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityDetailID, dbo.ProductionOrderPriorityDetail.ProductionOrderPriorityDetailID,
                      dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityID, dbo.ProductionOrderPriorityDetail.PriorityNo, dbo.ProductionOrderPriorityDetail.GProductionOrderId,
                      dbo.ProductionOrderPriorityDetail.PriorityDetailDesc, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,
                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM         dbo.ProductionOrder INNER JOIN
                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN
                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID";
            ExecuteCommand(sqlCommand);
            // SelectAll inner-joins both ProductionOrder and tblCustomer. A line whose order has
            // no matching customer therefore appears in the per-header list but not here.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS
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
            ExecuteCommand(sqlCommand);
            // This removes one line by its GUID. The header and its other lines stay.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDelete] (
	@GProductionOrderPriorityDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrderPriorityDetail]
WHERE
	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            ExecuteCommand(sqlCommand);
            // This removes all lines of one header and keeps the header itself, whereas
            // usp_ProductionOrderPriorityDelete removes the header and, through the cascade, its
            // lines.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDeleteByGProductionOrderPriorityID] (
	@GProductionOrderPriorityID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrderPriorityDetail]
WHERE
	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
			ExecuteCommand(sqlCommand);
			// Each row carries both its plan line and its plan. The delete and select procedures
			// can therefore filter by plan without joining the line table. The generators use
			// Amount as the quantity summed into Mojodi and TransferAmount as the quantity moved
			// between GInvIds.
			sqlCommand = @"CREATE TABLE [dbo].[IndEstimatePlanningDetailInv](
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
			// TransferAmount is declared numeric here. In SQL Server numeric and decimal with the
			// same precision and scale are the same type, and the ALTER further down restates it
			// as decimal.
			ExecuteCommand(sqlCommand);
			// IndEstimatePlanningDetailInv rows go away when their plan line is deleted, through
			// the cascade. TransferAmount defaults to 0, so a row inserted without it is not
			// picked up by the transfer procedure, which needs TransferAmount > 0.
			sqlCommand = @"ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_GEstimatePlanningDetailInvId]  DEFAULT (newid()) FOR [GEstimatePlanningDetailInvId]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]  DEFAULT ((0)) FOR [TransferAmount]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningId])
REFERENCES [dbo].[IndEstimatePlanning] ([GEstimatePlanningID])
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail] FOREIGN KEY([GEstimatePlanningDetailId])
REFERENCES [dbo].[IndEstimatePlanningDetail] ([GEstimatePlanningDetailID])
ON DELETE CASCADE
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail]";
			// A row must name an existing plan as well as an existing plan line. Only the line key
			// cascades.
			ExecuteCommand(sqlCommand);
			// This clears all warehouse rows for a plan. It is the step to run before inserting a
			// fresh set.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvDeleteByGEstimatePlanningID]
(
	@GEstimatePlanningId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[IndEstimatePlanningDetailInv]
WHERE
	[GEstimatePlanningId] = @GEstimatePlanningId";
			ExecuteCommand(sqlCommand);
			// @TransferAmount is always passed here, so the column default of 0 applies only to
			// inserts that do not go through this procedure.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert]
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
			ExecuteCommand(sqlCommand);
			// TransferAmount was created as numeric(20, 8). This brings both amounts to
			// decimal(20, 8) to match the procedure parameters.
			sqlCommand = @"ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] DROP CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN TransferAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]  DEFAULT ((0)) FOR [TransferAmount]";
			// The default on TransferAmount is dropped before ALTER COLUMN because SQL Server
			// rejects a type change on a column that a default constraint depends on. It is then
			// re-added with the same name and value.
			ExecuteCommand(sqlCommand);
			// The insert procedure below stores the optional links at stock-row level too.
			sqlCommand = @"ALTER TABLE dbo.IndEstimatePlanningDetailInv ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sqlCommand);
			// The four added parameters default to NULL, so calls with only the original five
			// arguments still bind.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert]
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
			ExecuteCommand(sqlCommand);
			// The first version inner-joins tblInv only, so rows whose GInvId has no match there
			// are not returned.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID]
(
	@GEstimatePlanningId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT IEP.GEstimatePlanningDetailInvId, IEP.GEstimatePlanningDetailId, IEP.GEstimatePlanningId, IEP.GInvId,
    IEP.Amount, IEP.TransferAmount, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.IndEstimatePlanningDetailInv AS IEP INNER JOIN dbo.tblInv ON IEP.GInvId = dbo.tblInv.GInvID
WHERE [GEstimatePlanningId] = @GEstimatePlanningId";
			// The inner join on tblKala through the plan line also drops rows whose line's GKalaID
			// has no goods record.
			ExecuteCommand(sqlCommand);
			// The goods, GCbId and project columns are taken from the parent plan line (IED),
			// because the warehouse rows do not carry them. Warehouse rows whose plan line is
			// missing are not returned.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID]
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
			ExecuteCommand(sqlCommand);
			// These link columns let each generator procedure find, delete and recreate the
			// documents it produced for a plan. They must exist before the three generator
			// procedures are altered. They are nullable, so existing documents that have no plan
			// keep a NULL value.
			sqlCommand = @"ALTER TABLE dbo.TransferRequest ADD GEstimatePlanningID uniqueidentifier NULL
ALTER TABLE dbo.RequestKalaMaster ADD GEstimatePlanningID uniqueidentifier NULL
ALTER TABLE dbo.ProductionOrder ADD GEstimatePlanningID uniqueidentifier NULL";
			// The three generators delete and select by these columns, so a document created
			// elsewhere with GEstimatePlanningID left NULL is never touched by them.
			ExecuteCommand(sqlCommand);
			// This stub exists only so the ALTER that follows has a procedure to change. The real
			// body is always applied through ALTER, whether or not the procedure existed before.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest]
AS
SELECT * FROM IndEstimatePlanningDetail";
			// The stub declares no parameters, so a call that passes the three generator arguments
			// is rejected until the ALTER below has run.
			ExecuteCommand(sqlCommand);
			// Running this for a plan replaces its transfer requests rather than adding to them.
			// Items are deleted before their headers, so no item is left pointing at a removed
			// request. New numbers continue from the highest existing TransferRequestNo, with
			// ROW_NUMBER adding 1, 2, 3 and so on. RIGHT('00000' + n, 6) pads each number to six
			// characters, for example a highest number of 41 with two new rows gives "000042" and
			// "000043". FinancialYear is the first four characters of @CreatedDate. One header is
			// created for each distinct set of plan, source warehouse, destination warehouse and
			// GCbId where something is transferred between two different warehouses. Items sum
			// TransferAmount per goods item and are matched back to their header by plan and the
			// from and to warehouse. The final SELECT returns how many requests now exist for the
			// plan.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest]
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
			// The plan's old requests are deleted before MAX is read, so their numbers can be
			// reused. If this plan held 000042 and 000043 as the highest, MAX becomes 41 and the
			// new ones start at 000042. MAX spans every plan's requests, and each
			// TransferRequestNo must cast to int. Items match headers with equal-or-both-NULL on
			// CenterProjectId1 because = is never true between two NULLs. Lines without GCbId
			// would otherwise find no header. Only CenterProjectId1 carries a value, and the other
			// three link columns are written as NULL.
			ExecuteCommand(sqlCommand);
			// This is a stub for the ALTER below. The full body is applied as an ALTER.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala]
AS
SELECT * FROM IndEstimatePlanningDetail";
			// Like the transfer stub, this body takes no parameters and is replaced by the ALTER
			// that follows.
			ExecuteCommand(sqlCommand);
			// Running this for a plan replaces its goods requests. Details are deleted before
			// masters. Only goods whose tblKala.InvKalaTypeID is 2 or 6 are included. Mojodi is
			// the sum of Amount over the line's IndEstimatePlanningDetailInv rows, and the amount
			// requested is the shortfall Ied.Amount - Mojodi. For example, a line of 100 with
			// warehouse rows of 30 and 20 requests 50. A line with no warehouse rows gets a
			// Mojodi of 0 and requests its whole Amount. One master is
			// created per distinct warehouse and GCbId, numbered from the highest existing
			// RequestNo and padded to six characters as in the transfer procedure. Details join to
			// their master on plan and GInvID. The fixed values 2, 1 and '10:10' fill
			// RequestKindCode, RequestStatus and RequestTime as written.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala]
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
			// The master's GInvID is the plan line's own GInvID, not one from
			// IndEstimatePlanningDetailInv. Details are not summed, so two qualifying lines for
			// the same goods, GInvID and GCbId give two detail rows under one master. Both inserts
			// repeat the Amount > Mojodi test so that masters and details select the same lines. A
			// line exactly covered, with Amount 50 and Mojodi 50, yields neither. Numbers follow
			// GInvID order, so masters that share a GInvID but differ in GCbId get numbers in no
			// fixed order between them.
			ExecuteCommand(sqlCommand);
			// This is a stub for the ALTER below. The full body is applied as an ALTER.
			sqlCommand = @"CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder]
AS
SELECT * FROM IndEstimatePlanningDetail";
			// The production-order stub is replaced by the ALTER below, the same way as the other
			// two.
			ExecuteCommand(sqlCommand);
			// This follows the same pattern as the goods-request procedure, but for
			// tblKala.InvKalaTypeID 1 or 3. It replaces the plan's production orders, creates one
			// order per distinct warehouse and GCbId, and writes the shortfall Amount - Mojodi as
			// OrderAmount. For example, 100 planned against 30 in stock orders 70. Lines with no
			// warehouse rows have Mojodi 0 and order their whole Amount. Order details are deleted before
			// their orders.
			sqlCommand = @"ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder]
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
			// The fixed codes are written as given: OrderCreateTypeCode 4, OrderStatusCode 1,
			// OrderTypeCode 1 and ProductionOrderStatusCode 1. OrderDetailDesc and OrderTahvilDate
			// are empty strings. The type sets (1, 3) here and (2, 6) in the goods-request
			// procedure do not overlap, so a plan line feeds a production order or a goods request
			// but not both. Lines of any other InvKalaTypeID feed neither. The final count covers
			// only this plan's orders.
			ExecuteCommand(sqlCommand);
        }
    }
}
