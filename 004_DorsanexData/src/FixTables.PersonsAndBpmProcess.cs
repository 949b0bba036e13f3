/*
 * Brings an older SQL Server schema forward by sending a fixed sequence of T-SQL statements
 * through ExecuteCommand, one statement or small batch per call. Alter_Tables adds
 * uniqueidentifier columns beside the old int keys, fills them by joining on those int keys, and
 * then makes the old int columns nullable. It also creates the Bpm tables for process steps,
 * senders and receivers. Alter_Person widens Persons and redefines two views over it.
 * Alter_Procedure rewrites the insert procedures so that each creates its own Guid key and returns
 * it as a one-row result.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the person detail columns, then redefines both views that expose them; the views
        /// are altered only after the ALTER TABLE, because they select the new columns and could
        /// not be compiled before those columns exist.
        /// </summary>
        private void Alter_Person()
        {
            string strCmd;
            strCmd = @"ALTER TABLE [dbo].[Persons] ADD
	[PersonFamily] [nvarchar](50) NULL,
	[PersonCode] [nvarchar](50) NULL,
	[PersonCodeMelli] [nvarchar](10) NULL,
	[PersonTel] [nvarchar](50) NULL,
	[PersonFather] [nvarchar](50) NULL,
	[PersonAddress] [nvarchar](500) NULL";
            ExecuteCommand(strCmd);

            // Gives PersonDesc a fixed Unicode (N-prefixed) literal as its default, so rows
            // inserted without a PersonDesc get that text instead of NULL.
            strCmd = @"ALTER TABLE dbo.Persons ADD CONSTRAINT
	DF_Persons_PersonDesc DEFAULT N'توضیحات' FOR PersonDesc";
            ExecuteCommand(strCmd);

            // LEFT OUTER JOIN keeps persons whose GstID matches no structure; such a row appears
            // with a NULL stName instead of being dropped.
            strCmd = @"ALTER VIEW [dbo].[View_Persons]
AS
SELECT  dbo.Persons.PersonID, dbo.Persons.PersonName, dbo.Persons.PersonDesc, dbo.Structures.stName, dbo.Persons.GPersonID, dbo.Persons.GstID, dbo.Persons.GCompanyID, dbo.Persons.PersonFamily,
        dbo.Persons.PersonCode, dbo.Persons.PersonCodeMelli, dbo.Persons.PersonTel, dbo.Persons.PersonFather, dbo.Persons.PersonAddress
FROM   dbo.Persons LEFT OUTER JOIN dbo.Structures ON dbo.Persons.GstID = dbo.Structures.GstID";
            ExecuteCommand(strCmd);

            // Unlike View_Persons, this view uses only inner joins, so a kartabl row missing its
            // structure, its StructureToPerson link or its person is left out of the view.
            strCmd = @"ALTER VIEW [dbo].[View_StructureKartabl]
AS
    SELECT dbo.Structures.stName, dbo.StructureKartabl.StKarID, dbo.StructureKartabl.GStKarID, dbo.StructureKartabl.GCompanyID, dbo.StructureKartabl.GUserID, dbo.StructureKartabl.GStructureID,
    dbo.StructureKartabl.GStructureToPersonID, dbo.Persons.PersonName, dbo.StructureToPerson.GPersonID, dbo.Persons.PersonFamily, dbo.Persons.PersonCode, dbo.Persons.PersonCodeMelli,
    dbo.Persons.PersonTel, dbo.Persons.PersonFather, dbo.Persons.PersonAddress
FROM  dbo.StructureKartabl INNER JOIN
    dbo.Structures ON dbo.StructureKartabl.GStructureID = dbo.Structures.GstID INNER JOIN
    dbo.StructureToPerson ON dbo.StructureKartabl.GStructureToPersonID = dbo.StructureToPerson.StructureToPersonID INNER JOIN
    dbo.Persons ON dbo.StructureToPerson.GPersonID = dbo.Persons.GPersonID";
            ExecuteCommand(strCmd);
        }

        /// <summary>
        /// Each procedure follows one pattern: create a key with NEWID(), insert it with the
        /// parameters, and SELECT it back. SET NOCOUNT ON stops the row-count message, so a caller
        /// reads the new Guid as the first result. ALTER PROCEDURE fails if the procedure does not
        /// already exist.
        /// </summary>
        private void Alter_Procedure()
        {
            string strCmd;
            // Inserts into Kelase.GkParentID, which Alter_Tables adds, so this statement needs
            // that column to be present when it runs.
            strCmd = @"ALTER PROCEDURE [dbo].[usp_KelaseInsert] (
	@kCode nvarchar(50),
	@kName nvarchar(50),
	@GkParentID uniqueidentifier
)
AS
SET NOCOUNT ON
Declare @gkid uniqueidentifier
set @gkid = NEWID()
INSERT INTO [Kelase] (
	GkID,
	[kCode],
	[kName],
	[GkParentID]
) VALUES (
	@gkid,
	@kCode,
	@kName,
	@GkParentID
)
SELECT @gkid AS GkID";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER PROCEDURE [dbo].[usp_ResultPurSuitInsert]
(
	@rpName nvarchar(50)
)
AS
SET NOCOUNT ON
declare @GrpID uniqueidentifier
Set @GrpID = NEWID()
INSERT INTO [ResultPurSuit] (
	[GrpID],
	[rpName]
) VALUES (
	@GrpID,
	@rpName
)
SELECT @GrpID AS GrpID";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER PROCEDURE [dbo].[usp_ResourceInsert] (
	@ResourceCode varchar(50),
	@resourceName nvarchar(50),
	@Count int,
	@Description nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GResourceID uniqueidentifier
SET @GResourceID = NEWID()
INSERT INTO [Resource] (
	[GResourceID],
	[ResourceCode],
	[resourceName],
	[Count],
	[Description]
) VALUES (
	@GResourceID,
	@ResourceCode,
	@resourceName,
	@Count,
	@Description
)
SELECT @GResourceID AS GResourceID";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER PROCEDURE [dbo].[usp_DocumentInsert]
(
	@DocumentName nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GDocumentID Uniqueidentifier
SET @GDocumentID = NEWID()
INSERT INTO [Document] (
	[GDocumentID],
	[DocumentName]
) VALUES (
	@GDocumentID,
	@DocumentName
)
SELECT @GDocumentID AS GDocumentID";
            ExecuteCommand(strCmd);

            // Writes Messages.GSenderID, a column that Alter_Tables adds; the old int Sender
            // column is not in the insert list and is left NULL.
            strCmd = @"ALTER PROCEDURE [dbo].[usp_MessagesInsert] (
	@GSenderID UNIQUEIDENTIFIER,
	@SubjectDesc nvarchar(100),
	@MessageDesc nvarchar(2000),
	@MessageStatusCode tinyint,
	@MessageDate DateTime
)
AS
SET NOCOUNT ON
DECLARE @GMessageID UNIQUEIDENTIFIER
SET @GMessageID = NEWID()
INSERT INTO [Messages] (
	[GMessageID],
	[GSenderID],
	[SubjectDesc],
	[MessageDesc],
	[MessageStatusCode],
	[MessageDate]
) VALUES (
	@GMessageID,
	@GSenderID,
	@SubjectDesc,
	@MessageDesc,
	@MessageStatusCode,
	@MessageDate
)
SELECT @GMessageID AS GMessageID";
            ExecuteCommand(strCmd);


            // Fills only the Guid columns GMessageID and GUserID; the old int MessageID and UserID
            // are left NULL, which Alter_Tables permits by making them nullable.
            strCmd = @"ALTER PROCEDURE [dbo].[usp_MessageRecsInsert] (
	@GMessageID UNIQUEIDENTIFIER,
	@GUserID UNIQUEIDENTIFIER,
	@MsgStatusCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @GMsgRecID UNIQUEIDENTIFIER
SET @GMsgRecID = NEWID()
INSERT INTO [MessageRecs] (
	[GMsgRecID],
	[GMessageID],
	[GUserID],
	[MsgStatusCode]
) VALUES (
	@GMsgRecID,
	@GMessageID,
	@GUserID,
	@MsgStatusCode
)
SELECT @GMsgRecID AS GMsgRecID";
            ExecuteCommand(strCmd);

        }

        /// <summary>
        /// The order of steps matters. A Guid column is added first and filled from the matching
        /// int key next. The int column is made nullable last, because the rewritten insert
        /// procedures supply only the Guid columns.
        /// </summary>
        private void Alter_Tables()
        {
            string strCmd;
            strCmd = @"ALTER TABLE AttachedFiles Add GOperID uniqueidentifier";
            ExecuteCommand(strCmd);

            // modirID and GmodirID are dropped in separate commands, so the second drop is still
            // attempted even if the first statement fails.
            strCmd = @"ALTER TABLE Structures Drop Column modirID ";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE Structures Drop Column GmodirID ";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE Structures Add GCustID uniqueidentifier NULL ";
            ExecuteCommand(strCmd);

            // Both credential columns of tua_user are changed to nvarchar(50) in a single batch.
            strCmd = @"ALTER TABLE tua_user Alter Column [uID] nvarchar(50)
                                ALTER TABLE tua_user Alter Column [uPW] nvarchar(50)";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE SecCustomFormsListMaster Add LovSelectQuery nvarchar(4000)";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.MainPage ADD GParentID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GPersonID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GStructureID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GuCode uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Converts four int references to Guid references. The first update is a self-join: a
            // row with ParentID = 5 gets as its GParentID the GMainPageID of the row whose
            // MainPageID is 5. Each update uses an inner join, so a row with no match keeps NULL
            // in that Guid column.
            strCmd = @"UPDATE MainPage SET GParentID = MainPage_1.GMainPageID
FROM   MainPage INNER JOIN dbo.MainPage AS MainPage_1 ON dbo.MainPage.ParentID = MainPage_1.MainPageID
UPDATE MainPage SET GPersonID = dbo.Persons.GPersonID
FROM   MainPage INNER JOIN dbo.Persons ON dbo.MainPage.PersonID = dbo.Persons.PersonID
UPDATE MainPage SET GStructureID = dbo.Structures.GstID
FROM   MainPage INNER JOIN dbo.Structures ON dbo.MainPage.StructureID = dbo.Structures.stID
UPDATE MainPage SET GuCode = dbo.TUA_User.GuCode
FROM   MainPage INNER JOIN dbo.TUA_User ON dbo.MainPage.uCode = dbo.TUA_User.uCode";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.Persons ADD GstID uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Copies each person's structure Guid by matching Persons.stID to Structures.stID; a
            // person whose stID matches no structure keeps a NULL GstID.
            strCmd = @"UPDATE Persons SET GstID = dbo.Structures.GstID
FROM   Persons INNER JOIN dbo.Structures ON dbo.Structures.stID = dbo.Persons.stID";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.StructureKartabl ADD GUserID uniqueidentifier NULL
ALTER TABLE dbo.StructureKartabl ADD GStructureID uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Both Guid columns are filled in one pass. Because of the two inner joins, a kartabl
            // row whose UserID or StructureID has no match is left with NULL in both columns, not
            // just in one.
            strCmd = @"UPDATE StructureKartabl SET
		GUserID = dbo.TUA_User.GuCode,
		GStructureID = dbo.Structures.GstID
FROM   StructureKartabl INNER JOIN
		Structures ON dbo.StructureKartabl.StructureID = dbo.Structures.stID INNER JOIN
		TUA_User ON dbo.StructureKartabl.UserID = dbo.TUA_User.uCode";
            ExecuteCommand(strCmd);

            // The old int keys become nullable only after the Guid values have been copied, so
            // usp_StructureKartablInsert can insert rows that supply only GUserID and
            // GStructureID.
            strCmd = @"ALTER TABLE dbo.StructureKartabl ALTER COLUMN UserID int NULL
ALTER TABLE dbo.StructureKartabl ALTER COLUMN StructureID int NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.Structures ADD CanArchive bit NULL
ALTER TABLE dbo.Structures ADD GstParentID uniqueidentifier NULL
ALTER TABLE dbo.Structures ADD CanErjahSameLevel bit NULL";
            ExecuteCommand(strCmd);

            // Maps each structure's int parent to the parent's Guid through a derived copy of
            // Structures. A structure with stParentID = 3 gets as its GstParentID the GstID of the
            // row whose stID is 3. Top-level rows and rows whose parent is missing stay NULL.
            strCmd = @"UPDATE Structures SET GstParentID = TTT.GstID
FROM   Structures INNER JOIN (SELECT GstID, stID FROM dbo.Structures AS Structures_1) AS TTT ON dbo.Structures.stParentID = TTT.stID";
            ExecuteCommand(strCmd);

            // Adds the Guid columns for messages and recipients and makes the matching int columns
            // nullable in one batch. Unlike MainPage and StructureKartabl, no update here copies
            // the old int values into the new Guid columns.
            strCmd = @"ALTER TABLE dbo.MessageRecs ADD	GMessageID uniqueidentifier NULL
                        ALTER TABLE dbo.MessageRecs ADD GUserID uniqueidentifier NULL
                        ALTER TABLE dbo.Messages ADD GMainPageID uniqueidentifier NULL
                        ALTER TABLE dbo.Messages ADD GSenderID uniqueidentifier NULL
                        ALTER TABLE dbo.MessageRecs ALTER COLUMN MessageID int NULL
                        ALTER TABLE dbo.MessageRecs ALTER COLUMN UserID int NULL
                        ALTER TABLE dbo.Messages ALTER COLUMN MainPageID int NULL
                        ALTER TABLE dbo.Messages ALTER COLUMN Sender int NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE dbo.Messages ALTER COLUMN GCRMActivityID uniqueidentifier NULL";
            ExecuteCommand(strCmd);
            // Plain strings with \t escapes put a tab between ADD and the column name; SQL Server
            // treats the tab as whitespace.
            strCmd = "ALTER TABLE dbo.MessageRecs ADD\tisRead bit null";
            ExecuteCommand(strCmd);
            strCmd = "ALTER TABLE dbo.MessageRecs ADD\tReadDateTime DateTime Null";
            ExecuteCommand(strCmd);
            

            // All the new Erjah columns are nullable, so the ALTER works on a table that already
            // has rows, and existing rows get NULL in each new column.
            strCmd = @"ALTER TABLE dbo.Erjah ADD
	                        GLetterID uniqueidentifier NULL,
	                        GSenderID uniqueidentifier NULL,
	                        GReceiverID uniqueidentifier NULL,
	                        GSenderSematID uniqueidentifier NULL,
	                        GReceiverSematID uniqueidentifier NULL,
	                        GMainPageID uniqueidentifier NULL,
	                        OperKind tinyint NULL,
	                        IsRead bit NULL,
	                        GFormKindID uniqueidentifier NULL,
	                        IndicatorNo int NULL,
	                        DocumentStatusCode int NULL,
	                        GFormID uniqueidentifier NULL,
	                        FormKindName nvarchar(50) NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.ErjahGroupDetail ADD
	GErjahGroupID uniqueidentifier NULL,
	GPersonID uniqueidentifier NULL,
	GStructureID uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE dbo.Letters ADD
	GSenderID uniqueidentifier NULL,
	GSenderSematID uniqueidentifier NULL,
	GReceiverID uniqueidentifier NULL,
	GReceiverSematID uniqueidentifier NULL,
	GSendRecID uniqueidentifier NULL,
	GSubjectID uniqueidentifier NULL,
	GKelaseID uniqueidentifier NULL,
	GDocumentID uniqueidentifier NULL,
	GCategoryID uniqueidentifier NULL";
            ExecuteCommand(strCmd);

            // Both int keys are made nullable before the update below, and no Guid column is added
            // for UserKartabl here.
            strCmd = @"ALTER TABLE UserKartabl ALTER COLUMN UserID int NULL
ALTER TABLE UserKartabl ALTER COLUMN PersonID int NULL";
            ExecuteCommand(strCmd);

            // Uses left outer joins, unlike the other backfills. A row whose PersonID or UserID
            // has no match still gets updated, and that Guid is set to NULL.
            strCmd = @"UPDATE UserKartabl SET
	GUserID = dbo.TUA_User.GuCode,
	GPersonID = dbo.Persons.GPersonID
FROM         dbo.UserKartabl LEFT OUTER JOIN
                      dbo.Persons ON dbo.UserKartabl.PersonID = dbo.Persons.PersonID LEFT OUTER JOIN
                      dbo.TUA_User ON dbo.UserKartabl.UserID = dbo.TUA_User.uCode";
            ExecuteCommand(strCmd);

            // The procedure inserts only GUserID and GPersonID, which depends on UserID and
            // PersonID having been made nullable just above.
            strCmd = @"ALTER PROCEDURE [dbo].[usp_UserKartablInsert] (
	@GUserID UNIQUEIDENTIFIER,
	@GPersonID UNIQUEIDENTIFIER
)
AS
SET NOCOUNT ON
DECLARE @GPersKarID UNIQUEIDENTIFIER
SET @GPersKarID = NEWID()
INSERT INTO [UserKartabl] (
	GPersKarID,
	[GUserID],
	[GPersonID]
) VALUES (
	@GPersKarID,
	@GUserID,
	@GPersonID
)
SELECT @GPersKarID AS GPersKarID";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER PROCEDURE [dbo].[usp_StructureKartablInsert] (
	@GUserID UNIQUEIDENTIFIER,
	@GStructureID UNIQUEIDENTIFIER
)
AS
SET NOCOUNT ON
DECLARE @GStKarID UNIQUEIDENTIFIER
SET @GStKarID = NEWID()
INSERT INTO [StructureKartabl] (
	GStKarID,
	[GUserID],
	[GStructureID]
) VALUES (
	@GStKarID,
	@GUserID,
	@GStructureID
)
SELECT @GStKarID AS GStKarID";
            ExecuteCommand(strCmd);

            // LetterTemplate and PreLetters follow the same pattern: a Guid column is added, then
            // the old int column is made nullable. No values are copied between them here.
            strCmd = "ALTER TABLE [dbo].[LetterTemplate] Add [GLetterID] [uniqueidentifier] NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE [dbo].[LetterTemplate] Add [GTemplateID] [uniqueidentifier] NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE [dbo].[PreLetters] Add [GCreatedSematID] [uniqueidentifier] NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE [dbo].[LetterTemplate] ALTER COLUMN [LetterID] [int] NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE [dbo].[LetterTemplate] ALTER COLUMN [TemplateID] [int] NULL";
            ExecuteCommand(strCmd);

            strCmd = @"ALTER TABLE [dbo].[PreLetters] ALTER COLUMN [CreatedSematID] [int] NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE [dbo].[Kelase] Add [GkParentID] [uniqueidentifier] NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE TUA_User Add HasLetter bit NULL";
            ExecuteCommand(strCmd);

            strCmd = "ALTER TABLE Letters ALTER COLUMN Category char(1) NULL";
            ExecuteCommand(strCmd);

            // BpmAction and BpmDocumentStatus are lookup tables keyed by tinyint codes, the same
            // type as ActionCode and DocumentStatusCode1/2 in BpmProcessStep. No foreign key ties
            // the two sides together.
            strCmd = @"CREATE TABLE [dbo].[BpmAction](
	[ActionCode] [tinyint] NOT NULL,
	[ActionTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_BpmAction] PRIMARY KEY CLUSTERED
(
	[ActionCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);

            // WorkflowStatusCode is nullable, so a document status can exist without one.
            strCmd = @"CREATE TABLE [dbo].[BpmDocumentStatus](
	[DocumentStatusCode] [tinyint] NOT NULL,
	[DocumentStatusTitle] [nvarchar](50) NOT NULL,
	[WorkflowStatusCode] [tinyint] NULL,
 CONSTRAINT [PK_BpmDocumentStatus] PRIMARY KEY CLUSTERED
(
	[DocumentStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);

            // The int IDENTITY column numbers rows, but the clustered primary key is the Guid
            // GBpmProcessID, so the other Bpm tables refer to a process by its Guid. The same
            // holds for the three tables created below.
            strCmd = @"CREATE TABLE [dbo].[BpmProcess](
	[BpmProcessID] [int] IDENTITY(1,1) NOT NULL,
	[GBpmProcessID] [uniqueidentifier] NOT NULL,
	[ProcessTitle] [nvarchar](100) NOT NULL,
	[GFormsID] [uniqueidentifier] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BpmProcess] PRIMARY KEY CLUSTERED
(
	[GBpmProcessID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);

            // Receivers are tied to a step only by GBpmProcessStepID, with no declared foreign
            // key, so the database itself does not check that the step exists.
            strCmd = @"CREATE TABLE [dbo].[BpmProcessReciver](
	[BpmProcessReciverID] [int] IDENTITY(1,1) NOT NULL,
	[GBpmProcessReciverID] [uniqueidentifier] NOT NULL,
	[GBpmProcessStepID] [uniqueidentifier] NOT NULL,
	[ReciverKind] [tinyint] NOT NULL,
	[GReceiverSematID] [uniqueidentifier] NULL,
	[NextActionCodes] [nvarchar](50) NULL,
	[NextActionNames] [nvarchar](100) NULL,
	[Conditions] [nvarchar](100) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BpmProcessReciver] PRIMARY KEY CLUSTERED
(
	[GBpmProcessReciverID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);

            // Unlike a receiver's GReceiverSematID, GSenderSematID is NOT NULL, so every sender
            // row must name a sender.
            strCmd = @"CREATE TABLE [dbo].[BpmProcessSender](
	[BpmProcessSenderID] [int] IDENTITY(1,1) NOT NULL,
	[GBpmProcessSenderID] [uniqueidentifier] NOT NULL,
	[GBpmProcessStepID] [uniqueidentifier] NOT NULL,
	[GSenderSematID] [uniqueidentifier] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BpmProcessSender] PRIMARY KEY CLUSTERED
(
	[GBpmProcessSenderID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);

            // Steps point to their process through GBpmProcessID, and Radif is required on every
            // step. Neither the process link nor a Radif value is made unique by any constraint
            // here, so two steps of one process may share a Radif.
            strCmd = @"CREATE TABLE [dbo].[BpmProcessStep](
	[BpmProcessStepID] [int] IDENTITY(1,1) NOT NULL,
	[GBpmProcessStepID] [uniqueidentifier] NOT NULL,
	[GBpmProcessID] [uniqueidentifier] NOT NULL,
	[Radif] [int] NOT NULL,
	[GFormsID] [uniqueidentifier] NULL,
	[ActionCode] [tinyint] NULL,
	[DocumentStatusCode1] [tinyint] NULL,
	[DocumentStatusCode2] [tinyint] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[OldGFormsID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BpmProcessStep] PRIMARY KEY CLUSTERED
(
	[GBpmProcessStepID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCmd);
        }
    }
}
