/*
 * Replaces the old order and ordered-item tables with foreign-order versions and builds the
 * procedures and views that read and write them. FOKalaOrder holds the order header and
 * FOKalaToKalaOrder its item lines, linked by GKalaOrderID. Each table has an insert procedure
 * that makes the row's GUID and returns it, an update procedure keyed on that GUID, and a view
 * that adds display names from related tables. Procedures and views are first created with a stub
 * body and then altered to the full text, so each ALTER depends on the CREATE before it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void FOKalaOrder()
        {
            // The old table is removed before the FO-prefixed replacement is built, and nothing
            // here copies its rows.
            string sql = "DROP TABLE KalaOrder ";
            this.ExecuteCommand(sql);
            // The IF NOT EXISTS guard keeps operation kind 112 from being inserted a second time
            // when that row is already there.
            sql = @"IF NOT EXISTS(SELECT TOP 1 1 FROM OperKind WHERE Code = 112)
                            INSERT INTO OperKind (Code, Title) VALUES (112, N'پرداخت سفارشات خارجی')";
            this.ExecuteCommand(sql);
            // The clustered key is the int identity, while GKalaOrderID is the GUID that the
            // procedures, views and item lines use to find an order. Dates are stored as
            // 10-character strings, not date types.
            sql = @"CREATE TABLE [dbo].[FOKalaOrder](
	[KalaOrderID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProfermaID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[OrderNo] [nvarchar](10) NOT NULL,
	[RegisterDate] [nchar](10) NOT NULL,
	[AtfNo] [nvarchar](50) NOT NULL,
	[Description] [nvarchar](500) NOT NULL,
	[CreatedBy] [nvarchar](100) NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [nvarchar](100) NOT NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_FOKalaOrder] PRIMARY KEY CLUSTERED
(
	[KalaOrderID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            this.ExecuteCommand(sql);
            sql = "ALTER TABLE [dbo].[FOKalaOrder] ADD  CONSTRAINT [DF_KalaOrder_GKalaOrderID]  DEFAULT (newid()) FOR [GKalaOrderID]";
            this.ExecuteCommand(sql);
            // These columns are nullable, so the ADD works on a table that already has rows and
            // those rows keep NULL.
            sql = @"ALTER TABLE dbo.FOKalaOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(sql);
            sql = "CREATE PROCEDURE [dbo].[usp_FOKalaOrderInsert] AS Select 1 AS ID ";
            this.ExecuteCommand(sql);
            // The procedure makes the GUID itself and ends with a SELECT of it, so callers read
            // the new order's key from a one-row result; SET NOCOUNT ON keeps row-count messages
            // out of that output. The four trailing parameters default to NULL, so callers may
            // omit them. GCompanyID is not in the column list, so it stays NULL on rows inserted
            // here.
            sql = @"ALTER PROCEDURE [dbo].[usp_FOKalaOrderInsert] (
	@OrderNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@AtfNo nvarchar(50),
	@GProfermaID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@Description nvarchar(500),
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
DECLARE @GKalaOrderId uniqueidentifier
SET @GKalaOrderId = NEWID()
SET NOCOUNT ON
INSERT INTO [FOKalaOrder] (
	[GKalaOrderId],
	[OrderNo],
	[RegisterDate],
	[AtfNo],
	[GProfermaID],
	[GSubDetailID],
	[Description],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GKalaOrderId,
	@OrderNo,
	@RegisterDate,
	@AtfNo,
	@GProfermaID,
	@GSubDetailID,
	@Description,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GKalaOrderId AS GKalaOrderID";
            this.ExecuteCommand(sql);
            sql = "CREATE PROCEDURE [dbo].[usp_FOKalaOrderUpdate] AS Select 1 AS ID ";
            this.ExecuteCommand(sql);
            // Every column is overwritten, CreatedBy and CreatedDate included, so callers must
            // pass the stored creation values back. An omitted optional parameter writes NULL and
            // clears any value stored before. An unknown GUID updates no row and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_FOKalaOrderUpdate] (
	@GKalaOrderID uniqueidentifier,
	@OrderNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@AtfNo nvarchar(50),
	@GProfermaID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@Description nvarchar(500),
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[FOKalaOrder]
SET
	[OrderNo] = @OrderNo,
	[RegisterDate] = @RegisterDate,
	[AtfNo] = @AtfNo,
	[GProfermaID] = @GProfermaID,
	[GSubDetailID] = @GSubDetailID,
	[Description] = @Description,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GKalaOrderID] = @GKalaOrderID";
            this.ExecuteCommand(sql);
            sql = "CREATE VIEW [dbo].[View_FOKalaOrder] AS Select 1 AS ID ";
            this.ExecuteCommand(sql);
            // The INNER JOIN to Proferma drops orders whose GProfermaID is NULL or matches no
            // proforma. The remaining joins are LEFT, so a missing vendor, detail, sale request,
            // project or unit leaves its columns NULL. tblSubDetailGroup is joined twice: Vendor
            // through the proforma and SbDtal through the order's own GSubDetailID.
            // View_CenterProjects is also joined twice, once for each project column.
            sql = @"ALTER VIEW [dbo].[View_FOKalaOrder]
AS
SELECT dbo.FOKalaOrder.*, SbDtal.SubDetailCode, SbDtal.SubDetailName, dbo.Proferma.ProfermaNo,
    Vendor.SubDetailCode AS VendorCode, Vendor.SubDetailName AS VendorName, dbo.Proferma.RegisterDate AS ProfermaDate, Sr.SaleRequestNo,
    Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.FOKalaOrder INNER JOIN
    dbo.Proferma ON dbo.FOKalaOrder.GProfermaID = dbo.Proferma.GProfermaID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Vendor ON dbo.Proferma.GSubDetailID = Vendor.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SbDtal ON dbo.FOKalaOrder.GSubDetailID = SbDtal.GSubDetailID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON FOKalaOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON FOKalaOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON FOKalaOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON FOKalaOrder.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(sql);
        }
        private void FOKalaToKalaOrder()
        {
            // As with the order table, the old item table is dropped and nothing here carries its
            // rows over.
            string sql = "DROP TABLE KalaToKalaOrder ";
            this.ExecuteCommand(sql);
            // GKalaOrderID links each line to its order header. AvgCurrencyRate, TotalPrice and
            // the two cost columns have scale 0, so they hold whole numbers only, while Amount
            // keeps two decimals and CurrencyPrice is money.
            sql = @"CREATE TABLE [dbo].[FOKalaToKalaOrder](
	[KalaToKalaOrderID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaToKalaOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaOrderID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](18, 2) NOT NULL,
	[GCurrencyTypeID] [uniqueidentifier] NOT NULL,
	[CurrencyPrice] [money] NOT NULL,
	[AvgCurrencyRate] [decimal](18, 0) NOT NULL,
	[TotalPrice] [decimal](18, 0) NOT NULL,
	[OtherCostKala] [decimal](18, 0) NOT NULL,
	[OtherCostMahmoleh] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_FOKalaToKalaOrder] PRIMARY KEY CLUSTERED
(
	[KalaToKalaOrderID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.FOKalaToKalaOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(sql);
            // The default of 0 fills the existing rows, which is what allows the NOT NULL column
            // to be added.
            sql = "ALTER TABLE dbo.FOKalaToKalaOrder ADD Chked bit NOT NULL CONSTRAINT DF_FOKalaToKalaOrder_Chked DEFAULT 0";
            this.ExecuteCommand(sql);
            sql = "CREATE PROC usp_FOKalaToKalaOrderInsert AS SELECT 1 AS ID ";
            this.ExecuteCommand(sql);
            // The parameters keep the table's precisions, so values are rounded on the way in: an
            // AvgCurrencyRate of 41250.6 converted to decimal(18, 0) becomes 41251. The GUID is
            // made here and returned by the final SELECT, and Chked is 0 when the caller omits it.
            sql = @"ALTER PROCEDURE [dbo].[usp_FOKalaToKalaOrderInsert]
(
    @GKalaOrderID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @Amount decimal(18, 2),
    @GCurrencyTypeID uniqueidentifier,
    @CurrencyPrice money,
    @AvgCurrencyRate decimal(18, 0),
    @TotalPrice	decimal(18, 0),
    @OtherCostKala	decimal(18, 0),
    @OtherCostMahmoleh	decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
	@Chked bit = 0
)
AS
SET NOCOUNT ON
DECLARE @GKalaToKalaOrderID uniqueidentifier
SET @GKalaToKalaOrderID = NEWID()
INSERT INTO [dbo].[FOKalaToKalaOrder]
(
	[GKalaToKalaOrderID],
    [GKalaOrderID],
    [GKalaID],
    [Amount],
    [GCurrencyTypeID],
    [CurrencyPrice],
    [AvgCurrencyRate],
    [TotalPrice],
    [OtherCostKala],
    [OtherCostMahmoleh],
    [GCompanyID],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
	[Chked]
)
VALUES
(
    @GKalaToKalaOrderID,
    @GKalaOrderID,
    @GKalaID,
    @Amount,
    @GCurrencyTypeID,
    @CurrencyPrice,
    @AvgCurrencyRate,
    @TotalPrice,
    @OtherCostKala,
    @OtherCostMahmoleh,
    @GCompanyID,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
	@Chked
)
SELECT @GKalaToKalaOrderID AS GKalaToKalaOrderID ";
            this.ExecuteCommand(sql);
            sql = "CREATE PROC usp_FOKalaToKalaOrderUpdate AS Select 1 AS ID ";
            this.ExecuteCommand(sql);
            // All columns are overwritten, GKalaOrderID included, so a line can be moved to
            // another order. An omitted optional parameter writes NULL and an omitted Chked writes
            // 0, replacing what was stored.
            sql = @"ALTER PROCEDURE [dbo].[usp_FOKalaToKalaOrderUpdate]
(
    @GKalaToKalaOrderID uniqueidentifier,
	@GKalaOrderID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(18, 2),
	@GCurrencyTypeID uniqueidentifier,
	@CurrencyPrice money,
	@AvgCurrencyRate decimal(18, 0),
	@TotalPrice	decimal(18, 0),
	@OtherCostKala decimal(18, 0),
	@OtherCostMahmoleh	decimal(18, 0),
	@GCompanyID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
	@Chked bit = 0
)
AS
UPDATE [dbo].[FOKalaToKalaOrder]
SET [GKalaOrderID] = @GKalaOrderID,
    [GKalaID] = @GKalaID,
    [Amount] = @Amount,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyPrice] = @CurrencyPrice,
    [AvgCurrencyRate] = @AvgCurrencyRate,
    [TotalPrice] = @TotalPrice,
    [OtherCostKala] = @OtherCostKala,
    [OtherCostMahmoleh] = @OtherCostMahmoleh,
    [GCompanyID] = @GCompanyID,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
	[Chked] = @Chked
WHERE [GKalaToKalaOrderID] = @GKalaToKalaOrderID ";
            this.ExecuteCommand(sql);
            sql = "CREATE VIEW View_FOKalaToKalaOrder AS Select 1 AS ID ";
            this.ExecuteCommand(sql);
            // The INNER JOIN to View_KalaServiceWithGroup drops lines whose GKalaID has no match
            // there. Currency, sale request, projects and unit are LEFT joins, so a missing one
            // gives NULL columns.
            sql = @"ALTER VIEW [dbo].[View_FOKalaToKalaOrder]
AS
SELECT dbo.FOKalaToKalaOrder.*, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.barCode, Kala.IranCode, Kala.FaniNo, Kala.GroupCode, Kala.GroupName,
	dbo.CurrencyType.CurrencyTypeName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.FOKalaToKalaOrder INNER JOIN
	dbo.View_KalaServiceWithGroup AS Kala ON dbo.FOKalaToKalaOrder.GKalaID = Kala.GKalaID LEFT OUTER JOIN
	dbo.CurrencyType ON dbo.FOKalaToKalaOrder.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
	dbo.View_SaleRequestMaster AS Sr ON FOKalaToKalaOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp1 ON FOKalaToKalaOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp2 ON FOKalaToKalaOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
	dbo.MasrafUnit AS Mu ON FOKalaToKalaOrder.MasrafUnitId = Mu.MasrafUnitId";
            this.ExecuteCommand(sql);
        }
    }
}
