/*
 * Builds and reshapes the SQL Server schema for asset surplus-use records and their detail rows, a
 * ticket table, and CRM activity notes, sending one SQL batch at a time to ExecuteCommand. Each
 * private method is a fixed script whose statements run in the order written, so later ALTERs
 * depend on the columns and objects that earlier statements created or removed. The asset method
 * creates the header table, swaps its datetime columns for ten-character text dates, and adds
 * lookup-key columns. It then defines the view and stored procedures that read and write that
 * table. The other two methods create a table and, for notes, the key default and foreign key.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the surplus-use header and detail tables, then reshapes the header's columns,
        /// then redefines the views and procedures that read and write both tables.
        /// </summary>
        private void AssetsUseSurPlus()
        {
            // Header table keyed by an int identity, with a separate uniqueidentifier row id that
            // the procedures below use as the public key.
            string sql =
                @"CREATE TABLE [dbo].[AssetsUseSurPlus](
	[AssetsUseSurPlusID] [int] IDENTITY(1,1) NOT NULL,
	[AssetsUseSurPlusNo] [nvarchar](50) NOT NULL,
	[AssetsUseSurPlusLetterNo] [nvarchar](50) NOT NULL,
	[DateRegister] [datetime] NOT NULL,
	[DateLetter] [datetime] NOT NULL,
	[GAssetsUseSurPlusID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GcbID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_AssetsUseSurPlus] PRIMARY KEY CLUSTERED
(
	[AssetsUseSurPlusID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Removes cbID, stID and GstID one batch at a time, so each drop runs as its own
            // statement.
            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [cbID] ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [stID] ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [GstID] ";

            this.ExecuteCommand(sql);

            // The two datetime columns are replaced by nvarchar(10) text dates below; the insert
            // and update procedures write their @DateRegister and @DateLetter strings into these
            // new Sh columns.
            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [DateRegister] ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [DateLetter] ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [ShDateRegister] nvarchar(10) null ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [ShDateLetter] nvarchar(10) null ";

            this.ExecuteCommand(sql);

            // GEmpID and GMahalEsteghrarID are added here and dropped together further down, so
            // after the full sequence only GBranchId remains of these three columns.
            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GEmpID] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GMahalEsteghrarID] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GBranchId] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            // A single ALTER drops both columns at once; it must follow the two ADD batches above
            // that created them.
            sql =
                @"ALTER TABLE dbo.AssetsUseSurPlus DROP COLUMN GEmpID, GMahalEsteghrarID ";

            this.ExecuteCommand(sql);

            // Three optional sub-detail keys; the view joins each one separately to
            // tblSubDetailGroup.
            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailId] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailID5] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailID6] uniqueidentifier null ";

            this.ExecuteCommand(sql);

            // A one-column placeholder view, so the ALTER VIEW that follows has an object to alter
            // on a database where the view did not yet exist.
            sql =
                @"CREATE VIEW View_AssetsUseSurPlus AS SELECT 1 AS Id ";

            this.ExecuteCommand(sql);

            // All joins are LEFT OUTER, so a header row still appears when any of its keys is null
            // or unmatched; the matching name and code columns are then null. BranchCode and
            // BranchName are unqualified and come from Branches.
            sql =
                @"ALTER VIEW [dbo].[View_AssetsUseSurPlus]
AS
SELECT Ausp.AssetsUseSurPlusID, Ausp.AssetsUseSurPlusNo, Ausp.AssetsUseSurPlusLetterNo, Ausp.GAssetsUseSurPlusID, Ausp.GCompanyID,
	Ausp.GcbID, Ausp.ShDateRegister, Ausp.ShDateLetter, Ausp.GSubDetailID, Sdtl.SubDetailName, Sdtl.SubDetailCode, Ausp.GBranchId,
	BranchCode, BranchName, VCP.SubDetailName AS CbName, VCP.SubDetailCode AS CbCode, Ausp.GSubDetailID5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl5.SubDetailCode AS SubDetailCode5, Ausp.GSubDetailID6, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6
FROM dbo.AssetsUseSurPlus AS Ausp LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON Ausp.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Ausp.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Ausp.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS VCP ON Ausp.GcbID = VCP.gID LEFT OUTER JOIN
    dbo.Branches AS Br ON Br.GBranchId = Ausp.GBranchId";
            this.ExecuteCommand(sql);

            // Generates the row guid with NEWID() rather than relying on the column default. It
            // returns that guid as a one-row result set, so callers can read the new key.
            // GCompanyID is not set here. GSubDetailID5 and GSubDetailID6 default to NULL when
            // omitted.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusInsert]
(
	@AssetsUseSurPlusNo nvarchar(50),
	@AssetsUseSurPlusLetterNo nvarchar(50),
	@DateRegister nvarchar(10),
	@DateLetter nvarchar(10),
	@GcbID uniqueidentifier,
	@GBranchId uniqueidentifier,
	@GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GAssetsUseSurPlusID uniqueidentifier
SET @GAssetsUseSurPlusID = NEWID()
INSERT INTO [AssetsUseSurPlus] (
	[GAssetsUseSurPlusID],
	[AssetsUseSurPlusNo],
	[AssetsUseSurPlusLetterNo],
	[ShDateRegister],
	[ShDateLetter],
	[GcbID],
	[GBranchId],
	[GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6]
) VALUES (
	@GAssetsUseSurPlusID,
	@AssetsUseSurPlusNo,
	@AssetsUseSurPlusLetterNo,
	@DateRegister,
	@DateLetter,
	@GcbID,
	@GBranchId,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6
)
SELECT @GAssetsUseSurPlusID AS GAssetsUseSurPlusID";
            this.ExecuteCommand(sql);

            // Matches the row by its guid, not the identity column. Every listed column is
            // overwritten, so callers must pass the current values for fields they do not mean to
            // change. The two optional sub-detail keys become NULL if omitted.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusUpdate]
(
	@GAssetsUseSurPlusID uniqueidentifier,
	@AssetsUseSurPlusNo nvarchar(50),
	@AssetsUseSurPlusLetterNo nvarchar(50),
	@DateRegister nvarchar(10),
	@DateLetter nvarchar(10),
	@GcbID uniqueidentifier,
	@GBranchId uniqueidentifier,
	@GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE [AssetsUseSurPlus]
SET
	[AssetsUseSurPlusNo] = @AssetsUseSurPlusNo,
	[AssetsUseSurPlusLetterNo] = @AssetsUseSurPlusLetterNo,
	[ShDateRegister] = @DateRegister,
	[ShDateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GBranchId] = @GBranchId,
	[GSubDetailID] = @GSubDetailID,
	[GSubDetailID5] = @GSubDetailID5,
	[GSubDetailID6] = @GSubDetailID6
WHERE [GAssetsUseSurPlusID] = @GAssetsUseSurPlusID";

            this.ExecuteCommand(sql);

            // Detail rows link to a header through GAssetsUseSurPlusID and to an asset through
            // GChattelsID. Neither link has a foreign key constraint here.
            sql =
                @"CREATE TABLE [dbo].[AssetsUseSurPlusDetail](
	[AssetsUseSurPlusDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GAssetsUseSurPlusDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GAssetsUseSurPlusID] [uniqueidentifier] NULL,
	[GChattelsID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_AssetsUseSurPlusDetail] PRIMARY KEY CLUSTERED
(
	[AssetsUseSurPlusDetailID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Both guid columns are NOT NULL, so these newid() defaults give a value to any insert
            // that leaves them out.
            sql =
                @"ALTER TABLE [dbo].[AssetsUseSurPlus] ADD  CONSTRAINT [DF_AssetsUseSurPlus_GAssetsUseSurPlusID]  DEFAULT (newid()) FOR [GAssetsUseSurPlusID]
                ALTER TABLE [dbo].[AssetsUseSurPlusDetail] ADD  CONSTRAINT [DF_AssetsUseSurPlusDetail_GAssetsUseSurPlusDetailID]  DEFAULT (newid()) FOR [GAssetsUseSurPlusDetailID]";

            this.ExecuteCommand(sql);

            // Same placeholder pattern as the header view, giving the ALTER VIEW below something
            // to alter.
            sql =
                @"CREATE VIEW View_AssetsUseSurPlusDetail AS SELECT 1 AS Id ";

            this.ExecuteCommand(sql);

            // Uses an INNER JOIN, so detail rows whose GChattelsID has no match in ChattelsInfo
            // are left out of this view.
            sql =
                @"ALTER VIEW [dbo].[View_AssetsUseSurPlusDetail]
AS
SELECT dbo.AssetsUseSurPlusDetail.AssetsUseSurPlusDetailID, dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusDetailID, dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusID,
    dbo.AssetsUseSurPlusDetail.GChattelsID, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.Description, dbo.ChattelsInfo.ChattelsNo
FROM  dbo.AssetsUseSurPlusDetail INNER JOIN dbo.ChattelsInfo ON dbo.AssetsUseSurPlusDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID ";
            this.ExecuteCommand(sql);

            // Unlike the detail view, this uses LEFT OUTER JOINs, so detail rows with a missing
            // asset, kind or kala still come back with null name columns. For example, a row whose
            // asset has no GChattelsKindID returns a null ChattelsKindName.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusDetailSelectAllByAssetsUseSurPlusID]
(
	@GAssetsUseSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusDetailID, dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusID, dbo.AssetsUseSurPlusDetail.GChattelsID,
    dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName,
    dbo.AssetsUseSurPlusDetail.AssetsUseSurPlusDetailID, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsInfo.Description
FROM  AssetsUseSurPlusDetail LEFT OUTER JOIN
	dbo.ChattelsInfo ON dbo.ChattelsInfo.GChattelsID = dbo.AssetsUseSurPlusDetail.GChattelsID LEFT OUTER JOIN
    dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID LEFT OUTER JOIN
    dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID
WHERE dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusID = @GAssetsUseSurPlusID ";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates only the ticket table; no defaults, views or procedures are defined for it here.
        /// </summary>
        private void CreateTicket()
        {
            // GTicketID is nullable and has no default, so rows get a guid only if the inserting
            // code supplies one.
            string sql =
                @"CREATE TABLE [dbo].[TbTicket](
	                            [Id] [int] IDENTITY(1,1) NOT NULL,
	                            [TicketTitle] [nvarchar](500) NOT NULL,
	                            [TicketPriority] [int] NULL,
	                            [TicketType] [int] NOT NULL,
	                            [Date] [datetime] NOT NULL,
	                            [MemberId] [int] NOT NULL,
	                            [FilePath] [nvarchar](500) NULL,
	                            [Flag] [int] NOT NULL,
	                            [LastUpdated] [datetime] NOT NULL,
	                            [TotalSystemName] [nvarchar](50) NULL,
	                            [SystemName] [nvarchar](50) NULL,
	                            [FormReportName] [nvarchar](50) NULL,
	                            [TicketStatusCode] [int] NULL,
	                            [GTicketID] [uniqueidentifier] NULL,
	                            [NationalID] [nvarchar](50) NULL,
	                            [CreatedBy] [uniqueidentifier] NULL,
	                            [Mobile] [nvarchar](50) NULL,
                             CONSTRAINT [PK_TbTicket] PRIMARY KEY CLUSTERED
                            (
	                            [Id] ASC
                            ) ON [PRIMARY]
                            ) ON [PRIMARY] ";
            this.ExecuteCommand(sql);

        }

        /// <summary>
        /// Creates the note table and then, in a second batch, its guid default and its foreign key
        /// to CRMActivity.
        /// </summary>
        private void CRMActivityNote()  
        {
            // Unlike the tables above, the clustered primary key is the guid column, not the
            // bigint identity. The three note texts are all NOT NULL, and the dates are stored as
            // ten-character strings.
            string sql =
              @"CREATE TABLE [dbo].[CRMActivityNote](
	[CRMActivityNoteId] [bigint] IDENTITY(1,1) NOT NULL,
	[GCRMActivityNoteId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCRMActivityId] [uniqueidentifier] NOT NULL,
	[CRMActivityNote1] [nvarchar](4000) NOT NULL,
	[CRMActivityNote2] [nvarchar](4000) NOT NULL,
	[CRMActivityNote3] [nvarchar](4000) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NOT NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_CRMActivityNote] PRIMARY KEY CLUSTERED
(
	[GCRMActivityNoteId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);


            // WITH CHECK validates existing rows when the key is added, and CHECK CONSTRAINT keeps
            // it enabled. Every note must therefore point at an existing CRMActivity row.
            sql =
          @"ALTER TABLE [dbo].[CRMActivityNote] ADD  CONSTRAINT [DF_CRMActivityNote_GCRMActivityNoteId]  DEFAULT (newid()) FOR [GCRMActivityNoteId]
ALTER TABLE [dbo].[CRMActivityNote]  WITH CHECK ADD  CONSTRAINT [FK_CRMActivityNote_CRMActivity] FOREIGN KEY([GCRMActivityId])
REFERENCES [dbo].[CRMActivity] ([GCRMActivityID])
ALTER TABLE [dbo].[CRMActivityNote] CHECK CONSTRAINT [FK_CRMActivityNote_CRMActivity]";
            this.ExecuteCommand(sql);


        }

    }
}
