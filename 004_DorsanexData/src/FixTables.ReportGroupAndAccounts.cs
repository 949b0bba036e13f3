/*
 * Builds and extends a SQL Server schema by sending fixed T-SQL text through ExecuteCommand, one
 * batch per call. It covers report-group rule tables with a view and a balance procedure, a bank
 * Accounts table with its procedures, bank templates, three tables linked by GMainSanadID,
 * grid-property templates and a year-month table of document ids. Within each method the
 * statements run in a fixed order, and later ones rely on earlier ones, such as an ALTER needing
 * the object a previous CREATE made. Both views and some procedures are made by a stub CREATE
 * followed by an ALTER that sets the real definition.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds sub-detail keys and four inclusion flags to ReportGroupDetail and exposes them in
        /// View_ReportGroupDetail. It then builds ReportGroupDetailForReport and defines
        /// usp_ReportGroupDetailResult, which totals document rows against the rules stored there.
        /// </summary>
        private void ReportGroup()
        {
            var cmd = @"ALTER TABLE ReportGroupDetail ADD [GSubDetailID] [uniqueidentifier] NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE ReportGroupDetail ADD [GSubDetailID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE ReportGroupDetail ADD [GSubDetailID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmd);

            // The four flags are NOT NULL with default 1, so rows already in the table are filled
            // with 1 when the columns are added.
            cmd = @"ALTER TABLE dbo.ReportGroupDetail ADD
	FDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_FDebit DEFAULT 1,
	FCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_FCredit DEFAULT 1,
	PDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_PDebit DEFAULT 1,
	PCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_PCredit DEFAULT 1";
            ExecuteCommand(cmd);

            // The stub body only makes sure the view exists, so the ALTER VIEW below can set the
            // real definition whether the view is new or already there.
            cmd = @"CREATE VIEW View_ReportGroupDetail AS SELECT 1 AS Id";
            ExecuteCommand(cmd);

            // The inner join on tblCoding drops detail rows whose GAccID has no coding row. The
            // three left joins to tblSubDetailGroup keep rows whose sub-detail keys are null and
            // return null codes and names for them.
            cmd = @"ALTER VIEW [dbo].[View_ReportGroupDetail]
AS
SELECT Cd.AccCode, Cd.AccName, Rgd.ReportGroupDetailID, Rgd.DebitKind, Rgd.GReportGroupID, Rgd.GAccID, Rgd.GReportGroupDetailID, Rgd.GCompanyID,
	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl6.SubDetailName AS SubDetailName6, Rgd.GSubDetailID, Rgd.GSubDetailID5, Rgd.GSubDetailID6, [FDebit], [FCredit], [PDebit], [PCredit]
FROM dbo.ReportGroupDetail AS Rgd INNER JOIN
    dbo.tblCoding AS Cd ON Rgd.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = Rgd.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Sdtl5.GSubDetailID = Rgd.GSubDetailID5 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = Rgd.GSubDetailID6";
            ExecuteCommand(cmd);

            // Rule rows are tied to a report group by GReportGroupID; the procedure reads only the
            // rows whose GuCode equals its @GuCode parameter.
            cmd = @"CREATE TABLE [dbo].[ReportGroupDetailForReport] (
    [GReportGroupID][uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL) ";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.ReportGroupDetailForReport ADD GuCode uniqueidentifier NULL";
            ExecuteCommand(cmd);

            // The procedure reads FDebit and FCredit for its first part and PDebit and PCredit for
            // its period part. Its CASE expressions turn the debit or credit amount into 0 when
            // the rule's flag is 0.
            cmd = @"ALTER TABLE dbo.ReportGroupDetailForReport ADD
	FDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_FDebit DEFAULT 1,
	FCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_FCredit DEFAULT 1,
	PDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_PDebit DEFAULT 1,
	PCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_PCredit DEFAULT 1";
            ExecuteCommand(cmd);

            // Stub so the ALTER PROCEDURE below can replace the parameter list and body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ReportGroupDetailResult]
AS
SELECT 1 AS ID";
            ExecuteCommand(cmd);

            // Returns one row per report group for the rules under @GuCode, stacking two row sets
            // with UNION ALL. The first takes @FinancialYear document rows dated before @FromDate,
            // or rows of the document stored as GFirstSanadID in tblGlobalValue. The second takes
            // rows dated from @FromDate to @ToDate, excluding that document. Each group reports
            // ABS of credit minus debit for both sets and for their sum. For example, first credit
            // 500 and debit 200 with period credit 100 and debit 400 give 300, 300 and ABS(300 -
            // 300) = 0.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ReportGroupDetailResult]
(
	@GuCode uniqueidentifier,
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
	DECLARE @NewGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	SELECT ReportGroupTypeName AS [گروه], ReportGroupName AS [شرح], ABS(SUM(FirstCredit - FirstDebit)) AS [مانده قبل],
		ABS(SUM(PriodCredit - PriodDebit)) AS [افزایش کاهش], ABS(SUM(FirstCredit - FirstDebit) + SUM(PriodCredit - PriodDebit)) AS [دوره جاری]
	FROM (
		SELECT ReportGroupType, ReportGroupNo, ReportGroupName, CASE FCredit WHEN 1 THEN Credit ELSE 0 END AS FirstCredit,
				CASE FDebit WHEN 1 THEN Debit ELSE 0 END AS FirstDebit, 0 AS PriodCredit, 0 AS PriodDebit
		FROM (	SELECT ReportGroupType, ReportGroupNo, ReportGroupName, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, FDebit, FCredit
				FROM dbo.ReportGroupDetailForReport AS Rgdf INNER JOIN ReportGroup AS Rg ON Rgdf.GReportGroupID = Rg.GReportGroupID
				WHERE GuCode = @GuCode) AS rgd,
			tblSanadrad AS Srad INNER JOIN tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID
		WHERE Snd.FinancialYear = @FinancialYear
			AND (Snd.SanadDate < @FromDate OR Snd.GSanadID IN (SELECT ISNULL(GFirstSanadID, @NewGuid) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
			AND (rgd.GAccId = Srad.GAccID OR ISNULL(rgd.GAccId, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID = Srad.GSubDetailID OR ISNULL(rgd.GSubDetailID, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID5 = Srad.GSubDetailID5 OR ISNULL(rgd.GSubDetailID5, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID6 = Srad.GSubDetailID6 OR ISNULL(rgd.GSubDetailID6, @NewGuid) = @NewGuid)
		UNION ALL
		SELECT ReportGroupType, ReportGroupNo, ReportGroupName, 0 AS FirstCredit, 0 AS FirstDebit,
				CASE PCredit WHEN 1 THEN Credit ELSE 0 END AS PriodCredit, CASE PDebit WHEN 1 THEN Debit ELSE 0 END AS PriodDebit
		FROM (	SELECT ReportGroupType, ReportGroupNo, ReportGroupName, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, PDebit, PCredit
				FROM dbo.ReportGroupDetailForReport AS Rgdf INNER JOIN ReportGroup AS Rg ON Rgdf.GReportGroupID = Rg.GReportGroupID
				WHERE GuCode = @GuCode) AS rgd,
			tblSanadrad AS Srad INNER JOIN tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID
		WHERE Snd.FinancialYear = @FinancialYear
			AND (Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Snd.GSanadID NOT IN (SELECT ISNULL(GFirstSanadID, @NewGuid) FROM tblGlobalValue WHERE FinancialYear = @FinancialYear))
			AND (rgd.GAccId = Srad.GAccID OR ISNULL(rgd.GAccId, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID = Srad.GSubDetailID OR ISNULL(rgd.GSubDetailID, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID5 = Srad.GSubDetailID5 OR ISNULL(rgd.GSubDetailID5, @NewGuid) = @NewGuid)
			AND (rgd.GSubDetailID6 = Srad.GSubDetailID6 OR ISNULL(rgd.GSubDetailID6, @NewGuid) = @NewGuid)) AS Gardesh INNER JOIN
		ReportGroupType ON Gardesh.ReportGroupType = ReportGroupType.ReportGroupTypeCode
	GROUP BY ReportGroupType, ReportGroupTypeName, ReportGroupNo, ReportGroupName
	ORDER BY ReportGroupType, CAST(ReportGroupNo AS int)
END";

            // The rules and document rows meet in a comma join filtered in WHERE, and a rule
            // column left null matches any value in that column. A rule with only GAccID set
            // therefore counts every row of that account, and a document row matching two rules of
            // one group counts twice. ISNULL on GFirstSanadID keeps nulls out of the NOT IN list,
            // since a null there would stop NOT IN from ever being true. ORDER BY casts
            // ReportGroupNo to int, so 10 sorts after 9.
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the Accounts table of bank account details tied to a sub-detail key, adds its
        /// defaults and extra contact columns, and defines the insert, select, default-select,
        /// select-all, update and delete procedures over it.
        /// </summary>
        private void Accounts()
        {
            var cmd = @"CREATE TABLE [dbo].[Accounts]
(
	[AccountsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GSubDetailId] [uniqueidentifier] NOT NULL,
	[AccountName] [nvarchar](150) NOT NULL,
	[ShebaNo] [nvarchar](50) NOT NULL,
	[OwnerName] [nvarchar](250) NOT NULL,
	[AccountNo] [nvarchar](50) NOT NULL,
	[CardNo] [nvarchar](50) NOT NULL,
	[Active] [bit] NOT NULL,
	[ADefualt] [bit] NOT NULL,
 CONSTRAINT [PK_Accounts] PRIMARY KEY CLUSTERED
(
	[AccountsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // AccountsId defaults to newid() and Active to 1 for inserts that omit them;
            // usp_AccountsInsert still supplies its own id.
            cmd = @"ALTER TABLE [dbo].[Accounts] ADD  CONSTRAINT [DF_Accounts_AccountsId]  DEFAULT (newid()) FOR [AccountsId]
ALTER TABLE [dbo].[Accounts] ADD  CONSTRAINT [DF_Accounts_Active]  DEFAULT ((1)) FOR [Active]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[Accounts] ADD [OwnerName] [nvarchar](250) NULL";
            ExecuteCommand(cmd);

            // These columns are nullable because a NOT NULL column with no default cannot be added
            // to a table that already holds rows.
            cmd = @"ALTER TABLE dbo.Accounts ADD
	MeliCode nvarchar(50) NULL,
	Phone nvarchar(50) NULL,
	Mobile nvarchar(50) NULL,
	Address nvarchar(250) NULL,
	SabtNo nvarchar(50) NULL,
	EqtesadNo nvarchar(50) NULL,
	PostCode nvarchar(50) NULL";
            ExecuteCommand(cmd);

            // Stub so the ALTER below can set the real parameter list and body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsInsert]
AS
SELECT * FROM [Accounts]";
            ExecuteCommand(cmd);

            // The new id comes from NEWID inside the procedure and is returned as a one-row
            // AccountsId result. SET NOCOUNT ON keeps the insert from sending a row-count message
            // ahead of that result.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AccountsInsert]
(
	@GSubDetailId uniqueidentifier,
	@AccountName nvarchar(150),
	@ShebaNo nvarchar(50),
	@OwnerName nvarchar(250),
	@AccountNo nvarchar(50),
	@CardNo nvarchar(50),
	@Active bit,
	@ADefualt bit,
    @MeliCode nvarchar(50),
	@Phone nvarchar(50),
	@Mobile nvarchar(50),
	@Address nvarchar(250),
	@SabtNo nvarchar(50),
	@EqtesadNo nvarchar(50),
	@PostCode nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @AccountsId uniqueidentifier
SET @AccountsId = NEWID()
INSERT INTO [Accounts] (
	[AccountsId],
	[GSubDetailId],
	[AccountName],
	[ShebaNo],
	[OwnerName],
	[AccountNo],
	[CardNo],
	[Active],
	[ADefualt],
    [MeliCode],
	[Phone],
	[Mobile],
	[Address],
	[SabtNo],
	[EqtesadNo],
	[PostCode]
) VALUES (
	@AccountsId,
	@GSubDetailId,
	@AccountName,
	@ShebaNo,
	@OwnerName,
	@AccountNo,
	@CardNo,
	@Active,
	@ADefualt,
    @MeliCode,
	@Phone,
	@Mobile,
	@Address,
	@SabtNo,
	@EqtesadNo,
	@PostCode
)
SELECT @AccountsId AS AccountsId";
            ExecuteCommand(cmd);

            // This first body ignores @AccountsId and returns every row; the ALTER that follows
            // replaces it with the filtered, joined select.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsSelect]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            ExecuteCommand(cmd);

            // An account whose GSubDetailId has no tblSubDetailGroup row is dropped by the inner
            // join, so the result can be empty even when the account exists.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AccountsSelect]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Acc.AccountsId, Acc.GSubDetailId, Acc.AccountName, Acc.ShebaNo, Acc.OwnerName,
    Acc.AccountNo, Acc.CardNo, Acc.Active, Acc.ADefualt, Sdtl.SubDetailCode, Sdtl.SubDetailName,
	Acc.MeliCode, Acc.Phone, Acc.Mobile, Acc.[Address], Acc.SabtNo, Acc.EqtesadNo, Acc.PostCode
FROM   dbo.Accounts AS Acc INNER JOIN dbo.tblSubDetailGroup AS Sdtl ON Acc.GSubDetailId = Sdtl.GSubDetailID
WHERE [AccountsId] = @AccountsId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsSelectDefualt]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            ExecuteCommand(cmd);

            // The ALTER swaps the stub's @AccountsId parameter for @GSubDetailId, so callers pass
            // the sub-detail key. Only rows with ADefualt = 1 are returned, and nothing here
            // limits a sub-detail to one such row, so the result may hold several rows or none.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AccountsSelectDefualt]
(
	@GSubDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Acc.AccountsId, Acc.GSubDetailId, Acc.AccountName, Acc.ShebaNo, Acc.OwnerName,
    Acc.AccountNo, Acc.CardNo, Acc.Active, Acc.ADefualt, Sdtl.SubDetailCode, Sdtl.SubDetailName,
	Acc.MeliCode, Acc.Phone, Acc.Mobile, Acc.[Address], Acc.SabtNo, Acc.EqtesadNo, Acc.PostCode
FROM   dbo.Accounts AS Acc INNER JOIN dbo.tblSubDetailGroup AS Sdtl ON Acc.GSubDetailId = Sdtl.GSubDetailID
WHERE Acc.GSubDetailId = @GSubDetailId AND Acc.ADefualt = 1";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsSelectAll]
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            ExecuteCommand(cmd);

            // Same joined column list as the single select, with no filter; accounts lacking a
            // sub-detail row are still left out by the inner join.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AccountsSelectAll] AS
SET NOCOUNT ON
SELECT Acc.AccountsId, Acc.GSubDetailId, Acc.AccountName, Acc.ShebaNo, Acc.OwnerName,
    Acc.AccountNo, Acc.CardNo, Acc.Active, Acc.ADefualt, Sdtl.SubDetailCode, Sdtl.SubDetailName,
	Acc.MeliCode, Acc.Phone, Acc.Mobile, Acc.[Address], Acc.SabtNo, Acc.EqtesadNo, Acc.PostCode
FROM   dbo.Accounts AS Acc INNER JOIN dbo.tblSubDetailGroup AS Sdtl ON Acc.GSubDetailId = Sdtl.GSubDetailID";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsUpdate]
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            ExecuteCommand(cmd);

            // Every column except the key is overwritten, so callers must pass the current values
            // of fields they do not change. An unknown @AccountsId updates nothing and raises no
            // error.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AccountsUpdate]
(
	@AccountsId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@AccountName nvarchar(150),
	@ShebaNo nvarchar(50),
	@OwnerName nvarchar(250),
	@AccountNo nvarchar(50),
	@CardNo nvarchar(50),
	@Active bit,
	@ADefualt bit,
    @MeliCode nvarchar(50),
	@Phone nvarchar(50),
	@Mobile nvarchar(50),
	@Address nvarchar(250),
	@SabtNo nvarchar(50),
	@EqtesadNo nvarchar(50),
	@PostCode nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[Accounts]
SET
	[GSubDetailId] = @GSubDetailId,
	[AccountName] = @AccountName,
	[ShebaNo] = @ShebaNo,
	[OwnerName] = @OwnerName,
	[AccountNo] = @AccountNo,
	[CardNo] = @CardNo,
	[Active] = @Active,
	[ADefualt] = @ADefualt,
    [MeliCode] = @MeliCode,
	[Phone] = @Phone,
	[Mobile] = @Mobile,
	[Address] = @Address,
	[SabtNo] = @SabtNo,
	[EqtesadNo] = @EqtesadNo,
	[PostCode] = @PostCode
WHERE
	[AccountsId] = @AccountsId";
            ExecuteCommand(cmd);

            // Created directly, with no stub and ALTER, so running this again does not change an
            // existing usp_AccountsDelete body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AccountsDelete]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Accounts]
WHERE
	[AccountsId] = @AccountsId";
            ExecuteCommand(cmd);

        }

        /// <summary>
        /// Creates BankTemplate with its id default and five procedures. Each procedure is made by
        /// a plain CREATE, so a procedure that already exists keeps its current body.
        /// </summary>
        private void BankTemplate()
        {

            var cmd = @"CREATE TABLE [dbo].[BankTemplate](
	[BankTemplateId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BtName] [nvarchar](150) NOT NULL,
	[Active] [bit] NOT NULL,
	[BtDefualt] [bit] NOT NULL,
 CONSTRAINT [PK_BankTemplate] PRIMARY KEY CLUSTERED
(
	[BankTemplateId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // Default id for inserts that omit it; usp_BankTemplateInsert sets the id itself.
            cmd = @"ALTER TABLE [dbo].[BankTemplate] ADD  CONSTRAINT [DF_BankTemplate_BankTemplateId]  DEFAULT (newid()) FOR [BankTemplateId]";
            ExecuteCommand(cmd);

            // The id is made with NEWID and returned as the only result row, as in
            // usp_AccountsInsert.
            cmd = @"CREATE PROCEDURE [dbo].[usp_BankTemplateInsert] (
	@BtName nvarchar(150),
	@Active bit,
	@BtDefualt bit
)
AS
SET NOCOUNT ON
DECLARE @BankTemplateId uniqueidentifier
SET @BankTemplateId = NEWID()
INSERT INTO [BankTemplate] (
	[BankTemplateId],
	[BtName],
	[Active],
	[BtDefualt]
) VALUES (
	@BankTemplateId,
	@BtName,
	@Active,
	@BtDefualt
)
SELECT @BankTemplateId AS BankTemplateId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_BankTemplateSelect] (
	@BankTemplateId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[BankTemplateId],
	[BtName],
	[Active],
	[BtDefualt]
FROM
	[BankTemplate]
WHERE
	[BankTemplateId] = @BankTemplateId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_BankTemplateSelectAll] AS
SET NOCOUNT ON
SELECT
	[BankTemplateId],
	[BtName],
	[Active],
	[BtDefualt]
FROM
	[BankTemplate]";
            ExecuteCommand(cmd);

            // Overwrites name and both flags together; an id with no matching row changes nothing.
            cmd = @"CREATE PROCEDURE [dbo].[usp_BankTemplateUpdate] (
	@BankTemplateId uniqueidentifier,
	@BtName nvarchar(150),
	@Active bit,
	@BtDefualt bit
)
AS
SET NOCOUNT ON
UPDATE
	[BankTemplate]
SET
	[BtName] = @BtName,
	[Active] = @Active,
	[BtDefualt] = @BtDefualt
WHERE
	[BankTemplateId] = @BankTemplateId";
            ExecuteCommand(cmd);

            cmd = @"CREATE PROCEDURE [dbo].[usp_BankTemplateDelete] (
	@BankTemplateId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BankTemplate]
WHERE
	[BankTemplateId] = @BankTemplateId";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates three tables linked by GMainSanadID. tblEdgham holds a date and GuCode,
        /// tblEdghamSanad holds document-level columns, and tblEdghamSanadrad holds row-level
        /// amounts and keys.
        /// </summary>
        private void tblEdghamSanad()
        {
            // This table has no primary key, so it allows several rows with the same GMainSanadID.
            var cmd = @"CREATE TABLE [dbo].tblEdgham (
	                            [GMainSanadID] [uniqueidentifier] NOT NULL,
	                            [EdghamDate] DateTime,
	                            [GuCode] nvarchar(50)
                            ) ON [PRIMARY] ";
            ExecuteCommand(cmd);

            // The primary key is GSanadID, not GMainSanadID, so many documents can share one
            // GMainSanadID. The date columns are char(10) text, and SanadTime holds five
            // characters.
            cmd = @"CREATE TABLE [dbo].tblEdghamSanad(
	                        [GMainSanadID] [uniqueidentifier] NOT NULL,
	                        [SanadID] [int] NOT NULL,
	                        [SanadNo] [char](10) NOT NULL,
	                        [SanadDate] [char](10) NOT NULL,
	                        [SanadDesc] [nvarchar](1000) NULL,
	                        [OperKind] [tinyint] NOT NULL,
	                        [OperID] [int] NULL,
	                        [Status] [char](1) NULL,
	                        [CreatedDate] [char](10) NULL,
	                        [LastUpdatedDate] [char](10) NULL,
	                        [OkDate] [char](10) NULL,
	                        [FinancialYear] [int] NULL,
	                        [CompanyYearID] [int] NULL,
	                        [ZamimeCount] [nvarchar](50) NULL,
	                        [GOperID] [uniqueidentifier] NULL,
	                        [GSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	                        [GCompanyID] [uniqueidentifier] NULL,
	                        [CreatedBy] [uniqueidentifier] NULL,
	                        [LastUpdatedBy] [uniqueidentifier] NULL,
	                        [OkBy] [uniqueidentifier] NULL,
	                        [SanadMosalsal] [int] NOT NULL,
	                        [SanadNote1] [nvarchar](500) NULL,
	                        [SanadNote2] [nvarchar](500) NULL,
	                        [SanadNote3] [nvarchar](500) NULL,
	                        [DeletedBy] [uniqueidentifier] NULL,
	                        [DeletedDate] [nvarchar](10) NULL,
	                        [SanadTime] [nvarchar](5) NOT NULL,
                         CONSTRAINT [PK_tblEdghamSanad] PRIMARY KEY CLUSTERED
                        (
	                        [GSanadID] ASC
                        ) ON [PRIMARY]
                        ) ON [PRIMARY] ";
            ExecuteCommand(cmd);


            // Keyed by GSanadradID, with GSanadID and GMainSanadID linking each row back to its
            // document. Debit and Credit are numeric(18, 0), so they hold whole amounts only.
            cmd = @"CREATE TABLE [dbo].[tblEdghamSanadrad](
	                        [GMainSanadID] [uniqueidentifier] NOT NULL,
	                        [SanadradID] [int] NOT NULL,
	                        [Debit] [numeric](18, 0) NOT NULL,
	                        [Credit] [numeric](18, 0) NOT NULL,
	                        [AccKind] [tinyint] NOT NULL,
	                        [SerialId] [int] NULL,
	                        [Description] [nvarchar](500) NULL,
	                        [CurrencyPrice] [money] NOT NULL,
	                        [CurrencyRate] [money] NOT NULL,
	                        [GSanadradID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	                        [GCompanyID] [uniqueidentifier] NULL,
	                        [GGSanadradID] [uniqueidentifier] NOT NULL,
	                        [GAccID] [uniqueidentifier] NULL,
	                        [GSanadID] [uniqueidentifier] NULL,
	                        [GSubDetailID] [uniqueidentifier] NULL,
	                        [GSubDetailID5] [uniqueidentifier] NULL,
	                        [GSubDetailID6] [uniqueidentifier] NULL,
	                        [GCurrencyTypeID] [uniqueidentifier] NULL,
	                        [GSerialId] [uniqueidentifier] NULL,
	                        [GSubDetailIDVAT] [uniqueidentifier] NULL,
	                        [MashmolKind] [int] NULL,
	                        [VATKind] [int] NULL,
	                        [CreatedBy] [uniqueidentifier] NULL,
	                        [CreatedDate] [datetime] NULL,
                         CONSTRAINT [PK_tblEdghamSanadrad] PRIMARY KEY CLUSTERED
                        (
	                        [GSanadradID] ASC
                        ) ON [PRIMARY]
                        ) ON [PRIMARY] ";
            ExecuteCommand(cmd);

        }

        /// <summary>
        /// Adds named templates for grid properties: creates FormPropertyTemplates, adds template
        /// and form columns to FormGridExProperties, and joins the two in
        /// View_FormGridExProperties.
        /// </summary>
        private void PropertiesGridEx()
        {
            var cmd = @"CREATE TABLE [dbo].[FormPropertyTemplates](
	[TemplateID] [uniqueidentifier] NOT NULL,
	[TemplateName] [nvarchar](150) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[NameSpaceName] [nvarchar](50) NOT NULL,
	[FormName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_Templates] PRIMARY KEY CLUSTERED
(
	[TemplateID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[FormPropertyTemplates] ADD [IsDefualt] bit NULL";
            ExecuteCommand(cmd);

            // These columns tie each grid property row to a template and form; rows already in the
            // table get no value in them from these statements.
            cmd = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [TemplateID] [uniqueidentifier]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [GuCode] [uniqueidentifier]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [NameSpaceName] nvarchar(50)";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [FormName] nvarchar(50)";
            ExecuteCommand(cmd);

            cmd = @"Create View [View_FormGridExProperties] AS SELECT 1 AS Id ";
            ExecuteCommand(cmd);

            // The inner join on TemplateID leaves out grid property rows with no TemplateID, or
            // with one that is not present in FormPropertyTemplates.
            cmd = @"ALTER VIEW [dbo].[View_FormGridExProperties]
AS
SELECT  dbo.FormPropertyTemplates.TemplateID, dbo.FormPropertyTemplates.TemplateName, dbo.FormPropertyTemplates.GuCode, dbo.FormPropertyTemplates.NameSpaceName, dbo.FormPropertyTemplates.FormName,
    dbo.FormGridExProperties.GridExName, dbo.FormGridExProperties.ColumnName, dbo.FormGridExProperties.ColumnWidth, dbo.FormGridExProperties.ColumnVisible, dbo.FormGridExProperties.ColumnPosition,
    dbo.FormGridExProperties.ColumnText, dbo.FormGridExProperties.GFormGridExPropertiesID, FormPropertyTemplates.IsDefualt
FROM dbo.FormPropertyTemplates INNER JOIN dbo.FormGridExProperties ON dbo.FormPropertyTemplates.TemplateID = dbo.FormGridExProperties.TemplateID ";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates CloseAccSanadNo, which holds two optional document ids per year and month. The
        /// table has no key, so it does not reject duplicate year-month rows.
        /// </summary>
        private void CreateCloseAccSanadNo()
        {
            var cmd = @"CREATE TABLE [dbo].[CloseAccSanadNo](
	                                [AccYear] [int] NOT NULL,
	                                [AccMonth] [int] NOT NULL,
	                                [GSanadIDTemp] [uniqueidentifier] NULL,
	                                [GSanadIDOk] [uniqueidentifier] NULL
                                ) ON [PRIMARY]";
            ExecuteCommand(cmd);
        }
    }
}
