/*
 * Brings an existing database schema up to date by sending fixed T-SQL batches, one after another,
 * through ExecuteCommand. The methods cover price statements with a secondary unit, one view that
 * merges every kind of visitor, award statements with wider quantities and two flags, and a new
 * visitor-tour table with its stored procedures. Inside each method, later batches refer to
 * columns, views or procedures that earlier batches create or change, so the order of the steps
 * matters. The tour procedures join the merged visitor view to show who each tour belongs to.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds secondary-unit pricing to StatementPrice and redefines the two price views. The
        /// columns must be added first because View_StatementPrice selects them.
        /// </summary>
        private void StatementPrice()
        {
            // Both new columns are nullable, so existing price rows stay valid without a default.
            // SecUnitPrice has scale 0, so it holds no fractional part.
            string cmd = @"ALTER TABLE dbo.StatementPrice ADD
	GKalaSecUnitID uniqueidentifier NULL,
	SecUnitPrice decimal(18, 0) NULL";
            ExecuteCommand(cmd);

            // The LEFT OUTER JOIN to tblSecondaryUnits keeps price rows that have no secondary
            // unit; their SecUnitName comes back NULL. The join through Customer2Group gives one
            // row per customer in the group. A group with no customers still yields one row, with
            // GCustomerID NULL.
            cmd = @"ALTER VIEW [dbo].[View_StatementPrice]
AS
SELECT Spm.GBranchId, Spm.StartDate, Spm.StatementPriceNo, SP.GKalaID, C2G.GCustomerID, Spm.GCurrencyTypeID, SP.GCustomerGroupID, SP.FromQuantity,
    SP.ToQuantity, SP.Price, SP.PriceTypeCode, SP.PriceArz, SP.GKalaSecUnitID, Su.SecUnitName, SP.SecUnitPrice
FROM dbo.StatementPrice AS SP INNER JOIN
    dbo.StatementPriceMain AS Spm ON SP.GStatementPriceMainID = Spm.GStatementPriceMainID INNER JOIN
    dbo.CustomerGroup AS CG ON SP.GCustomerGroupID = CG.GCustomerGroupID LEFT OUTER JOIN
    dbo.Customer2Group AS C2G ON CG.GCustomerGroupID = C2G.GCustomerGroupID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON SP.GKalaSecUnitID = Su.GSecUnitID";
            ExecuteCommand(cmd);

            // Every join here is INNER, so a price row is dropped if its branch, customer group or
            // product is missing from the joined tables or view. This view does not expose the new
            // secondary-unit columns.
            cmd = @"ALTER VIEW [dbo].[View_StatementPriceExcel]
AS
SELECT Spm.StatementPriceNo, Spm.StartDate, Spm.AccYear, Kl.code1, Kl.name1, Kl.code2, Kl.name2, Kl.code3, Kl.name3,
	Kl.code4, Kl.name4, Kl.code5, Kl.name5, Kl.code6, Kl.name6, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.KalaDesc, Kl.KalaDesc2,
	Kl.KalaDesc3, Kl.KalaDesc4, Sp.FromQuantity, Sp.ToQuantity, Sp.Price, Spm.GStatementPriceMainID, Sp.GKalaID, Kl.BarCode,
	Kl.FaniNo, Br.BranchCode, Br.BranchName, Cg.GroupName AS CustomerGroupName, Spm.GBranchId, Sp.GCustomerGroupID
FROM dbo.StatementPriceMain AS Spm INNER JOIN
	dbo.Branches AS Br ON Br.GBranchId = Spm.GBranchId INNER JOIN
	dbo.StatementPrice AS Sp ON Sp.GStatementPriceMainID = Spm.GStatementPriceMainID INNER JOIN
	dbo.CustomerGroup AS Cg ON Cg.GCustomerGroupID = Sp.GCustomerGroupID INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kl ON Sp.GKalaID = Kl.GKalaID";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Defines View_AllVisitors, the single list that tour procedures join on GVisitorID. The
        /// real body covers dedicated visitors and three kinds of linked persons.
        /// </summary>
        private void Create_ViewVisitors()
        {
            // This CREATE only makes a placeholder. The ALTER that follows sets the real
            // definition and needs the view to exist already.
            string cmd = @"CREATE View [dbo].[View_AllVisitors]
AS
SELECT * FROM   Vizitor";
            ExecuteCommand(cmd);

            // The four UNION ALL branches must match in column count and order, and column names
            // come from the first branch. Vizitor rows get PersonToVisitorType 0 and reuse
            // GVisitorID as GPersonID. The other branches take SalePersonToVisitors rows of type
            // 1, 2 or 3 and set GVisitorID to the linked GPersonID, so a tour's GVisitorId can
            // point at either kind. In those branches Active is fixed at 1 and Poorsant at 0. For
            // petty-cash holders (type 3), VizitorCode is TankhahId cast to text, but PersonCode
            // is the sub-detail code. An employee name built with + becomes NULL if either part is
            // NULL under the default null-concatenation setting.
            cmd = @"ALTER View [dbo].[View_AllVisitors]
AS
SELECT 0 AS PersonToVisitorType, NULL AS GPersonToVisitorsID, 0 AS PersonToVisitorsID, 'بازاریاب' AS VisitorTypeName, VisitorID, VizitorCode, VizitorName, VASighe, Mobile, Fax,
	Phone, [Address], Poorsant, GSubDetailID, GVisitorID, GCompanyID, Active, GVisitorID AS GPersonID, VizitorCode AS PersonCode, VizitorName AS PersonName
FROM   Vizitor
UNION ALL
SELECT PersonToVisitorType, GPersonToVisitorsID, PersonToVisitorsID, 'پرسنل' AS VisitorTypeName, 0 AS VisitorID, dbo.tblEmploy.empCode AS VizitorCode,
	dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS VizitorName, '' AS VASighe, empTel AS Mobile,'' AS  Fax,'' AS  Phone,'' AS [Address], 0 AS Poorsant,
	dbo.tblEmploy.GSubDetailID, dbo.SalePersonToVisitors.GPersonID AS GVisitorID, tblEmploy.GCompanyID, CAST(1 AS BIT) AS Active, GPersonID,
	dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName
FROM   dbo.SalePersonToVisitors INNER JOIN dbo.tblEmploy ON dbo.SalePersonToVisitors.GPersonID = dbo.tblEmploy.GempID
WHERE  (dbo.SalePersonToVisitors.PersonToVisitorType = 1)
UNION ALL
SELECT PersonToVisitorType, GPersonToVisitorsID, PersonToVisitorsID, 'مشتری' AS VisitorTypeName, 0 AS VisitorID, dbo.tblCustomer.CustNo AS VizitorCode, dbo.tblCustomer.CustName AS VizitorName,
	'' AS VASighe, Mobile,'' AS  Fax, '' AS  Phone,'' AS [Address], 0 AS Poorsant, dbo.tblCustomer.GSubDetailID, dbo.SalePersonToVisitors.GPersonID AS GVisitorID, tblCustomer.GCompanyID,
	CAST(1 AS BIT) AS Active, GPersonID, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName
FROM   dbo.SalePersonToVisitors INNER JOIN dbo.tblCustomer ON dbo.SalePersonToVisitors.GPersonID = dbo.tblCustomer.GCustomerID
WHERE  (dbo.SalePersonToVisitors.PersonToVisitorType = 2)
UNION ALL
SELECT PersonToVisitorType, GPersonToVisitorsID, PersonToVisitorsID, 'تنخواه دار' AS VisitorTypeName, 0 AS VisitorID, CAST(dbo.Tankhah.TankhahId AS nvarchar(20)) AS VizitorCode,
	dbo.Tankhah.TankhahName AS VizitorName, '' AS VASighe,'' AS Mobile,'' AS  Fax, '' AS  Phone,'' AS [Address], 0 AS Poorsant, dbo.Tankhah.GTafzilID, dbo.SalePersonToVisitors.GPersonID AS GVisitorID,
	Tankhah.GCompanyID, CAST(1 AS BIT) AS Active, GPersonID, tblSubDetailGroup.SubDetailCode AS PersonCode, dbo.Tankhah.TankhahName AS PersonName
FROM  dbo.SalePersonToVisitors INNER JOIN dbo.Tankhah ON dbo.SalePersonToVisitors.GPersonID = dbo.Tankhah.GTankhahID INNER JOIN
	  tblSubDetailGroup ON Tankhah.GTafzilID = tblSubDetailGroup.GSubDetailID
WHERE  (dbo.SalePersonToVisitors.PersonToVisitorType = 3)";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Adds the CanChange and IsSave flags to SaleAwardStatement, widens its quantity columns,
        /// and then redefines the five procedures so they read and write the new columns.
        /// </summary>
        private void SaleAward()
        {
            // Adding a NOT NULL column with a DEFAULT fills existing rows with that default. Every
            // current award statement therefore starts with CanChange = 1, and IsSave = 0 after
            // the next batch.
            string cmd = @"ALTER TABLE dbo.SaleAwardStatement ADD CanChange bit NOT NULL CONSTRAINT DF_SaleAwardStatement_CanChange DEFAULT 1";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.SaleAwardStatement ADD IsSave bit NOT NULL CONSTRAINT DF_SaleAwardStatement_IsSave DEFAULT 0";
            ExecuteCommand(cmd);

            // The four ALTER COLUMN statements run as one batch and give each column eight decimal
            // places. The procedure parameters below are declared with the same decimal(20, 8)
            // type, so values are not rounded on the way in.
            cmd = @"ALTER TABLE SaleAwardStatement ALTER COLUMN AwardAmount decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN AwardStep decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN FromQuantity decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN ToQuantity decimal(20, 8)";
            ExecuteCommand(cmd);

            // The procedure makes the key itself with NEWID and returns it as a one-row result.
            // SET NOCOUNT ON suppresses row-count messages, so the caller sees only that SELECT.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementInsert]
(
    @GkalaID uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @AwardStep decimal(20, 8),
    @FromQuantity decimal(20, 8),
    @ToQuantity decimal(20, 8),
    @RondTypeCode tinyint,
    @GBranchID uniqueidentifier,
    @CanChange bit,
    @IsSave bit
)
AS
SET NOCOUNT ON
DECLARE @GAwardStatementID uniqueidentifier
SET @GAwardStatementID = NEWID()
INSERT INTO [SaleAwardStatement]
(
    [GAwardStatementID],
    [GkalaID],
    [FromDate],
    [ToDate],
    [GAwardKalaID],
    [AwardAmount],
    [AwardStep],
    [FromQuantity],
    [ToQuantity],
    [RondTypeCode],
    [GBranchID],
    [CanChange],
    [IsSave]
) VALUES (
    @GAwardStatementID,
    @GkalaID,
    @FromDate,
    @ToDate,
    @GAwardKalaID,
    @AwardAmount,
    @AwardStep,
    @FromQuantity,
    @ToQuantity,
    @RondTypeCode,
    @GBranchID,
    @CanChange,
    @IsSave
)
SELECT @GAwardStatementID AS GAwardStatementID";
            ExecuteCommand(cmd);

            // Overwrites every column of the matched row, including CanChange and IsSave, so
            // callers must pass current values for fields they don't mean to change. If no key
            // matches, nothing is updated and no error is raised.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementUpdate]
(
    @GAwardStatementID uniqueidentifier,
    @GkalaID uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @AwardStep decimal(20, 8),
    @FromQuantity decimal(20, 8),
    @ToQuantity decimal(20, 8),
    @RondTypeCode tinyint,
    @GBranchID uniqueidentifier,
    @CanChange bit,
    @IsSave bit
)
AS
SET NOCOUNT ON
UPDATE
    [SaleAwardStatement]
SET
    [GkalaID] = @GkalaID,
    [FromDate] = @FromDate,
    [ToDate] = @ToDate,
    [GAwardKalaID] = @GAwardKalaID,
    [AwardAmount] = @AwardAmount,
    [AwardStep] = @AwardStep,
    [FromQuantity] = @FromQuantity,
    [ToQuantity] = @ToQuantity,
    [RondTypeCode] = @RondTypeCode,
    [GBranchID] = @GBranchID,
    [CanChange] = @CanChange,
    [IsSave] = @IsSave
WHERE
    [GAwardStatementID] = @GAwardStatementID";
            ExecuteCommand(cmd);

            // The INNER JOIN to View_KalaService leaves out statements whose award product is not
            // in that view. The LEFT OUTER JOIN to Branches keeps statements with no matching
            // branch, which come back with NULL BranchCode and BranchName.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelectAll] AS
SET NOCOUNT ON
SELECT Satw.GAwardStatementID, Satw.AwardStatementID, Satw.GkalaID, Satw.FromDate, Satw.ToDate, Satw.GAwardKalaID,
	Satw.AwardAmount, Satw.AwardStep, KalaAward.GroupCode, KalaAward.GroupName, KalaAward.KalaNo, KalaAward.KalaName,
	KalaAward.vahed1, KalaAward.FaniNo, KalaAward.barCode, Satw.FromQuantity, Satw.ToQuantity, Satw.RondTypeCode,
	Satw.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName, Satw.CanChange, Satw.IsSave
FROM  dbo.SaleAwardStatement AS Satw INNER JOIN dbo.View_KalaService AS KalaAward ON Satw.GAwardKalaID = KalaAward.GKalaID LEFT OUTER JOIN
      dbo.Branches ON Satw.GBranchID = dbo.Branches.GBranchId";
            ExecuteCommand(cmd);

            // FromDate is nvarchar(10), so ORDER BY sorts it as text. This gives newest-first only
            // when every date uses the same fixed-width, year-first layout.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelectAllByGkalaID]
(
    @GkalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Satw.GAwardStatementID, Satw.AwardStatementID, Satw.GkalaID, Satw.FromDate, Satw.ToDate, Satw.GAwardKalaID,
	Satw.AwardAmount, Satw.AwardStep, KalaAward.GroupCode, KalaAward.GroupName, KalaAward.KalaNo, KalaAward.KalaName,
	KalaAward.vahed1, KalaAward.FaniNo, KalaAward.barCode, Satw.FromQuantity, Satw.ToQuantity, Satw.RondTypeCode,
	Satw.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName, Satw.CanChange, Satw.IsSave
FROM  dbo.SaleAwardStatement AS Satw INNER JOIN dbo.View_KalaService AS KalaAward ON Satw.GAwardKalaID = KalaAward.GKalaID LEFT OUTER JOIN
      dbo.Branches ON Satw.GBranchID = dbo.Branches.GBranchId
WHERE Satw.GkalaID = @GkalaID
ORDER BY Satw.FromDate DESC";
            ExecuteCommand(cmd);

            // Uses the same joins as the select-all procedure, so a statement whose award product
            // is missing from View_KalaService returns no row, even though the key exists.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelect]
(
    @GAwardStatementID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Satw.GAwardStatementID, Satw.AwardStatementID, Satw.GkalaID, Satw.FromDate, Satw.ToDate, Satw.GAwardKalaID,
	Satw.AwardAmount, Satw.AwardStep, KalaAward.GroupCode, KalaAward.GroupName, KalaAward.KalaNo, KalaAward.KalaName,
	KalaAward.vahed1, KalaAward.FaniNo, KalaAward.barCode, Satw.FromQuantity, Satw.ToQuantity, Satw.RondTypeCode,
	Satw.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName, Satw.CanChange, Satw.IsSave
FROM  dbo.SaleAwardStatement AS Satw INNER JOIN dbo.View_KalaService AS KalaAward ON Satw.GAwardKalaID = KalaAward.GKalaID LEFT OUTER JOIN
      dbo.Branches ON Satw.GBranchID = dbo.Branches.GBranchId
WHERE [GAwardStatementID] = @GAwardStatementID";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the VisitorTour table, its constraints and its insert, select, update and delete
        /// procedures. Except for delete, each procedure is first created as a stub and then
        /// altered into its real form.
        /// </summary>
        private void VisitorTour()
        {
            // The clustered primary key is the GUID column GVisitorTourId. VisitorTourId is an
            // identity number used only for display in the select procedures. The dates are stored
            // as nvarchar(10) text.
            string cmd = @"CREATE TABLE [dbo].[VisitorTour]
(
    [VisitorTourId] [int] IDENTITY(1,1) NOT NULL,
    [GVisitorTourId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [TourNumber] [nvarchar](10) NOT NULL,
    [TourYear] [int] NOT NULL,
    [FromTourDate] [nvarchar](10) NOT NULL,
    [ToTourDate] [nvarchar](10) NOT NULL,
    [GVisitorId] [uniqueidentifier] NOT NULL,
    [VisitorTourStatusCode] [tinyint] NOT NULL,
    [GuCode] [uniqueidentifier] NOT NULL,
    [CRMActivityKindCode] [int] NOT NULL,
    [SaveToCRM] [bit] NOT NULL,
    [GCreatedBy] [uniqueidentifier] NOT NULL,
    [CreatedDate] [nvarchar](10) NOT NULL,
    [GLastUpdatedBy] [uniqueidentifier] NULL,
    [LastUpdatedDate] [nvarchar](10) NULL,
    [GOkBy] [uniqueidentifier] NULL,
    [OkDate] [nvarchar](10) NULL,
    [GTakmilBy] [uniqueidentifier] NULL,
    [LastTakmilDate] [nvarchar](10) NULL,
    CONSTRAINT [PK_VisitorTour] PRIMARY KEY CLUSTERED
(
    [GVisitorTourId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // The newid() default covers inserts that omit the key. WITH CHECK validates the
            // foreign key against existing rows, and CHECK CONSTRAINT leaves it enabled, so every
            // VisitorTourStatusCode must exist in VisitorTourStatus.
            cmd = @"ALTER TABLE [dbo].[VisitorTour] ADD  CONSTRAINT [DF_VisitorTour_GVisitorTourId]  DEFAULT (newid()) FOR [GVisitorTourId]
ALTER TABLE [dbo].[VisitorTour]  WITH CHECK ADD  CONSTRAINT [FK_VisitorTour_VisitorTourStatus] FOREIGN KEY([VisitorTourStatusCode])
REFERENCES [dbo].[VisitorTourStatus] ([VisitorTourStatusCode])
ALTER TABLE [dbo].[VisitorTour] CHECK CONSTRAINT [FK_VisitorTour_VisitorTourStatus]";
            ExecuteCommand(cmd);

            // TourDesc is added after the table exists, so it is nullable and sits last in the
            // column order.
            cmd = @"ALTER TABLE [VisitorTour] ADD TourDesc nvarchar(200)";
            ExecuteCommand(cmd);

            // A placeholder body so the ALTER below has an object to change.
            cmd = @"CREATE PROCEDURE [dbo].[usp_VisitorTourInsert]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(cmd);
            // Like the award insert, it generates the key with NEWID and returns it. GuCode,
            // CRMActivityKindCode, SaveToCRM and the creator and date fields are NOT NULL in the
            // table, so passing NULL for any of them makes the insert fail. The approval,
            // completion and last-update fields may be NULL.
            cmd = @"ALTER PROCEDURE [dbo].[usp_VisitorTourInsert]
(
    @TourNumber nvarchar(10),
    @TourDesc nvarchar(200),
    @TourYear int,
    @FromTourDate nvarchar(10),
    @ToTourDate nvarchar(10),
    @GVisitorId uniqueidentifier,
    @VisitorTourStatusCode tinyint,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @GTakmilBy uniqueidentifier,
    @LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
    @CRMActivityKindCode int,
    @SaveToCRM bit
)
AS
SET NOCOUNT ON
DECLARE @GVisitorTourId uniqueidentifier
SET @GVisitorTourId = NEWID()
INSERT INTO [VisitorTour] (
    [GVisitorTourId],
    [TourNumber],
    [TourDesc],
    [TourYear],
    [FromTourDate],
    [ToTourDate],
    [GVisitorId],
    [VisitorTourStatusCode],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [GTakmilBy],
    [LastTakmilDate],
    [GuCode],
    [CRMActivityKindCode],
    [SaveToCRM]
) VALUES (
    @GVisitorTourId,
    @TourNumber,
    @TourDesc,
    @TourYear,
    @FromTourDate,
    @ToTourDate,
    @GVisitorId,
    @VisitorTourStatusCode,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @GTakmilBy,
    @LastTakmilDate,
    @GuCode,
    @CRMActivityKindCode,
    @SaveToCRM
)
SELECT @GVisitorTourId AS GVisitorTourId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_VisitorTourSelect]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(cmd);
            // INNER JOINs to View_AllVisitors, the creator user, the status, the owning user
            // (GuCode) and CRMActivityKind mean a tour missing any of these is not returned. The
            // updater, approver and completer are nullable, so those joins are LEFT OUTER and
            // their names come back NULL when unset. A person linked more than once in
            // SalePersonToVisitors appears more than once in View_AllVisitors, which repeats the
            // tour row.
            cmd = @"ALTER PROCEDURE [dbo].[usp_VisitorTourSelect]
(
    @GVisitorTourId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.VisitorTour.VisitorTourId, dbo.VisitorTour.GVisitorTourId, dbo.VisitorTour.TourNumber, dbo.VisitorTour.TourYear, dbo.VisitorTour.FromTourDate,
    dbo.VisitorTour.ToTourDate, dbo.VisitorTour.GVisitorId, dbo.VisitorTour.GCreatedBy, dbo.VisitorTour.CreatedDate, dbo.VisitorTour.GLastUpdatedBy,
    dbo.VisitorTour.LastUpdatedDate, dbo.VisitorTour.GOkBy, dbo.VisitorTour.OkDate, dbo.VisitorTour.GTakmilBy, dbo.VisitorTour.LastTakmilDate,
    dbo.View_AllVisitors.VizitorCode, dbo.View_AllVisitors.VizitorName, dbo.View_AllVisitors.Mobile, Creator.uName AS CreatedByName,
    Updater.uName AS LastUpdatedByName, Okeyer.uName AS OkByName, Takmiler.uName AS TakmilByName, dbo.VisitorTour.VisitorTourStatusCode,
    dbo.VisitorTourStatus.VisitorTourStatusName, dbo.VisitorTour.GuCode, dbo.TUA_User.[uID] AS UserId, dbo.VisitorTour.CRMActivityKindCode,
    dbo.CRMActivityKind.CRMActivityKindName, dbo.VisitorTour.SaveToCRM, dbo.VisitorTour.TourDesc
FROM  dbo.VisitorTour INNER JOIN
    dbo.View_AllVisitors ON dbo.VisitorTour.GVisitorId = dbo.View_AllVisitors.GVisitorID INNER JOIN
    dbo.TUA_User AS Creator ON dbo.VisitorTour.GCreatedBy = Creator.GuCode INNER JOIN
    dbo.VisitorTourStatus ON dbo.VisitorTour.VisitorTourStatusCode = dbo.VisitorTourStatus.VisitorTourStatusCode INNER JOIN
    dbo.TUA_User ON dbo.VisitorTour.GuCode = dbo.TUA_User.GuCode INNER JOIN
    dbo.CRMActivityKind ON dbo.VisitorTour.CRMActivityKindCode = dbo.CRMActivityKind.CRMActivityKindID LEFT OUTER JOIN
    dbo.TUA_User AS Takmiler ON dbo.VisitorTour.GTakmilBy = Takmiler.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Okeyer ON dbo.VisitorTour.GOkBy = Okeyer.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Updater ON dbo.VisitorTour.GLastUpdatedBy = Updater.GuCode
WHERE [GVisitorTourId] = @GVisitorTourId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_VisitorTourSelectAll]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(cmd);
            // Same projection and joins as the single-row select, filtered on TourYear. The same
            // rules on missing or repeated joined rows apply.
            cmd = @"ALTER PROCEDURE [dbo].[usp_VisitorTourSelectAll]
(
    @TourYear int
)
AS
SET NOCOUNT ON
SELECT dbo.VisitorTour.VisitorTourId, dbo.VisitorTour.GVisitorTourId, dbo.VisitorTour.TourNumber, dbo.VisitorTour.TourYear, dbo.VisitorTour.FromTourDate,
    dbo.VisitorTour.ToTourDate, dbo.VisitorTour.GVisitorId, dbo.VisitorTour.GCreatedBy, dbo.VisitorTour.CreatedDate, dbo.VisitorTour.GLastUpdatedBy,
    dbo.VisitorTour.LastUpdatedDate, dbo.VisitorTour.GOkBy, dbo.VisitorTour.OkDate, dbo.VisitorTour.GTakmilBy, dbo.VisitorTour.LastTakmilDate,
    dbo.View_AllVisitors.VizitorCode, dbo.View_AllVisitors.VizitorName, dbo.View_AllVisitors.Mobile, Creator.uName AS CreatedByName,
    Updater.uName AS LastUpdatedByName, Okeyer.uName AS OkByName, Takmiler.uName AS TakmilByName, dbo.VisitorTour.VisitorTourStatusCode,
    dbo.VisitorTourStatus.VisitorTourStatusName, dbo.VisitorTour.GuCode, dbo.TUA_User.[uID] AS UserId, dbo.VisitorTour.CRMActivityKindCode,
    dbo.CRMActivityKind.CRMActivityKindName, dbo.VisitorTour.SaveToCRM, dbo.VisitorTour.TourDesc
FROM  dbo.VisitorTour INNER JOIN
    dbo.View_AllVisitors ON dbo.VisitorTour.GVisitorId = dbo.View_AllVisitors.GVisitorID INNER JOIN
    dbo.TUA_User AS Creator ON dbo.VisitorTour.GCreatedBy = Creator.GuCode INNER JOIN
    dbo.VisitorTourStatus ON dbo.VisitorTour.VisitorTourStatusCode = dbo.VisitorTourStatus.VisitorTourStatusCode INNER JOIN
    dbo.TUA_User ON dbo.VisitorTour.GuCode = dbo.TUA_User.GuCode INNER JOIN
    dbo.CRMActivityKind ON dbo.VisitorTour.CRMActivityKindCode = dbo.CRMActivityKind.CRMActivityKindID LEFT OUTER JOIN
    dbo.TUA_User AS Takmiler ON dbo.VisitorTour.GTakmilBy = Takmiler.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Okeyer ON dbo.VisitorTour.GOkBy = Okeyer.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Updater ON dbo.VisitorTour.GLastUpdatedBy = Updater.GuCode
WHERE [TourYear] = @TourYear";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_VisitorTourUpdate]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(cmd);
            // Rewrites every column except the key, including the creator fields, so callers must
            // send the stored values back for fields they don't mean to change.
            cmd = @"ALTER PROCEDURE [dbo].[usp_VisitorTourUpdate]
(
    @GVisitorTourId uniqueidentifier,
    @TourNumber nvarchar(10),
    @TourDesc nvarchar(200),
    @TourYear int,
    @FromTourDate nvarchar(10),
    @ToTourDate nvarchar(10),
    @GVisitorId uniqueidentifier,
    @VisitorTourStatusCode tinyint,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @GTakmilBy uniqueidentifier,
    @LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
    @CRMActivityKindCode int,
    @SaveToCRM bit
)
AS
SET NOCOUNT ON
UPDATE
    [VisitorTour]
SET
    [TourNumber] = @TourNumber,
    [TourDesc] = @TourDesc,
    [TourYear] = @TourYear,
    [FromTourDate] = @FromTourDate,
    [ToTourDate] = @ToTourDate,
    [GVisitorId] = @GVisitorId,
    [VisitorTourStatusCode] = @VisitorTourStatusCode,
    [GCreatedBy] = @GCreatedBy,
    [CreatedDate] = @CreatedDate,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GOkBy] = @GOkBy,
    [OkDate] = @OkDate,
    [GTakmilBy] = @GTakmilBy,
    [LastTakmilDate] = @LastTakmilDate,
    [GuCode] = @GuCode,
    [CRMActivityKindCode] = @CRMActivityKindCode,
    [SaveToCRM] = @SaveToCRM
WHERE
    [GVisitorTourId] = @GVisitorTourId";
            ExecuteCommand(cmd);

            // Created directly with its real body, because it needs no later ALTER. It deletes at
            // most one row, since GVisitorTourId is the primary key.
            cmd = @"CREATE PROCEDURE [dbo].[usp_VisitorTourDelete]
(
    @GVisitorTourId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
    [VisitorTour]
WHERE
    [GVisitorTourId] = @GVisitorTourId";
            ExecuteCommand(cmd);
        }
    }
}
