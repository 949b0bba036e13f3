/*
 * Runs a schema upgrade by sending fixed T-SQL text through ExecuteCommand, one batch per call.
 * Alter_Tables adds uniqueidentifier columns beside the old int keys. It then copies the matching
 * GUIDs across by joining on those int keys, and finally makes the int keys nullable. Alter_Person
 * and Alter_Procedure rewrite views and insert procedures that read and write the new columns, so
 * they compile only after Alter_Tables has added them. The methods share no state except the
 * database schema, and no statement takes input.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{	
    /// <summary>
    /// Adds the person detail columns and then re-creates the two views that expose them. Every new
    /// column is nullable, so the ADD succeeds on a table that already holds rows, and those rows
    /// read NULL in each new field.
    /// </summary>
    private void Alter_Person()
    {
      string SQLCommand = @"ALTER TABLE [dbo].[Persons] ADD
	[PersonFamily] [nvarchar](50) NULL,
	[PersonCode] [nvarchar](50) NULL,
	[PersonCodeMelli] [nvarchar](10) NULL,
	[PersonTel] [nvarchar](50) NULL,
	[PersonFather] [nvarchar](50) NULL,
	[PersonAddress] [nvarchar](500) NULL";
      ExecuteCommand(SQLCommand);

      // The default applies only to rows inserted later without a PersonDesc value; existing rows
      // keep their current PersonDesc.
      SQLCommand = @"ALTER TABLE dbo.Persons ADD CONSTRAINT
	DF_Persons_PersonDesc DEFAULT N'توضیحات' FOR PersonDesc";
      ExecuteCommand(SQLCommand);

      // ALTER VIEW must be the only statement in its batch, so each view gets its own
      // ExecuteCommand call. The LEFT OUTER JOIN keeps a person whose GstID is NULL or matches no
      // structure, and returns NULL for stName. GstID is the column that Alter_Tables adds and
      // fills.
      SQLCommand = @"ALTER VIEW [dbo].[View_Persons]
AS
SELECT  dbo.Persons.PersonID, dbo.Persons.PersonName, dbo.Persons.PersonDesc, dbo.Structures.stName, dbo.Persons.GPersonID, dbo.Persons.GstID, dbo.Persons.GCompanyID, dbo.Persons.PersonFamily,
        dbo.Persons.PersonCode, dbo.Persons.PersonCodeMelli, dbo.Persons.PersonTel, dbo.Persons.PersonFather, dbo.Persons.PersonAddress
FROM   dbo.Persons LEFT OUTER JOIN dbo.Structures ON dbo.Persons.GstID = dbo.Structures.GstID";
      ExecuteCommand(SQLCommand);

      // Every join here is INNER, so a StructureKartabl row appears only when it matches a
      // structure, a StructureToPerson row and a person; a row whose GStructureID stayed NULL
      // after the backfill drops out of the view.
      SQLCommand = @"ALTER VIEW [dbo].[View_StructureKartabl]
AS
    SELECT dbo.Structures.stName, dbo.StructureKartabl.StKarID, dbo.StructureKartabl.GStKarID, dbo.StructureKartabl.GCompanyID, dbo.StructureKartabl.GUserID, dbo.StructureKartabl.GStructureID,
    dbo.StructureKartabl.GStructureToPersonID, dbo.Persons.PersonName, dbo.StructureToPerson.GPersonID, dbo.Persons.PersonFamily, dbo.Persons.PersonCode, dbo.Persons.PersonCodeMelli,
    dbo.Persons.PersonTel, dbo.Persons.PersonFather, dbo.Persons.PersonAddress
FROM  dbo.StructureKartabl INNER JOIN
    dbo.Structures ON dbo.StructureKartabl.GStructureID = dbo.Structures.GstID INNER JOIN
    dbo.StructureToPerson ON dbo.StructureKartabl.GStructureToPersonID = dbo.StructureToPerson.StructureToPersonID INNER JOIN
    dbo.Persons ON dbo.StructureToPerson.GPersonID = dbo.Persons.GPersonID";
      ExecuteCommand(SQLCommand);
    }

    /// <summary>
    /// Each procedure makes its key on the server with NEWID(), inserts the row and returns the key
    /// as a one-row result named after the key column. SET NOCOUNT ON suppresses the row-count
    /// message, so the first result a caller reads is the new GUID. ALTER PROCEDURE must open its
    /// own batch, hence one ExecuteCommand per procedure.
    /// </summary>
    private void Alter_Procedure()
    {
      // A NULL @GkParentID is stored as NULL. The GkParentID column is added to Kelase in
      // Alter_Tables.
      string SQLCommand = @"ALTER PROCEDURE [dbo].[usp_KelaseInsert] (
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_ResultPurSuitInsert]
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_ResourceInsert] (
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_DocumentInsert]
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
      ExecuteCommand(SQLCommand);
   
      // Only the GUID sender is written. The int Sender and MainPageID columns are left out, which
      // works because Alter_Tables makes them nullable.
      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_MessagesInsert] (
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
      ExecuteCommand(SQLCommand);
    
      // The MessageID and UserID int columns are omitted here and rely on the NULL change in
      // Alter_Tables. isRead and ReadDateTime are not set and start as NULL.
      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_MessageRecsInsert] (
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
      ExecuteCommand(SQLCommand);
      
    }

    /// <summary>
    /// Works in dependent order: add a GUID column, fill it by joining on the old int key, and only
    /// then make the int key nullable. The add and the fill stay in separate calls because SQL
    /// Server compiles a whole batch first and rejects an UPDATE that names a column not yet added.
    /// </summary>
    private void Alter_Tables()
    {
      string SQLCommand = @"ALTER TABLE AttachedFiles Add GOperID uniqueidentifier";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE Structures Drop Column modirID ";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE Structures Drop Column GmodirID ";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE Structures Add GCustID uniqueidentifier NULL ";
      ExecuteCommand(SQLCommand);

      // Both columns change in one batch. The change fails with a truncation error if any stored
      // value is longer than 50 characters.
      SQLCommand = @"ALTER TABLE tua_user Alter Column [uID] nvarchar(50)
                                ALTER TABLE tua_user Alter Column [uPW] nvarchar(50)";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE SecCustomFormsListMaster Add LovSelectQuery nvarchar(4000)";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.MainPage ADD GParentID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GPersonID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GStructureID uniqueidentifier NULL
ALTER TABLE dbo.MainPage ADD GuCode uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      // Each UPDATE uses an INNER JOIN, so a row with no match keeps NULL. ParentID is resolved by
      // a self-join: a page with ParentID 7 gets the GMainPageID of the page whose MainPageID is
      // 7.
      SQLCommand = @"UPDATE MainPage SET GParentID = MainPage_1.GMainPageID
FROM   MainPage INNER JOIN dbo.MainPage AS MainPage_1 ON dbo.MainPage.ParentID = MainPage_1.MainPageID
UPDATE MainPage SET GPersonID = dbo.Persons.GPersonID
FROM   MainPage INNER JOIN dbo.Persons ON dbo.MainPage.PersonID = dbo.Persons.PersonID
UPDATE MainPage SET GStructureID = dbo.Structures.GstID
FROM   MainPage INNER JOIN dbo.Structures ON dbo.MainPage.StructureID = dbo.Structures.stID
UPDATE MainPage SET GuCode = dbo.TUA_User.GuCode
FROM   MainPage INNER JOIN dbo.TUA_User ON dbo.MainPage.uCode = dbo.TUA_User.uCode";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.Persons ADD GstID uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      // A person with stID 3 receives the GstID of the structure whose stID is 3. A person with no
      // matching structure keeps GstID NULL, which View_Persons shows as a NULL stName.
      SQLCommand = @"UPDATE Persons SET GstID = dbo.Structures.GstID
FROM   Persons INNER JOIN dbo.Structures ON dbo.Structures.stID = dbo.Persons.stID";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.StructureKartabl ADD GUserID uniqueidentifier NULL
ALTER TABLE dbo.StructureKartabl ADD GStructureID uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      // Both columns are set through two INNER JOINs, so a row must match both tables. For
      // example, a row with a valid StructureID but a UserID missing from TUA_User gets neither
      // GUID.
      SQLCommand = @"UPDATE StructureKartabl SET
		GUserID = dbo.TUA_User.GuCode,
		GStructureID = dbo.Structures.GstID
FROM   StructureKartabl INNER JOIN
		Structures ON dbo.StructureKartabl.StructureID = dbo.Structures.stID INNER JOIN
		TUA_User ON dbo.StructureKartabl.UserID = dbo.TUA_User.uCode";
      ExecuteCommand(SQLCommand);

      // This runs after the backfill, so the int keys are still populated while they are read.
      // Making them nullable lets usp_StructureKartablInsert add rows that carry only the GUID
      // columns.
      SQLCommand = @"ALTER TABLE dbo.StructureKartabl ALTER COLUMN UserID int NULL
ALTER TABLE dbo.StructureKartabl ALTER COLUMN StructureID int NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.Structures ADD CanArchive bit NULL
ALTER TABLE dbo.Structures ADD GstParentID uniqueidentifier NULL
ALTER TABLE dbo.Structures ADD CanErjahSameLevel bit NULL";
      ExecuteCommand(SQLCommand);

      // This is a self-join on Structures: a structure whose stParentID is 5 takes the GstID of
      // the structure with stID 5. Rows with no matching parent are left unchanged.
      SQLCommand = @"UPDATE Structures SET GstParentID = TTT.GstID
FROM   Structures INNER JOIN (SELECT GstID, stID FROM dbo.Structures AS Structures_1) AS TTT ON dbo.Structures.stParentID = TTT.stID";
      ExecuteCommand(SQLCommand);

      // This batch only adds and alters columns, and no statement in it reads the new columns, so
      // compiling it as one batch works. The nullable int columns let usp_MessagesInsert and
      // usp_MessageRecsInsert omit them.
      SQLCommand = @"ALTER TABLE dbo.MessageRecs ADD	GMessageID uniqueidentifier NULL
                        ALTER TABLE dbo.MessageRecs ADD GUserID uniqueidentifier NULL
                        ALTER TABLE dbo.Messages ADD GMainPageID uniqueidentifier NULL
                        ALTER TABLE dbo.Messages ADD GSenderID uniqueidentifier NULL
                        ALTER TABLE dbo.MessageRecs ALTER COLUMN MessageID int NULL
                        ALTER TABLE dbo.MessageRecs ALTER COLUMN UserID int NULL
                        ALTER TABLE dbo.Messages ALTER COLUMN MainPageID int NULL
                        ALTER TABLE dbo.Messages ALTER COLUMN Sender int NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.Messages ALTER COLUMN GCRMActivityID uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.MessageRecs ADD	isRead bit null";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.MessageRecs ADD	ReadDateTime DateTime Null";
      ExecuteCommand(SQLCommand);

      // Every added column is nullable with no default, so the ADD succeeds on existing Erjah
      // rows. Those rows read NULL in each new column, and nothing here fills them.
      SQLCommand = @"ALTER TABLE dbo.Erjah ADD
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.ErjahGroupDetail ADD
	GErjahGroupID uniqueidentifier NULL,
	GPersonID uniqueidentifier NULL,
	GStructureID uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE dbo.Letters ADD
	GSenderID uniqueidentifier NULL,
	GSenderSematID uniqueidentifier NULL,
	GReceiverID uniqueidentifier NULL,
	GReceiverSematID uniqueidentifier NULL,
	GSendRecID uniqueidentifier NULL,
	GSubjectID uniqueidentifier NULL,
	GKelaseID uniqueidentifier NULL,
	GDocumentID uniqueidentifier NULL,
	GCategoryID uniqueidentifier NULL";
      ExecuteCommand(SQLCommand);

      // Here the int keys are relaxed before the backfill, which is harmless because ALTER COLUMN
      // keeps the existing values.
      SQLCommand = @"ALTER TABLE UserKartabl ALTER COLUMN UserID int NULL
ALTER TABLE UserKartabl ALTER COLUMN PersonID int NULL";
      ExecuteCommand(SQLCommand);

      // The LEFT OUTER JOINs update every UserKartabl row. A row whose PersonID matches no person
      // gets GPersonID set to NULL, overwriting any earlier value instead of being skipped.
      SQLCommand = @"UPDATE UserKartabl SET
	GUserID = dbo.TUA_User.GuCode,
	GPersonID = dbo.Persons.GPersonID
FROM         dbo.UserKartabl LEFT OUTER JOIN
                      dbo.Persons ON dbo.UserKartabl.PersonID = dbo.Persons.PersonID LEFT OUTER JOIN
                      dbo.TUA_User ON dbo.UserKartabl.UserID = dbo.TUA_User.uCode";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_UserKartablInsert] (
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER PROCEDURE [dbo].[usp_StructureKartablInsert] (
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[LetterTemplate] Add [GLetterID] [uniqueidentifier] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[LetterTemplate] Add [GTemplateID] [uniqueidentifier] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[PreLetters] Add [GCreatedSematID] [uniqueidentifier] NULL";
      ExecuteCommand(SQLCommand);

      // Each LetterTemplate and PreLetters int key becomes nullable after its GUID partner is
      // added. No backfill of these GUID columns runs here.
      SQLCommand = @"ALTER TABLE [dbo].[LetterTemplate] ALTER COLUMN [LetterID] [int] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[LetterTemplate] ALTER COLUMN [TemplateID] [int] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[PreLetters] ALTER COLUMN [CreatedSematID] [int] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE [dbo].[Kelase] Add [GkParentID] [uniqueidentifier] NULL";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"ALTER TABLE TUA_User Add HasLetter bit NULL";
      ExecuteCommand(SQLCommand);

      // Category becomes a nullable single fixed-width character. ALTER COLUMN fails if any stored
      // value is longer than one character.
      SQLCommand = @"ALTER TABLE Letters ALTER COLUMN Category char(1) NULL";
      ExecuteCommand(SQLCommand);

      // BpmAction and BpmDocumentStatus are keyed directly by a tinyint code with no IDENTITY.
      // Codes therefore range from 0 to 255, and every insert must supply one.
      SQLCommand = @"CREATE TABLE [dbo].[BpmAction](
	[ActionCode] [tinyint] NOT NULL,
	[ActionTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_BpmAction] PRIMARY KEY CLUSTERED
(
	[ActionCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
      ExecuteCommand(SQLCommand);

      SQLCommand = @"CREATE TABLE [dbo].[BpmDocumentStatus](
	[DocumentStatusCode] [tinyint] NOT NULL,
	[DocumentStatusTitle] [nvarchar](50) NOT NULL,
	[WorkflowStatusCode] [tinyint] NULL,
 CONSTRAINT [PK_BpmDocumentStatus] PRIMARY KEY CLUSTERED
(
	[DocumentStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
      ExecuteCommand(SQLCommand);

      // Each process table keeps an int IDENTITY counter but clusters on the uniqueidentifier key.
      // That key has no default, so every insert must supply the GUID itself.
      SQLCommand = @"CREATE TABLE [dbo].[BpmProcess](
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
      ExecuteCommand(SQLCommand);

      // Receivers and senders point to a step through GBpmProcessStepID, and steps point to a
      // process through GBpmProcessID. No FOREIGN KEY constraints are declared, so a row may name
      // a step or process that does not exist.
      SQLCommand = @"CREATE TABLE [dbo].[BpmProcessReciver](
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
      ExecuteCommand(SQLCommand);

      SQLCommand = @"CREATE TABLE [dbo].[BpmProcessSender](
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
      ExecuteCommand(SQLCommand);

      // DocumentStatusCode1 and DocumentStatusCode2 share the tinyint type of
      // BpmDocumentStatus.DocumentStatusCode, but no constraint ties their values to that table.
      SQLCommand = @"CREATE TABLE [dbo].[BpmProcessStep](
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
      ExecuteCommand(SQLCommand);

    }
  }
}
