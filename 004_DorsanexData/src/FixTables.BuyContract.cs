/*
 * Builds the buy-contract header table in SQL Server and the stored procedures that read and write
 * it, sending each DDL statement through ExecuteCommand one after another. The table comes first,
 * then its default and foreign-key constraints, then the insert, select, update and delete
 * procedures, and last two report procedures that join contract lines in BuyContractDetail with
 * stock receipts in tblReceiptStockItem. The constraint statements need the table to exist, and
 * the status foreign key needs BuyContractStatus to exist before this runs. Each procedure goes in
 * its own call, since SQL Server requires CREATE PROCEDURE to be the only statement in its batch.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data{
    public partial class FixTables{
       /// <summary>
       /// SQL Server rejects CREATE TABLE and CREATE PROCEDURE for names that already exist, so
       /// this sequence only succeeds against a database that has none of these objects yet.
       /// </summary>
       private void BuyContract(){
            // Every date column is nvarchar(10) text rather than a date type, so ordering and
            // range tests on them compare characters. The clustered primary key is the GUID id.
            // Only BuyContractStatusCode gets a foreign key below; GSubDetailId, GCreatedBy and
            // the other GUID references are not constrained.
            string sql = @"CREATE TABLE [dbo].[BuyContract](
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
            ExecuteCommand(sql);
            // The default gives a new id to rows inserted without one; usp_BuyContractInsert sets
            // its own id and does not depend on it.
            sql = @"ALTER TABLE [dbo].[BuyContract] ADD  CONSTRAINT [DF_BuyContract_BuyContractId]  DEFAULT (newid()) FOR [BuyContractId]";
            ExecuteCommand(sql);
            // WITH CHECK validates existing rows when the key is added, and the following CHECK
            // CONSTRAINT marks it enabled, so inserts or updates with a status code missing from
            // BuyContractStatus are rejected. Both statements run in one batch.
            sql = @"ALTER TABLE [dbo].[BuyContract]  WITH CHECK ADD  CONSTRAINT [FK_BuyContract_BuyContractStatus] FOREIGN KEY([BuyContractStatusCode])
REFERENCES [dbo].[BuyContractStatus] ([BuyContractStatusCode])
ALTER TABLE [dbo].[BuyContract] CHECK CONSTRAINT [FK_BuyContract_BuyContractStatus]";
            ExecuteCommand(sql);
            // The insert creates the id with NEWID() itself and returns it as a one-row result
            // column named BuyContractId, so the caller reads the new key from the result set. SET
            // NOCOUNT ON keeps row-count messages out of that result. Passing NULL for any NOT
            // NULL column makes the insert fail.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractInsert]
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
            ExecuteCommand(sql);
            // The INNER JOINs to the status, tblSubDetailGroup and the creator in TUA_User mean
            // that a contract whose GSubDetailId or GCreatedBy has no matching row returns
            // nothing, even though it exists. The optional references are LEFT JOINs, so their
            // code and name columns come back NULL when the id is NULL or unmatched.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractSelect]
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
            ExecuteCommand(sql);
            // Uses the same joins and columns as usp_BuyContractSelect without the id filter, so
            // the same contracts drop out when their inner-joined rows are missing.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_BuyContractSelectAll]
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
            ExecuteCommand(sql);
            // Every column is overwritten, including GCreatedBy and CreatedDate, so callers must
            // pass the stored values to keep them. An id that matches nothing updates zero rows
            // without an error.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_BuyContractUpdate]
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
            ExecuteCommand(sql);
            // Deleting a contract also removes its BuyContractDetail rows through the ON DELETE
            // CASCADE key that BuyContractDetail defines. An unknown id deletes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractDelete]
(
	@BuyContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyContract]
WHERE
	[BuyContractId] = @BuyContractId";
            ExecuteCommand(sql);
            // Receipts are summed per item and contract into #Recid before the join, so each
            // detail line matches at most one total. Joining the raw receipt rows would repeat a
            // detail line once per receipt. The all-zero GUID is excluded alongside NULL because
            // both mean "no contract" here. Remain is Quantity minus the received total, with no
            // receipt counting as 0. For example, 100 contracted and receipts of 30 and 45 give
            // Remain 25, and over-receipt gives a negative value. If a contract lists the same
            // item on two lines, they share the received total in proportion to their quantities.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractReport]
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
            // BETWEEN on the nchar date parameters and the nvarchar column is inclusive at both
            // ends and compares text, so the range follows calendar order only when every date is
            // stored in one fixed-width form with the year first. The filter uses the contract
            // header date, while the status shown comes from each line's own
            // BuyContractStatusCode. #Recid is a local temporary table, and SQL Server drops it
            // when the procedure ends.
            ExecuteCommand(sql);
            // Returns a two-kind movement list for one contract and one item. Kind 1 rows, one per
            // detail line of that item, carry the contracted Quantity in AmountBed with the
            // contract id as gid. Kind 2 rows, one per receipt item row naming both ids, carry
            // Quantityv1 in AmountBes with the receipt header id as gid. Each kind has a fixed
            // OperName label, Remain is 0 on every row, and with no ORDER BY the row order is not
            // guaranteed.
            sql = @"CREATE PROCEDURE [dbo].[usp_BuyContractReportRiz]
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
            ExecuteCommand(sql);
        }
    }
}
