/*
 * Builds the header table for goods-ordering requests. It creates the OrderingKala table and gives
 * its GUID column a newid() default, then defines a lookup view and insert and update procedures
 * over the table. Each view and procedure is first created with a minimal body and then altered to
 * its real definition, so the ALTER always finds an existing object. The steps must run in this
 * order. The view's final form needs RequestKalaStatus, tblSubDetailGroup, View_SaleRequestMaster,
 * View_CenterProjects, MasrafUnit and TUA_User to exist already, because SQL Server binds a view
 * to the objects it names.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void OrderingKala()
        {
            string quer = @"
CREATE TABLE [dbo].[OrderingKala](
	[OrderingKalaID] [int] IDENTITY(1,1) NOT NULL,
	[GOrderingKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[OrderingKalaNo] [nvarchar](10) NOT NULL,
	[OrderingKalaDate] [nvarchar](10) NOT NULL,
	[AtfNumber] [nvarchar](50) NOT NULL,
	[OrderingKalaStatusCode] [int] NOT NULL,
	[OrderingKalaDesc] [nvarchar](500) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[OrderingKalaTime] [nvarchar](5) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[GOKBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[OKDate] [nvarchar](10) NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_OrderingKala] PRIMARY KEY CLUSTERED
(
	[OrderingKalaID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // Each statement is sent in its own ExecuteCommand call because a CREATE or ALTER of a
            // view or procedure must be the only statement in its batch.
            ExecuteCommand(quer);

            // This default only fills GOrderingKalaID for inserts that leave the column out;
            // usp_OrderingKalaInsert below supplies its own value.
            quer = @"ALTER TABLE [dbo].[OrderingKala] ADD  CONSTRAINT [DF_OrderingKala_GOrderingKalaID]  DEFAULT (newid()) FOR [GOrderingKalaID]";

            ExecuteCommand(quer);

            quer = @"CREATE VIEW [dbo].[View_OrderingKala]
AS
SELECT *
FROM   dbo.OrderingKala";

            ExecuteCommand(quer);

            // Every join is LEFT OUTER, so an order row is not dropped when a status, party, sale
            // request, project, unit or user is missing; those columns come back NULL instead.
            // TUA_User is joined three times, once each for the creator, the last updater and
            // GOKBy.
            quer = @"ALTER VIEW [dbo].[View_OrderingKala]
AS
 SELECT rkm.*, Sg.SubDetailCode, Sg.SubDetailName, rks.RequestKalaStatusName AS OrderingKalaStatusName, cr.uName AS CreatedByName,
    lu.uName AS LastUpdatedByName, ob.uName AS OKByName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.OrderingKala AS rkm LEFT OUTER JOIN
	dbo.RequestKalaStatus AS rks ON rks.RequestKalaStatusCode = rkm.OrderingKalaStatusCode LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sg ON Sg.GSubDetailID = rkm.GSubDetailID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON rkm.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON rkm.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON rkm.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON rkm.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
	dbo.TUA_User AS cr ON cr.GuCode = rkm.GCreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS ob ON rkm.GOKBy = ob.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS lu ON rkm.GLastUpdatedBy = lu.GuCode";

            ExecuteCommand(quer);

            quer = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaInsert]
AS
SELECT TOP 1 1 AS ID FROM [OrderingKala]";
            ExecuteCommand(quer);

            // The new key comes from newid() inside the procedure rather than from the column
            // default, so the final SELECT can return it to the caller as a one-row result. The
            // status code is passed as tinyint, so only 0 to 255 can be stored this way. The four
            // trailing links are optional and default to NULL.
            quer = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaInsert]
(
	@OrderingKalaNo nvarchar(10),
	@OrderingKalaDate nvarchar(10),
	@OrderingKalaTime nvarchar(5),
	@GSubDetailId uniqueidentifier,
	@AtfNumber nvarchar(50),
	@OrderingKalaStatusCode tinyint,
	@OrderingKalaDesc nvarchar(500),
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GOrderingKalaID uniqueidentifier
SET @GOrderingKalaID = newid()
INSERT INTO [dbo].[OrderingKala]
(
	[GOrderingKalaID],
	[OrderingKalaNo],
	[OrderingKalaDate],
	[AtfNumber],
	[OrderingKalaStatusCode],
	[OrderingKalaDesc],
	[GSubDetailId],
	[OrderingKalaTime],
	[GCreatedBy],
	[CreatedDate],
	[GSaleRequestID],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId]
)
VALUES
(
	@GOrderingKalaID,
	@OrderingKalaNo,
	@OrderingKalaDate,
	@AtfNumber,
	@OrderingKalaStatusCode,
	@OrderingKalaDesc,
	@GSubDetailId,
	@OrderingKalaTime,
	@GCreatedBy,
	@CreatedDate,
	@GSaleRequestID,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId
)
SELECT @GOrderingKalaID AS GOrderingKalaID";
            ExecuteCommand(quer);

            quer = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaUpdate]
AS
SELECT TOP 1 1 AS ID FROM [OrderingKala]";
            ExecuteCommand(quer);

            // Rows are matched on GOrderingKalaID; an unknown id updates nothing and raises no
            // error. The creation and approval columns and GCompanyID are left untouched. The four
            // optional links default to NULL, so a call that omits them clears any values already
            // stored.
            quer = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaUpdate]
(
	@GOrderingKalaID uniqueidentifier,
	@OrderingKalaNo nvarchar(10),
	@OrderingKalaDate nvarchar(10),
	@OrderingKalaTime nvarchar(5),
	@GSubDetailId uniqueidentifier,
	@AtfNumber nvarchar(50),
	@OrderingKalaStatusCode tinyint,
	@OrderingKalaDesc nvarchar(500),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[OrderingKala]
SET
	[OrderingKalaNo] = @OrderingKalaNo,
	[OrderingKalaDate] = @OrderingKalaDate,
	[AtfNumber]	= @AtfNumber,
	[OrderingKalaStatusCode] = @OrderingKalaStatusCode,
	[OrderingKalaDesc] = @OrderingKalaDesc,
	[GSubDetailId] = @GSubDetailId,
	[OrderingKalaTime] = @OrderingKalaTime,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GOrderingKalaID] = @GOrderingKalaID";
            ExecuteCommand(quer);
        }
    }
}
