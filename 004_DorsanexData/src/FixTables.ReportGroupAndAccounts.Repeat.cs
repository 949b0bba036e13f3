/*
 * Updates the database schema through a series of private steps on the partial FixTables class.
 * Each step builds one DDL or procedure script at a time and passes it to ExecuteCommand, in a
 * fixed order. Within a step, objects are created before anything that refers to them: columns
 * before the view that selects them, and tables before their default constraints. Views and
 * procedures are first created as a one-line stub and then given their real body with ALTER, so
 * the final definition always arrives through an ALTER statement.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the report-group columns and builds the reporting objects on top of them. The view
        /// and the procedure read the GSubDetailID, GSubDetailID5, GSubDetailID6 and F/P
        /// debit/credit columns, so the ALTER TABLE statements must run first.
        /// </summary>
        private void ReportGroup()
        {
            string sql = "ALTER TABLE ReportGroupDetail ADD [GSubDetailID] [uniqueidentifier] NULL";
            this.ExecuteCommand(sql);
            sql = "ALTER TABLE ReportGroupDetail ADD [GSubDetailID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(sql); 
            sql = "ALTER TABLE ReportGroupDetail ADD [GSubDetailID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(sql);           
            // The four flags default to 1, so existing rows and inserts that omit them count both
            // debit and credit in both the opening and the period figures.
            sql = @"ALTER TABLE dbo.ReportGroupDetail ADD
	FDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_FDebit DEFAULT 1,
	FCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_FCredit DEFAULT 1,
	PDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_PDebit DEFAULT 1,
	PCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetail_PCredit DEFAULT 1";
            this.ExecuteCommand(sql);
            // The stub only guarantees that the view exists; the ALTER VIEW below sets its real
            // definition.
            sql = @"CREATE VIEW View_ReportGroupDetail AS SELECT 1 AS Id";
            this.ExecuteCommand(sql);
            // Every detail row needs a matching tblCoding account because of the inner join. The
            // three sub-detail lookups are left joins, so a NULL or unmatched sub-detail id yields
            // NULL code and name instead of dropping the row.
            sql = @"ALTER VIEW [dbo].[View_ReportGroupDetail]
AS
SELECT Cd.AccCode, Cd.AccName, Rgd.ReportGroupDetailID, Rgd.DebitKind, Rgd.GReportGroupID, Rgd.GAccID, Rgd.GReportGroupDetailID, Rgd.GCompanyID,
	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl6.SubDetailName AS SubDetailName6, Rgd.GSubDetailID, Rgd.GSubDetailID5, Rgd.GSubDetailID6, [FDebit], [FCredit], [PDebit], [PCredit]
FROM dbo.ReportGroupDetail AS Rgd INNER JOIN
    dbo.tblCoding AS Cd ON Rgd.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = Rgd.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Sdtl5.GSubDetailID = Rgd.GSubDetailID5 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = Rgd.GSubDetailID6";
            this.ExecuteCommand(sql);
            // ReportGroupDetailForReport holds the group-detail rows the balance procedure reads.
            // Those rows are filtered by GuCode, so one set of rows can be kept per caller-chosen
            // code.
            sql = @"CREATE TABLE [dbo].[ReportGroupDetailForReport] (
    [GReportGroupID][uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL) ";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.ReportGroupDetailForReport ADD GuCode uniqueidentifier NULL";
            this.ExecuteCommand(sql);
            // These flags carry the same meaning as those on ReportGroupDetail, but the procedure
            // reads them from this table only.
            sql = @"ALTER TABLE dbo.ReportGroupDetailForReport ADD
	FDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_FDebit DEFAULT 1,
	FCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_FCredit DEFAULT 1,
	PDebit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_PDebit DEFAULT 1,
	PCredit bit NOT NULL CONSTRAINT DF_ReportGroupDetailForReport_PCredit DEFAULT 1";
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_ReportGroupDetailResult]
AS
SELECT 1 AS ID";
            this.ExecuteCommand(sql);
            // Returns one row per report group, with an opening balance, the period movement and a
            // closing figure. The inner UNION ALL produces opening amounts in its first half and
            // period amounts in its second, with the other pair zeroed, and the outer query sums
            // them per group. Each branch joins every filter row for @GuCode with every voucher
            // line of @FinancialYear, so a voucher line that matches rows of two groups is counted
            // in each.
            sql = @"ALTER PROCEDURE [dbo].[usp_ReportGroupDetailResult]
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
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the Accounts table and its insert, select, update and delete procedures. Every
        /// select procedure inner-joins tblSubDetailGroup, so an account whose GSubDetailId has no
        /// matching group row is stored but never returned.
        /// </summary>
        private void Accounts()
        {
            string sql = @"CREATE TABLE [dbo].[Accounts]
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
            this.ExecuteCommand(sql);
            // These defaults apply only when an insert omits the column; usp_AccountsInsert always
            // supplies its own id and Active value.
            sql = @"ALTER TABLE [dbo].[Accounts] ADD  CONSTRAINT [DF_Accounts_AccountsId]  DEFAULT (newid()) FOR [AccountsId]
ALTER TABLE [dbo].[Accounts] ADD  CONSTRAINT [DF_Accounts_Active]  DEFAULT ((1)) FOR [Active]";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[Accounts] ADD [OwnerName] [nvarchar](250) NULL";
            this.ExecuteCommand(sql);
            // The added columns are nullable, so rows that existed before this step read NULL for
            // them.
            sql = @"ALTER TABLE dbo.Accounts ADD
	MeliCode nvarchar(50) NULL,
	Phone nvarchar(50) NULL,
	Mobile nvarchar(50) NULL,
	Address nvarchar(250) NULL,
	SabtNo nvarchar(50) NULL,
	EqtesadNo nvarchar(50) NULL,
	PostCode nvarchar(50) NULL";
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsInsert]
AS
SELECT * FROM [Accounts]";
            this.ExecuteCommand(sql);
            // The new key comes from NEWID() inside the procedure, not from the caller. It is
            // returned as a one-column result set named AccountsId; SET NOCOUNT ON keeps row-count
            // messages out of that output.
            sql = @"ALTER PROCEDURE [dbo].[usp_AccountsInsert]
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsSelect]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            this.ExecuteCommand(sql);
            // Returns at most one row, because AccountsId is the primary key.
            sql = @"ALTER PROCEDURE [dbo].[usp_AccountsSelect]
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsSelectDefualt]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            this.ExecuteCommand(sql);
            // The ALTER replaces the stub's @AccountsId parameter with @GSubDetailId. Nothing here
            // limits ADefualt = 1 to one account per GSubDetailId, so callers can get several rows
            // or none.
            sql = @"ALTER PROCEDURE [dbo].[usp_AccountsSelectDefualt]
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsSelectAll]
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            this.ExecuteCommand(sql);
            sql = @"ALTER PROCEDURE [dbo].[usp_AccountsSelectAll] AS
SET NOCOUNT ON
SELECT Acc.AccountsId, Acc.GSubDetailId, Acc.AccountName, Acc.ShebaNo, Acc.OwnerName,
    Acc.AccountNo, Acc.CardNo, Acc.Active, Acc.ADefualt, Sdtl.SubDetailCode, Sdtl.SubDetailName,
	Acc.MeliCode, Acc.Phone, Acc.Mobile, Acc.[Address], Acc.SabtNo, Acc.EqtesadNo, Acc.PostCode
FROM   dbo.Accounts AS Acc INNER JOIN dbo.tblSubDetailGroup AS Sdtl ON Acc.GSubDetailId = Sdtl.GSubDetailID";
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsUpdate]
AS
SET NOCOUNT ON
SELECT * FROM dbo.Accounts";
            this.ExecuteCommand(sql);
            // Overwrites every column, so the caller must pass the current value of any field it
            // does not mean to change. An unknown @AccountsId updates nothing and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_AccountsUpdate]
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
            this.ExecuteCommand(sql);
            // Deletes by primary key; an id that is not present removes nothing and does not raise
            // an error.
            sql = @"CREATE PROCEDURE [dbo].[usp_AccountsDelete]
(
	@AccountsId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Accounts]
WHERE
	[AccountsId] = @AccountsId";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the BankTemplate table and its CRUD procedures directly with CREATE, with no
        /// stub and ALTER pair. All of them work by BankTemplateId.
        /// </summary>
        private void BankTemplate()
        {
            string sql = @"CREATE TABLE [dbo].[BankTemplate](
	[BankTemplateId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BtName] [nvarchar](150) NOT NULL,
	[Active] [bit] NOT NULL,
	[BtDefualt] [bit] NOT NULL,
 CONSTRAINT [PK_BankTemplate] PRIMARY KEY CLUSTERED
(
	[BankTemplateId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[BankTemplate] ADD  CONSTRAINT [DF_BankTemplate_BankTemplateId]  DEFAULT (newid()) FOR [BankTemplateId]";
            this.ExecuteCommand(sql);
            // As with accounts, the id is generated inside the procedure and returned as a
            // single-column result set. The DF_BankTemplate_BankTemplateId default is bypassed
            // because the value is always given.
            sql = @"CREATE PROCEDURE [dbo].[usp_BankTemplateInsert] (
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_BankTemplateSelect] (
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_BankTemplateSelectAll] AS
SET NOCOUNT ON
SELECT
	[BankTemplateId],
	[BtName],
	[Active],
	[BtDefualt]
FROM
	[BankTemplate]";
            this.ExecuteCommand(sql);
            // Replaces the name and both flags together. Setting BtDefualt on one template does
            // not clear it on others.
            sql = @"CREATE PROCEDURE [dbo].[usp_BankTemplateUpdate] (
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
            this.ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_BankTemplateDelete] (
	@BankTemplateId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BankTemplate]
WHERE
	[BankTemplateId] = @BankTemplateId";
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the storage for merged vouchers. tblEdgham holds one header per merge, and
        /// tblEdghamSanad and tblEdghamSanadrad hold voucher headers and lines tagged with the
        /// GMainSanadID they were merged into.
        /// </summary>
        private void tblEdghamSanad()
        {
            // No key is declared, so duplicate GMainSanadID rows are allowed. GuCode is
            // nvarchar(50) here, unlike the uniqueidentifier GuCode columns elsewhere in this
            // class.
            string sql = @"CREATE TABLE [dbo].tblEdgham (
	                            [GMainSanadID] [uniqueidentifier] NOT NULL,
	                            [EdghamDate] DateTime,
	                            [GuCode] nvarchar(50)
                            ) ON [PRIMARY] ";
            this.ExecuteCommand(sql);
            // GSanadID is the primary key, so a given voucher can be stored only once across all
            // merges.
            sql = @"CREATE TABLE [dbo].tblEdghamSanad(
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
            this.ExecuteCommand(sql);
            // GSanadradID is the key. GSanadID links each line to its header row in
            // tblEdghamSanad, but no foreign key enforces that link.
            sql = @"CREATE TABLE [dbo].[tblEdghamSanadrad](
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
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// Sets up named grid-layout templates per GuCode, namespace and form. Existing
        /// FormGridExProperties rows are linked to a template through the new TemplateID column.
        /// </summary>
        private void PropertiesGridEx()
        {
            string sql = @"CREATE TABLE [dbo].[FormPropertyTemplates](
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
            this.ExecuteCommand(sql);
            // IsDefualt is nullable, so templates saved before this column existed read NULL
            // rather than false.
            sql = @"ALTER TABLE [dbo].[FormPropertyTemplates] ADD [IsDefualt] bit NULL";
            this.ExecuteCommand(sql);
            // The new columns on FormGridExProperties are nullable, so earlier grid-property rows
            // have a NULL TemplateID and stay out of the view below.
            sql = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [TemplateID] [uniqueidentifier]";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [GuCode] [uniqueidentifier]";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [NameSpaceName] nvarchar(50)";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[FormGridExProperties] ADD [FormName] nvarchar(50)";
            this.ExecuteCommand(sql);
            sql = "Create View [View_FormGridExProperties] AS SELECT 1 AS Id ";
            this.ExecuteCommand(sql);
            // The inner join returns only grid settings attached to an existing template, one row
            // per column setting, with the template's name, owner code and IsDefualt flag repeated
            // on each row.
            sql =@"ALTER VIEW [dbo].[View_FormGridExProperties]
AS
SELECT  dbo.FormPropertyTemplates.TemplateID, dbo.FormPropertyTemplates.TemplateName, dbo.FormPropertyTemplates.GuCode, dbo.FormPropertyTemplates.NameSpaceName, dbo.FormPropertyTemplates.FormName,
    dbo.FormGridExProperties.GridExName, dbo.FormGridExProperties.ColumnName, dbo.FormGridExProperties.ColumnWidth, dbo.FormGridExProperties.ColumnVisible, dbo.FormGridExProperties.ColumnPosition,
    dbo.FormGridExProperties.ColumnText, dbo.FormGridExProperties.GFormGridExPropertiesID, FormPropertyTemplates.IsDefualt
FROM dbo.FormPropertyTemplates INNER JOIN dbo.FormGridExProperties ON dbo.FormPropertyTemplates.TemplateID = dbo.FormGridExProperties.TemplateID ";
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the table that records, per year and month, a temporary and a confirmed closing
        /// voucher id. No key is declared, so the same year and month can appear more than once,
        /// and either voucher id may be NULL.
        /// </summary>
        private void CreateCloseAccSanadNo()
        {
            string sql =@"CREATE TABLE [dbo].[CloseAccSanadNo](
	                                [AccYear] [int] NOT NULL,
	                                [AccMonth] [int] NOT NULL,
	                                [GSanadIDTemp] [uniqueidentifier] NULL,
	                                [GSanadIDOk] [uniqueidentifier] NULL
                                ) ON [PRIMARY]";
            this.ExecuteCommand(sql);
        }
    }
}
