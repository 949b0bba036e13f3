/*
 * Moves the letter registry from numeric link columns to the GUID-keyed columns that the rewritten
 * SQL uses, one method per table. Each method sends its statements to ExecuteCommand in a fixed
 * order: first constraints and old columns are dropped, then new columns are added, and only then
 * are stored procedures and views rewritten. The order matters because SQL Server refuses to drop
 * a column that a foreign key still references, and the rewritten procedures and view name the
 * newly added Keywords column. Every CREATE or ALTER of a procedure or view goes in its own call
 * because SQL Server requires it to be the only statement in its batch.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Rebuilds the Letters table and the SQL objects that read or write it. Each step assumes
        /// the ones before it have already run against the same database.
        /// </summary>
        private void Alter_Letters()
        {
            // The four foreign keys are dropped in one batch before the column drop below, since a
            // column still referenced by a constraint cannot be dropped.
            string cmd = " ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Subject\r\n                                ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_SendReceive\r\n                                ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Kelase\r\n                                ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Document";
            ExecuteCommand(cmd);
            // All ten columns go in a single ALTER TABLE, which SQL Server applies as a whole: if
            // any one column is missing or still constrained, none of them is dropped.
            cmd = "ALTER TABLE dbo.Letters DROP COLUMN SenderID, SenderSematID, ReceiverID, ReceiverSematID, SendRecID, Atf, Peyro, SubjectID, KelaseID, DocumentID";
            ExecuteCommand(cmd);
            // Declared NULL so rows that already exist take NULL without needing a default value;
            // 500 matches the @Keywords parameter size in both procedures below.
            cmd = "ALTER TABLE dbo.Letters ADD Keywords nvarchar(500) NULL";
            ExecuteCommand(cmd);

            // The new key is made on the server with NEWID and returned as a one-row result set
            // named GLetterID, so callers read it from that result rather than from an output
            // parameter. SET NOCOUNT ON keeps the insert's row count message from coming before
            // that result.
            cmd = "ALTER PROCEDURE [dbo].[usp_LettersInsert] (\r\n\t@LetterYear int,\r\n\t@LetterNo int,\r\n\t@LetterKind tinyint,\r\n\t@GSenderID UNIQUEIDENTIFIER,\r\n\t@GSenderSematID UNIQUEIDENTIFIER,\r\n\t@GReceiverID UNIQUEIDENTIFIER,\r\n\t@GReceiverSematID UNIQUEIDENTIFIER,\r\n\t@GSendRecID UNIQUEIDENTIFIER,\r\n\t@Emergence char(1),\r\n\t@DabirDate datetime,\r\n\t@LetterDate datetime,\r\n\t@ResponseExpire datetime,\r\n\t@SenderNo nvarchar(50),\r\n\t@Checkideh nvarchar(1000),\r\n\t@GCategoryID UNIQUEIDENTIFIER,\r\n\t@GSubjectID UNIQUEIDENTIFIER,\r\n\t@GKelaseID UNIQUEIDENTIFIER,\r\n\t@GDocumentID UNIQUEIDENTIFIER,\r\n\t@DocumentDesc nvarchar(150),\r\n\t@LetterStatus char(1),\r\n\t@SenderName nvarchar(50),\r\n\t@Keywords nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GLetterID UNIQUEIDENTIFIER\r\nSET @GLetterID = NEWID()\r\nINSERT INTO [Letters] (\r\n\t[GLetterID],\r\n\t[LetterYear],\r\n\t[LetterNo],\r\n\t[LetterKind],\r\n\t[GSenderID],\r\n\t[GSenderSematID],\r\n\t[GReceiverID],\r\n\t[GReceiverSematID],\r\n\t[GSendRecID],\r\n\t[Emergence],\r\n\t[DabirDate],\r\n\t[LetterDate],\r\n\t[ResponseExpire],\r\n\t[SenderNo],\r\n\t[Checkideh],\r\n\t[GCategoryID],\r\n\t[GSubjectID],\r\n\t[GKelaseID],\r\n\t[GDocumentID],\r\n\t[DocumentDesc],\r\n\t[LetterStatus],\r\n\t[SenderName],\r\n    [Keywords]\r\n) VALUES (\r\n\t@GLetterID,\r\n\t@LetterYear,\r\n\t@LetterNo,\r\n\t@LetterKind,\r\n\t@GSenderID,\r\n\t@GSenderSematID,\r\n\t@GReceiverID,\r\n\t@GReceiverSematID,\r\n\t@GSendRecID,\r\n\t@Emergence,\r\n\t@DabirDate,\r\n\t@LetterDate,\r\n\t@ResponseExpire,\r\n\t@SenderNo,\r\n\t@Checkideh,\r\n\t@GCategoryID,\r\n\t@GSubjectID,\r\n\t@GKelaseID,\r\n\t@GDocumentID,\r\n\t@DocumentDesc,\r\n\t@LetterStatus,\r\n\t@SenderName,\r\n    @Keywords\r\n)\r\nSELECT @GLetterID AS GLetterID";
            ExecuteCommand(cmd);

            // Rows are matched only on GLetterID, so an unknown id updates zero rows without
            // raising an error. @LetterNo comes before @LetterYear here, the reverse of the insert
            // procedure, so the two parameter lists differ in position.
            cmd = "ALTER PROCEDURE [dbo].[usp_LettersUpdate] (\r\n\t@GLetterID UNIQUEIDENTIFIER,\r\n\t@LetterNo int,\r\n\t@LetterYear int,\r\n\t@LetterKind tinyint,\r\n\t@GSenderID UNIQUEIDENTIFIER,\r\n\t@GSenderSematID UNIQUEIDENTIFIER,\r\n\t@GReceiverID UNIQUEIDENTIFIER,\r\n\t@GReceiverSematID UNIQUEIDENTIFIER,\r\n\t@GSendRecID UNIQUEIDENTIFIER,\r\n\t@Emergence char(1),\r\n\t@DabirDate datetime,\r\n\t@LetterDate datetime,\r\n\t@ResponseExpire datetime,\r\n\t@SenderNo nvarchar(50),\r\n\t@Checkideh nvarchar(1000),\r\n\t@GCategoryID UNIQUEIDENTIFIER,\r\n\t@GSubjectID UNIQUEIDENTIFIER,\r\n\t@GKelaseID UNIQUEIDENTIFIER,\r\n\t@GDocumentID UNIQUEIDENTIFIER,\r\n\t@DocumentDesc nvarchar(150),\r\n\t@LetterStatus char(1),\r\n\t@SenderName nvarchar(50),\r\n\t@Keywords nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[Letters]\r\nSET\r\n\t[LetterYear] = @LetterYear,\r\n\t[LetterNo] = @LetterNo,\r\n\t[LetterKind] = @LetterKind,\r\n\t[GSenderID] = @GSenderID,\r\n\t[GSenderSematID] = @GSenderSematID,\r\n\t[GReceiverID] = @GReceiverID,\r\n\t[GReceiverSematID] = @GReceiverSematID,\r\n\t[GSendRecID] = @GSendRecID,\r\n\t[Emergence] = @Emergence,\r\n\t[DabirDate] = @DabirDate,\r\n\t[LetterDate] = @LetterDate,\r\n\t[ResponseExpire] = @ResponseExpire,\r\n\t[SenderNo] = @SenderNo,\r\n\t[Checkideh] = @Checkideh,\r\n\t[GCategoryID] = @GCategoryID,\r\n\t[GSubjectID] = @GSubjectID,\r\n\t[GKelaseID] = @GKelaseID,\r\n\t[GDocumentID] = @GDocumentID,\r\n\t[DocumentDesc] = @DocumentDesc,\r\n\t[LetterStatus] = @LetterStatus,\r\n\t[SenderName] = @SenderName,\r\n    [Keywords] = @Keywords\r\nWHERE [GLetterID] = @GLetterID";
            ExecuteCommand(cmd);

            // CREATE runs first so the ALTER VIEW that follows has a view to replace. Its inner
            // joins would hide any letter lacking a kelase, sender, receiver, category,
            // send/receive kind or subject.
            cmd = "CREATE VIEW [dbo].[View_Letters]\r\nAS\r\nSELECT dbo.Letters.LetterYear, dbo.Letters.LetterNo, dbo.Letters.LetterKind, dbo.Letters.Emergence, dbo.Letters.DabirDate, dbo.Letters.LetterDate, dbo.Letters.ResponseExpire, dbo.Letters.SenderNo, dbo.Letters.Checkideh,\r\n    dbo.Letters.Category, dbo.Letters.DocumentDesc, dbo.Letters.LetterStatus, dbo.Letters.CLetterNo, dbo.Letters.GLetterID, dbo.Letters.GCompanyID, dbo.Letters.GCategoryID, Receiver.CustName AS ReceiverName,\r\n    Receiver.CustNo AS ReceiverCode, dbo.Letters.GDocumentID, dbo.Letters.GKelaseID, dbo.Letters.GReceiverID, dbo.Letters.GSenderID, dbo.Letters.GSubjectID, dbo.Letters.GSendRecID, dbo.SendReceive.srName,\r\n    dbo.Category.CategoryTitle, dbo.[Document].DocumentName, dbo.Kelase.kName, Sender.CustName AS SenderName, Sender.CustNo AS SenderCode, dbo.Letters.Keywords, dbo.Subject.sName\r\nFROM   dbo.Letters INNER  JOIN\r\n    dbo.Kelase ON dbo.Letters.GKelaseID = dbo.Kelase.GkID INNER JOIN\r\n    dbo.View_CustomerEmploy AS Receiver ON dbo.Letters.GReceiverID = Receiver.GCustomerID INNER JOIN\r\n    dbo.View_CustomerEmploy AS Sender ON dbo.Letters.GSenderID = Sender.GCustomerID INNER JOIN\r\n    dbo.Category ON dbo.Letters.GCategoryID = dbo.Category.GCategoryID INNER JOIN\r\n    dbo.SendReceive ON dbo.Letters.GSendRecID = dbo.SendReceive.GsrID INNER JOIN\r\n    dbo.Subject ON dbo.Letters.GSubjectID = dbo.Subject.GsID LEFT OUTER JOIN\r\n    dbo.[Document] ON dbo.Letters.GDocumentID = dbo.[Document].GDocumentID";
            ExecuteCommand(cmd);

            // This definition replaces the one just created. With every join now a LEFT OUTER
            // JOIN, each letter appears once per matching row even when links are missing, and the
            // name columns are NULL then. GReceiverID and GSenderID now come from the joined
            // customer rows, so they read NULL when no match is found, even if the letter row
            // holds a value.
            cmd = "ALTER VIEW [dbo].[View_Letters]\r\nAS\r\nSELECT  dbo.Letters.LetterYear, dbo.Letters.LetterNo, dbo.Letters.LetterKind, dbo.Letters.Emergence, dbo.Letters.DabirDate, dbo.Letters.LetterDate,\r\n\tdbo.Letters.ResponseExpire, dbo.Letters.SenderNo, dbo.Letters.Checkideh, dbo.Letters.Category, dbo.Letters.DocumentDesc, dbo.Letters.LetterStatus,\r\n\tdbo.Letters.CLetterNo, dbo.Letters.GLetterID, dbo.Letters.GCompanyID, dbo.Letters.GCategoryID, CEmp1.CustName AS ReceiverName, CEmp1.CustNo AS ReceiverCode,\r\n\tdbo.Letters.GDocumentID, dbo.Letters.GKelaseID, CEmp1.GCustomerID AS GReceiverID, CEmp2.GCustomerID AS GSenderID, dbo.Letters.GSubjectID, dbo.Letters.GSendRecID,\r\n\tdbo.SendReceive.srName, dbo.Category.CategoryTitle, dbo.[Document].DocumentName, dbo.Kelase.kName, CEmp2.CustName AS SenderName, CEmp2.CustNo AS SenderCode,\r\n\tdbo.Letters.Keywords, dbo.Subject.sName\r\nFROM dbo.Letters LEFT OUTER JOIN\r\n    dbo.Kelase ON dbo.Letters.GKelaseID = dbo.Kelase.GkID LEFT OUTER JOIN\r\n    dbo.View_CustomerEmploy AS CEmp1 ON dbo.Letters.GReceiverID = CEmp1.GCustomerID LEFT OUTER JOIN\r\n    dbo.View_CustomerEmploy AS CEmp2 ON dbo.Letters.GSenderID = CEmp2.GCustomerID LEFT OUTER JOIN\r\n    dbo.Category ON dbo.Letters.GCategoryID = dbo.Category.GCategoryID LEFT OUTER JOIN\r\n    dbo.SendReceive ON dbo.Letters.GSendRecID = dbo.SendReceive.GsrID LEFT OUTER JOIN\r\n    dbo.Subject ON dbo.Letters.GSubjectID = dbo.Subject.GsID LEFT OUTER JOIN\r\n    dbo.[Document] ON dbo.Letters.GDocumentID = dbo.[Document].GDocumentID";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Applies the same switch to GUID links for the extra recipients of a letter. The column
        /// drop runs first, then each procedure, then the view.
        /// </summary>
        private void Alter_OtherSendRecLetter()
        {
            // Only the numeric link columns are dropped. OtherSendRecID stays, since the select
            // procedures and the view below still return it.
            string cmd = "ALTER TABLE dbo.OtherSendRecLetter\r\n\tDROP COLUMN LetterID, PersonID, StructureID";
            ExecuteCommand(cmd);

            // Deletes by GOtherSendRecID alone; an id that matches nothing deletes zero rows.
            cmd = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterDelete] (\r\n\t@GOtherSendRecID UNIQUEIDENTIFIER\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[OtherSendRecLetter]\r\nWHERE\r\n\t[GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(cmd);

            // Like the letter insert, it makes the row key with NEWID and returns it as a one-row
            // result named GOtherSendRecID. GCompanyID is not set here, though the selects return
            // it.
            cmd = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterInsert] (\r\n\t@GLetterID UNIQUEIDENTIFIER,\r\n\t@GPersonID UNIQUEIDENTIFIER,\r\n\t@GStructureID UNIQUEIDENTIFIER\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GOtherSendRecID UNIQUEIDENTIFIER\r\nSET @GOtherSendRecID = NEWID()\r\nINSERT INTO [OtherSendRecLetter] (\r\n\t[GOtherSendRecID],\r\n\t[GLetterID],\r\n\t[GPersonID],\r\n\t[GStructureID]\r\n) VALUES (\r\n\t@GOtherSendRecID,\r\n\t@GLetterID,\r\n\t@GPersonID,\r\n\t@GStructureID\r\n)\r\nSELECT @GOtherSendRecID AS GOtherSendRecID";
            ExecuteCommand(cmd);

            // Rewrites all three links of the matched row; none of them can be left unchanged by
            // passing NULL, since NULL is written as given.
            cmd = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterUpdate] (\r\n\t@GOtherSendRecID UNIQUEIDENTIFIER,\r\n\t@GLetterID UNIQUEIDENTIFIER,\r\n\t@GPersonID UNIQUEIDENTIFIER,\r\n\t@GStructureID UNIQUEIDENTIFIER\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[OtherSendRecLetter]\r\nSET\r\n\t[GLetterID] = @GLetterID,\r\n\t[GPersonID] = @GPersonID,\r\n\t[GStructureID] = @GStructureID\r\nWHERE\r\n\t[GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(cmd);

            // Inner joins to Persons and Structures mean a row whose person or structure is not
            // found returns nothing, even though the row exists.
            cmd = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterSelect] (\r\n\t@GOtherSendRecID UNIQUEIDENTIFIER\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n                         dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\nFROM            dbo.Persons INNER JOIN\r\n                         dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n                         dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID\r\nWHERE [GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(cmd);

            // Returns every recipient row for one letter, with the same joins and columns as the
            // single-row select, so the same rows drop out when a person or structure is missing.
            cmd = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterSelectAll]\r\n(\r\n\t@GletterID UNIQUEIDENTIFIER\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n                         dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\nFROM            dbo.Persons INNER JOIN\r\n                         dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n                         dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID\r\nWHERE dbo.OtherSendRecLetter.GLetterID = @GletterID";
            ExecuteCommand(cmd);

            // Created rather than altered, with the same column list and inner joins as the two
            // select procedures, so all three return matching shapes.
            cmd = "CREATE VIEW dbo.View_OtherSendRecLetter\r\nAS\r\nSELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n                         dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\nFROM            dbo.Persons INNER JOIN\r\n                         dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n                         dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID";
            ExecuteCommand(cmd);
        }

    }


}
