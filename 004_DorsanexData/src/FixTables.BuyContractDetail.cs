/*
 * Builds the buy-contract line table, tied to BuyContract by a cascading foreign key, and the
 * procedures that insert, delete and list lines. Two procedures are first created with a simple
 * SELECT and then replaced by ALTER with the versions that remain: one lists a contract's lines,
 * the other lists open lines for a GSubDetailId. Both replacements sum receipt quantities from
 * tblReceiptStockItem into a temporary #Recid table and subtract a share of that sum from each
 * line's Quantity to give Remain. This method must run after BuyContract and BuyContractStatus
 * exist, because its foreign keys reference them.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data{
    public partial class FixTables{
       private void BuyContractDetail(){
            // Quantity and SecUnitQuantity are decimal(20, 8), so they hold up to 12 digits before
            // the point and 8 after. SecUnitQuantity is required even when GKalaSecUnitID is NULL.
            // Each line stores its own status, sale request, project and unit ids, separate from
            // the header's.
            string sql = @"CREATE TABLE [dbo].[BuyContractDetail](
	[BuyContractDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BuyContractId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[KalaDescript] [nvarchar](500) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[BuyContractStatusCode] [int] NOT NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BuyContractDetail] PRIMARY KEY CLUSTERED
(
	[BuyContractDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // As in BuyContract, the newid() default only covers inserts that leave the id out.
            sql = @"ALTER TABLE [dbo].[BuyContractDetail] ADD  CONSTRAINT [DF_BuyContractDetail_BuyContractDetailId]  DEFAULT (newid()) FOR [BuyContractDetailId]";
            ExecuteCommand(sql);
            // ON DELETE CASCADE removes a contract's lines when its BuyContract row is deleted,
            // and neither key lets a line point at a missing contract or status. GKalaId has no
            // foreign key here, yet the listing procedures below inner join tblKala on it.
            sql = @"ALTER TABLE [dbo].[BuyContractDetail]  WITH CHECK ADD  CONSTRAINT [FK_BuyContractDetail_BuyContract] FOREIGN KEY([BuyContractId])
REFERENCES [dbo].[BuyContract] ([BuyContractId])
ON DELETE CASCADE
ALTER TABLE [dbo].[BuyContractDetail] CHECK CONSTRAINT [FK_BuyContractDetail_BuyContract]
ALTER TABLE [dbo].[BuyContractDetail]  WITH CHECK ADD  CONSTRAINT [FK_BuyContractDetail_BuyContractStatus] FOREIGN KEY([BuyContractStatusCode])
REFERENCES [dbo].[BuyContractStatus] ([BuyContractStatusCode])
ALTER TABLE [dbo].[BuyContractDetail] CHECK CONSTRAINT [FK_BuyContractDetail_BuyContractStatus]";
            ExecuteCommand(sql);
            // Like the header insert, it creates the id with NEWID() and returns it as the only
            // result row. The header id must already exist, or the foreign key rejects the row.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailInsert]
(
	@BuyContractId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Quantity decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@KalaDescript nvarchar(500),
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@BuyContractStatusCode int,
	@GSaleRequestID uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @BuyContractDetailId uniqueidentifier
SET @BuyContractDetailId = NEWID()
INSERT INTO [BuyContractDetail] (
	[BuyContractDetailId],
	[BuyContractId],
	[GKalaId],
	[Quantity],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[KalaDescript],
	[SefareshNo],
	[RadyabiNo],
	[BuyContractStatusCode],
	[GSaleRequestID],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId]
) VALUES (
	@BuyContractDetailId,
	@BuyContractId,
	@GKalaId,
	@Quantity,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@KalaDescript,
	@SefareshNo,
	@RadyabiNo,
	@BuyContractStatusCode,
	@GSaleRequestID,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId
)
SELECT @BuyContractDetailId AS BuyContractDetailId";
            ExecuteCommand(sql);
            // Removes every line of one contract and leaves the header row; zero rows are affected
            // when the contract has no lines.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailDeleteByBuyContractId]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BuyContractDetail] WHERE [BuyContractId] = @BuyContractId";
            ExecuteCommand(sql);
            // This SELECT * version lasts only until the ALTER that follows replaces it; the
            // procedure name must already exist for ALTER PROCEDURE to succeed.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailSelectByBuyContractId]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.BuyContractDetail
WHERE [BuyContractId] = @BuyContractId";
            ExecuteCommand(sql);
            // Receipts are grouped by item only, because the contract is fixed by the parameter.
            // Receipts name the contract and item but not the line, so two lines for the same item
            // share the received total in proportion to their quantities.
            sql = @"ALTER PROCEDURE [dbo].[usp_BuyContractDetailSelectByBuyContractId]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	SELECT GKalaID, SUM(Quantityv1) AS RecQuantity
	INTO #Recid
	FROM  dbo.tblReceiptStockItem
	WHERE BuyContractId = @BuyContractId
	GROUP BY GKalaID
	SELECT BCD.BuyContractDetailId, BCD.BuyContractId, BCD.GKalaId, BCD.Quantity, BCD.GKalaSecUnitID, BCD.SecUnitQuantity, BCD.KalaDescript, BCD.SefareshNo, BCD.RadyabiNo,
		BCD.BuyContractStatusCode, BCD.GSaleRequestID, BCD.CenterProjectId1, BCD.CenterProjectId2, BCD.MasrafUnitId, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
		Bcs.BuyContractStatusName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
		Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Su.SecUnitName, BCD.Quantity - ISNULL(RecQuantity * BCD.Quantity / NULLIF((SELECT SUM(Quantity) FROM dbo.BuyContractDetail WHERE BuyContractId = BCD.BuyContractId AND GKalaId = BCD.GKalaId), 0), 0) AS Remain
	FROM   dbo.BuyContractDetail AS BCD INNER JOIN
		dbo.tblKala AS Kl ON BCD.GKalaId = Kl.GKalaID INNER JOIN
		dbo.BuyContractStatus AS Bcs ON BCD.BuyContractStatusCode = Bcs.BuyContractStatusCode LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS Su ON BCD.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
		dbo.View_SaleRequestMaster AS Sr ON BCD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON BCD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON BCD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON BCD.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		#Recid ON #Recid.GKalaID = BCD.GKalaId
	WHERE [BuyContractId] = @BuyContractId
END";
            // Example of the shared Remain: lines of 60 and 40 for one item with 50 received give
            // 50 * 60 / 100 = 30 and 50 * 40 / 100 = 20, so Remain is 30 and 20. With no receipts
            // ISNULL yields 0 and Remain equals Quantity. NULLIF turns a zero summed quantity into
            // NULL, so the division returns NULL instead of failing. Lines whose item or status
            // has no matching row are dropped by the inner joins.
            ExecuteCommand(sql);
            // The parameterless first version is replaced by the ALTER below, which adds the
            // @GSubDetailID parameter.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailSelectAllLov]
AS
SELECT * FROM dbo.BuyContractDetail ";
            ExecuteCommand(sql);
            // Lists lines of contracts belonging to @GSubDetailID that have status code 2 and a
            // positive Remain. Receipts count only when their tblReceiptStock header has GCustID
            // equal to the parameter, and receipts with a NULL BuyContractId never match the join.
            // The Remain expression is repeated in WHERE because a SELECT alias cannot be used
            // there. For example, 100 contracted and 100 received gives Remain 0, so that line is
            // left out.
            sql = @"ALTER PROCEDURE [dbo].[usp_BuyContractDetailSelectAllLov]
(
	@GSubDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	SELECT GKalaID, BuyContractId, SUM(Quantityv1) AS RecQuantity
	INTO #Recid
	FROM  tblReceiptStockItem INNER JOIN tblReceiptStock ON tblReceiptStockItem.GReceiptStockID = tblReceiptStock.GReceiptStockID
	WHERE GCustID = @GSubDetailID
	GROUP BY GKalaID, BuyContractId
	SELECT BCD.BuyContractDetailId, BCD.BuyContractId, BCD.GKalaId, BCD.Quantity, BCD.GKalaSecUnitID, BCD.SecUnitQuantity, BCD.KalaDescript, BCD.SefareshNo, BCD.RadyabiNo,
		BCD.BuyContractStatusCode, BCD.GSaleRequestID, BCD.CenterProjectId1, BCD.CenterProjectId2, BCD.MasrafUnitId, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
		Bcs.BuyContractStatusName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
		Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Su.SecUnitName, Bct.BuyContractNo, Bct.BuyContractDate, Bct.Atf, Bct.GSubDetailId,
		Bct.BuyContractDesc, Sdtl.SubDetailCode, Sdtl.SubDetailName, BCD.Quantity - ISNULL(#Recid.RecQuantity * BCD.Quantity / NULLIF((SELECT SUM(Quantity) FROM dbo.BuyContractDetail WHERE BuyContractId = BCD.BuyContractId AND GKalaId = BCD.GKalaId), 0), 0) AS Remain
	FROM dbo.BuyContract AS Bct INNER JOIN
		dbo.tblSubDetailGroup AS Sdtl ON Bct.GSubDetailId = Sdtl.GSubDetailID INNER JOIN
		dbo.BuyContractDetail AS BCD ON BCD.BuyContractId = Bct.BuyContractId INNER JOIN
		dbo.tblKala AS Kl ON BCD.GKalaId = Kl.GKalaID INNER JOIN
		dbo.BuyContractStatus AS Bcs ON BCD.BuyContractStatusCode = Bcs.BuyContractStatusCode LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS Su ON BCD.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
		dbo.View_SaleRequestMaster AS Sr ON BCD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON BCD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON BCD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON BCD.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		#Recid ON #Recid.GKalaID = BCD.GKalaId AND #Recid.BuyContractId = BCD.BuyContractId
	WHERE BCD.BuyContractStatusCode = 2 AND Bct.GSubDetailId = @GSubDetailID AND BCD.Quantity - ISNULL(RecQuantity * BCD.Quantity / NULLIF((SELECT SUM(Quantity) FROM dbo.BuyContractDetail WHERE BuyContractId = BCD.BuyContractId AND GKalaId = BCD.GKalaId), 0), 0) > 0
END";
            // Like every step above, this ALTER runs as its own batch, because ALTER PROCEDURE
            // must be the only statement in it.
            ExecuteCommand(sql);
        }
    }
}
