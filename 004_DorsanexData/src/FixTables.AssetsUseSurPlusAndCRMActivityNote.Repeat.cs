/*
 * Builds and reshapes SQL Server schema for surplus-asset records, support tickets and CRM
 * activity notes by passing SQL text to ExecuteCommand, one statement or small batch at a time.
 * Each method is a fixed sequence in which later steps lean on earlier ones. For surplus assets,
 * the header table is created, its columns reshaped, a view laid over it, and its insert and
 * update procedures replaced; then the detail table, its GUID defaults, its view and its lookup
 * procedure follow. The view and procedures name columns that only the ALTER TABLE steps add, so
 * they must run after them. CreateTicket and CRMActivityNote each create one table, and the note
 * table also gets a default and a foreign key.
 */
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;
using Dorsanex.Entity;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        #region "AssetsUseSurPlus"
        //اعمال مازاد

        void AssetsUseSurPlus()
        {
            // The header gets an int identity as its clustered key and a GUID column,
            // GAssetsUseSurPlusID, which the procedures and the detail table use to find a record.
            string sql = @"CREATE TABLE [dbo].[AssetsUseSurPlus](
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

            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [cbID] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [stID] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [GstID] ";
            ExecuteCommand(sql);


            // The datetime DateRegister and DateLetter columns are dropped here, and ten-character
            // text columns ShDateRegister and ShDateLetter are added next. The procedures below
            // fill these from their @DateRegister and @DateLetter parameters.
            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [DateRegister] ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Drop Column [DateLetter] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [ShDateRegister] nvarchar(10) null ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [ShDateLetter] nvarchar(10) null ";
            ExecuteCommand(sql);


            // GEmpID and GMahalEsteghrarID are added here and dropped again a few steps later.
            // When the whole method runs, neither column remains, and the view never names them.
            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GEmpID] uniqueidentifier null ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GMahalEsteghrarID] uniqueidentifier null ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GBranchId] uniqueidentifier null ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.AssetsUseSurPlus DROP COLUMN GEmpID, GMahalEsteghrarID ";
            ExecuteCommand(sql);


            // GSubDetailID, GSubDetailID5 and GSubDetailID6 each hold a separate tblSubDetailGroup
            // key, which the view resolves through three separate joins.
            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailId] uniqueidentifier null ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailID5] uniqueidentifier null ";
            ExecuteCommand(sql);


            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] Add [GSubDetailID6] uniqueidentifier null ";
            ExecuteCommand(sql);

            // The placeholder gives the ALTER VIEW below a view to alter on a database where it is
            // absent. Where the view already exists, SQL Server rejects this CREATE, and the ALTER
            // sets the definition in both cases.
            sql = @"CREATE VIEW View_AssetsUseSurPlus AS SELECT 1 AS Id ";
            ExecuteCommand(sql);

            // Every join is LEFT OUTER, so each header row appears even when its sub-detail,
            // project or branch key is null or unmatched. Those name and code columns then come
            // back null.
            sql = @"ALTER VIEW [dbo].[View_AssetsUseSurPlus]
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
            ExecuteCommand(sql);


            // This is an ALTER, not a CREATE, so usp_AssetsUseSurPlusInsert must already exist.
            // The procedure makes the GUID with NEWID() and returns it as a one-row result so the
            // caller learns the new key. NOCOUNT keeps row-count messages out of that result.
            // GCompanyID is not set here and stays null.
            sql = @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusInsert]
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
            ExecuteCommand(sql);


            // The update finds the row by GUID, and if no row matches it changes nothing without
            // raising an error. Every listed column is overwritten. For example, a call that omits
            // @GSubDetailID5 and @GSubDetailID6 sets both to NULL rather than keeping their old
            // values.
            sql = @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusUpdate]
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
            ExecuteCommand(sql);


            // Each detail line points to its header through GAssetsUseSurPlusID and to an asset
            // through GChattelsID. Both columns are nullable, and neither is declared as a foreign
            // key.
            sql = @"CREATE TABLE [dbo].[AssetsUseSurPlusDetail](
	[AssetsUseSurPlusDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GAssetsUseSurPlusDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GAssetsUseSurPlusID] [uniqueidentifier] NULL,
	[GChattelsID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_AssetsUseSurPlusDetail] PRIMARY KEY CLUSTERED
(
	[AssetsUseSurPlusDetailID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Both defaults go in one batch, so this must run after the detail table exists. The
            // insert procedure sets the header GUID itself, so the defaults only fill GUIDs for
            // inserts that leave them out.
            sql = @"ALTER TABLE [dbo].[AssetsUseSurPlus] ADD  CONSTRAINT [DF_AssetsUseSurPlus_GAssetsUseSurPlusID]  DEFAULT (newid()) FOR [GAssetsUseSurPlusID]
                ALTER TABLE [dbo].[AssetsUseSurPlusDetail] ADD  CONSTRAINT [DF_AssetsUseSurPlusDetail_GAssetsUseSurPlusDetailID]  DEFAULT (newid()) FOR [GAssetsUseSurPlusDetailID]";
            ExecuteCommand(sql);


            sql = @"CREATE VIEW View_AssetsUseSurPlusDetail AS SELECT 1 AS Id ";
            ExecuteCommand(sql);

            // The INNER JOIN drops detail lines whose GChattelsID is null or has no ChattelsInfo
            // row. The procedure below uses outer joins and keeps such lines.
            sql = @"ALTER VIEW [dbo].[View_AssetsUseSurPlusDetail]
AS
SELECT dbo.AssetsUseSurPlusDetail.AssetsUseSurPlusDetailID, dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusDetailID, dbo.AssetsUseSurPlusDetail.GAssetsUseSurPlusID,
    dbo.AssetsUseSurPlusDetail.GChattelsID, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.Description, dbo.ChattelsInfo.ChattelsNo
FROM  dbo.AssetsUseSurPlusDetail INNER JOIN dbo.ChattelsInfo ON dbo.AssetsUseSurPlusDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID ";
            ExecuteCommand(sql);



            // This returns the lines of one header and adds the asset kind and tblKala name
            // through chained outer joins. A line with no matching asset still appears, with null
            // asset, kind and name columns.
            sql = @"ALTER PROCEDURE [dbo].[usp_AssetsUseSurPlusDetailSelectAllByAssetsUseSurPlusID]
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
            ExecuteCommand(sql);
        }
        #endregion
        #region CreateTicket 

        void CreateTicket()
        {
            // Id is the clustered identity key. GTicketID is nullable and has no default, so it
            // stays null unless the inserting code supplies it. Date and LastUpdated are NOT NULL
            // with no default, so every insert must give them.
            string sql = @"CREATE TABLE [dbo].[TbTicket](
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
            ExecuteCommand(sql);
        }
        #endregion
        #region CRMActivityNote
        void CRMActivityNote()
        {
            // Unlike the other tables, the clustered primary key here is the GUID, not the bigint
            // identity. Dates are stored as ten-character text. The three note columns and both
            // user GUIDs are NOT NULL, so every insert must supply them.
            string sql = @"CREATE TABLE [dbo].[CRMActivityNote](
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
            ExecuteCommand(sql);

            // WITH CHECK validates any existing rows when the foreign key is added, and the last
            // statement keeps the constraint enabled. From then on, a note whose GCRMActivityId
            // has no CRMActivity row is rejected. The batch needs CRMActivity to exist first.
            sql = @"ALTER TABLE [dbo].[CRMActivityNote] ADD  CONSTRAINT [DF_CRMActivityNote_GCRMActivityNoteId]  DEFAULT (newid()) FOR [GCRMActivityNoteId]
ALTER TABLE [dbo].[CRMActivityNote]  WITH CHECK ADD  CONSTRAINT [FK_CRMActivityNote_CRMActivity] FOREIGN KEY([GCRMActivityId])
REFERENCES [dbo].[CRMActivity] ([GCRMActivityID])
ALTER TABLE [dbo].[CRMActivityNote] CHECK CONSTRAINT [FK_CRMActivityNote_CRMActivity]";
            ExecuteCommand(sql);
        }
        #endregion
    }
}
