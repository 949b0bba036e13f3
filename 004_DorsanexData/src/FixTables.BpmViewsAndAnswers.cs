/*
 * Adds SQL Server views and reshapes the Answers table as part of this partial class. Each method
 * sends a fixed sequence of DDL statements one by one through ExecuteCommand. Create_View defines
 * read views that join users, messages, people, structures, customers and the Bpm process tables.
 * Alter_Answer rebuilds the Answers key on GAnswerID and drops two old columns, then redefines the
 * Answers stored procedures. Later statements depend on earlier ones having run, so the order
 * within each method matters.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using System.Windows.Forms;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each CREATE VIEW is sent as its own command because T-SQL requires CREATE VIEW to be the
        /// only statement in its batch. Every CREATE assumes the view does not exist yet.
        /// </summary>
        private void Create_View()
        {
            // Renames TUA_User columns for callers; GuCode is exposed twice, as GUserID and under
            // its own name.
            string sql = @"CREATE VIEW [dbo].[View_User]
                                AS
                                SELECT     uID, uPW AS Password, uName AS UserName, uTitle AS FullName, uActive, uDate, isAdmin, PerSheet, HasMessage, MessageKind, AlarmTypeCode,
                                                      GuCode AS GUserID, GCompanyID, GuCode, uCode
                                FROM         dbo.TUA_User";
            this.ExecuteCommand(sql);
            // Yields one row per MessageRecs entry, so a message with three recipients appears
            // three times, each row carrying that recipient's GUserID and MsgStatusCode. Messages
            // with no MessageRecs row are left out by the inner joins.
            sql = @"CREATE VIEW [dbo].[View_Messages]
                        AS
                        SELECT     dbo.Messages.GMessageID, dbo.Messages.MessageDate, dbo.Messages.GSenderID, dbo.Messages.SubjectDesc, dbo.Messages.MessageDesc,
                              dbo.TUA_User.uName AS SenderName, '' AS MessageStatusName, dbo.Messages.GCompanyID, dbo.Messages.GMainPageID, dbo.MessageRecs.GUserID,
                              dbo.MessageRecs.MsgStatusCode
                        FROM         dbo.TUA_User INNER JOIN
                              dbo.MessageRecs ON dbo.TUA_User.GuCode = dbo.MessageRecs.GUserID INNER JOIN
                              dbo.Messages ON dbo.MessageRecs.GMessageID = dbo.Messages.GMessageID";
            this.ExecuteCommand(sql);

            // Inner join, so a master group with no detail rows does not appear, and a group with
            // four details yields four rows.
            sql = @"CREATE VIEW [dbo].[View_ErjahGroupMaster]
                            AS
                            SELECT     dbo.ErjahGroupMaster.ErjahGroupID, dbo.ErjahGroupMaster.ErjahGroupTitle, dbo.ErjahGroupMaster.GErjahGroupID, dbo.ErjahGroupDetail.GStructureID,
                                                  dbo.ErjahGroupDetail.GPersonID
                            FROM         dbo.ErjahGroupDetail INNER JOIN
                                                  dbo.ErjahGroupMaster ON dbo.ErjahGroupDetail.GErjahGroupID = dbo.ErjahGroupMaster.GErjahGroupID";
            this.ExecuteCommand(sql);

            // UserKartabl rows whose GPersonID has no Persons match are dropped by the inner join.
            sql = @"CREATE VIEW [dbo].[View_UserKartabl]
AS
SELECT     dbo.UserKartabl.PersKarID, dbo.UserKartabl.GCompanyID, dbo.UserKartabl.GPersKarID, dbo.UserKartabl.GUserID, dbo.UserKartabl.GPersonID,
                      dbo.Persons.PersonName
FROM         dbo.UserKartabl INNER JOIN
                      dbo.Persons ON dbo.UserKartabl.GPersonID = dbo.Persons.GPersonID";
            this.ExecuteCommand(sql);

            // Created here with a single constant column so that the ALTER VIEW below has an
            // existing view to redefine. Both statements must run, in this order.
            sql = @"CREATE VIEW [dbo].[View_Persons]
                        AS
                        SELECT  1 AS ID ";
            this.ExecuteCommand(sql);

            // The LEFT OUTER JOIN keeps persons without a structure, giving them a NULL stName.
            sql = @"ALTER VIEW [dbo].[View_Persons]
                            AS
                            SELECT     dbo.Persons.PersonID, dbo.Persons.PersonName, dbo.Persons.PersonDesc, dbo.Structures.stName, dbo.Persons.GPersonID, dbo.Persons.GstID, dbo.Persons.GCompanyID
                            FROM         dbo.Persons LEFT OUTER JOIN dbo.Structures ON dbo.Persons.GstID = dbo.Structures.GstID";
            this.ExecuteCommand(sql);

            // Same create-then-alter pair as View_Persons; the ALTER below fails if this CREATE
            // has not run.
            sql = @"CREATE VIEW [dbo].[View_Structures]
                        AS SELECT  1 AS ID ";
            this.ExecuteCommand(sql);

            // Structures with no matching tblCustomer row are kept, with NULL CustNo, CustName,
            // Phone and Address.
            sql = @"ALTER VIEW [dbo].[View_Structures]
                            AS
                            SELECT        dbo.Structures.stID, dbo.Structures.stCode, dbo.Structures.stName, dbo.Structures.typeSazmani, dbo.Structures.GstID, dbo.Structures.GCompanyID, dbo.Structures.CanArchive, dbo.Structures.CanErjahSameLevel,
                                                     dbo.Structures.GstParentID, dbo.Structures.GCustID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Phone, dbo.tblCustomer.Address
                            FROM            dbo.Structures LEFT OUTER JOIN
                                                     dbo.tblCustomer ON dbo.Structures.GCustID = dbo.tblCustomer.GCustomerID";
            this.ExecuteCommand(sql);

            // Processes whose GFormsID has no SecCustomForms row are excluded by the inner join.
            sql = @"CREATE VIEW [dbo].[View_BpmProcess]
                            AS
                            SELECT     dbo.BpmProcess.BpmProcessID, dbo.BpmProcess.GBpmProcessID, dbo.BpmProcess.ProcessTitle, dbo.BpmProcess.GFormsID, dbo.SecCustomForms.FormName,
                                                  dbo.BpmProcess.GCompanyID
                            FROM         dbo.BpmProcess INNER JOIN dbo.SecCustomForms ON dbo.BpmProcess.GFormsID = dbo.SecCustomForms.GFormID";
            this.ExecuteCommand(sql);

            // ReciverKind is mapped to a label only for 1, 2 and 3; any other value, including
            // NULL, gives a NULL ReciverKindName because the CASE has no ELSE. The outer join
            // keeps receivers with no matching structure.
            sql = @"CREATE VIEW [dbo].[View_BpmProcessReciver]
                            AS
                            SELECT     dbo.BpmProcessReciver.BpmProcessReciverID, dbo.BpmProcessReciver.GBpmProcessReciverID, dbo.BpmProcessReciver.GBpmProcessStepID,
                                                  dbo.BpmProcessReciver.ReciverKind,
                                                  CASE dbo.BpmProcessReciver.ReciverKind WHEN 1 THEN N'پست خاص' WHEN 2 THEN N'مدير بالايي' WHEN 3 THEN N'انتخاب از چارت سازماني' END AS ReciverKindName,
                                                  dbo.BpmProcessReciver.GReceiverSematID, dbo.Structures.stName, dbo.BpmProcessReciver.NextActionCodes, dbo.BpmProcessReciver.NextActionNames,
                                                  dbo.BpmProcessReciver.Conditions, dbo.BpmProcessReciver.GCompanyID
                            FROM         dbo.BpmProcessReciver LEFT OUTER JOIN dbo.Structures ON dbo.BpmProcessReciver.GReceiverSematID = dbo.Structures.GstID";
            this.ExecuteCommand(sql);

            // Unlike the receiver view, this uses an inner join, so a sender whose GSenderSematID
            // matches no structure is dropped.
            sql = @"CREATE VIEW [dbo].[View_BpmProcessSender]
                            AS
                            SELECT     dbo.BpmProcessSender.BpmProcessSenderID, dbo.BpmProcessSender.GBpmProcessSenderID, dbo.BpmProcessSender.GBpmProcessStepID,
                                                  dbo.BpmProcessSender.GSenderSematID, dbo.Structures.stName, dbo.BpmProcessSender.GCompanyID
                            FROM         dbo.BpmProcessSender INNER JOIN dbo.Structures ON dbo.BpmProcessSender.GSenderSematID = dbo.Structures.GstID";
            this.ExecuteCommand(sql);

            // BpmDocumentStatus is joined twice, once per status code, with the alias
            // BpmDocumentStatus_1 for the second. The nested ON clauses make all five joins inner,
            // so a step appears only if its process, form, action and both status codes all have
            // matches. For example, a step whose DocumentStatusCode2 is NULL is not returned.
            sql = @"CREATE VIEW [dbo].[View_BpmProcessStep]
                        AS
                        SELECT     dbo.BpmProcessStep.BpmProcessStepID, dbo.BpmProcessStep.GBpmProcessStepID, dbo.BpmProcessStep.GBpmProcessID, dbo.BpmProcess.ProcessTitle,
                                              dbo.BpmProcessStep.Radif, dbo.BpmProcessStep.GFormsID, dbo.SecCustomForms.FormName, dbo.BpmProcessStep.ActionCode, dbo.BpmAction.ActionTitle,
                                              dbo.BpmProcessStep.DocumentStatusCode1, dbo.BpmDocumentStatus.DocumentStatusTitle AS DocumentStatusTitle1, dbo.BpmProcessStep.DocumentStatusCode2,
                                              BpmDocumentStatus_1.DocumentStatusTitle AS DocumentStatusTitle2, dbo.BpmProcessStep.GCompanyID, dbo.BpmProcess.BpmProcessID,
                                              dbo.BpmProcessStep.OldGFormsID
                        FROM         dbo.BpmDocumentStatus AS BpmDocumentStatus_1 INNER JOIN
                                              dbo.BpmDocumentStatus INNER JOIN
                                              dbo.SecCustomForms INNER JOIN
                                              dbo.BpmProcessStep INNER JOIN
                                              dbo.BpmProcess ON dbo.BpmProcessStep.GBpmProcessID = dbo.BpmProcess.GBpmProcessID INNER JOIN
                                              dbo.BpmAction ON dbo.BpmProcessStep.ActionCode = dbo.BpmAction.ActionCode ON dbo.SecCustomForms.GFormID = dbo.BpmProcessStep.GFormsID ON
                                              dbo.BpmDocumentStatus.DocumentStatusCode = dbo.BpmProcessStep.DocumentStatusCode1 ON
                                              BpmDocumentStatus_1.DocumentStatusCode = dbo.BpmProcessStep.DocumentStatusCode2";
            this.ExecuteCommand(sql);

        }

        /// <summary>
        /// The steps must run in this order. The foreign keys are dropped first because SQL Server
        /// will not drop a column that a constraint still uses. The primary key is recreated before
        /// the column drop.
        /// </summary>
        private void Alter_Answer()
        {
            string sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT FK_Answers_Letters";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT FK_Answers_Erjah";
            this.ExecuteCommand(sql);
            // The old primary key has to be removed before a new one named PK_Answers can be
            // added, since a table has only one primary key.
            sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT PK_Answers";
            this.ExecuteCommand(sql);
            // The new clustered key is on GAnswerID alone. Adding it fails if any row has a NULL
            // or duplicated GAnswerID. IGNORE_DUP_KEY = OFF means later inserts with a duplicate
            // GAnswerID raise an error rather than being skipped.
            sql = @"ALTER TABLE dbo.Answers ADD CONSTRAINT
	PK_Answers PRIMARY KEY CLUSTERED
	(
	GAnswerID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
";
            this.ExecuteCommand(sql);

            // Both columns are removed in one statement. Any procedure that still referenced them
            // would fail, which is why the procedures are redefined right after this using the
            // G-prefixed IDs only.
            sql = @"ALTER TABLE dbo.Answers
	DROP COLUMN ErjahID, LetterID";
            this.ExecuteCommand(sql);

            // Returns every answer for one GErjahID, or an empty result if none match. ALTER
            // PROCEDURE requires the procedure to exist already.
            sql = @"ALTER PROCEDURE [dbo].[usp_AnswersSelectAll]
@GErjahID uniqueidentifier
AS
SET NOCOUNT ON
SELECT
	[GAnswerID],
	[GErjahID],
	[GLetterID],
	[AnswerDate],
	[GStructureID],
	[GPersonID],
	[AnswerDesc]
FROM
	[Answers]
Where GErjahID = @GErjahID";
            this.ExecuteCommand(sql);
            // Deleting an unknown GAnswerID removes nothing and raises no error. SET NOCOUNT ON
            // suppresses the rows-affected message.
            sql = @"ALTER PROCEDURE [dbo].[usp_AnswersDelete] (
	@GAnswerID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Answers]
WHERE
	[GAnswerID] = @GAnswerID";
            this.ExecuteCommand(sql);
            // Returns at most one row, because GAnswerID is now the primary key.
            sql = @"ALTER PROCEDURE [dbo].[usp_AnswersSelect] (
	@GAnswerID UNIQUEIDENTIFIER
)
AS
SET NOCOUNT ON
SELECT
	[GAnswerID],
	[GErjahID],
	[GLetterID],
	[AnswerDate],
	[GStructureID],
	[GPersonID],
	[AnswerDesc]
FROM
	[Answers]
WHERE
	[GAnswerID] = @GAnswerID";
            this.ExecuteCommand(sql);
            // Overwrites every column of the matching row. If no row has the given GAnswerID,
            // nothing changes and no error is raised. AnswerDesc is limited by its nvarchar(1000)
            // parameter declaration.
            sql = @"ALTER PROCEDURE [dbo].[usp_AnswersUpdate] (
	@GAnswerID uniqueidentifier,
	@GErjahID uniqueidentifier,
	@GLetterID uniqueidentifier,
	@AnswerDate datetime,
	@GStructureID uniqueidentifier,
	@GPersonID uniqueidentifier,
	@AnswerDesc nvarchar(1000)
)
AS
SET NOCOUNT ON
UPDATE
	[Answers]
SET
	[GErjahID] = @GErjahID,
	[GLetterID] = @GLetterID,
	[AnswerDate] = @AnswerDate,
	[GStructureID] = @GStructureID,
	[GPersonID] = @GPersonID,
	[AnswerDesc] = @AnswerDesc
WHERE
	[GAnswerID] = @GAnswerID
";
            this.ExecuteCommand(sql);

        }

    }
}
