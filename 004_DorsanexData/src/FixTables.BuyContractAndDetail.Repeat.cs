/*
 * Builds the supplier purchase-contract schema by passing SQL batches, one at a time, to
 * ExecuteCommand from two private methods of the partial FixTables class. BuyContract creates the
 * header table, its key default, its status link and the header procedures. BuyContractDetail
 * creates the line table, which points back at the header, so BuyContract has to run first, and
 * both need the BuyContractStatus table to exist already. Every procedure that shows delivery
 * progress works the same way: it sums received quantities from tblReceiptStockItem into a #Recid
 * temporary table, left-joins that to the contract lines, and subtracts the sum from each line's
 * Quantity as Remain.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the BuyContract header table and its procedures. Every statement is a plain
        /// CREATE or ALTER with no existence test, so running this against a database that already
        /// holds these objects makes SQL Server raise errors on the CREATE statements.
        /// </summary>
        private void BuyContract()
        {
            // SQL Server requires CREATE PROCEDURE to be the first statement of its batch, so each
            // object gets its own text in cmd and its own ExecuteCommand call instead of one
            // combined script.
            string cmd;
            //--------------------------  جدول قرارداد خرید  -------------------
            cmd = @"CREATE TABLE [dbo].[BuyContract](
	[BuyContractId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BuyContractNo] [nvarchar](10) NOT NULL,
	[BuyContractDate] [nvarchar](10) NOT NULL,
	[Atf] [nvarchar](10) NOT NULL,
	[GSubDetailId] [uniqueidentifier] NOT NULL,
	[BuyContractDesc] [nvarchar](100) NOT NULL,
	[BuyContractStatusCode] [int] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BuyContract] PRIMARY KEY CLUSTERED
(
	[BuyContractId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The header is keyed by a clustered GUID primary key. Dates are stored as
            // 10-character text rather than date types, so any ordering or range test on them
            // compares text.
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[BuyContract] ADD  CONSTRAINT [DF_BuyContract_BuyContractId]  DEFAULT (newid()) FOR [BuyContractId]";
            // The default gives a new GUID to any INSERT that leaves out BuyContractId;
            // usp_BuyContractInsert does not rely on it because it supplies its own NEWID value.
            ExecuteCommand(cmd);

            
            cmd = @"ALTER TABLE [dbo].[BuyContract]  WITH CHECK ADD  CONSTRAINT [FK_BuyContract_BuyContractStatus] FOREIGN KEY([BuyContractStatusCode])
REFERENCES [dbo].[BuyContractStatus] ([BuyContractStatusCode])
ALTER TABLE [dbo].[BuyContract] CHECK CONSTRAINT [FK_BuyContract_BuyContractStatus]";
            // WITH CHECK validates existing rows when the key is added, and the CHECK CONSTRAINT
            // statement keeps it enabled. From then on every BuyContractStatusCode written must
            // already exist in BuyContractStatus, and that table must be created before this batch
            // runs.
            ExecuteCommand(cmd);

            //--------------------------  ثبت اطلاعات  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractInsert]
(
	@BuyContractNo nvarchar(10),
	@BuyContractDate nvarchar(10),
	@Atf nvarchar(10),
	@GSubDetailId uniqueidentifier,
	@BuyContractDesc nvarchar(100),
	@BuyContractStatusCode int,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @BuyContractId uniqueidentifier
SET @BuyContractId = NEWID()
INSERT INTO [BuyContract] (
	[BuyContractId],
	[BuyContractNo],
	[BuyContractDate],
	[Atf],
	[GSubDetailId],
	[BuyContractDesc],
	[BuyContractStatusCode],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
	[GSaleRequestID],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId]
) VALUES (
	@BuyContractId,
	@BuyContractNo,
	@BuyContractDate,
	@Atf,
	@GSubDetailId,
	@BuyContractDesc,
	@BuyContractStatusCode,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
	@GSaleRequestID,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId
)
SELECT @BuyContractId AS BuyContractId";
            // The insert procedure makes the key itself with NEWID and returns it as a one-row
            // result named BuyContractId, so the caller reads the new key from the result set
            // rather than from an output parameter. SET NOCOUNT ON keeps the row-count message
            // from appearing ahead of that result.
            ExecuteCommand(cmd);

            //--------------------------  خواندن یک سطر  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractSelect]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT BCD.BuyContractId, BCD.BuyContractNo, BCD.BuyContractDate, BCD.Atf, BCD.GSubDetailId, BCD.BuyContractDesc, BCD.BuyContractStatusCode, BCD.GCreatedBy,
	BCD.CreatedDate, BCD.GLastUpdatedBy, BCD.LastUpdatedDate, BCD.GSaleRequestID, BCD.CenterProjectId1, BCD.CenterProjectId2, BCD.MasrafUnitId, Sr.SaleRequestNo,
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, Bcs.BuyContractStatusName,
	Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM dbo.BuyContract AS BCD INNER JOIN
    dbo.BuyContractStatus AS Bcs ON BCD.BuyContractStatusCode = Bcs.BuyContractStatusCode INNER JOIN
    dbo.tblSubDetailGroup ON BCD.GSubDetailId = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
    dbo.TUA_User AS Cr ON BCD.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON BCD.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON BCD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON BCD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON BCD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON BCD.MasrafUnitId = Mu.MasrafUnitId
WHERE [BuyContractId] = @BuyContractId";
            // The INNER joins to BuyContractStatus, tblSubDetailGroup and the creating user in
            // TUA_User mean that a contract with no match in any of them returns no row at all.
            // The LEFT joins keep the optional links (last editor, sale request, the two center
            // projects and MasrafUnit) and return NULL names when those links are empty.
            ExecuteCommand(cmd);

            //--------------------------  خواندن همه سطرها  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractSelectAll]
AS
SET NOCOUNT ON
SELECT BCD.BuyContractId, BCD.BuyContractNo, BCD.BuyContractDate, BCD.Atf, BCD.GSubDetailId, BCD.BuyContractDesc, BCD.BuyContractStatusCode, BCD.GCreatedBy,
	BCD.CreatedDate, BCD.GLastUpdatedBy, BCD.LastUpdatedDate, BCD.GSaleRequestID, BCD.CenterProjectId1, BCD.CenterProjectId2, BCD.MasrafUnitId, Sr.SaleRequestNo,
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, Bcs.BuyContractStatusName,
	Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM dbo.BuyContract AS BCD INNER JOIN
    dbo.BuyContractStatus AS Bcs ON BCD.BuyContractStatusCode = Bcs.BuyContractStatusCode INNER JOIN
    dbo.tblSubDetailGroup ON BCD.GSubDetailId = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
    dbo.TUA_User AS Cr ON BCD.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON BCD.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON BCD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON BCD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON BCD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON BCD.MasrafUnitId = Mu.MasrafUnitId";
            // This procedure uses the same column list and joins as usp_BuyContractSelect but has
            // no WHERE clause. The two result shapes stay equal only if any change is made to
            // both.
            ExecuteCommand(cmd);

            //--------------------------  ویرایش یک سطر  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractUpdate]
(
	@BuyContractId uniqueidentifier,
	@BuyContractNo nvarchar(10),
	@BuyContractDate nvarchar(10),
	@Atf nvarchar(10),
	@GSubDetailId uniqueidentifier,
	@BuyContractDesc nvarchar(100),
	@BuyContractStatusCode int,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[BuyContract]
SET
	[BuyContractNo] = @BuyContractNo,
	[BuyContractDate] = @BuyContractDate,
	[Atf] = @Atf,
	[GSubDetailId] = @GSubDetailId,
	[BuyContractDesc] = @BuyContractDesc,
	[BuyContractStatusCode] = @BuyContractStatusCode,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GSaleRequestID] = @GSaleRequestID,
	[CenterProjectId1] = @CenterProjectId1,
	[CenterProjectId2] = @CenterProjectId2,
	[MasrafUnitId] = @MasrafUnitId
WHERE
	[BuyContractId] = @BuyContractId";
            // The update overwrites every column, including GCreatedBy and CreatedDate, so callers
            // must pass the stored creator values back or those values are replaced. An unknown
            // BuyContractId updates nothing and raises no error.
            ExecuteCommand(cmd);

            //--------------------------  حذف یک سطر  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractDelete]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyContract]
WHERE
	[BuyContractId] = @BuyContractId";
            // Deleting a header also removes its lines through the ON DELETE CASCADE key that
            // BuyContractDetail adds, so no separate line delete is needed first.
            ExecuteCommand(cmd);

            //--------------------------  گزارش قرارداد خرید  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractReport]
(
	@FromDate nchar(10),
	@ToDate nchar(10)
)
AS
SET NOCOUNT ON
BEGIN
	SELECT GKalaID, BuyContractId, SUM(Quantityv1) AS RecQuantity
	INTO #Recid
	FROM  dbo.tblReceiptStockItem
	Where BuyContractId Is not null And BuyContractId <> '00000000-0000-0000-0000-000000000000'
	GROUP BY GKalaID, BuyContractId
	SELECT  bc.Atf, bc.BuyContractDate, bc.BuyContractDesc, bc.BuyContractNo, BCD.BuyContractDetailId, BCD.BuyContractId, BCD.GKalaId, BCD.Quantity, BCD.GKalaSecUnitID, BCD.SecUnitQuantity, BCD.KalaDescript, BCD.SefareshNo, BCD.RadyabiNo,
		BCD.BuyContractStatusCode, BCD.GSaleRequestID, BCD.CenterProjectId1, BCD.CenterProjectId2, BCD.MasrafUnitId, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
		Bcs.BuyContractStatusName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
		Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Su.SecUnitName, BCD.Quantity - ISNULL(RecQuantity * BCD.Quantity / NULLIF((SELECT SUM(Quantity) FROM dbo.BuyContractDetail WHERE BuyContractId = BCD.BuyContractId AND GKalaId = BCD.GKalaId), 0), 0) AS Remain
	FROM   dbo.BuyContractDetail AS BCD Inner Join
	BuyContract bc On BCD.BuyContractId = bc.BuyContractId INNER JOIN
		dbo.tblKala AS Kl ON BCD.GKalaId = Kl.GKalaID INNER JOIN
		dbo.BuyContractStatus AS Bcs ON BCD.BuyContractStatusCode = Bcs.BuyContractStatusCode LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS Su ON BCD.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
		dbo.View_SaleRequestMaster AS Sr ON BCD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON BCD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON BCD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON BCD.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		#Recid ON #Recid.GKalaID = BCD.GKalaId AND #Recid.BuyContractId = BCD.BuyContractId
	WHERE bc.BuyContractDate Between @FromDate And @ToDate
END ";
            // The report first sums Quantityv1 per item and contract into #Recid, using only
            // receipt lines that carry a contract id. It then lists every contract line whose
            // header date lies between @FromDate and @ToDate, both ends included and compared as
            // text, and subtracts that sum. Example: a line of 100 with receipts of 30 and 45
            // gives RecQuantity 75 and Remain 25. With no receipts, the LEFT JOIN yields NULL,
            // ISNULL turns it into 0, and Remain is 100. The temporary table is dropped when the
            // procedure ends.
            ExecuteCommand(cmd);

            //--------------------------   گزارش کارت ريز قرارداد خرید  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractReportRiz]
(
	@BuyContractID uniqueidentifier,
	@GkalaID uniqueidentifier
)
AS
Select @BuyContractId AS gid, b.BuyContractNo AS OperNo, 1 AS OperKind, N'قرارداد خرید' AS OperName,
	BuyContractDate AS OperDate, Quantity AS AmountBed, 0 AS AmountBes, 0 AS Remain
From BuyContractDetail bd Inner Join BuyContract b On b.BuyContractId = bd.BuyContractId
Where b.BuyContractId = @BuyContractID And GKalaId = @GKalaID
Union All
SELECT r.GReceiptStockID AS gid, r.ReceiptStockNo AS OperNo, 2 AS OperKind, N'رسید انبار' AS OperName,
	r.ReceiptStockDate AS OperDate, 0 AS AmountBed, ri.Quantityv1 AS AmountBes, 0 AS Remain
FROM  tblReceiptStockItem ri INNER JOIN tblReceiptStock r ON ri.GReceiptStockID = r.GReceiptStockID
Where ri.BuyContractId = @BuyContractID And ri.GKalaId = @GKalaID ";
            // The card for one item on one contract is a UNION ALL of two kinds of row. Each
            // matching contract line gives one row with its Quantity in AmountBed and OperKind 1,
            // and gid set to the contract parameter. Each receipt line gives one row with
            // Quantityv1 in AmountBes, OperKind 2 and the receipt header id as gid. Remain is 0 on
            // every row, so this procedure leaves any running balance to whoever reads it.
            // Example: a contract of 100 with receipts of 30 and 45 returns the rows 100/0, 0/30
            // and 0/45.
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the BuyContractDetail line table and its procedures. Its foreign key makes it
        /// depend on the BuyContract table already existing.
        /// </summary>
        private void BuyContractDetail()
        {
            string cmd;
            //--------------------------  جدول جزئیات قرارداد خرید  -------------------
            cmd = @"CREATE TABLE [dbo].[BuyContractDetail](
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
            // Quantity and SecUnitQuantity are decimal(20, 8), which allows up to 12 digits before
            // the point and 8 after. Each line carries its own status code and its own sale
            // request, project and MasrafUnit links, separate from those on the header.
            ExecuteCommand(cmd);

            //--------------------------  مقدار پیش فرض  -------------------
            cmd = @"ALTER TABLE [dbo].[BuyContractDetail] ADD  CONSTRAINT [DF_BuyContractDetail_BuyContractDetailId]  DEFAULT (newid()) FOR [BuyContractDetailId]";
            // As on the header, this default only applies to inserts that omit the key.
            ExecuteCommand(cmd);

            //--------------------------  روابط  -------------------
            cmd = @"ALTER TABLE [dbo].[BuyContractDetail]  WITH CHECK ADD  CONSTRAINT [FK_BuyContractDetail_BuyContract] FOREIGN KEY([BuyContractId])
REFERENCES [dbo].[BuyContract] ([BuyContractId])
ON DELETE CASCADE
ALTER TABLE [dbo].[BuyContractDetail] CHECK CONSTRAINT [FK_BuyContractDetail_BuyContract]
ALTER TABLE [dbo].[BuyContractDetail]  WITH CHECK ADD  CONSTRAINT [FK_BuyContractDetail_BuyContractStatus] FOREIGN KEY([BuyContractStatusCode])
REFERENCES [dbo].[BuyContractStatus] ([BuyContractStatusCode])
ALTER TABLE [dbo].[BuyContractDetail] CHECK CONSTRAINT [FK_BuyContractDetail_BuyContractStatus]";
            // Both keys go in one batch. Deleting a BuyContract row cascades to its lines. The
            // status key has no cascade, so a status still used by any line cannot be deleted.
            ExecuteCommand(cmd);
            
            //--------------------------  ثبت اطلاعات  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailInsert]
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
            // The line insert makes its own GUID and returns it as BuyContractDetailId. The header
            // key means @BuyContractId must name an existing contract, or the insert is rejected.
            ExecuteCommand(cmd);

            //--------------------------  حذف همه سطرهای جزئیات یک قرارداد خرید  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailDeleteByBuyContractId]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BuyContractDetail] WHERE [BuyContractId] = @BuyContractId";
            // Removes all lines of one contract in a single statement; a contract with no lines
            // simply deletes nothing.
            ExecuteCommand(cmd);

            //--------------------------  خواندن همه سطرها براي يک قرارداد خرید  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailSelectByBuyContractId]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.BuyContractDetail
WHERE [BuyContractId] = @BuyContractId";
            // This first body is a plain SELECT *. It gives the ALTER below a procedure to
            // replace, since ALTER PROCEDURE raises an error when the procedure does not exist.
            ExecuteCommand(cmd);

            //--------------------------  خواندن همه سطرها براي يک قرارداد خرید  -------------------
            cmd = @"ALTER PROCEDURE [dbo].[usp_BuyContractDetailSelectByBuyContractId]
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
            // The replacement body sums this contract's receipts into #Recid, grouped by item
            // only, and joins that sum back on GKalaId. Example: a line of 80 with 50 received
            // shows Remain 30; if 90 arrived, Remain is -10. The INNER join to tblKala drops any
            // line whose item has no row there.
            ExecuteCommand(cmd);

            //--------------------------  خواندن همه سطرها  -------------------
            cmd = @"CREATE PROCEDURE [dbo].[usp_BuyContractDetailSelectAllLov]
AS
SELECT * FROM dbo.BuyContractDetail ";
            // This is another placeholder SELECT *, created so that the ALTER below has a
            // procedure to replace.
            ExecuteCommand(cmd);
            
            // The replacement takes a supplier id and lists that supplier's open contract lines.
            // Receipts are summed per item and contract, but only from receipt headers whose
            // GCustID equals @GSubDetailID.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BuyContractDetailSelectAllLov]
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
            // Only lines with BuyContractStatusCode 2, on contracts for this supplier, with Remain
            // still above zero are returned. A line of 50 with 50 received gives 0 and drops out;
            // with 20 received it gives 30 and stays. The WHERE clause repeats the Remain
            // expression because SQL Server does not allow a column alias in WHERE.
            ExecuteCommand(cmd);
        }
    }
}
