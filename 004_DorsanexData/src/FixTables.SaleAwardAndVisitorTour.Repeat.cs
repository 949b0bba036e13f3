/*
 * Upgrades the database schema by sending a sequence of T-SQL batches, each through its own
 * ExecuteCommand call, from four private methods of the partial FixTables class. Within each
 * method the order carries the dependencies: a column or table is added before any view or
 * procedure that names it, and every object is in place before a later object reads it. The
 * visitor tour procedures read View_AllVisitors, so that view has to exist before they are
 * queried. Views and procedures that do not exist yet are first created with a placeholder body
 * and then altered to their real definition.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the secondary-unit columns to the price rows and then redefines the two price
        /// views. The columns must exist before View_StatementPrice is altered to select them, or
        /// that ALTER VIEW fails on unknown column names.
        /// </summary>
        private void StatementPrice()
        {
            // Both columns are nullable, so existing price rows stay valid and simply hold NULL in
            // GKalaSecUnitID and SecUnitPrice.
            var Query = @"ALTER TABLE dbo.StatementPrice ADD
	GKalaSecUnitID uniqueidentifier NULL,
	SecUnitPrice decimal(18, 0) NULL";
            ExecuteCommand(Query);

            // The LEFT OUTER JOIN to tblSecondaryUnits keeps price rows that have no
            // GKalaSecUnitID, and SecUnitName comes back NULL for them. The LEFT JOIN to
            // Customer2Group fans rows out. A price row for a group with three customers gives
            // three rows, one per GCustomerID. A group with no customers gives one row with
            // GCustomerID NULL.
            Query = @"ALTER VIEW [dbo].[View_StatementPrice]
AS
SELECT Spm.GBranchId, Spm.StartDate, Spm.StatementPriceNo, SP.GKalaID, C2G.GCustomerID, Spm.GCurrencyTypeID, SP.GCustomerGroupID, SP.FromQuantity,
    SP.ToQuantity, SP.Price, SP.PriceTypeCode, SP.PriceArz, SP.GKalaSecUnitID, Su.SecUnitName, SP.SecUnitPrice
FROM dbo.StatementPrice AS SP INNER JOIN
    dbo.StatementPriceMain AS Spm ON SP.GStatementPriceMainID = Spm.GStatementPriceMainID INNER JOIN
    dbo.CustomerGroup AS CG ON SP.GCustomerGroupID = CG.GCustomerGroupID LEFT OUTER JOIN
    dbo.Customer2Group AS C2G ON CG.GCustomerGroupID = C2G.GCustomerGroupID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON SP.GKalaSecUnitID = Su.GSecUnitID";
            ExecuteCommand(Query);

            // Every join here is an INNER JOIN, so a price row appears only when its branch,
            // customer group and item all have matching rows. This view carries no secondary-unit
            // columns.
            Query = @"ALTER VIEW [dbo].[View_StatementPriceExcel]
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
            ExecuteCommand(Query);
        }

        /// <summary>
        /// CREATE VIEW must be the only statement in its batch in SQL Server. The placeholder view
        /// therefore goes in one call, and the real definition follows through ALTER VIEW in a
        /// second call.
        /// </summary>
        private void Create_ViewVisitors()
        {
            var Query = @"CREATE View [dbo].[View_AllVisitors]
AS
SELECT * FROM   Vizitor";
            ExecuteCommand(Query);

            // Merges four sources with UNION ALL, tagged by PersonToVisitorType: 0 for Vizitor
            // rows, and 1, 2 and 3 for SalePersonToVisitors rows joined to tblEmploy, tblCustomer
            // and Tankhah. Each branch must supply the same number of columns with compatible
            // types, so missing values are filled with '', 0, NULL or CAST(1 AS BIT). Output names
            // come from the first branch, so Tankhah.GTafzilID appears as GSubDetailID. GVisitorID
            // is the marketer's own key in branch 0 and SalePersonToVisitors.GPersonID in the
            // other branches. Tankhah rows without a matching tblSubDetailGroup row are dropped.
            Query = @"ALTER View [dbo].[View_AllVisitors]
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
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Adds the two flag columns and widens the quantity columns before the procedures are
        /// altered to read and write them. A procedure that names CanChange or IsSave would fail to
        /// compile if altered first.
        /// </summary>
        private void SaleAward()
        {
            // Adding a NOT NULL column to a table that already has rows needs the default.
            // Existing rows receive CanChange = 1 here and IsSave = 0 in the next batch. The named
            // constraints can later be dropped by those names.
            var Query = @"ALTER TABLE dbo.SaleAwardStatement ADD CanChange bit NOT NULL CONSTRAINT DF_SaleAwardStatement_CanChange DEFAULT 1";
            ExecuteCommand(Query);

            Query = @"ALTER TABLE dbo.SaleAwardStatement ADD IsSave bit NOT NULL CONSTRAINT DF_SaleAwardStatement_IsSave DEFAULT 0";
            ExecuteCommand(Query);

            // decimal(20, 8) keeps 8 fractional digits and up to 12 integer digits, so an
            // AwardStep of 0.125 is stored exactly. The four ALTER COLUMN statements run together
            // in one batch.
            Query = @"ALTER TABLE SaleAwardStatement ALTER COLUMN AwardAmount decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN AwardStep decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN FromQuantity decimal(20, 8)
ALTER TABLE SaleAwardStatement ALTER COLUMN ToQuantity decimal(20, 8)";
            ExecuteCommand(Query);

            // The new key is generated inside the procedure with NEWID and returned as a one-row,
            // one-column result, so the caller reads it as a scalar. SET NOCOUNT ON stops the
            // INSERT's row-count message from preceding that result. The parameters use
            // decimal(20, 8) to match the widened columns, so values are not rounded on the way
            // in.
            Query = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementInsert]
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
            ExecuteCommand(Query);

            // Every column is overwritten, including CanChange and IsSave, so the caller must pass
            // the current values for fields it is not changing. An unknown GAwardStatementID
            // updates zero rows and raises no error.
            Query = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementUpdate]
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
            ExecuteCommand(Query);

            // The INNER JOIN to View_KalaService on GAwardKalaID omits any statement whose award
            // item is absent from that view. The group, name, unit and barcode columns describe
            // the award item, not the GkalaID item. The LEFT JOIN keeps statements whose GBranchID
            // is NULL or unmatched, with BranchCode and BranchName NULL.
            Query = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelectAll] AS
SET NOCOUNT ON
SELECT Satw.GAwardStatementID, Satw.AwardStatementID, Satw.GkalaID, Satw.FromDate, Satw.ToDate, Satw.GAwardKalaID,
	Satw.AwardAmount, Satw.AwardStep, KalaAward.GroupCode, KalaAward.GroupName, KalaAward.KalaNo, KalaAward.KalaName,
	KalaAward.vahed1, KalaAward.FaniNo, KalaAward.barCode, Satw.FromQuantity, Satw.ToQuantity, Satw.RondTypeCode,
	Satw.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName, Satw.CanChange, Satw.IsSave
FROM  dbo.SaleAwardStatement AS Satw INNER JOIN dbo.View_KalaService AS KalaAward ON Satw.GAwardKalaID = KalaAward.GKalaID LEFT OUTER JOIN
      dbo.Branches ON Satw.GBranchID = dbo.Branches.GBranchId";
            ExecuteCommand(Query);

            // FromDate is nvarchar(10), so ORDER BY ... DESC is a string ordering. It matches
            // newest-first only when every stored date uses one fixed-width, year-first layout.
            Query = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelectAllByGkalaID]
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
            ExecuteCommand(Query);

            // Because of the inner join on the award item, this returns no row for an existing
            // statement whose GAwardKalaID has no match in View_KalaService.
            Query = @"ALTER PROCEDURE [dbo].[usp_SaleAwardStatementSelect]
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
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Creates the tour table, then its default and foreign key, then the TourDesc column, and
        /// only then the procedures. The insert, select and update procedures name TourDesc, so
        /// altering them before the column exists would fail.
        /// </summary>
        private void VisitorTour()
        {
            // The clustered primary key is the GUID column. The identity VisitorTourId is numbered
            // separately and is not the key. The nullable columns hold update, OK and Takmil
            // tracking values and stay NULL until those are set.
            var Query = @"CREATE TABLE [dbo].[VisitorTour]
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
            ExecuteCommand(Query);

            // The newid() default covers inserts that omit the key, while usp_VisitorTourInsert
            // supplies its own. WITH CHECK validates any existing rows against VisitorTourStatus,
            // and that table must already exist with a VisitorTourStatusCode key. The final
            // statement enables the constraint's checking.
            Query = @"ALTER TABLE [dbo].[VisitorTour] ADD  CONSTRAINT [DF_VisitorTour_GVisitorTourId]  DEFAULT (newid()) FOR [GVisitorTourId]
ALTER TABLE [dbo].[VisitorTour]  WITH CHECK ADD  CONSTRAINT [FK_VisitorTour_VisitorTourStatus] FOREIGN KEY([VisitorTourStatusCode])
REFERENCES [dbo].[VisitorTourStatus] ([VisitorTourStatusCode])
ALTER TABLE [dbo].[VisitorTour] CHECK CONSTRAINT [FK_VisitorTour_VisitorTourStatus]";
            ExecuteCommand(Query);

            Query = @"ALTER TABLE [VisitorTour] ADD TourDesc nvarchar(200)";
            ExecuteCommand(Query);

            // CREATE PROCEDURE must begin its batch. The placeholder body only makes the object
            // exist, so the following ALTER can set the real parameter list and body.
            Query = @"CREATE PROCEDURE [dbo].[usp_VisitorTourInsert]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(Query);

            // Every parameter is passed straight into a column, so each NOT NULL column needs a
            // non-null argument or the INSERT fails. Only TourDesc and the tracking columns accept
            // NULL. The generated key is returned the same way as in the award insert.
            Query = @"ALTER PROCEDURE [dbo].[usp_VisitorTourInsert]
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
            ExecuteCommand(Query);

            Query = @"CREATE PROCEDURE [dbo].[usp_VisitorTourSelect]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(Query);

            // The INNER JOINs drop a tour unless its visitor, creator, status, GuCode user and
            // CRMActivityKind all match. The OK, Takmil and updater users are LEFT JOINed because
            // those columns are nullable, so their names come back NULL when unset. TUA_User is
            // joined five times under separate aliases, and the unaliased join supplies UserId for
            // GuCode. A GVisitorId that matches rows in more than one branch of View_AllVisitors
            // returns one row per match.
            Query = @"ALTER PROCEDURE [dbo].[usp_VisitorTourSelect]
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
            ExecuteCommand(Query);

            Query = @"CREATE PROCEDURE [dbo].[usp_VisitorTourSelectAll]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(Query);

            // This uses the same joins as usp_VisitorTourSelect but filters on TourYear. There is
            // no ORDER BY, so row order is not fixed.
            Query = @"ALTER PROCEDURE [dbo].[usp_VisitorTourSelectAll]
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
            ExecuteCommand(Query);

            Query = @"CREATE PROCEDURE [dbo].[usp_VisitorTourUpdate]
AS
SELECT * FROM [VisitorTour]";
            ExecuteCommand(Query);

            // All columns are rewritten, including GCreatedBy and CreatedDate, so callers must
            // resend the values they are not changing. An unknown GVisitorTourId changes nothing.
            Query = @"ALTER PROCEDURE [dbo].[usp_VisitorTourUpdate]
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
            ExecuteCommand(Query);

            // This procedure is created directly with its full definition rather than through a
            // placeholder. Deleting an unknown GVisitorTourId removes no rows.
            Query = @"CREATE PROCEDURE [dbo].[usp_VisitorTourDelete]
(
    @GVisitorTourId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
    [VisitorTour]
WHERE
    [GVisitorTourId] = @GVisitorTourId";
            ExecuteCommand(Query);
        }
    }
}
