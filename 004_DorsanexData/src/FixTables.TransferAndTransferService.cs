namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each schema step is sent as its own command, so a step that fails, for example because
        /// its column or object already exists on a database that was partly upgraded, does not
        /// stop the steps after it. The order still matters: columns must exist before the
        /// procedures and views that name them are altered.
        /// </summary>
        private void Transfer()
        {
            var sql = "ALTER TABLE dbo.tblTransfer ADD\r\n\tGTafzilID uniqueidentifier NULL,\r\n\tGTafzilID5 uniqueidentifier NULL,\r\n\tGTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Both flags are NOT NULL with a default of 1, so rows that already exist get 1, and
            // the insert procedures also default their parameters to 1, which keeps old callers
            // working.
            sql = "ALTER TABLE dbo.tblTransfer ADD\r\n\tSRFromInv bit NOT NULL CONSTRAINT DF_tblTransfer_SRFromInv DEFAULT 1,\r\n\tSRToInv bit NOT NULL CONSTRAINT DF_tblTransfer_SRToInv DEFAULT 1";
            ExecuteCommand(sql);

            // Columns are dropped only after the uniqueidentifier columns that take their place
            // (GFromInvID, GSanadID and so on, which the procedures below use) are in the table;
            // the procedures and view altered below no longer name the dropped columns.
            sql = "ALTER TABLE dbo.tblTransfer DROP COLUMN FromInv, ToInv, SanadID, CreatedBy, LastUpdatedBy, OkBy";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransfer DROP COLUMN GFinalStatusCode";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE tblTransfer ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE tblTransfer ADD
	TahvilGirande nvarchar(200) NULL,
	TahvilDate nvarchar(10) NULL,
	TahvilTime nvarchar(5) NULL,
	TahvilDesc nvarchar(500) NULL";
            ExecuteCommand(sql);

            sql = "ALTER TABLE tblTransfer ADD GTransferRequestID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Only runs when some FinancialYear already holds a repeated TransferNo, since the
            // unique index created next would fail on duplicates. When it runs, every transfer in
            // every year is renumbered, not only the duplicated ones, so existing numbers can
            // change even where they were unique.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblTransfer] GROUP BY FinancialYear, TransferNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblTransfer SET [TransferNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblTransfer INNER JOIN (
		SELECT GTransferID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY TransferDate, TransferNo, TransferID) AS NID
		FROM tblTransfer) AS PPT ON tblTransfer.GTransferID = PPT.GTransferID
END";
            ExecuteCommand(sql);

            // Must come after the renumbering step, because building a unique index on
            // (TransferNo, FinancialYear) fails while any pair repeats. From here on, inserts and
            // updates that reuse a number within the same year are rejected by the index.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_TransferNo ON dbo.tblTransfer
	(
	TransferNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE tblTransfer ALTER COLUMN [Description] nvarchar(250)";
            ExecuteCommand(sql);

            // New parameters all have defaults, so callers that pass only the older set of
            // arguments still work; the new key is generated inside the procedure and returned as
            // a one-row result.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblTransferInsert]
(
	@TransferNo nchar(10),
	@TransferDate nchar(10),
	@Description nvarchar(250),
	@RegDate nchar(10),
	@CreatedDate char(10),
	@LastUpdatedDate char(10),
	@OkDate char(10),
	@FinalStatusCode tinyint,
	@FinancialYear int,
	@AtfNo nvarchar(10),
	@GCompanyID uniqueidentifier,
	@GFromInvID uniqueidentifier,
	@GToInvID uniqueidentifier,
	@GSanadID uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@GLastUpDatedBy uniqueidentifier,
	@GOkBy uniqueidentifier,
    @SRFromInv bit = 1,
    @SRToInv bit = 1,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GTransferRequestID uniqueidentifier = NULL,
	@GTafzilID uniqueidentifier = NULL,
	@GTafzilID5 uniqueidentifier = NULL,
	@GTafzilID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GTransferID uniqueidentifier
SET @GTransferID = NEWID()
INSERT INTO [tblTransfer] (
	[TransferNo],
	[TransferDate],
	[Description],
	[RegDate],
	[CreatedDate],
	[LastUpdatedDate],
	[OkDate],
	[FinalStatusCode],
	[FinancialYear],
	[AtfNo],
	[GTransferID],
	[GCompanyID],
	[GFromInvID],
	[GToInvID],
	[GSanadID],
	[GCreatedBy],
	[GLastUpDatedBy],
	[GOkBy],
	[SRFromInv],
	[SRToInv],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [GTransferRequestID],
	[GTafzilID] ,
	[GTafzilID5] ,
	[GTafzilID6]
) VALUES (
	@TransferNo,
	@TransferDate,
	@Description,
	@RegDate,
	@CreatedDate,
	@LastUpdatedDate,
	@OkDate,
	@FinalStatusCode,
	@FinancialYear,
	@AtfNo,
	@GTransferID,
	@GCompanyID,
	@GFromInvID,
	@GToInvID,
	@GSanadID,
	@GCreatedBy,
	@GLastUpDatedBy,
	@GOkBy,
    @SRFromInv,
    @SRToInv,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @GTransferRequestID,
	@GTafzilID ,
	@GTafzilID5 ,
	@GTafzilID6
)
SELECT @GTransferID AS GTransferID";

            ExecuteCommand(sql);

            // The procedure is first created with a placeholder body so that the ALTER that
            // follows has an object to change; if it already exists, this CREATE fails and the
            // ALTER still applies.
            sql = @"CREATE PROCEDURE [dbo].[usp_tblTransferInsertWithId]
AS
SELECT Top 1 * FROM tblTransfer";
            ExecuteCommand(sql);

            // Unlike usp_tblTransferInsert, the caller supplies GTransferID here instead of
            // getting a NEWID, and the same value is returned so both procedures give back the
            // same result shape.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblTransferInsertWithId]
(
    @GTransferID uniqueidentifier,
	@TransferNo nchar(10),
	@TransferDate nchar(10),
	@Description nvarchar(250),
	@RegDate nchar(10),
	@CreatedDate char(10),
	@LastUpdatedDate char(10),
	@OkDate char(10),
	@FinalStatusCode tinyint,
	@FinancialYear int,
	@AtfNo nvarchar(10),
	@GCompanyID uniqueidentifier,
	@GFromInvID uniqueidentifier,
	@GToInvID uniqueidentifier,
	@GSanadID uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@GLastUpDatedBy uniqueidentifier,
	@GOkBy uniqueidentifier,
    @SRFromInv bit = 1,
    @SRToInv bit = 1,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GTransferRequestID uniqueidentifier = NULL,
	@GTafzilID uniqueidentifier = NULL,
	@GTafzilID5 uniqueidentifier = NULL,
	@GTafzilID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
INSERT INTO [tblTransfer] (
	[TransferNo],
	[TransferDate],
	[Description],
	[RegDate],
	[CreatedDate],
	[LastUpdatedDate],
	[OkDate],
	[FinalStatusCode],
	[FinancialYear],
	[AtfNo],
	[GTransferID],
	[GCompanyID],
	[GFromInvID],
	[GToInvID],
	[GSanadID],
	[GCreatedBy],
	[GLastUpDatedBy],
	[GOkBy],
	[SRFromInv],
	[SRToInv],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [GTransferRequestID],
	[GTafzilID] ,
	[GTafzilID5] ,
	[GTafzilID6]
) VALUES (
	@TransferNo,
	@TransferDate,
	@Description,
	@RegDate,
	@CreatedDate,
	@LastUpdatedDate,
	@OkDate,
	@FinalStatusCode,
	@FinancialYear,
	@AtfNo,
	@GTransferID,
	@GCompanyID,
	@GFromInvID,
	@GToInvID,
	@GSanadID,
	@GCreatedBy,
	@GLastUpDatedBy,
	@GOkBy,
    @SRFromInv,
    @SRToInv,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @GTransferRequestID,
	@GTafzilID ,
	@GTafzilID5 ,
	@GTafzilID6
)
SELECT @GTransferID AS GTransferID";
            ExecuteCommand(sql);

            // All columns, including the optional ones, are overwritten. A caller that leaves out
            // a defaulted parameter therefore resets that column to its default, NULL or 1, rather
            // than keeping the stored value.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblTransferUpdate]
(
	@TransferNo nchar(10),
	@TransferDate nchar(10),
	@Description nvarchar(250),
	@RegDate nchar(10),
	@CreatedDate char(10),
	@LastUpdatedDate char(10),
	@OkDate char(10),
	@FinalStatusCode tinyint,
	@FinancialYear int,
	@AtfNo nvarchar(10),
	@GTransferID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GFromInvID uniqueidentifier,
	@GToInvID uniqueidentifier,
	@GSanadID uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@GLastUpDatedBy uniqueidentifier,
	@GOkBy uniqueidentifier,
    @SRFromInv bit = 1,
    @SRToInv bit = 1,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GTransferRequestID uniqueidentifier = NULL,
	@GTafzilID uniqueidentifier = NULL,
	@GTafzilID5 uniqueidentifier = NULL,
	@GTafzilID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[tblTransfer]
SET
	[TransferNo] = @TransferNo,
	[TransferDate] = @TransferDate,
	[Description] = @Description,
	[RegDate] = @RegDate,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedDate] = @LastUpdatedDate,
	[OkDate] = @OkDate,
	[FinalStatusCode] = @FinalStatusCode,
	[FinancialYear] = @FinancialYear,
	[AtfNo] = @AtfNo,
	[GCompanyID] = @GCompanyID,
	[GFromInvID] = @GFromInvID,
	[GToInvID] = @GToInvID,
	[GSanadID] = @GSanadID,
	[GCreatedBy] = @GCreatedBy,
	[GLastUpDatedBy] = @GLastUpDatedBy,
	[GOkBy] = @GOkBy,
	[SRFromInv] = @SRFromInv,
	[SRToInv] = @SRToInv,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [GTransferRequestID] = @GTransferRequestID,
	[GTafzilID] = @GTafzilID  ,
	[GTafzilID5] = @GTafzilID5 ,
	[GTafzilID6] = @GTafzilID6
WHERE
	[GTransferID] = @GTransferID";
            ExecuteCommand(sql);

            // Every lookup is a LEFT OUTER JOIN, so a transfer is still listed when a referenced
            // record is missing or its key is NULL; the joined columns then come back NULL.
            sql = @"ALTER VIEW [dbo].[View_Transfer]
AS
SELECT Tr.TransferID, Tr.TransferNo, Tr.TransferDate, Tr.[Description], Tr.RegDate, SRFromInv, SRToInv, Tr.CreatedDate, Tr.LastUpdatedDate,
    Tr.OkDate, Tr.FinalStatusCode, Tr.FinancialYear, Tr.AtfNo, Tr.GTransferID, Tr.GCompanyID, Tr.GFromInvID, Tr.GToInvID, Tr.GSanadID, tblSanad.SanadNo,
    Tr.GCreatedBy, Tr.GLastUpDatedBy, Tr.GOkBy, FIv.InvCode AS FromInvCode, FIv.InvName AS FromInvName, Iv.InvCode AS ToInvCode, Iv.InvName AS ToInvName,
	dbo.FinalStatus.Title AS FinalStatusName, dbo.TUA_User.uName, Tr.GSaleRequestID, Tr.CenterProjectId1, Tr.CenterProjectId2, Tr.MasrafUnitId, Tr.GTransferRequestID,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, TahvilGirande, Tr.TahvilDate, TahvilTime, TahvilDesc,
    sdg.SubDetailName as SubDetailName, sdg5.SubDetailName as SubDetailName5, sdg6.SubDetailName as SubDetailName6, sdg.SubDetailCode as  SubDetailCode,
    sdg5.SubDetailCode as SubDetailCode5, sdg6.SubDetailCode as SubDetailCode6, Tr.GTafzilID, Tr.GTafzilID5, Tr.GTafzilID6
FROM  dbo.tblTransfer AS Tr LEFT OUTER JOIN
    dbo.tblSanad ON Tr.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN
    dbo.FinalStatus ON Tr.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.tblInv AS Iv ON Tr.GToInvID = Iv.GInvID LEFT OUTER JOIN
    dbo.tblInv AS FIv ON Tr.GFromInvID = FIv.GInvID LEFT OUTER JOIN
    dbo.TUA_User ON Tr.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Tr.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Tr.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Tr.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Tr.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
	tblSubDetailGroup sdg on  sdg.GSubDetailID = Tr.GTafzilID LEFT OUTER JOIN
	tblSubDetailGroup sdg5 on sdg5.GSubDetailID = Tr.GTafzilID5 LEFT OUTER JOIN
	tblSubDetailGroup sdg6 on sdg6.GSubDetailID = Tr.GTafzilID6";
            ExecuteCommand(sql);
        }

#if false // built from FixTables.TransferItems.cs
        private void TransferItems()
        {
            var sql = @"ALTER TABLE dbo.tblTransferItems ADD GBasisTransferID uniqueidentifier NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.tblTransferItems ADD BasisTransferType int NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.tblTransferItems ADD BasisTransferCode nvarchar(50) NULL";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransferItems ADD ProductionOrderNo nvarchar(50) NULL";
            ExecuteCommand(sql);

            // The foreign key has to be dropped before TransferID is removed, because SQL Server
            // will not drop a column that a constraint still refers to.
            sql = "ALTER TABLE dbo.tblTransferItems DROP CONSTRAINT FK_tblTransferItems_tblTransfer";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransferItems DROP COLUMN TransferID, KalaID";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransferItems ADD GRequestKalaDetailID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransferItems ADD RequestKalaRemain decimal(20, 8) NOT NULL CONSTRAINT DF_tblTransferItems_RequestKalaRemain DEFAULT 0";
            // The copy into RequestKalaRemain is done only when this ALTER reports success, so a
            // later run, where the column already exists and the ALTER fails, does not overwrite
            // remains that have since been reduced.
            if (ExecuteCommand(sql))
            {
                // Each existing item starts with its whole Quantityv1 as the remaining request
                // amount; for example, an item with Quantityv1 = 12.5 starts with
                // RequestKalaRemain = 12.5.
                sql = "UPDATE tblTransferItems SET RequestKalaRemain = Quantityv1";
                ExecuteCommand(sql);
            }
            sql = "ALTER TABLE dbo.tblTransferItems ADD GRequestKalaDetailID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblTransferItems ALTER COLUMN TransferItemsDesc nvarchar(500) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE tblTransferItems ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Raises the precision of the quantity columns to decimal(20, 8) so that fractional
            // quantities are kept, and matches the types of the procedure parameters below.
            sql = @"ALTER TABLE tblTransferItems ALTER COLUMN Quantityv1 decimal(20, 8)
ALTER TABLE tblTransferItems ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE tblTransferItems ALTER COLUMN KalaMojodi decimal(20, 8)
ALTER TABLE tblTransferItems ALTER COLUMN RequestKalaRemain decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // The optional parameters default so that older callers keep working;
            // RequestKalaRemain defaults to 0 and BasisTransferType to 0, not NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblTransferItemsInsert]
(
	@Quantityv1 decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@QualityCode tinyint,
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20),
	@GCompanyID uniqueidentifier,
	@GTransferID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @TransferItemsDesc nvarchar(500),
    @KalaMojodi decimal(20, 8),
    @ProductionOrderNo nvarchar(50) = NULL,
    @GRequestKalaDetailID uniqueidentifier = NULL,
    @RequestKalaRemain decimal(20, 8) = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GBasisTransferID uniqueidentifier = NULL,
    @BasisTransferCode nvarchar(50) = NULL,
    @BasisTransferType int = 0
)
AS
SET NOCOUNT ON
DECLARE @GTransferItemID uniqueidentifier
SET @GTransferItemID = NEWID()
INSERT INTO [tblTransferItems] (
	[Quantityv1],
	[UnitPrice],
	[QualityCode],
	[RadyabiNo],
	[SefareshNo],
	[GTransferItemID],
	[GCompanyID],
	[GTransferID],
	[GKalaID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[TransferItemsDesc],
	[KalaMojodi],
    [ProductionOrderNo],
    [GRequestKalaDetailID],
    [RequestKalaRemain],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    GBasisTransferID,
    BasisTransferType,BasisTransferCode
) VALUES (
	@Quantityv1,
	@UnitPrice,
	@QualityCode,
	@RadyabiNo,
	@SefareshNo,
	@GTransferItemID,
	@GCompanyID,
	@GTransferID,
	@GKalaID,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@TransferItemsDesc,
	@KalaMojodi,
    @ProductionOrderNo,
    @GRequestKalaDetailID,
    @RequestKalaRemain,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,@GBasisTransferID,@BasisTransferType,@BasisTransferCode
)
SELECT @GTransferItemID AS GTransferItemID";
            ExecuteCommand(sql);

            sql = @"ALTER VIEW [dbo].[View_TransferItems]
AS
SELECT tfi.TransferItemID, tfi.Quantityv1, tfi.UnitPrice, tfi.QualityCode, tfi.RadyabiNo, tfi.SefareshNo, tfi.GTransferItemID, tfi.GCompanyID, TransferItemsDesc,
    tfi.GTransferID, tfi.GKalaID, ksw.GroupName, ksw.KalaID, KalaMojodi, ksw.KalaNo, ksw.KalaName, ksw.vahed1, ksw.SerialForce, ksw.FaniNo, ksw.PeygiriNo,
    ksw.KalaDesc, ksw.InvKalaTypeID, ksw.KalaDesc2, ksw.KalaDesc3, ksw.KalaDesc4, ksw.code1, ksw.name1, ksw.code2, ksw.name2, ksw.code3, ksw.name3, ksw.code4,
    ksw.name4, ksw.code5, ksw.name5, ksw.code6, ksw.name6, tfi.GKalaSecUnitID, tfi.SecUnitQuantity, tsu.SecUnitName, tfi.ProductionOrderNo, GRequestKalaDetailID,
    RequestKalaRemain, tfi.GSaleRequestID, tfi.CenterProjectId1, tfi.CenterProjectId2, tfi.MasrafUnitId, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Barcode,
	Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2,
    Mu.MasrafUnitName, Qrt.QualityResultTitle AS QualityDesc,tfi.GBasisTransferID,tfi.BasisTransferType,tfi.BasisTransferCode
FROM  dbo.tblTransferItems AS tfi LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS tsu ON tfi.GKalaSecUnitID = tsu.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaServiceWithGroup AS ksw ON tfi.GKalaID = ksw.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON tfi.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON tfi.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON tfi.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON tfi.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.QualityResultType AS Qrt ON tfi.QualityCode = Qrt.QualityResultCode";
            ExecuteCommand(sql);

            // Items come back in TransferItemID order, which is the order in which they were
            // inserted.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblTransferItemsSelectByGTransferID]
(
	@GTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM View_TransferItems
WHERE [GTransferID] = @GTransferID
ORDER BY TransferItemID";
            ExecuteCommand(sql);
        }
#endif

        private void TransferService()
        {
            // The clustered primary key is on the GUID column, not on the identity column; new
            // rows get their GUID from the NEWID default added next when none is supplied.
            var sql = @"CREATE TABLE [dbo].[TransferService](
	[TransferServiceId] [bigint] IDENTITY(1,1) NOT NULL,
	[GTransferServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GServiceId] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](25, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GTransferId] [uniqueidentifier] NULL,
	[Description] [nvarchar](100) NULL,
	[GCreditAccID] [uniqueidentifier] NULL,
	[GPeymankarID] [uniqueidentifier] NULL,
	[GCreditSubDetailID5] [uniqueidentifier] NULL,
	[GCreditSubDetailID6] [uniqueidentifier] NULL,
	[GDebitAccID] [uniqueidentifier] NULL,
	[GDebitSubDetailID] [uniqueidentifier] NULL,
	[GDebitSubDetailID5] [uniqueidentifier] NULL,
	[GDebitSubDetailID6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_TransferService] PRIMARY KEY CLUSTERED 
(
	[GTransferServiceId] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[TransferService] ADD  CONSTRAINT [DF_TransferService_GTransferServiceId]  DEFAULT (newid()) FOR [GTransferServiceId]";
            ExecuteCommand(sql);
            // Joins ServiceInfo with INNER JOIN, so a service row whose GServiceId has no match in
            // ServiceInfo does not appear in this view. The account and detail lookups are outer
            // joins and come back NULL when missing.
            sql = @"CREATE VIEW [dbo].[View_TransferService]
AS
SELECT Pds.*, SI.ServiceCode, SI.ServiceName, Cd.AccCode AS CreditAccCode, Cd.AccName AS CreditAccName, Sdtl.SubDetailCode AS PeymankarNo, Sdtl.SubDetailName AS PeymankarName, 
	CSdtl5.SubDetailCode AS CreditSubDetailCode5, CSdtl5.SubDetailName AS CreditSubDetailName5, CSdtl6.SubDetailCode AS CreditSubDetailCode6, CSdtl6.SubDetailName AS CreditSubDetailName6,
	Dd.AccCode AS DebitAccCode, Dd.AccName AS DebitAccName, Sdtl4.SubDetailCode AS DebitSubDetailCode, Sdtl4.SubDetailName AS DebitSubDetailName, 
	Sdtl5.SubDetailCode AS DebitSubDetailCode5, Sdtl5.SubDetailName AS DebitSubDetailName5,	Sdtl6.SubDetailCode AS DebitSubDetailCode6, Sdtl6.SubDetailName AS DebitSubDetailName6
FROM  dbo.TransferService AS Pds INNER JOIN
	dbo.ServiceInfo AS SI ON Pds.GServiceId = SI.GServiceID LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON Pds.GCreditAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl ON Pds.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS CSdtl5 ON Pds.GCreditSubDetailID5 = CSdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS CSdtl6 ON Pds.GCreditSubDetailID6 = CSdtl6.GSubDetailID LEFT OUTER JOIN
	dbo.tblCoding AS Dd ON Pds.GDebitAccID = Dd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Pds.GDebitSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON Pds.GDebitSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Pds.GDebitSubDetailID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(sql);
        }
    }
}
