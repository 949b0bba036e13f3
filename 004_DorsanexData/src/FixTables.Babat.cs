/*
 * Builds the SQL Server schema for the Babat entities (tables, default constraints, foreign keys,
 * views and stored procedures) by passing one T-SQL batch at a time to ExecuteCommand. Each method
 * creates one table and the objects built on it, reusing a single sql variable and running its
 * statements in a fixed order, so defaults and keys follow their table and each ALTER follows the
 * CREATE it changes. The methods depend on each other's tables: Babat's foreign key needs
 * BabatGroup, UserToBabat's needs Babat, and the views join Babat and BabatGroup, so those tables
 * must exist first. Every insert procedure generates its key with NEWID() and returns it as a
 * one-row result.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the link from a Babat and a form to an account plus three optional detail slots
        /// (4, 5 and 6), then its view and its insert and update procedures.
        /// </summary>
        private void BabatCoding()
        {
            // No foreign keys are declared on this table, so GBabatID, GFormsID, GAccID and the
            // sub-detail ids are not checked against their tables; only the view's joins relate
            // them.
            var sql = @"CREATE TABLE [dbo].[BabatCoding](
	[GBabatCodingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBabatID] [uniqueidentifier] NULL,
	[GFormsID] [uniqueidentifier] NULL,
	[StartDate] [nvarchar](10) NULL,
	[GAccID] [uniqueidentifier] NULL,
	[Tafzil4] [int] NULL,
	[Tafzil5] [int] NULL,
	[Tafzil6] [int] NULL,
	[GSubDetailID4] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BabatCoding] PRIMARY KEY CLUSTERED
(
	[GBabatCodingID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The newid() default only fills GBabatCodingID when an INSERT leaves that column out;
            // the insert procedure below supplies its own NEWID() value instead.
            sql = @"ALTER TABLE [dbo].[BabatCoding] ADD  CONSTRAINT [DF_BabatCoding_GBabatCodingID]  DEFAULT (newid()) FOR [GBabatCodingID]";
            ExecuteCommand(sql);

            // A minimal view is created first because ALTER VIEW fails on a view that does not
            // exist; the next batch replaces this SELECT * definition with the joined one.
            sql = @"CREATE VIEW dbo.View_BabatCoding
AS
SELECT * FROM [dbo].[BabatCoding]";
            ExecuteCommand(sql);

            // Unlike stored procedures, a view is bound to its tables when created, so Babat,
            // BabatGroup, Forms, tblCoding, BabatCodingTafzil and tblSubDetailGroup must already
            // exist. Rows without a matching Babat, BabatGroup or form drop out of the inner
            // joins; the account, detail types and sub-details are left joins, so unset slots show
            // null names. BabatCodingTafzil and tblSubDetailGroup are each joined three times
            // under separate aliases, one per slot, so slot 5 gets its own TafzilTypeName5,
            // SubDetailCode5 and SubDetailName5 columns.
            sql = @"ALTER VIEW dbo.View_BabatCoding
AS
SELECT BC.GBabatCodingID, BC.GBabatID, Bb.GBabatGroupID, Bg.BGCode, Bg.BGName, Bb.BabatCode, Bb.BabatName, Bb.IsActiv, BC.GFormsID, Fm.FormCode, Fm.FormName, BC.StartDate,
    BC.GAccID, Cd.AccCode, Cd.AccName, BC.Tafzil4, Bct4.TafzilTypeName AS TafzilTypeName4, BC.Tafzil5, Bct5.TafzilTypeName AS TafzilTypeName5, BC.Tafzil6,
    Bct6.TafzilTypeName AS TafzilTypeName6, BC.GSubDetailID4, Sdtl4.SubDetailCode AS SubDetailCode4, Sdtl4.SubDetailName AS SubDetailName4, BC.GSubDetailID5,
    Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, BC.GSubDetailID6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM dbo.BabatCoding AS BC INNER JOIN
    dbo.Babat AS Bb ON BC.GBabatID = Bb.GBabatID INNER JOIN
    dbo.BabatGroup AS Bg ON Bb.GBabatGroupID = Bg.GBabatGroupID INNER JOIN
    dbo.Forms AS Fm ON BC.GFormsID = Fm.GFormsID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON BC.GAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.BabatCodingTafzil AS Bct4 ON BC.Tafzil4 = Bct4.TafzilTypeCode LEFT OUTER JOIN
    dbo.BabatCodingTafzil AS Bct5 ON BC.Tafzil5 = Bct5.TafzilTypeCode LEFT OUTER JOIN
    dbo.BabatCodingTafzil AS Bct6 ON BC.Tafzil6 = Bct6.TafzilTypeCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON BC.GSubDetailID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON BC.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON BC.GSubDetailID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(sql);

            // The new key is made with NEWID() inside the procedure and returned by the closing
            // SELECT, so the caller reads GBabatCodingID from the result set rather than from an
            // output parameter.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatCodingInsert]
(
	@GBabatID uniqueidentifier,
	@GFormsID uniqueidentifier,
	@StartDate nvarchar(10),
	@GAccID uniqueidentifier,
	@Tafzil4 int,
	@Tafzil5 int,
	@Tafzil6 int,
	@GSubDetailID4 uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier
)
AS
DECLARE @GBabatCodingID uniqueidentifier
SET @GBabatCodingID = NEWID()
INSERT INTO [dbo].[BabatCoding]
(
	[GBabatCodingID],
	[GBabatID],
	[GFormsID],
	[StartDate],
	[GAccID],
	[Tafzil4],
	[Tafzil5],
	[Tafzil6],
	[GSubDetailID4],
	[GSubDetailID5],
	[GSubDetailID6]
)
VALUES
(
	@GBabatCodingID,
	@GBabatID,
	@GFormsID,
	@StartDate,
	@GAccID,
	@Tafzil4,
	@Tafzil5,
	@Tafzil6,
	@GSubDetailID4,
	@GSubDetailID5,
	@GSubDetailID6
)
SELECT @GBabatCodingID AS GBabatCodingID";
            ExecuteCommand(sql);

            // Every column except the key is overwritten, so a caller changing one field must pass
            // the current values of all the others; an unknown GBabatCodingID updates no rows and
            // raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatCodingUpdate]
(
	@GBabatCodingID uniqueidentifier,
	@GBabatID uniqueidentifier,
	@GFormsID uniqueidentifier,
	@StartDate nvarchar(10),
	@GAccID uniqueidentifier,
	@Tafzil4 int,
	@Tafzil5 int,
	@Tafzil6 int,
	@GSubDetailID4 uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier
)
AS
UPDATE [dbo].[BabatCoding] SET
	[GBabatID] = @GBabatID,
	[GFormsID] = @GFormsID,
	[StartDate] = @StartDate,
	[GAccID] = @GAccID,
	[Tafzil4] = @Tafzil4,
	[Tafzil5] = @Tafzil5,
	[Tafzil6] = @Tafzil6,
	[GSubDetailID4] = @GSubDetailID4,
	[GSubDetailID5] = @GSubDetailID5,
	[GSubDetailID6] = @GSubDetailID6
WHERE [GBabatCodingID] = @GBabatCodingID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the table that pairs forms with Babat records, with insert, select, select-all
        /// and delete procedures and a view that adds Babat and group details.
        /// </summary>
        private void FormsToBabat()
        {
            // Nothing here constrains GFormsID or GBabatID, so the same form and Babat pair can be
            // stored more than once, each time under a new GFormsToBabatID.
            var sql = @"CREATE TABLE [dbo].[FormsToBabat](
	[GFormsToBabatID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GFormsID] [uniqueidentifier] NULL,
	[GBabatID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_FormsToBabat] PRIMARY KEY CLUSTERED
(
	[GFormsToBabatID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]
";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[FormsToBabat] ADD  CONSTRAINT [DF_FormsToBabat_GFormsToBabatID]  DEFAULT (newid()) FOR [GFormsToBabatID]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_FormsToBabatInsert] (
	@GFormsID uniqueidentifier,
	@GBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GFormsToBabatID uniqueidentifier
SET @GFormsToBabatID = NEWID()
INSERT INTO [FormsToBabat] (
	[GFormsToBabatID],
	[GFormsID],
	[GBabatID]
) VALUES (
	@GFormsToBabatID,
	@GFormsID,
	@GBabatID
)
SELECT @GFormsToBabatID AS GFormsToBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_FormsToBabatSelect] (
	@GFormsToBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GFormsToBabatID],
	[GFormsID],
	[GBabatID]
FROM
	[FormsToBabat]
WHERE
	[GFormsToBabatID] = @GFormsToBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_FormsToBabatSelectAll] AS
SET NOCOUNT ON
SELECT
	[GFormsToBabatID],
	[GFormsID],
	[GBabatID]
FROM
	[FormsToBabat]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_FormsToBabatDelete] (
	@GFormsToBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FormsToBabat]
WHERE
	[GFormsToBabatID] = @GFormsToBabatID";
            ExecuteCommand(sql);

            // Because of the inner joins, a link whose Babat is missing or whose Babat has no
            // matching BabatGroup is absent from this view though it stays in FormsToBabat; BGName
            // is renamed BabatGroupName.
            sql = @"CREATE VIEW [dbo].[View_FormsToBabat]
AS
SELECT ftb.GFormsToBabatID, ftb.GFormsID, ftb.GBabatID, dbo.Babat.GBabatGroupID, dbo.Babat.BabatCode, dbo.Babat.BabatName, dbo.BabatGroup.BGCode, dbo.BabatGroup.BGName AS BabatGroupName
FROM   dbo.FormsToBabat AS ftb INNER JOIN dbo.Babat ON ftb.GBabatID = dbo.Babat.GBabatID INNER JOIN
	dbo.BabatGroup ON dbo.Babat.GBabatGroupID = dbo.BabatGroup.GBabatGroupID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the Babat table with its audit columns, a foreign key to BabatGroup, the five
        /// CRUD procedures and the View_Babat view.
        /// </summary>
        private void Babat() 
        {
            // CreatedDate and LastUpdatedDate are stored as text of at most 10 characters; nothing
            // in this schema checks their form.
            var sql = @"CREATE TABLE [dbo].[Babat](
	[GBabatID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBabatGroupID] [uniqueidentifier] NULL,
	[BabatCode] [nvarchar](20) NULL,
	[BabatName] [nvarchar](100) NULL,
	[IsActiv] [bit] NULL,
	[CreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_Babat] PRIMARY KEY CLUSTERED
(
	[GBabatID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[Babat] ADD  CONSTRAINT [DF_Babat_GBabatID]  DEFAULT (newid()) FOR [GBabatID]";
            ExecuteCommand(sql);

            // The key references BabatGroup, so BabatGroup() must have created that table before
            // this batch runs; NO ACTION means a group cannot be deleted or have its key changed
            // while any Babat row points to it.
            sql = @"ALTER TABLE dbo.Babat ADD CONSTRAINT
	FK_Babat_BabatGroup FOREIGN KEY
	(
	GBabatGroupID
	) REFERENCES dbo.BabatGroup
	(
	GBabatGroupID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION ";
            ExecuteCommand(sql);

            // Audit values are not filled by the database: the caller passes CreatedBy,
            // CreatedDate, LastUpdatedBy and LastUpdatedDate explicitly.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatInsert] (
	@GBabatGroupID uniqueidentifier,
	@BabatCode nvarchar(20),
	@BabatName nvarchar(100),
	@IsActiv bit,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @GBabatID uniqueidentifier
SET @GBabatID = NEWID()
INSERT INTO [Babat] (
	[GBabatID],
	[GBabatGroupID],
	[BabatCode],
	[BabatName],
	[IsActiv],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
) VALUES (
	@GBabatID,
	@GBabatGroupID,
	@BabatCode,
	@BabatName,
	@IsActiv,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate
)
SELECT @GBabatID AS GBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_BabatSelect] (
	@GBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GBabatID],
	[GBabatGroupID],
	[BabatCode],
	[BabatName],
	[IsActiv],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
FROM
	[Babat]
WHERE
	[GBabatID] = @GBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_BabatSelectAll] AS
SET NOCOUNT ON
SELECT
	[GBabatID],
	[GBabatGroupID],
	[BabatCode],
	[BabatName],
	[IsActiv],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
FROM
	[Babat]";
            ExecuteCommand(sql);

            // CreatedBy and CreatedDate are overwritten along with every other column, so callers
            // must send the original creation values back to keep them.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatUpdate] (
	@GBabatID uniqueidentifier,
	@GBabatGroupID uniqueidentifier,
	@BabatCode nvarchar(20),
	@BabatName nvarchar(100),
	@IsActiv bit,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[Babat]
SET
	[GBabatGroupID] = @GBabatGroupID,
	[BabatCode] = @BabatCode,
	[BabatName] = @BabatName,
	[IsActiv] = @IsActiv,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GBabatID] = @GBabatID";
            ExecuteCommand(sql);

            // With the NO ACTION keys on UserToBabat, deleting a Babat that still has user links
            // fails until those UserToBabat rows are removed.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatDelete] (
	@GBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Babat]
WHERE
	[GBabatID] = @GBabatID";
            ExecuteCommand(sql);

            // The inner join means a Babat whose GBabatGroupID is null or unmatched does not
            // appear in this view.
            sql = @"CREATE VIEW [dbo].[View_Babat]
AS
SELECT  dbo.Babat.*, dbo.BabatGroup.BGName, dbo.BabatGroup.BGCode
FROM    dbo.BabatGroup INNER JOIN dbo.Babat ON dbo.BabatGroup.GBabatGroupID = dbo.Babat.GBabatGroupID";
            ExecuteCommand(sql);

            // The creator and the last updater use left joins, so Babat rows with a null or
            // unknown user remain and the name is null.
            sql = @"ALTER VIEW [dbo].[View_Babat]
AS
SELECT Bb.*, BG.BGName, BG.BGCode, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM   dbo.BabatGroup AS BG INNER JOIN dbo.Babat AS Bb ON BG.GBabatGroupID = Bb.GBabatGroupID LEFT OUTER JOIN
	TUA_User AS Cr ON Bb.CreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON Bb.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the table that links users, by GuCode, to Babat records, removes the
        /// UserToBabatGroup table, and creates the procedures for these links.
        /// </summary>
        private void UserToBabat() 
        {
            var sql = @"CREATE TABLE [dbo].[UserToBabat](
	[GUserToBabatID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBabatID] [uniqueidentifier] NULL,
	[GuCode] [nvarchar](150) NULL,
 CONSTRAINT [PK_UserToBabat] PRIMARY KEY CLUSTERED
(
	[GUserToBabatID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[UserToBabat] ADD  CONSTRAINT [DF_UserToBabat_GUserToBabatID]  DEFAULT (newid()) FOR [GUserToBabatID]";
            ExecuteCommand(sql);

            // This key needs the Babat table from Babat() to exist already, and it blocks deleting
            // a Babat while links to it remain.
            sql = @"ALTER TABLE dbo.UserToBabat ADD CONSTRAINT
	FK_UserToBabat_Babat FOREIGN KEY
	(
	GBabatID
	) REFERENCES dbo.Babat
	(
	GBabatID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION";
            ExecuteCommand(sql);

            // A plain DROP TABLE raises an error when UserToBabatGroup does not exist; what
            // follows that error depends on ExecuteCommand.
            sql = @"DROP TABLE [dbo].[UserToBabatGroup]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatInsert] (
	@GBabatID uniqueidentifier,
	@GuCode nvarchar(150)
)
AS
SET NOCOUNT ON
DECLARE @GUserToBabatID uniqueidentifier
SET @GUserToBabatID = NEWID()
INSERT INTO [UserToBabat] (
	[GUserToBabatID],
	[GBabatID],
	[GuCode]
) VALUES (
	@GUserToBabatID,
	@GBabatID,
	@GuCode
)
SELECT @GUserToBabatID AS GUserToBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatSelect] (
	@GUserToBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM [UserToBabat]
WHERE [GUserToBabatID] = @GUserToBabatID";
            ExecuteCommand(sql);

            // This parameterless version is replaced by the ALTER in the next batch, which changes
            // its signature.
            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatSelectAll] AS
SET NOCOUNT ON
SELECT *
FROM [UserToBabat]";
            ExecuteCommand(sql);

            // After the ALTER, callers must pass @GBabatID and get only that Babat's users; the
            // inner join to TUA_User leaves out links whose GuCode matches no user, and uName and
            // uTitle are added to each row.
            sql = @"ALTER PROCEDURE [dbo].[usp_UserToBabatSelectAll]
(
    @GBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.UserToBabat.GUserToBabatID, dbo.UserToBabat.GBabatID, dbo.UserToBabat.GuCode, dbo.TUA_User.uName, dbo.TUA_User.uTitle
FROM   dbo.UserToBabat INNER JOIN dbo.TUA_User ON dbo.UserToBabat.GuCode = dbo.TUA_User.GuCode
WHERE GBabatID = @GBabatID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatDelete] (
	@GUserToBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[UserToBabat]
WHERE
	[GUserToBabatID] = @GUserToBabatID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the BabatGroup table that Babat rows point to, with its default key and the five
        /// CRUD procedures.
        /// </summary>
        private void BabatGroup() 
        {
            var sql = @"CREATE TABLE [dbo].[BabatGroup](
	[GBabatGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BGCode] [nvarchar](20) NULL,
	[BGName] [nvarchar](100) NULL,
 CONSTRAINT [PK_BabatGroup] PRIMARY KEY CLUSTERED
(
	[GBabatGroupID] ASC
) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[BabatGroup] ADD  CONSTRAINT [DF_BabatGroup_GBabatGroupID]  DEFAULT (newid()) FOR [GBabatGroupID]";
            ExecuteCommand(sql);

            // The code parameter is declared as nvarchar(20), the width of the BGCode column.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupInsert] (
	@BGCode nvarchar(20),
	@BGName nvarchar(100)
)
AS
SET NOCOUNT ON
DECLARE @GBabatGroupID uniqueidentifier
SET @GBabatGroupID = NEWID()
INSERT INTO [BabatGroup] (
	[GBabatGroupID],
	[BGCode],
	[BGName]
) VALUES (
	@GBabatGroupID,
	@BGCode,
	@BGName
)
SELECT @GBabatGroupID AS GBabatGroupID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupSelect] (
	@GBabatGroupID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GBabatGroupID],
	[BGCode],
	[BGName]
FROM
	[BabatGroup]
WHERE
	[GBabatGroupID] = @GBabatGroupID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupSelectAll] AS
SET NOCOUNT ON
SELECT
	[GBabatGroupID],
	[BGCode],
	[BGName]
FROM
	[BabatGroup]";
            ExecuteCommand(sql);

            // BGCode is not declared unique, so nothing stops two groups from sharing a code after
            // an update.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupUpdate] (
	@GBabatGroupID uniqueidentifier,
	@BGCode nvarchar(20),
	@BGName nvarchar(100)
)
AS
SET NOCOUNT ON
UPDATE
	[BabatGroup]
SET
	[BGCode] = @BGCode,
	[BGName] = @BGName
WHERE
	[GBabatGroupID] = @GBabatGroupID";
            ExecuteCommand(sql);

            // The FK_Babat_BabatGroup key makes this delete fail while any Babat row still
            // references the group.
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupDelete] (
	@GBabatGroupID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BabatGroup]
WHERE
	[GBabatGroupID] = @GBabatGroupID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the ReportGroupType lookup table and fills it with its fixed rows.
        /// </summary>
        private void ReportGroupType() 
        {
            // The code column has no default and is the primary key, so each row's code is
            // supplied explicitly and must be unique.
            var sql = @"CREATE TABLE [dbo].[ReportGroupType](
	[ReportGroupTypeCode] [int] NOT NULL,
	[ReportGroupTypeName] [nvarchar](100) NULL,
 CONSTRAINT [PK_ReportGroupType] PRIMARY KEY CLUSTERED
(
	[ReportGroupTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Seven rows are inserted with codes 1 through 7 in one batch; because of the primary
            // key, running this batch again against a filled table fails with duplicate-key
            // errors.
            sql = @"INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (1, N'فروش/درآمد دوره')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (2, N'هزینه های انجام شده')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (3, N'دریافتی ها')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (4, N'مطالبات')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (5, N'عملیات تنخواه گردان')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (6, N'عملیات بانک')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (7, N'مانده نقدینگی')";
            ExecuteCommand(sql);
        }
    }
}
