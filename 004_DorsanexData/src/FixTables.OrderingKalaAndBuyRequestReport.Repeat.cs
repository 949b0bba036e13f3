/*
 * Builds the SQL Server objects for OrderingKala headers, their OrderingKalaDetail rows and two
 * reports by sending T-SQL text, one batch per call, through ExecuteCommand. Each method creates
 * its table and then adds a newid() default to the table's GUID column. Each view and procedure is
 * first created as a small stub and then immediately ALTERed to its real definition. Rows are
 * linked by GUID columns rather than by the int identity keys. The views join objects these
 * methods do not create, such as TUA_User, View_SaleRequestMaster and View_CenterProjects, so
 * those objects must exist before the views are altered.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data {
    public partial class FixTables {
        /// <summary>
        /// Steps must run in this order: each ALTER needs the object created just before it, and
        /// the view needs the table.
        /// </summary>
        private void OrderingKala() {
            // The int identity column is the clustered key, but the procedures below find a row by
            // GOrderingKalaID. Dates are stored as 10-character text and the time as 5-character
            // text.
            string S = @"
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
            // Each statement goes in its own command because CREATE VIEW and CREATE PROCEDURE must
            // be the first statement of a batch, so they cannot share a batch with the CREATE
            // TABLE.
            ExecuteCommand(S);

            // The default fills GOrderingKalaID only for inserts that leave it out.
            // usp_OrderingKalaInsert supplies its own value.
            S = @"ALTER TABLE [dbo].[OrderingKala] ADD  CONSTRAINT [DF_OrderingKala_GOrderingKalaID]  DEFAULT (newid()) FOR [GOrderingKalaID]";
            ExecuteCommand(S);

            // The stub's SELECT * body only makes the name exist, so the ALTER in the next command
            // has an object to replace.
            S = @"CREATE VIEW [dbo].[View_OrderingKala]
AS
SELECT *
FROM   dbo.OrderingKala";
            ExecuteCommand(S);

            // Every join is LEFT OUTER, so a header with no matching status, user, sale request,
            // project or unit still appears, with those columns NULL. TUA_User is joined three
            // times under different aliases for the creator, the last updater and the OK user.
            S = @"ALTER VIEW [dbo].[View_OrderingKala]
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
            ExecuteCommand(S);

            // The stub body is discarded by the ALTER below, so its shape does not need to match
            // the real parameters.
            S = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaInsert]
AS
SELECT TOP 1 1 AS ID FROM [OrderingKala]";
            ExecuteCommand(S);

            // The GUID is generated into a variable rather than taken from the column default, so
            // the final SELECT can return it as a one-row, one-column result. GOKBy, OKDate,
            // GLastUpdatedBy, LastUpdatedDate and GCompanyID stay NULL on insert. The status
            // parameter is tinyint, so only 0 to 255 can be passed through this procedure even
            // though the column is int.
            S = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaInsert]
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
            ExecuteCommand(S);

            S = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaUpdate]
AS
SELECT TOP 1 1 AS ID FROM [OrderingKala]";
            ExecuteCommand(S);

            // Rows are matched by GOrderingKalaID; an unknown GUID updates nothing and raises no
            // error. The four trailing parameters default to NULL, so a caller that omits
            // @MasrafUnitId clears any stored MasrafUnitId. GCreatedBy, CreatedDate, GOKBy, OKDate
            // and GCompanyID are never changed here.
            S = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaUpdate]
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
            ExecuteCommand(S);
        }

        private void OrderingKalaDetail() {
            // GOrderingKalaID points to the header's GUID, and no foreign key is declared, so the
            // link holds only by value. The amount columns are NOT NULL with no defaults, so every
            // insert must supply them. decimal(18, 4) allows 14 integer digits and 4 decimals.
            string S = @"CREATE TABLE [dbo].[OrderingKalaDetail](
	[OrderingKalaDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GOrderingKalaDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GOrderingKalaID] [uniqueidentifier] NULL,
	[OrderingAmount] [decimal](18, 4) NOT NULL,
	[ApprovedAmount] [decimal](18, 4) NOT NULL,
	[FirstAmount] [decimal](18, 4) NOT NULL,
	[BuyAmount] [decimal](18, 4) NOT NULL,
	[VaredeAmount] [decimal](18, 4) NOT NULL,
	[SaleAmount] [decimal](18, 4) NOT NULL,
	[SadereAmount] [decimal](18, 4) NOT NULL,
	[OrderPoint] [decimal](18, 4) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitOrderingAmount] [decimal](18, 4) NOT NULL,
	[SecUnitApprovedAmount] [decimal](18, 4) NOT NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
	[KalaDescript] [nvarchar](500) NULL,
 CONSTRAINT [PK_OrderingKalaDetail] PRIMARY KEY CLUSTERED
(
	[OrderingKalaDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(S);

            // As with the header, this default matters only for inserts that do not go through
            // usp_OrderingKalaDetailInsert.
            S = @"ALTER TABLE [dbo].[OrderingKalaDetail] ADD  CONSTRAINT [DF_OrderingKalaDetail_GOrderingKalaDetailID]  DEFAULT (newid()) FOR [GOrderingKalaDetailID]";
            ExecuteCommand(S);

            S = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaDetailInsert]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(S);

            // All amount parameters are required, and the trailing link and description parameters
            // default to NULL. GCompanyID is not set by this procedure. Parameters are bound by
            // name, so their order does not need to match the column list.
            S = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaDetailInsert]
(
	@GOrderingKalaID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@OrderingAmount decimal(18, 4),
	@ApprovedAmount decimal(18, 4),
    @FirstAmount decimal(18, 4),
    @BuyAmount decimal(18, 4),
    @VaredeAmount decimal(18, 4),
    @SaleAmount decimal(18, 4),
    @SadereAmount decimal(18, 4),
    @OrderPoint decimal(18, 4),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitApprovedAmount decimal(18, 4),
	@SecUnitOrderingAmount decimal(18, 4),
    @GSaleRequestID uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @KalaDescript Nvarchar(500) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GOrderingKalaDetailID uniqueidentifier
SET @GOrderingKalaDetailID = newid()
INSERT INTO [OrderingKalaDetail] (
	[GOrderingKalaDetailID],
    [GOrderingKalaID],
    [OrderingAmount],
    [ApprovedAmount],
    [FirstAmount],
    [BuyAmount],
    [VaredeAmount],
    [SaleAmount],
    [SadereAmount],
    [OrderPoint],
    [GKalaID],
    [GKalaSecUnitID],
    [SecUnitOrderingAmount],
    [SecUnitApprovedAmount],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [KalaDescript]
) VALUES (
	@GOrderingKalaDetailID,
    @GOrderingKalaID,
    @OrderingAmount,
    @ApprovedAmount,
    @FirstAmount,
    @BuyAmount,
    @VaredeAmount,
    @SaleAmount,
    @SadereAmount,
    @OrderPoint,
    @GKalaID,
    @GKalaSecUnitID,
    @SecUnitOrderingAmount,
    @SecUnitApprovedAmount,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @KalaDescript
)
SELECT @GOrderingKalaDetailID AS GOrderingKalaDetailID";
            ExecuteCommand(S);

            S = @"CREATE VIEW [dbo].[View_OrderingKalaDetail]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(S);

            // Columns are listed explicitly instead of using rkd.*. Every join is LEFT OUTER, so a
            // detail row whose item, secondary unit or other lookup is missing is kept with NULLs
            // in those columns.
            S = @"ALTER VIEW [dbo].[View_OrderingKalaDetail]
AS
SELECT rkd.OrderingKalaDetailID, rkd.GOrderingKalaDetailID, rkd.GOrderingKalaID, rkd.OrderingAmount, rkd.ApprovedAmount, rkd.FirstAmount, rkd.BuyAmount, rkd.VaredeAmount, rkd.SaleAmount, rkd.SadereAmount,
    rkd.OrderPoint, rkd.GCompanyID, rkd.GKalaID, rkd.GKalaSecUnitID, rkd.SecUnitOrderingAmount, rkd.SecUnitApprovedAmount, rkd.GSaleRequestID, rkd.CenterProjectId1, rkd.CenterProjectId2, rkd.MasrafUnitId,
    rkd.KalaDescript, Kl.GroupCode, Kl.GroupName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, su.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitCode, Mu.MasrafUnitName, Kl.PeygiriNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4,
    Kl.barCode, Kl.IranCode, Kl.Code1, Kl.Name1, Kl.Code2, Kl.Name2, Kl.Code3, Kl.Name3, Kl.Code4, Kl.Name4, Kl.Code5, Kl.Name5, Kl.Code6, Kl.Name6
FROM dbo.OrderingKalaDetail AS rkd LEFT OUTER JOIN
    dbo.View_KalaServiceWithGroup AS Kl ON rkd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON rkd.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON rkd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON rkd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON rkd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON rkd.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(S);

            // The stub reads OrderingKalaDetail only so that the procedure name exists; the report
            // itself does not read that table.
            S = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaSelectReport]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(S);

            // Six UNION ALL branches each give one per-item total in a single measure column, with
            // zeros in the others. The outer GROUP BY adds them up, so each item ends with one row
            // holding all six measures. For example, an item with rows (50,0,…) and (0,20,…)
            // becomes (50,20,…). The INNER JOIN drops items missing from
            // View_KalaServiceWithGroup. The OrderPoint branch reads KalaOrderPoint and is not
            // filtered by year.
            S = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaSelectReport]
(
	@FinancialYear int = 1402
)
AS
BEGIN
	SELECT Kl.GkalaID, KalaNo, KalaName, FaniNo, vahed1, GKalaSecUnitID, SecUnitName, ISNULL(SecUnitAmt, 0) AS SecUnitAmt, ISNUll(MainUnitAmt, 0) AS MainUnitAmt, IranCode, barCode, KalaDesc, KalaDesc2, KalaDesc3,
        KalaDesc4, SUM(FirstAmount) AS FirstAmount, SUM(BuyAmount) AS BuyAmount, SUM(VaredeAmount) AS VaredeAmount, SUM(SaleAmount) AS SaleAmount, SUM(SadereAmount) AS SadereAmount, SUM(OrderPoint) AS OrderPoint,
        Code1, Name1, Code2, Name2, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6
	FROM
	(	SELECT GkalaID, SUM(Varede) - SUM(Sadere) AS FirstAmount, 0 AS BuyAmount, 0 AS VaredeAmount, 0 AS SaleAmount, 0 AS SadereAmount, 0 AS OrderPoint
		FROM   dbo.View_SanadKala
		WHERE  FinancialYear = @FinancialYear AND OperKind = 132
		GROUP BY GKalaID
		UNION ALL
		SELECT GkalaID, 0 AS FirstAmount, SUM(Varede) - SUM(Sadere) AS BuyAmount, 0 AS VaredeAmount, 0 AS SaleAmount, 0 AS SadereAmount, 0 AS OrderPoint
		FROM   dbo.View_SanadKala
		WHERE  FinancialYear = @FinancialYear AND ((OperKind = 133 AND OperKindCode = 1) OR (OperKind = 134 AND OperKindCode = 2))
		GROUP BY GKalaID
		UNION ALL
		SELECT GkalaID, 0 AS FirstAmount, 0 AS BuyAmount, SUM(Varede) - SUM(Sadere) AS VaredeAmount, 0 AS SaleAmount, 0 AS SadereAmount, 0 AS OrderPoint
		FROM   dbo.View_SanadKala
		WHERE  FinancialYear = @FinancialYear AND Varede > 0 AND OperKind * 1000 + OperKindCode NOT IN (132000, 133001, 133006, 135135)
		GROUP BY GKalaID
		UNION ALL
		SELECT GkalaID, 0 AS FirstAmount, 0 AS BuyAmount, 0 AS VaredeAmount, SUM(Sadere) - SUM(Varede) AS SaleAmount, 0 AS SadereAmount, 0 AS OrderPoint
		FROM   dbo.View_SanadKala
		WHERE  FinancialYear = @FinancialYear AND OperKind * 1000 + OperKindCode IN (134001, 133006)
		GROUP BY GKalaID
		UNION ALL
		SELECT GkalaID, 0 AS FirstAmount, 0 AS BuyAmount, 0 AS VaredeAmount, 0 AS SaleAmount, SUM(Sadere) - SUM(Varede) AS SadereAmount, 0 AS OrderPoint
		FROM   dbo.View_SanadKala
		WHERE  FinancialYear = @FinancialYear AND Sadere > 0 AND OperKind * 1000 + OperKindCode NOT IN (134001, 134002, 135135)
		GROUP BY GKalaID
		UNION ALL
		SELECT GkalaID, 0 AS FirstAmount, 0 AS BuyAmount, 0 AS VaredeAmount, 0 AS SaleAmount, 0 AS SadereAmount, SUM(OrderPoint) AS OrderPoint
		FROM   KalaOrderPoint
		GROUP BY GKalaID) AS SndKala INNER JOIN View_KalaServiceWithGroup AS Kl ON SndKala.GKalaID = Kl.GKalaID OUTER APPLY
			(SELECT TOP 1 GSecUnitID AS GKalaSecUnitID, MainUnitAmt, SecUnitAmt, SecUnitName FROM tblSecondaryUnits WHERE GKalaID = SndKala.GKalaID) AS ScUnt
	GROUP BY Kl.GkalaID, KalaNo, KalaName, FaniNo, vahed1, IranCode, barCode, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4, GKalaSecUnitID, SecUnitName,
        ISNULL(SecUnitAmt, 0), ISNUll(MainUnitAmt, 0), Code1, Name1, Code2, Name2, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6
END";
            // OperKind * 1000 + OperKindCode packs both values into one number: OperKind 133 with
            // OperKindCode 6 gives 133006. This only holds while OperKindCode stays between 0 and
            // 999. SaleAmount and SadereAmount subtract Varede from Sadere, so outgoing quantities
            // come out positive. The OUTER APPLY keeps items with no secondary unit, and ISNULL
            // turns their unit amounts into 0.
            ExecuteCommand(S);
        }

        /// <summary>
        /// The only table this method creates and seeds is BuyContractStatus.
        /// </summary>
        private void BuyRequestReport() {
            string S = @"CREATE TABLE [dbo].[BuyContractStatus](
	[BuyContractStatusCode] [int] NOT NULL,
	[BuyContractStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_BuyContractStatus] PRIMARY KEY CLUSTERED
(
	[BuyContractStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(S);

            // All three rows are sent in one batch. The code is the primary key, so running this
            // again fails with duplicate-key errors.
            S = @"INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (2, N'تائید شده')
INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (3, N'ابطال یافته')";
            ExecuteCommand(S);
        }

        private void BuyContractStatus() {
            // The stub reads BuyRequest, which none of these methods create, so that table must
            // already exist.
            string S = @"CREATE PROCEDURE [dbo].[usp_BuyRequestSelectReport]
AS
SELECT * FROM BuyRequest";
            ExecuteCommand(S);

            // The result has one row per BuyRequestDetail joined to its request; the INNER JOIN
            // drops requests that have no details. The OUTER APPLY sums QuantityV1 over receipt
            // items with the same request and item. With no receipts the sum is NULL, so
            // RecieptAmount is 0 and RemainAmount equals Amount. For example, an Amount of 10 with
            // receipts of 4 and 3 gives 7 received and 3 remaining.
            S = @"ALTER PROCEDURE [dbo].[usp_BuyRequestSelectReport]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SELECT br.GBuyRequestId, br.RequestNumber, br.Atf, br.RequestDate, br.SubDetailCode, br.SubDetailName, br.[Description],
	brd.Amount AS RequestAmount, ISNULL(Amt, 0) AS RecieptAmount, brd.Amount - ISNULL(Amt, 0) AS RemainAmount, kl.KalaNo, kl.KalaName,
	kl.vahed1, kl.FaniNo, brd.StName, brd.KalaDescript, brd.GkalaId, kl.KalaDesc, kl.KalaDesc2, kl.KalaDesc3, kl.KalaDesc4,
	br.BuyRequestStatusCode, brd.BuyRequestDetailStatusCode, COALESCE(br.CancelBy, brd.CancelBy) AS CancelBy,
	COALESCE(br.CancelDate, brd.CancelDate) AS CancelDate, COALESCE(cb.uName, cu.uName) AS CancelByName
FROM dbo.View_BuyRequest AS br INNER JOIN
	dbo.BuyRequestDetail AS brd ON br.GBuyRequestId = brd.GBuyRequestId LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy LEFT OUTER JOIN
    dbo.TUA_User AS cu ON cu.GuCode = brd.CancelBy LEFT OUTER JOIN
	dbo.tblKala AS kl ON brd.GKalaId = kl.GKalaID OUTER APPLY
	(SELECT SUM(QuantityV1) AS Amt
		FROM tblReceiptStock AS Rcs INNER JOIN tblReceiptStockItem AS Rci ON Rcs.GReceiptStockID = Rci.GReceiptStockID
		WHERE Rcs.GBuyRequestId = brd.GBuyRequestId AND Rci.GKalaID = brd.GKalaId) AS Buyy
WHERE br.RequestDate BETWEEN @FromDate AND @ToDate";
            // RequestDate and the bounds are text, so BETWEEN compares strings and only orders
            // correctly for a fixed-width, year-first format. The COALESCE calls prefer the
            // request's cancel fields and fall back to the detail's cancel fields.
            ExecuteCommand(S);
        }
    }
}
