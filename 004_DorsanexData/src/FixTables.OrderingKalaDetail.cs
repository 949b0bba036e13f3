/*
 * Builds the line items of goods-ordering requests and a per-item stock report for a financial
 * year. It creates OrderingKalaDetail, whose rows refer to a header through GOrderingKalaID, and
 * adds a newid() default for its GUID. It then defines an insert procedure, a view that attaches
 * item, secondary unit, sale request, project and cost-unit details, and
 * usp_OrderingKalaSelectReport. Each procedure and view is created with a minimal body and then
 * altered, with every statement in its own command. The view needs View_KalaServiceWithGroup,
 * tblSecondaryUnits, View_SaleRequestMaster, View_CenterProjects and MasrafUnit to exist when it
 * is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {

        private void OrderingKalaDetail()
        {

            // The eight quantity columns and the two secondary-unit quantities are NOT NULL with
            // no default, so every insert must supply them, with up to four decimal places.
            // GOrderingKalaID is nullable, so the table itself does not force a line to belong to
            // a header.
            string quer = @"CREATE TABLE [dbo].[OrderingKalaDetail](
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
            ExecuteCommand(quer);

            quer = @"ALTER TABLE [dbo].[OrderingKalaDetail] ADD  CONSTRAINT [DF_OrderingKalaDetail_GOrderingKalaDetailID]  DEFAULT (newid()) FOR [GOrderingKalaDetailID]";
            ExecuteCommand(quer);

            // This minimal body only makes the procedure exist; the ALTER that follows replaces
            // it, so callers never run this SELECT.
            quer = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaDetailInsert]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(quer);

            // As in the header insert, the key is generated inside the procedure and returned as a
            // one-row result. GCompanyID is not a parameter, so lines added here leave it NULL.
            // The last five parameters are optional and default to NULL.
            quer = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaDetailInsert]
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
            ExecuteCommand(quer);

            quer = @"CREATE VIEW [dbo].[View_OrderingKalaDetail]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(quer);

            // Columns are listed one by one rather than with rkd.*. The LEFT OUTER JOINs keep each
            // detail row even when its item, secondary unit, sale request, project or cost unit is
            // missing, and return NULL for those columns.
            quer = @"ALTER VIEW [dbo].[View_OrderingKalaDetail]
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

            ExecuteCommand(quer);

            quer = @"CREATE PROCEDURE [dbo].[usp_OrderingKalaSelectReport]
AS
SELECT *
FROM OrderingKalaDetail";
            ExecuteCommand(quer);

            // Callers that omit @FinancialYear get the fixed default shown. The inner query is a
            // UNION ALL of six grouped branches, each filling one measure per item and zero for
            // the rest. The outer query sums them per item, so an item absent from a branch gets 0
            // for that measure. The INNER JOIN drops items missing from View_KalaServiceWithGroup.
            // OUTER APPLY takes at most one tblSecondaryUnits row per item, and ISNULL turns a
            // missing unit's amounts into 0.
            quer = @"ALTER PROCEDURE [dbo].[usp_OrderingKalaSelectReport]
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

            // Each branch nets Varede against Sadere for the rows it selects. An item with Varede
            // 100 and Sadere 30 under OperKind 132 gives FirstAmount 70, while the sale and issue
            // branches subtract the other way round so that outflow comes out positive. Several
            // filters pack the pair into one number as OperKind * 1000 + OperKindCode, so OperKind
            // 133 with OperKindCode 6 becomes 133006. The order-point branch reads KalaOrderPoint
            // with no year filter.
            ExecuteCommand(quer);
        }
    }
}
