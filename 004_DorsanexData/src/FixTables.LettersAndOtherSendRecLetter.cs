/*
 * Drops old columns and constraints from the Letters and OtherSendRecLetter tables of a SQL Server
 * database, then rewrites the stored procedures and views over those tables so they use only the
 * G-prefixed uniqueidentifier columns that remain. Each method builds one T-SQL statement at a
 * time in a local string, reusing the same variable, and passes it to ExecuteCommand. The order
 * inside each method matters: constraints are removed before columns, columns are changed before
 * the procedures that name them are rewritten, and a view is created before it is altered. Both
 * methods use ALTER PROCEDURE, so the procedures must already exist in the database.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs nine commands against dbo.Letters in sequence: remove four foreign keys, drop ten
        /// columns, add Keywords, rewrite the insert and update procedures, then create
        /// View_Letters and immediately redefine it. Each step relies on the schema the previous
        /// one left, so steps should not be reordered.
        /// </summary>
        private void Alter_Letters()
        {
            // Foreign keys come off first because SQL Server refuses to drop a column that a
            // constraint still references; if any of these four covers a column in the next
            // statement, skipping this step would make that drop fail.
            string q = " ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Subject\r\n" +
                                "ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_SendReceive\r\n" +
                                "ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Kelase\r\n" +
                                "ALTER TABLE dbo.Letters DROP CONSTRAINT FK_Letters_Document";
            // The four DROP CONSTRAINT statements go out together as one command, so every named
            // constraint must exist for the command to succeed.
            ExecuteCommand(q);

            // All ten columns are listed in one ALTER TABLE, so SQL Server drops them together; if
            // any name is missing or still constrained, none of them is removed.
            q = "ALTER TABLE dbo.Letters DROP COLUMN SenderID, SenderSematID, ReceiverID, ReceiverSematID, SendRecID, Atf, Peyro, SubjectID, KelaseID, DocumentID";
            ExecuteCommand(q);

            // The column is nullable, so existing rows can stay without a default; they read NULL
            // until an insert or update writes Keywords.
            q = "ALTER TABLE dbo.Letters ADD Keywords nvarchar(500) NULL";
            ExecuteCommand(q);

            // The procedure creates the row key itself with NEWID and returns it as a one-row,
            // one-column result named GLetterID, so callers read the new key from the result set
            // rather than passing one in. SET NOCOUNT ON stops the row-count message being sent
            // ahead of that result. @Keywords has no default, so every caller must now supply it
            // or the call fails. Columns not listed here, such as GCompanyID, Category and
            // CLetterNo, get whatever the table gives them on insert.
            q = "ALTER PROCEDURE [dbo].[usp_LettersInsert] (\r\n" +
	                "@LetterYear int,\r\n" +
	                "@LetterNo int,\r\n" +
	                "@LetterKind tinyint,\r\n" +
	                "@GSenderID UNIQUEIDENTIFIER,\r\n" +
	                "@GSenderSematID UNIQUEIDENTIFIER,\r\n" +
	                "@GReceiverID UNIQUEIDENTIFIER,\r\n" +
	                "@GReceiverSematID UNIQUEIDENTIFIER,\r\n" +
	                "@GSendRecID UNIQUEIDENTIFIER,\r\n" +
	                "@Emergence char(1),\r\n" +
	                "@DabirDate datetime,\r\n" +
	                "@LetterDate datetime,\r\n" +
	                "@ResponseExpire datetime,\r\n" +
	                "@SenderNo nvarchar(50),\r\n" +
	                "@Checkideh nvarchar(1000),\r\n" +
	                "@GCategoryID UNIQUEIDENTIFIER,\r\n" +
	                "@GSubjectID UNIQUEIDENTIFIER,\r\n" +
	                "@GKelaseID UNIQUEIDENTIFIER,\r\n" +
	                "@GDocumentID UNIQUEIDENTIFIER,\r\n" +
	                "@DocumentDesc nvarchar(150),\r\n" +
	                "@LetterStatus char(1),\r\n" +
	                "@SenderName nvarchar(50),\r\n" +
	                "@Keywords nvarchar(500)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GLetterID UNIQUEIDENTIFIER\r\n" +
                "SET @GLetterID = NEWID()\r\n" +
                "INSERT INTO [Letters] (\r\n" +
	                "[GLetterID],\r\n" +
	                "[LetterYear],\r\n" +
	                "[LetterNo],\r\n" +
	                "[LetterKind],\r\n" +
	                "[GSenderID],\r\n" +
	                "[GSenderSematID],\r\n" +
	                "[GReceiverID],\r\n" +
	                "[GReceiverSematID],\r\n" +
	                "[GSendRecID],\r\n" +
	                "[Emergence],\r\n" +
	                "[DabirDate],\r\n" +
	                "[LetterDate],\r\n" +
	                "[ResponseExpire],\r\n" +
	                "[SenderNo],\r\n" +
	                "[Checkideh],\r\n" +
	                "[GCategoryID],\r\n" +
	                "[GSubjectID],\r\n" +
	                "[GKelaseID],\r\n" +
	                "[GDocumentID],\r\n" +
	                "[DocumentDesc],\r\n" +
	                "[LetterStatus],\r\n" +
	                "[SenderName],\r\n" +
                    "[Keywords]\r\n" +
                ") VALUES (\r\n" +
	                "@GLetterID,\r\n" +
	                "@LetterYear,\r\n" +
	                "@LetterNo,\r\n" +
	                "@LetterKind,\r\n" +
	                "@GSenderID,\r\n" +
	                "@GSenderSematID,\r\n" +
	                "@GReceiverID,\r\n" +
	                "@GReceiverSematID,\r\n" +
	                "@GSendRecID,\r\n" +
	                "@Emergence,\r\n" +
	                "@DabirDate,\r\n" +
	                "@LetterDate,\r\n" +
	                "@ResponseExpire,\r\n" +
	                "@SenderNo,\r\n" +
	                "@Checkideh,\r\n" +
	                "@GCategoryID,\r\n" +
	                "@GSubjectID,\r\n" +
	                "@GKelaseID,\r\n" +
	                "@GDocumentID,\r\n" +
	                "@DocumentDesc,\r\n" +
	                "@LetterStatus,\r\n" +
	                "@SenderName,\r\n" +
                    "@Keywords\r\n" +
                ")\r\n" +
                "SELECT @GLetterID AS GLetterID";
            // SQL Server requires ALTER PROCEDURE and CREATE VIEW to be the only statement in
            // their batch, which is why each definition goes through its own ExecuteCommand call.
            ExecuteCommand(q);

            // The update overwrites every listed column of the row matching @GLetterID, so a
            // caller that wants to keep a value must pass the current one back. Example: passing
            // NULL for @Keywords clears any stored keywords. A GLetterID with no row updates
            // nothing and raises no error.
            q = "ALTER PROCEDURE [dbo].[usp_LettersUpdate] (\r\n" +
	            "@GLetterID UNIQUEIDENTIFIER,\r\n" +
	            "@LetterNo int,\r\n" +
	            "@LetterYear int,\r\n" +
	            "@LetterKind tinyint,\r\n" +
	            "@GSenderID UNIQUEIDENTIFIER,\r\n" +
	            "@GSenderSematID UNIQUEIDENTIFIER,\r\n" +
	            "@GReceiverID UNIQUEIDENTIFIER,\r\n" +
	            "@GReceiverSematID UNIQUEIDENTIFIER,\r\n" +
	            "@GSendRecID UNIQUEIDENTIFIER,\r\n" +
	            "@Emergence char(1),\r\n" +
	            "@DabirDate datetime,\r\n" +
	            "@LetterDate datetime,\r\n" +
	            "@ResponseExpire datetime,\r\n" +
	            "@SenderNo nvarchar(50),\r\n" +
	            "@Checkideh nvarchar(1000),\r\n" +
	            "@GCategoryID UNIQUEIDENTIFIER,\r\n" +
	            "@GSubjectID UNIQUEIDENTIFIER,\r\n" +
	            "@GKelaseID UNIQUEIDENTIFIER,\r\n" +
	            "@GDocumentID UNIQUEIDENTIFIER,\r\n" +
	            "@DocumentDesc nvarchar(150),\r\n" +
	            "@LetterStatus char(1),\r\n" +
	            "@SenderName nvarchar(50),\r\n" +
	            "@Keywords nvarchar(500)\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "UPDATE\r\n" +
	            "[Letters]\r\n" +
            "SET\r\n" +
	            "[LetterYear] = @LetterYear,\r\n" +
	            "[LetterNo] = @LetterNo,\r\n" +
	            "[LetterKind] = @LetterKind,\r\n" +
	            "[GSenderID] = @GSenderID,\r\n" +
	            "[GSenderSematID] = @GSenderSematID,\r\n" +
	            "[GReceiverID] = @GReceiverID,\r\n" +
	            "[GReceiverSematID] = @GReceiverSematID,\r\n" +
	            "[GSendRecID] = @GSendRecID,\r\n" +
	            "[Emergence] = @Emergence,\r\n" +
	            "[DabirDate] = @DabirDate,\r\n" +
	            "[LetterDate] = @LetterDate,\r\n" +
	            "[ResponseExpire] = @ResponseExpire,\r\n" +
	            "[SenderNo] = @SenderNo,\r\n" +
	            "[Checkideh] = @Checkideh,\r\n" +
	            "[GCategoryID] = @GCategoryID,\r\n" +
	            "[GSubjectID] = @GSubjectID,\r\n" +
	            "[GKelaseID] = @GKelaseID,\r\n" +
	            "[GDocumentID] = @GDocumentID,\r\n" +
	            "[DocumentDesc] = @DocumentDesc,\r\n" +
	            "[LetterStatus] = @LetterStatus,\r\n" +
	            "[SenderName] = @SenderName,\r\n" +
                "[Keywords] = @Keywords\r\n" +
            "WHERE [GLetterID] = @GLetterID";
            ExecuteCommand(q);

            // This first definition uses INNER JOINs throughout except for Document, so a letter
            // would appear only when its Kelase, both customers, Category, SendReceive and Subject
            // all match. It must run before the ALTER VIEW below, because ALTER VIEW needs the
            // view to exist, and it fails if View_Letters is already present.
            q = "CREATE VIEW [dbo].[View_Letters]\r\n" +
                "AS\r\n" +
                "SELECT dbo.Letters.LetterYear, dbo.Letters.LetterNo, dbo.Letters.LetterKind, dbo.Letters.Emergence, dbo.Letters.DabirDate, dbo.Letters.LetterDate, dbo.Letters.ResponseExpire, dbo.Letters.SenderNo, dbo.Letters.Checkideh,\r\n" +
                    "dbo.Letters.Category, dbo.Letters.DocumentDesc, dbo.Letters.LetterStatus, dbo.Letters.CLetterNo, dbo.Letters.GLetterID, dbo.Letters.GCompanyID, dbo.Letters.GCategoryID, Receiver.CustName AS ReceiverName,\r\n" +
                    "Receiver.CustNo AS ReceiverCode, dbo.Letters.GDocumentID, dbo.Letters.GKelaseID, dbo.Letters.GReceiverID, dbo.Letters.GSenderID, dbo.Letters.GSubjectID, dbo.Letters.GSendRecID, dbo.SendReceive.srName,\r\n" +
                    "dbo.Category.CategoryTitle, dbo.[Document].DocumentName, dbo.Kelase.kName, Sender.CustName AS SenderName, Sender.CustNo AS SenderCode, dbo.Letters.Keywords, dbo.Subject.sName\r\n" +
                "FROM   dbo.Letters INNER  JOIN\r\n" +
                    "dbo.Kelase ON dbo.Letters.GKelaseID = dbo.Kelase.GkID INNER JOIN\r\n" +
                    "dbo.View_CustomerEmploy AS Receiver ON dbo.Letters.GReceiverID = Receiver.GCustomerID INNER JOIN\r\n" +
                    "dbo.View_CustomerEmploy AS Sender ON dbo.Letters.GSenderID = Sender.GCustomerID INNER JOIN\r\n" +
                    "dbo.Category ON dbo.Letters.GCategoryID = dbo.Category.GCategoryID INNER JOIN\r\n" +
                    "dbo.SendReceive ON dbo.Letters.GSendRecID = dbo.SendReceive.GsrID INNER JOIN\r\n" +
                    "dbo.Subject ON dbo.Letters.GSubjectID = dbo.Subject.GsID LEFT OUTER JOIN\r\n" +
                    "dbo.[Document] ON dbo.Letters.GDocumentID = dbo.[Document].GDocumentID";
            ExecuteCommand(q);

            // The final definition switches every join to LEFT OUTER, so every letter is returned
            // even when a lookup key is NULL or matches nothing, with that lookup's name columns
            // NULL. GReceiverID and GSenderID now come from the joined customer rows (CEmp1,
            // CEmp2) rather than from Letters. Example: a letter whose GReceiverID holds a GUID
            // absent from View_CustomerEmploy still shows up, but with GReceiverID, ReceiverName
            // and ReceiverCode all NULL.
            q = "ALTER VIEW [dbo].[View_Letters]\r\n" +
                "AS\r\n" +
                "SELECT  dbo.Letters.LetterYear, dbo.Letters.LetterNo, dbo.Letters.LetterKind, dbo.Letters.Emergence, dbo.Letters.DabirDate, dbo.Letters.LetterDate,\r\n" +
	                "dbo.Letters.ResponseExpire, dbo.Letters.SenderNo, dbo.Letters.Checkideh, dbo.Letters.Category, dbo.Letters.DocumentDesc, dbo.Letters.LetterStatus,\r\n" +
	                "dbo.Letters.CLetterNo, dbo.Letters.GLetterID, dbo.Letters.GCompanyID, dbo.Letters.GCategoryID, CEmp1.CustName AS ReceiverName, CEmp1.CustNo AS ReceiverCode,\r\n" +
	                "dbo.Letters.GDocumentID, dbo.Letters.GKelaseID, CEmp1.GCustomerID AS GReceiverID, CEmp2.GCustomerID AS GSenderID, dbo.Letters.GSubjectID, dbo.Letters.GSendRecID,\r\n" +
	                "dbo.SendReceive.srName, dbo.Category.CategoryTitle, dbo.[Document].DocumentName, dbo.Kelase.kName, CEmp2.CustName AS SenderName, CEmp2.CustNo AS SenderCode,\r\n" +
	                "dbo.Letters.Keywords, dbo.Subject.sName\r\n" +
                "FROM dbo.Letters LEFT OUTER JOIN\r\n" +
                    "dbo.Kelase ON dbo.Letters.GKelaseID = dbo.Kelase.GkID LEFT OUTER JOIN\r\n" +
                    "dbo.View_CustomerEmploy AS CEmp1 ON dbo.Letters.GReceiverID = CEmp1.GCustomerID LEFT OUTER JOIN\r\n" +
                    "dbo.View_CustomerEmploy AS CEmp2 ON dbo.Letters.GSenderID = CEmp2.GCustomerID LEFT OUTER JOIN\r\n" +
                    "dbo.Category ON dbo.Letters.GCategoryID = dbo.Category.GCategoryID LEFT OUTER JOIN\r\n" +
                    "dbo.SendReceive ON dbo.Letters.GSendRecID = dbo.SendReceive.GsrID LEFT OUTER JOIN\r\n" +
                    "dbo.Subject ON dbo.Letters.GSubjectID = dbo.Subject.GsID LEFT OUTER JOIN\r\n" +
                    "dbo.[Document] ON dbo.Letters.GDocumentID = dbo.[Document].GDocumentID";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Runs six commands for dbo.OtherSendRecLetter: drop three columns, rewrite four
        /// procedures so they key on GOtherSendRecID and GLetterID, then create a view. The column
        /// drop comes first so the procedures are compiled against the reduced table.
        /// </summary>
        private void Alter_OtherSendRecLetter()
        {
            // Only the three columns are removed; GLetterID, GPersonID, GStructureID and
            // OtherSendRecID stay and are used by everything below.
            string q = "ALTER TABLE dbo.OtherSendRecLetter\r\n" +
	            "DROP COLUMN LetterID, PersonID, StructureID";
            ExecuteCommand(q);

            // Deletes by the uniqueidentifier key alone; an unknown key removes nothing and raises
            // no error.
            q = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterDelete] (\r\n" +
	            "@GOtherSendRecID UNIQUEIDENTIFIER\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DELETE FROM\r\n" +
	            "[OtherSendRecLetter]\r\n" +
            "WHERE\r\n" +
	            "[GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(q);

            // As with the letters insert, the key is made on the server with NEWID and returned as
            // a one-row result named GOtherSendRecID, which callers must read to learn the new
            // row's key.
            q = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterInsert] (\r\n" +
	            "@GLetterID UNIQUEIDENTIFIER,\r\n" +
	            "@GPersonID UNIQUEIDENTIFIER,\r\n" +
	            "@GStructureID UNIQUEIDENTIFIER\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DECLARE @GOtherSendRecID UNIQUEIDENTIFIER\r\n" +
            "SET @GOtherSendRecID = NEWID()\r\n" +
            "INSERT INTO [OtherSendRecLetter] (\r\n" +
	            "[GOtherSendRecID],\r\n" +
	            "[GLetterID],\r\n" +
	            "[GPersonID],\r\n" +
	            "[GStructureID]\r\n" +
            ") VALUES (\r\n" +
	            "@GOtherSendRecID,\r\n" +
	            "@GLetterID,\r\n" +
	            "@GPersonID,\r\n" +
	            "@GStructureID\r\n" +
            ")\r\n" +
            "SELECT @GOtherSendRecID AS GOtherSendRecID\r\n";
            ExecuteCommand(q);

            // Overwrites all three link columns of the row matching @GOtherSendRecID, so callers
            // must pass every value, not just the one that changed.
            q = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterUpdate] (\r\n" +
	            "@GOtherSendRecID UNIQUEIDENTIFIER,\r\n" +
	            "@GLetterID UNIQUEIDENTIFIER,\r\n" +
	            "@GPersonID UNIQUEIDENTIFIER,\r\n" +
	            "@GStructureID UNIQUEIDENTIFIER\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "UPDATE\r\n" +
	            "[OtherSendRecLetter]\r\n" +
            "SET\r\n" +
	            "[GLetterID] = @GLetterID,\r\n" +
	            "[GPersonID] = @GPersonID,\r\n" +
	            "[GStructureID] = @GStructureID\r\n" +
            "WHERE\r\n" +
	            "[GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(q);

            // Persons and Structures are joined with INNER JOIN, so a row whose GPersonID or
            // GStructureID has no match returns an empty result even though the row exists.
            q = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterSelect] (\r\n" +
	            "@GOtherSendRecID UNIQUEIDENTIFIER\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n" +
                         "dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\n" +
            "FROM            dbo.Persons INNER JOIN\r\n" +
                         "dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n" +
                         "dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID\r\n" +
            "WHERE [GOtherSendRecID] = @GOtherSendRecID";
            ExecuteCommand(q);

            // Returns every row linked to one letter, using the same joins as the single-row
            // select. Example: if a letter has three linked rows and one has a GStructureID with
            // no Structures match, only two rows come back.
            q = "ALTER PROCEDURE [dbo].[usp_OtherSendRecLetterSelectAll]\r\n" +
            "(\r\n" +
	            "@GletterID UNIQUEIDENTIFIER\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n" +
                         "dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\n" +
            "FROM            dbo.Persons INNER JOIN\r\n" +
                         "dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n" +
                         "dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID\r\n" +
            "WHERE dbo.OtherSendRecLetter.GLetterID = @GletterID";
            ExecuteCommand(q);

            // The view repeats the select procedures' columns and INNER JOINs without a filter, so
            // it hides the same unmatched rows they do. This is CREATE rather than ALTER, so the
            // command fails if View_OtherSendRecLetter already exists.
            q = "CREATE VIEW dbo.View_OtherSendRecLetter\r\n" +
            "AS\r\n" +
            "SELECT        dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,\r\n" +
                         "dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID\r\n" +
            "FROM            dbo.Persons INNER JOIN\r\n" +
                         "dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN\r\n" +
                         "dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID";
            ExecuteCommand(q);
        }
    }
}
