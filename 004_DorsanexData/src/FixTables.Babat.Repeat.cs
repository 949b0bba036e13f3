/*
 * Creates the SQL Server objects for Babat items, their groups, their account coding and their
 * form and user links, plus a report group type lookup. Each private method builds T-SQL text in a
 * local string and runs it through ExecuteCommand, usually in the order table, newid() default,
 * foreign key, procedures, views. All shared state lives in the database, so the calls must run in
 * a set order. BabatGroup comes before Babat, and Babat before UserToBabat, because of their
 * foreign keys. The views join several tables, so Babat, BabatGroup and the other tables they name
 * must exist before BabatCoding and FormsToBabat run.
 */
using DORSANEX.CommonLibrary;
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region BabatCoding
        /// <summary>
        /// Builds the coding table that links a Babat item and a form to an account and to up to
        /// three detail slots, numbered 4, 5 and 6. Each slot has a type code (TafzilN) and a
        /// sub-detail id (GSubDetailIDN). The view's ALTER joins Babat, BabatGroup, Forms,
        /// tblCoding, BabatCodingTafzil and tblSubDetailGroup, so all of these must already exist
        /// when this method runs.
        /// </summary>
        private void BabatCoding()
        {
            string sql = @"CREATE TABLE [dbo].[BabatCoding](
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

            // The default only fills the key when a direct INSERT leaves it out; the insert
            // procedure below always supplies its own NEWID().
            sql = @"ALTER TABLE [dbo].[BabatCoding] ADD  CONSTRAINT [DF_BabatCoding_GBabatCodingID]  DEFAULT (newid()) FOR [GBabatCodingID]";
            ExecuteCommand(sql);

            #region View_BabatCoding
            // The view is first created as a plain SELECT * and then replaced by the ALTER below;
            // the ALTER needs the view to exist already, so these two statements must keep this
            // order.
            sql = @"CREATE VIEW dbo.View_BabatCoding
AS
SELECT * FROM [dbo].[BabatCoding]";
            ExecuteCommand(sql);

            // The inner joins to Babat, BabatGroup and Forms drop any coding row whose GBabatID or
            // GFormsID is null or unmatched. Account, detail-type and sub-detail lookups use left
            // joins, so empty slots keep the row and return null names. BabatCodingTafzil and
            // tblSubDetailGroup are each joined three times under slot aliases. For example,
            // Tafzil4 = 2 with Tafzil5 null gives TafzilTypeName4 from the row whose
            // TafzilTypeCode is 2, and a null TafzilTypeName5.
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
            #endregion

            #region [dbo].[usp_BabatCodingInsert]
            // Makes the new key inside the procedure and returns it as a one-row, one-column
            // result, so callers read the generated id from the result set instead of passing one
            // in.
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
            #endregion

            #region [dbo].[usp_BabatCodingUpdate]
            // Overwrites every column of the row matched by GBabatCodingID, so callers must send
            // the existing value for any field they do not mean to change. An id that matches no
            // row updates nothing and raises no error.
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
            #endregion
        }
        #endregion

        #region FormsToBabat
        /// <summary>
        /// Builds the link table that says which Babat items a form offers, one row per form and
        /// item pair. It has no foreign keys and no unique constraint, so nothing at table level
        /// stops a repeated pair.
        /// </summary>
        private void FormsToBabat()
        {
            string sql = @"CREATE TABLE [dbo].[FormsToBabat](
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

            #region [dbo].[usp_FormsToBabatInsert]
            // Like the other insert procedures, it makes the key with NEWID() and returns it in
            // the single result column GFormsToBabatID.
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
            #endregion

            #region [dbo].[usp_FormsToBabatSelect]
            // Returns zero or one row, because GFormsToBabatID is the primary key.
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
            #endregion

            #region [dbo].[usp_FormsToBabatSelectAll]
            sql = @"CREATE PROCEDURE [dbo].[usp_FormsToBabatSelectAll] AS
SET NOCOUNT ON
SELECT
	[GFormsToBabatID],
	[GFormsID],
	[GBabatID]
FROM
	[FormsToBabat]";
            ExecuteCommand(sql);
            #endregion

            #region [dbo].[usp_FormsToBabatDelete]
            // Deletes by link id only; the linked form and Babat rows are left in place.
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
            #endregion

            // Inner joins hide links whose Babat row or that row's group is missing.
            // BabatGroupName is an alias of BGName, so code reading this view uses that name and
            // not BGName.
            sql = @"CREATE VIEW [dbo].[View_FormsToBabat]
AS
SELECT ftb.GFormsToBabatID, ftb.GFormsID, ftb.GBabatID, dbo.Babat.GBabatGroupID, dbo.Babat.BabatCode, dbo.Babat.BabatName, dbo.BabatGroup.BGCode, dbo.BabatGroup.BGName AS BabatGroupName
FROM   dbo.FormsToBabat AS ftb INNER JOIN dbo.Babat ON ftb.GBabatID = dbo.Babat.GBabatID INNER JOIN
	dbo.BabatGroup ON dbo.Babat.GBabatGroupID = dbo.BabatGroup.GBabatGroupID";
            ExecuteCommand(sql);
        }
        #endregion

        #region Babat
        /// <summary>
        /// Builds the Babat item table with creator and updater ids and ten-character date strings,
        /// then its procedures and its view. The foreign key to BabatGroup needs that table to
        /// exist, and the view's ALTER needs TUA_User.
        /// </summary>
        private void Babat()
        {
            string sql = @"CREATE TABLE [dbo].[Babat](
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

            #region FK_Babat_BabatGroup
            // With NO ACTION, deleting or rekeying a BabatGroup fails while any Babat row still
            // points to it. A null GBabatGroupID is still allowed, because the column is nullable.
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
            #endregion

            #region usp_BabatInsert
            // Takes the audit fields from the caller as given; the procedure does not stamp the
            // current user or date itself.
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
            #endregion

            #region usp_BabatSelect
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
            #endregion

            #region usp_BabatSelectAll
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
            #endregion

            #region usp_BabatUpdate
            // Sets CreatedBy and CreatedDate too, so an update must pass back the original
            // creation values or they are replaced.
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
            #endregion

            #region usp_BabatDelete
            // Fails under FK_UserToBabat_Babat while any UserToBabat row still refers to this
            // item, so those links have to be removed first.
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
            #endregion

            #region View_Babat
            // Created in a simple form first so that the ALTER below has a view to replace.
            sql = @"CREATE VIEW [dbo].[View_Babat]
AS
SELECT  dbo.Babat.*, dbo.BabatGroup.BGName, dbo.BabatGroup.BGCode
FROM    dbo.BabatGroup INNER JOIN dbo.Babat ON dbo.BabatGroup.GBabatGroupID = dbo.Babat.GBabatGroupID";
            ExecuteCommand(sql);

            // CreatedBy uses an inner join to TUA_User, so an item whose CreatedBy is null or
            // matches no GuCode is left out of the view. LastUpdatedBy uses a left join, so a null
            // there only gives a null LastUpdatedByName.
            sql = @"ALTER VIEW [dbo].[View_Babat]
AS
SELECT Bb.*, BG.BGName, BG.BGCode, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM   dbo.BabatGroup AS BG INNER JOIN dbo.Babat AS Bb ON BG.GBabatGroupID = Bb.GBabatGroupID INNER JOIN
	TUA_User AS Cr ON Bb.CreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON Bb.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(sql);
            #endregion
        }
        #endregion

        #region UserToBabat
        /// <summary>
        /// Builds the table that grants users access to Babat items by GuCode, then adds its
        /// foreign key to Babat. It then drops UserToBabatGroup and creates the procedures. The
        /// foreign key needs Babat() to have run first.
        /// </summary>
        private void UserToBabat()
        {
            string sql = @"CREATE TABLE [dbo].[UserToBabat](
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

            #region FK_UserToBabat_Babat
            // Only GBabatID is constrained; GuCode is free text with no key to TUA_User, so the
            // select procedure's inner join is what filters out unknown users.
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
            #endregion

            // Drops the group-level user table in the same sequence that creates its item-level
            // replacement above.
            sql = "DROP TABLE [dbo].[UserToBabatGroup]";
            ExecuteCommand(sql);

            #region [dbo].[usp_UserToBabatInsert]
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
            #endregion

            #region [dbo].[usp_UserToBabatSelect]
            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatSelect] (
	@GUserToBabatID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM [UserToBabat]
WHERE [GUserToBabatID] = @GUserToBabatID";
            ExecuteCommand(sql);
            #endregion

            #region [dbo].[usp_UserToBabatSelectAll]
            sql = @"CREATE PROCEDURE [dbo].[usp_UserToBabatSelectAll] AS
SET NOCOUNT ON
SELECT *
FROM [UserToBabat]";
            ExecuteCommand(sql);

            // After this ALTER, SelectAll takes @GBabatID and returns only the users linked to
            // that one item, with uName and uTitle from TUA_User. Links whose GuCode has no
            // matching user are not returned.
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
            #endregion

            #region [dbo].[usp_UserToBabatDelete]
            // Removes a single user link by its own id; the item and the user are not touched.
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
            #endregion
        }
        #endregion

        #region BabatGroup
        /// <summary>
        /// Builds the group table that Babat rows point to, with a short code and a name, along
        /// with its procedures. It has to run before Babat() because of FK_Babat_BabatGroup.
        /// </summary>
        private void BabatGroup()
        {
            string sql = @"CREATE TABLE [dbo].[BabatGroup](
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

            #region [dbo].[usp_BabatGroupInsert]
            // The returned GBabatGroupID is the value to store in Babat.GBabatGroupID for items in
            // this group.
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
            #endregion

            #region [dbo].[usp_BabatGroupSelect]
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
            #endregion

            #region [dbo].[usp_BabatGroupSelectAll]
            sql = @"CREATE PROCEDURE [dbo].[usp_BabatGroupSelectAll] AS
SET NOCOUNT ON
SELECT
	[GBabatGroupID],
	[BGCode],
	[BGName]
FROM
	[BabatGroup]";
            ExecuteCommand(sql);
            #endregion

            #region [dbo].[usp_BabatGroupUpdate]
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
            #endregion

            #region [dbo].[usp_BabatGroupDelete]
            // Under FK_Babat_BabatGroup this delete fails while any Babat row still uses the
            // group.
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
            #endregion

        }
        #endregion

        #region ReportGroupType

        /// <summary>
        /// Builds a small lookup keyed by a fixed int code rather than a GUID, then seeds it. The
        /// code has no identity or default, so every row must supply its own code.
        /// </summary>
        private void ReportGroupType()
        {
            string sql = @"CREATE TABLE [dbo].[ReportGroupType](
	[ReportGroupTypeCode] [int] NOT NULL,
	[ReportGroupTypeName] [nvarchar](100) NULL,
 CONSTRAINT [PK_ReportGroupType] PRIMARY KEY CLUSTERED
(
	[ReportGroupTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Seeds codes 1 to 7 in one batch. If the rows already exist, the primary key rejects
            // code 1 again, so the seed is meant to run once, on a freshly created table.
            sql = @"INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (1, N'فروش/درآمد دوره')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (2, N'هزینه های انجام شده')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (3, N'دریافتی ها')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (4, N'مطالبات')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (5, N'عملیات تنخواه گردان')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (6, N'عملیات بانک')
INSERT INTO [dbo].[ReportGroupType] ([ReportGroupTypeCode], [ReportGroupTypeName]) VALUES (7, N'مانده نقدینگی')";
            ExecuteCommand(sql);
        }

        #endregion
    }
}
