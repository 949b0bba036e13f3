/*
 * Upgrades an existing database by sending T-SQL batches through ExecuteCommand, one table per
 * private method of this FixTables part. The steps add or drop columns, backfill data, build an
 * index, and create or alter the stored procedures so they match the new columns. Within each
 * method the statements run strictly in order, and later steps rely on earlier ones. A column must
 * exist before it is filled, altered or read by a procedure, and duplicate numbers must be cleared
 * before a unique index is built. Procedure definitions go in batches of their own, since SQL
 * Server requires CREATE or ALTER PROCEDURE to start its batch.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the settings table and its save procedure with CREATE statements, so both
        /// objects must not exist yet for these batches to succeed.
        /// </summary>
        private void WhatsappSetting()
        {
            // Only the key is required, and it gets a newid() value when an insert leaves it out.
            // Every other column accepts NULL, so a partly filled setting can be stored.
            var createTable =
@"CREATE TABLE [dbo].[WhatsappSetting](
	[WhatsappSettingId] [uniqueidentifier] NOT NULL default(newid()) primary key,
	[Method] [nvarchar](10) NULL,
	[APIKey] [nvarchar](200) NULL,
	[Url] [nvarchar](200) NULL,
	[Sender] [nvarchar](50) NULL)";
            ExecuteCommand(createTable);

            // The procedure saves the table as one record. If any row exists, the UPDATE rewrites
            // every row, including its key, with the given values; otherwise it inserts one row
            // with the caller's key. Repeated calls therefore never add a second row.
            var createProcedure =
@"CREATE PROCEDURE [dbo].[usp_WhatsappSettingInsertUpdate]
(
	@WhatsappSettingId uniqueidentifier,
	@Method nvarchar(10),
	@APIKey nvarchar(200),
	@Url nvarchar(200),
	@Sender nvarchar(50)
)
AS
SET NOCOUNT ON
IF EXISTS (SELECT TOP 1 1 FROM [WhatsappSetting])
BEGIN
    UPDATE [WhatsappSetting] SET
	    [Method] = @Method,
	    [APIKey] = @APIKey,
	    [Url] = @Url,
	    [Sender] = @Sender,
        [WhatsappSettingId] = @WhatsappSettingId
END
ELSE
BEGIN
    INSERT INTO [WhatsappSetting]
    (
	    [WhatsappSettingId],
	    [Method],
	    [APIKey],
	    [Url],
	    [Sender]
    ) VALUES (
	    @WhatsappSettingId,
	    @Method,
	    @APIKey,
	    @Url,
	    @Sender
)
END";
            ExecuteCommand(createProcedure);
        }

        /// <summary>
        /// Moves service orders from a link to the reception header to a link to a single reception
        /// detail row. The steps then renumber duplicate order numbers, enforce uniqueness per
        /// accounting year, and alter the four CRUD procedures to use the new column.
        /// </summary>
        private void CRMDoService()
        {
            // Rows already in the table get NULL here; the next statement fills them before the
            // old link to the reception header is dropped.
            var addColumn =
@"ALTER TABLE dbo.CRMDoService ADD GCRMReceptionDetailID uniqueidentifier";
            ExecuteCommand(addColumn);

            // Each existing order takes a detail row of its old reception (only while that column
            // exists, and only orders with no detail link yet). Orders whose reception has no
            // detail rows keep NULL.
            var fillColumn =
@"IF COL_LENGTH('dbo.CRMDoService', 'GCRMReceptionID') IS NOT NULL
EXEC('UPDATE dbo.CRMDoService SET GCRMReceptionDetailID = (SELECT TOP 1 D.GCRMReceptionDetailID FROM dbo.CRMReceptionDetail AS D WHERE D.GCRMReceptionID = CRMDoService.GCRMReceptionID ORDER BY D.GCRMReceptionDetailID) WHERE GCRMReceptionDetailID IS NULL')";
            // The UPDATE is wrapped in EXEC so its reference to GCRMReceptionID is only resolved
            // when it runs. The batch therefore still compiles on a database where that column has
            // already been dropped, and the IF then skips it.
            ExecuteCommand(fillColumn);

            // This must run after the fill above, because the fill reads this column. Once it is
            // dropped, the SelectAll procedure can only filter by reception through the detail
            // row's GCRMReceptionID.
            var dropColumn =
@"ALTER TABLE dbo.CRMDoService DROP COLUMN GCRMReceptionID";
            ExecuteCommand(dropColumn);

            // The renumbering only happens when some AccYear has a repeated CRMDoServiceNo, and
            // then it renumbers every row of every year, not only the duplicates. Within a year,
            // rows are ranked by date, then by old number, then by identity id, and the rank is
            // left-padded to six digits. For example, rank 7 gives '0000007', and RIGHT(..., 6)
            // turns that into '000007'.
            var exists =
@"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMDoService] GROUP BY AccYear, CRMDoServiceNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE CRMDoService SET [CRMDoServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM CRMDoService INNER JOIN (
		SELECT GCRMDoServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMDoServiceDate, CRMDoServiceNo, CRMDoServiceID) AS NID
		FROM CRMDoService) AS PPT ON CRMDoService.GCRMDoServiceID = PPT.GCRMDoServiceID
END";
            ExecuteCommand(exists);

            // This has to follow the renumbering, because building a unique index fails while any
            // (number, year) pair repeats. With IGNORE_DUP_KEY OFF, a later insert or update that
            // repeats a pair raises an error and is not silently skipped.
            var createIndex =
@"CREATE UNIQUE NONCLUSTERED INDEX IX_CRMDoServiceNo ON dbo.CRMDoService
	(
	CRMDoServiceNo,
	AccYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(createIndex);

            // The procedure generates the new row's key itself with NEWID() and returns it as a
            // one-row, one-column result named GCRMDoServiceID. Callers read the key from that
            // result set, since none is passed in.
            var createInsertProcedure =
@"ALTER PROCEDURE [dbo].[usp_CRMDoServiceInsert]
(
    @CRMDoServiceNo nvarchar(50),
    @CRMDoServiceDate nvarchar(10),
    @GCRMReceptionDetailID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @CRMDoServiceStatusCode tinyint,
    @CRMDoServiceDesc nvarchar(150),
    @GOperatorID uniqueidentifier,
    @GCRMFactorServiceID uniqueidentifier,
    @AccYear int,
    @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @CRMDoServiceDescript1 nvarchar(1000),
    @CRMDoServiceDescript2 nvarchar(1000),
    @CRMDoServiceDescript3 nvarchar(1000),
    @CRMDoServiceDescript4 nvarchar(1000),
    @CRMDoServiceDescript5 nvarchar(1000)
)
AS
SET NOCOUNT ON
DECLARE @GCRMDoServiceID uniqueidentifier
SET @GCRMDoServiceID = NEWID()
INSERT INTO [CRMDoService] (
    [GCRMDoServiceID],
    [CRMDoServiceNo],
    [CRMDoServiceDate],
    [GCRMReceptionDetailID],
    [GBranchID],
    [GCustomerID],
    [CRMDoServiceStatusCode],
    [CRMDoServiceDesc],
    [GOperatorID],
    [GCRMFactorServiceID],
    [AccYear],
    [GCompanyID],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [CRMDoServiceDescript1],
    [CRMDoServiceDescript2],
    [CRMDoServiceDescript3],
    [CRMDoServiceDescript4],
    [CRMDoServiceDescript5]
) VALUES (
    @GCRMDoServiceID,
    @CRMDoServiceNo,
    @CRMDoServiceDate,
    @GCRMReceptionDetailID,
    @GBranchID,
    @GCustomerID,
    @CRMDoServiceStatusCode,
    @CRMDoServiceDesc,
    @GOperatorID,
    @GCRMFactorServiceID,
    @AccYear,
    @GCompanyID,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @CRMDoServiceDescript1,
    @CRMDoServiceDescript2,
    @CRMDoServiceDescript3,
    @CRMDoServiceDescript4,
    @CRMDoServiceDescript5
)
SELECT @GCRMDoServiceID AS GCRMDoServiceID";
            ExecuteCommand(createInsertProcedure);

            // The WHERE clause on GCRMDoServiceID keeps only the requested service, and the LEFT
            // OUTER JOIN to TUA_User keeps it even when its creator is missing, so at most the one
            // requested service comes back. The INNER JOINs drop a service whose reception detail,
            // reception, branch or operator is missing.
            var createSelectProcedure =
@"ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelect]
(
@GCRMDoServiceID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate,
    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode,
    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear,
    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy,
    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1,
    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,
    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode,
    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,
    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM  dbo.CRMDoService LEFT OUTER JOIN
    dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy INNER JOIN
    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN
    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN
    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN
    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE  [GCRMDoServiceID] = @GCRMDoServiceID";
            ExecuteCommand(createSelectProcedure);

            // With a NULL @GCRMReceptionID the procedure returns every service of the given year.
            // Otherwise it returns only the services whose detail row belongs to that reception.
            // Unlike the single select, the INNER JOINs come first here, but the joined tables and
            // output columns are the same.
            var createSelectAllProcedure =
@"ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelectAll]
(
    @AccYear int,
    @GCRMReceptionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate,
    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode,
    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear,
    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy,
    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1,
    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,
    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode,
    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,
    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM  dbo.CRMDoService INNER JOIN
    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN
    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN
    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN
    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
	dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy
WHERE CRMDoService.AccYear = @AccYear
    AND (CRMReception.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL)";
            ExecuteCommand(createSelectAllProcedure);

            // The procedure overwrites every column, including the creator fields and the
            // reception detail link, with the values passed in, so callers must resend unchanged
            // values. The row is matched by GCRMDoServiceID, and an unknown id changes nothing. A
            // number that repeats another row's (number, year) pair is refused by the unique
            // index.
            var createUpdateProcedure =
@"ALTER PROCEDURE [dbo].[usp_CRMDoServiceUpdate]
(
    @GCRMDoServiceID uniqueidentifier,
    @CRMDoServiceNo nvarchar(50),
    @CRMDoServiceDate nvarchar(10),
    @GCRMReceptionDetailID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @CRMDoServiceStatusCode tinyint,
    @CRMDoServiceDesc nvarchar(150),
    @GOperatorID uniqueidentifier,
    @GCRMFactorServiceID uniqueidentifier,
    @AccYear int,
    @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @CRMDoServiceDescript1 nvarchar(1000),
    @CRMDoServiceDescript2 nvarchar(1000),
    @CRMDoServiceDescript3 nvarchar(1000),
    @CRMDoServiceDescript4 nvarchar(1000),
    @CRMDoServiceDescript5 nvarchar(1000)
)
AS
SET NOCOUNT ON
UPDATE
    [CRMDoService]
SET
    [CRMDoServiceNo] = @CRMDoServiceNo,
    [CRMDoServiceDate] = @CRMDoServiceDate,
    [GCRMReceptionDetailID] = @GCRMReceptionDetailID,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [CRMDoServiceStatusCode] = @CRMDoServiceStatusCode,
    [CRMDoServiceDesc] = @CRMDoServiceDesc,
    [GOperatorID] = @GOperatorID,
    [GCRMFactorServiceID] = @GCRMFactorServiceID,
    [AccYear] = @AccYear,
    [GCompanyID] = @GCompanyID,
    [GCreatedBy] = @GCreatedBy,
    [CreatedDate] = @CreatedDate,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GOkBy] = @GOkBy,
    [OkDate] = @OkDate,
    [CRMDoServiceDescript1] = @CRMDoServiceDescript1,
    [CRMDoServiceDescript2] = @CRMDoServiceDescript2,
    [CRMDoServiceDescript3] = @CRMDoServiceDescript3,
    [CRMDoServiceDescript4] = @CRMDoServiceDescript4,
    [CRMDoServiceDescript5] = @CRMDoServiceDescript5
WHERE
    [GCRMDoServiceID] = @GCRMDoServiceID";
            ExecuteCommand(createUpdateProcedure);
        }

        /// <summary>
        /// A single ALTER drops both columns together. SQL Server fails the whole statement if
        /// either column is missing or still used by a constraint or index, and then both columns
        /// stay in place.
        /// </summary>
        private void MojavezTypeRegister()
        {
            var dropColumn =
@"ALTER TABLE dbo.MojavezTypeRegister DROP COLUMN ProfermaID, MojavezTypeID";
            ExecuteCommand(dropColumn);
        }

        /// <summary>
        /// The four columns are dropped in one statement, so they are removed together or not at
        /// all. The drop fails if any of them is absent or still referenced by a constraint or
        /// index.
        /// </summary>
        private void Bime()
        {
            var dropColumn =
@"ALTER TABLE dbo.Bime DROP COLUMN ProfermaID, SubDetailID, KargozarBankID, CurrencyTypeID";
            ExecuteCommand(dropColumn);
        }

        /// <summary>
        /// The same all-or-nothing drop applies here to the three columns in this single ALTER.
        /// </summary>
        private void GoshayeshEtebar()
        {
            var dropColumn =
@"ALTER TABLE dbo.GoshayeshEtebar DROP COLUMN ProfermaID, KargozarBankID, AccountID";
            ExecuteCommand(dropColumn);
        }

        private void HamlKalaToProferma()
        {
            // All four new columns accept NULL, so existing transport rows need no backfill and
            // simply show no sale request, projects or cost unit.
            var addColumns =
@"ALTER TABLE dbo.HamlKalaToProferma ADD
	        GSaleRequestID uniqueidentifier null,
	        CenterProjectId1 uniqueidentifier NULL,
            CenterProjectId2 uniqueidentifier NULL,
            MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(addColumns);

            // The nested join syntax ties the carrier's sub-detail row to the inner join chain.
            // The INNER JOINs drop any row whose origin, destination, transport type, carrier,
            // inspector or currency is missing. The four LEFT OUTER JOINs on the new columns keep
            // rows where those columns are NULL and return NULL names for them.
            var selectProcedure =
@"ALTER PROCEDURE [dbo].[usp_HamlKalaToProfermaSelectAllByProfermaID] (
	@GProfermaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.HamlKalaToProferma.*, EnterAndExitKala_1.EnterAndExitKalaName AS MabdaName, dbo.EnterAndExitKala.EnterAndExitKalaName AS MaghsadName, dbo.HamlType.HamlTypeName,
    dbo.tblSubDetailGroup.SubDetailName AS HamlKonandeName, tblSubDetailGroup_1.SubDetailName AS BazresiName, dbo.CurrencyType.CurrencyTypeName,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.tblSubDetailGroup INNER JOIN
    dbo.HamlKalaToProferma INNER JOIN
    dbo.EnterAndExitKala AS EnterAndExitKala_1 ON dbo.HamlKalaToProferma.GMabdaID = EnterAndExitKala_1.GEnterAndExitKalaID INNER JOIN
    dbo.EnterAndExitKala ON dbo.HamlKalaToProferma.GMaghsadID = dbo.EnterAndExitKala.GEnterAndExitKalaID INNER JOIN
    dbo.HamlType ON dbo.HamlKalaToProferma.GHamlTypeID = dbo.HamlType.GHamlTypeID ON
    dbo.tblSubDetailGroup.GSubDetailID = dbo.HamlKalaToProferma.GHamlKonandeID INNER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.HamlKalaToProferma.GBazresiID = tblSubDetailGroup_1.GSubDetailID INNER JOIN
    dbo.CurrencyType ON dbo.HamlKalaToProferma.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON HamlKalaToProferma.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON HamlKalaToProferma.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON HamlKalaToProferma.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON HamlKalaToProferma.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GProfermaID] = @GProfermaID";
            ExecuteCommand(selectProcedure);

            // The four new parameters default to NULL, so callers that pass only the original ten
            // arguments still work. The procedure generates the row key and returns it as
            // GHamlKalaToProfermaID.
            var insertProcedure =
@"ALTER PROCEDURE [dbo].[usp_HamlKalaToProfermaInsert] (
	@GProfermaID uniqueidentifier,
	@GMabdaID uniqueidentifier,
	@GMaghsadID uniqueidentifier,
	@GHamlTypeID uniqueidentifier,
	@GHamlKonandeID uniqueidentifier,
	@GBazresiID uniqueidentifier,
	@HamlTime nvarchar(16),
	@BargiriTime nvarchar(16),
	@HamlPrice decimal(18, 2),
	@GCurrencyTypeID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GHamlKalaToProfermaID uniqueidentifier
SET @GHamlKalaToProfermaID=NEWID()
INSERT INTO [HamlKalaToProferma] (
	[GHamlKalaToProfermaID],
	[GProfermaID],
	[GMabdaID],
	[GMaghsadID],
	[GHamlTypeID],
	[GHamlKonandeID],
	[GBazresiID],
	[HamlTime],
	[BargiriTime],
	[HamlPrice],
	[GCurrencyTypeID],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GHamlKalaToProfermaID,
	@GProfermaID,
	@GMabdaID,
	@GMaghsadID,
	@GHamlTypeID,
	@GHamlKonandeID,
	@GBazresiID,
	@HamlTime,
	@BargiriTime,
	@HamlPrice,
	@GCurrencyTypeID,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GHamlKalaToProfermaID AS GHamlKalaToProfermaID";
            ExecuteCommand(insertProcedure);
        }

        /// <summary>
        /// Extends the proforma goods lines with a secondary unit, an Atf number, sale request and
        /// project links, a per-proforma row number and a check flag. The steps then widen the
        /// price and amount precision and alter the insert and list procedures. The ALTER COLUMN
        /// steps on SecUnitAmount and the procedure bodies depend on the ADD steps that come before
        /// them.
        /// </summary>
        private void KalaToProferma()
        {
            var addGSecUnitID =
@"ALTER TABLE dbo.KalaToProferma ADD
	GSecUnitID uniqueidentifier NULL,
	SecUnitAmount decimal(18, 4) NULL";
            ExecuteCommand(addGSecUnitID);

            var addAtfNo =
@"ALTER TABLE dbo.KalaToProferma ADD AtfNo nvarchar(50) NULL";
            ExecuteCommand(addAtfNo);

            var addSaleRequestColumns =
@"ALTER TABLE dbo.KalaToProferma ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(addSaleRequestColumns);

            // When a NOT NULL column with a default is added, SQL Server gives every existing row
            // the default 0. The next statement relies on that 0 to recognise lines that are not
            // numbered yet.
            var addRowId =
@"ALTER TABLE dbo.KalaToProferma ADD RowId int NOT NULL CONSTRAINT DF_KalaToProferma_RowId DEFAULT 0";
            ExecuteCommand(addRowId);

            // Lines are numbered from 1 within each proforma, in KalaToProfermaID order, and only
            // rows still at 0 are written. For example, a proforma whose lines have ids 10, 12 and
            // 15 gets RowId 1, 2 and 3.
            var fillRowId =
@"UPDATE KalaToProferma SET RowId = NewRowId
FROM KalaToProferma INNER JOIN
	(SELECT GKalaToProfermaID, ROW_NUMBER() OVER (PARTITION BY GProfermaId ORDER BY KalaToProfermaID) AS NewRowId
	 FROM KalaToProferma) AS PFD ON PFD.GKalaToProfermaID = KalaToProferma.GKalaToProfermaID
WHERE RowId = 0";
            ExecuteCommand(fillRowId);

            // Existing lines start unchecked, because the default 0 fills them when the column is
            // added.
            var addChked =
@"ALTER TABLE dbo.KalaToProferma ADD Chked bit NOT NULL CONSTRAINT DF_KalaToProferma_Chked DEFAULT 0";
            ExecuteCommand(addChked);

            // Both ALTER COLUMN statements run in one batch. The new type decimal(18, 8) keeps
            // eight decimal places and ten integer digits, so a stored value above 9,999,999,999
            // raises an arithmetic overflow and the change is refused.
            var editprice =
@"ALTER TABLE dbo.KalaToProferma ALTER COLUMN UnitPrice  decimal(18, 8)
                       ALTER TABLE dbo.KalaToProferma ALTER COLUMN OtherPrice decimal(18, 8)";
            ExecuteCommand(editprice);

            // decimal(25, 8) allows seventeen integer digits and eight decimal places, which is
            // wider than the price columns.
            var editAmount =
@"ALTER TABLE dbo.KalaToProferma ALTER COLUMN Amount decimal(25, 8)";
            ExecuteCommand(editAmount);

            // This can only run after addGSecUnitID has created SecUnitAmount, and it gives the
            // column the same precision as Amount.
            var editSecAmount =
@"ALTER TABLE dbo.KalaToProferma ALTER COLUMN SecUnitAmount decimal(25, 8)";
            ExecuteCommand(editSecAmount);

            // The parameter types match the widened columns, so values are not rounded to a
            // smaller scale on the way in. RowId comes from the caller and is not computed here.
            // The five trailing parameters are optional, and an omitted @Chked stores 0. The new
            // key is returned as GKalaToProfermaID.
            var insertProcedure =
@"ALTER PROCEDURE [dbo].[usp_KalaToProfermaInsert]
(
	@GProfermaID uniqueidentifier,
	@RowId int,
	@GKalaID uniqueidentifier,
	@Amount decimal(25, 8),
	@GCurrencyTypeID uniqueidentifier,
	@UnitPrice decimal(18, 8),
	@OtherPrice decimal(18, 8),
	@SecUnitAmount decimal(25, 8),
	@GSecUnitID uniqueidentifier,
	@AtfNo nvarchar(50),
    @GSaleRequestID uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
	@Chked bit = 0
)
AS
DECLARE @GKalaToProfermaID uniqueidentifier
SET @GKalaToProfermaID = NEWID()
SET NOCOUNT ON
INSERT INTO [KalaToProferma]
(
	[GKalaToProfermaID],
	[GProfermaID],
	[RowId],
	[GKalaID],
	[AtfNo],
	[Amount],
	[GCurrencyTypeID],
	[UnitPrice],
	[OtherPrice],
	[SecUnitAmount],
	[GSecUnitID],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [Chked]
) VALUES (
	@GKalaToProfermaID,
	@GProfermaID,
	@RowId,
	@GKalaID,
	@AtfNo,
	@Amount,
	@GCurrencyTypeID,
	@UnitPrice,
	@OtherPrice,
	@SecUnitAmount,
	@GSecUnitID,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @Chked
)
SELECT @GKalaToProfermaID AS GKalaToProfermaID";
            ExecuteCommand(insertProcedure);

            // KalaToProferma.* returns every line column, including those added above, next to the
            // joined names. The INNER JOIN to tblKala drops lines whose goods row is missing,
            // while the LEFT OUTER JOINs keep lines with no currency, secondary unit, sale
            // request, project or cost unit.
            var selectProcedure =
@"ALTER PROCEDURE [dbo].[usp_KalaToProfermaSelectAllByProfermaID]
(
	@GProfermaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaToProferma.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.CurrencyType.CurrencyTypeName,
     dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.FaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.KalaToProferma INNER JOIN dbo.tblKala ON dbo.KalaToProferma.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
     dbo.CurrencyType ON dbo.KalaToProferma.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
     dbo.tblSecondaryUnits ON dbo.KalaToProferma.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON KalaToProferma.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON KalaToProferma.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON KalaToProferma.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON KalaToProferma.MasrafUnitId = Mu.MasrafUnitId
WHERE [GProfermaID] = @GProfermaID";
            ExecuteCommand(selectProcedure);
        }
    }
}
