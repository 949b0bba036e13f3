/*
 * Brings an existing SQL Server schema forward by sending one statement batch at a time to
 * ExecuteCommand, which the rest of the partial class supplies. Create_View adds views that join
 * users, message recipients, referral groups, inboxes, persons, structures and workflow process
 * tables under renamed columns. Alter_Answer moves the Answers table's clustered primary key onto
 * GAnswerID, drops ErjahID and LetterID, and rewrites four answer procedures around the GUID
 * columns. Both methods expect the objects they create to be absent and those they alter or drop
 * to be present, so each fits a schema at one particular stage.
 */
namespace Dorsanex.Data
{
   public partial class FixTables
   {
      /// <summary>
      /// Each statement goes through its own ExecuteCommand call because SQL Server requires CREATE
      /// VIEW and ALTER VIEW to be the only statement in their batch. The statements run strictly
      /// in order, and a CREATE VIEW raises an error if a view with that name already exists.
      /// </summary>
      private void Create_View()
      {
         // The view exposes TUA_User under friendlier names; GuCode is selected twice, once as
         // GUserID and once under its own name, so callers using either column get the same value.
         var sql =
         #region sql
            @"CREATE VIEW [dbo].[View_User]
                                AS
                                SELECT     uID, uPW AS Password, uName AS UserName, uTitle AS FullName, uActive, uDate, isAdmin, PerSheet, HasMessage, MessageKind, AlarmTypeCode,
                                                      GuCode AS GUserID, GCompanyID, GuCode, uCode
                                FROM         dbo.TUA_User";
         #endregion

         ExecuteCommand(sql);

         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_Messages]
                        AS
                        SELECT     dbo.Messages.GMessageID, dbo.Messages.MessageDate, dbo.Messages.GSenderID, dbo.Messages.SubjectDesc, dbo.Messages.MessageDesc,
                              dbo.TUA_User.uName AS SenderName, '' AS MessageStatusName, dbo.Messages.GCompanyID, dbo.Messages.GMainPageID, dbo.MessageRecs.GUserID,
                              dbo.MessageRecs.MsgStatusCode
                        FROM         dbo.TUA_User INNER JOIN
                              dbo.MessageRecs ON dbo.TUA_User.GuCode = dbo.MessageRecs.GUserID INNER JOIN
                              dbo.Messages ON dbo.MessageRecs.GMessageID = dbo.Messages.GMessageID";
         #endregion

         ExecuteCommand(sql);

         // Because of the inner join, one row comes back per ErjahGroupDetail entry, and a group
         // master with no detail rows does not appear at all.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_ErjahGroupMaster]
                            AS
                            SELECT     dbo.ErjahGroupMaster.ErjahGroupID, dbo.ErjahGroupMaster.ErjahGroupTitle, dbo.ErjahGroupMaster.GErjahGroupID, dbo.ErjahGroupDetail.GStructureID,
                                                  dbo.ErjahGroupDetail.GPersonID
                            FROM         dbo.ErjahGroupDetail INNER JOIN
                                                  dbo.ErjahGroupMaster ON dbo.ErjahGroupDetail.GErjahGroupID = dbo.ErjahGroupMaster.GErjahGroupID";
         #endregion

         ExecuteCommand(sql);


         // Inner join on GPersonID, so inbox rows whose person is missing from Persons are left
         // out rather than shown with a null PersonName.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_UserKartabl]
AS
SELECT     dbo.UserKartabl.PersKarID, dbo.UserKartabl.GCompanyID, dbo.UserKartabl.GPersKarID, dbo.UserKartabl.GUserID, dbo.UserKartabl.GPersonID,
                      dbo.Persons.PersonName
FROM         dbo.UserKartabl INNER JOIN
                      dbo.Persons ON dbo.UserKartabl.GPersonID = dbo.Persons.GPersonID";
         #endregion

         ExecuteCommand(sql);


         // The view is first created with a one-column placeholder body; the ALTER that follows
         // supplies the real definition, so after both run View_Persons has the joined person
         // columns, not ID.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_Persons]
                        AS
                        SELECT  1 AS ID ";
         #endregion

         ExecuteCommand(sql);



         // The left outer join keeps every person; a person whose GstID matches no structure still
         // appears, with stName null.
         sql =
         #region sql
            @"ALTER VIEW [dbo].[View_Persons]
                            AS
                            SELECT     dbo.Persons.PersonID, dbo.Persons.PersonName, dbo.Persons.PersonDesc, dbo.Structures.stName, dbo.Persons.GPersonID, dbo.Persons.GstID, dbo.Persons.GCompanyID
                            FROM         dbo.Persons LEFT OUTER JOIN dbo.Structures ON dbo.Persons.GstID = dbo.Structures.GstID";
         #endregion

         ExecuteCommand(sql);


         // Same placeholder-then-ALTER pattern as View_Persons: the final shape comes from the
         // ALTER below.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_Structures]
                        AS SELECT  1 AS ID ";
         #endregion

         ExecuteCommand(sql);


         // Left join on GCustID = GCustomerID keeps structures with no customer, returning null
         // CustNo, CustName, Phone and Address for them.
         sql =
         #region sql
            @"ALTER VIEW [dbo].[View_Structures]
                            AS
                            SELECT        dbo.Structures.stID, dbo.Structures.stCode, dbo.Structures.stName, dbo.Structures.typeSazmani, dbo.Structures.GstID, dbo.Structures.GCompanyID, dbo.Structures.CanArchive, dbo.Structures.CanErjahSameLevel,
                                                     dbo.Structures.GstParentID, dbo.Structures.GCustID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Phone, dbo.tblCustomer.Address
                            FROM            dbo.Structures LEFT OUTER JOIN
                                                     dbo.tblCustomer ON dbo.Structures.GCustID = dbo.tblCustomer.GCustomerID";
         #endregion

         ExecuteCommand(sql);

         // Inner join to SecCustomForms, so a process whose GFormsID has no form row is hidden
         // from this view.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_BpmProcess]
                            AS
                            SELECT     dbo.BpmProcess.BpmProcessID, dbo.BpmProcess.GBpmProcessID, dbo.BpmProcess.ProcessTitle, dbo.BpmProcess.GFormsID, dbo.SecCustomForms.FormName,
                                                  dbo.BpmProcess.GCompanyID
                            FROM         dbo.BpmProcess INNER JOIN dbo.SecCustomForms ON dbo.BpmProcess.GFormsID = dbo.SecCustomForms.GFormID";
         #endregion

         ExecuteCommand(sql);



         // The CASE labels ReciverKind values 1, 2 and 3; any other value yields a null
         // ReciverKindName since there is no ELSE. The left join keeps receivers whose
         // GReceiverSematID matches no structure, with stName null.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_BpmProcessReciver]
                            AS
                            SELECT     dbo.BpmProcessReciver.BpmProcessReciverID, dbo.BpmProcessReciver.GBpmProcessReciverID, dbo.BpmProcessReciver.GBpmProcessStepID,
                                                  dbo.BpmProcessReciver.ReciverKind,
                                                  CASE dbo.BpmProcessReciver.ReciverKind WHEN 1 THEN N'پست خاص' WHEN 2 THEN N'مدير بالايي' WHEN 3 THEN N'انتخاب از چارت سازماني' END AS ReciverKindName,
                                                  dbo.BpmProcessReciver.GReceiverSematID, dbo.Structures.stName, dbo.BpmProcessReciver.NextActionCodes, dbo.BpmProcessReciver.NextActionNames,
                                                  dbo.BpmProcessReciver.Conditions, dbo.BpmProcessReciver.GCompanyID
                            FROM         dbo.BpmProcessReciver LEFT OUTER JOIN dbo.Structures ON dbo.BpmProcessReciver.GReceiverSematID = dbo.Structures.GstID";
         #endregion
         ExecuteCommand(sql);



         // Unlike the receiver view, senders are inner joined to Structures, so a sender without a
         // matching structure is omitted.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_BpmProcessSender]
                            AS
                            SELECT     dbo.BpmProcessSender.BpmProcessSenderID, dbo.BpmProcessSender.GBpmProcessSenderID, dbo.BpmProcessSender.GBpmProcessStepID,
                                                  dbo.BpmProcessSender.GSenderSematID, dbo.Structures.stName, dbo.BpmProcessSender.GCompanyID
                            FROM         dbo.BpmProcessSender INNER JOIN dbo.Structures ON dbo.BpmProcessSender.GSenderSematID = dbo.Structures.GstID";
         #endregion
         ExecuteCommand(sql);




         // BpmDocumentStatus is joined twice, once plainly and once as BpmDocumentStatus_1, to
         // give separate titles for DocumentStatusCode1 and DocumentStatusCode2. Every join is
         // inner, so a step missing its process, action, form or either status is dropped; for
         // example a step with DocumentStatusCode2 null never appears.
         sql =
         #region sql
            @"CREATE VIEW [dbo].[View_BpmProcessStep]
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
         #endregion
         ExecuteCommand(sql);
      }


      /// <summary>
      /// The order matters: SQL Server will not drop a column that any constraint still references,
      /// and the name PK_Answers can only be reused after the old key is gone, so both foreign keys
      /// and the old key are removed before the new key is added and the columns are dropped.
      /// </summary>
      private void Alter_Answer()
      {
         string sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT FK_Answers_Letters";
         ExecuteCommand(sql);

         sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT FK_Answers_Erjah";
         ExecuteCommand(sql);

         sql = @"ALTER TABLE dbo.Answers
	DROP CONSTRAINT PK_Answers";
         ExecuteCommand(sql);

         // Adding the key fails if GAnswerID is nullable or holds duplicates, because a primary
         // key needs every value present and unique. CLUSTERED makes GAnswerID the table's
         // physical row order.
         sql = @"ALTER TABLE dbo.Answers ADD CONSTRAINT
	PK_Answers PRIMARY KEY CLUSTERED
	(
	GAnswerID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
";
         ExecuteCommand(sql);

         // ErjahID and LetterID are dropped only after the constraints above are gone; from here
         // on answers are linked through GErjahID and GLetterID, which the procedures below use.
         sql = @"ALTER TABLE dbo.Answers
	DROP COLUMN ErjahID, LetterID";
         ExecuteCommand(sql);

         // ALTER PROCEDURE requires the procedure to exist already. SET NOCOUNT ON suppresses
         // row-count messages, and the procedure returns all answers of one referral, matched on
         // GErjahID.
         sql =
            @"ALTER PROCEDURE [dbo].[usp_AnswersSelectAll]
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
         ExecuteCommand(sql);


         // Deletes by GAnswerID, the new primary key, so at most one row is removed; an unknown id
         // removes nothing and raises no error.
         sql =
            @"ALTER PROCEDURE [dbo].[usp_AnswersDelete] (
	@GAnswerID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Answers]
WHERE
	[GAnswerID] = @GAnswerID";
         ExecuteCommand(sql);

         sql =
            @"ALTER PROCEDURE [dbo].[usp_AnswersSelect] (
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
         ExecuteCommand(sql);

         // Every column except the key is overwritten, so callers must pass current values for
         // fields they do not mean to change. An AnswerDesc longer than 1000 characters is
         // silently cut to the parameter's declared length.
         sql =
            @"ALTER PROCEDURE [dbo].[usp_AnswersUpdate] (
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
         ExecuteCommand(sql);




      }

   }
}
