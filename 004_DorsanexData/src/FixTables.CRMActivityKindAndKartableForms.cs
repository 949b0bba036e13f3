/*
 * Schema-upgrade steps for the partial FixTables class: each private method builds T-SQL text and
 * hands it to ExecuteCommand one string at a time, so a later string in a method can rely on
 * objects an earlier one made. CRMActivityKind adds a system flag, rewrites the two kind-select
 * procedures and upserts fifteen fixed kinds. KartableForms and UserToKartableForms create a
 * parent table and a child link table tied by a cascading foreign key, each with insert, select
 * and delete procedures. Operators, CrmMarketing and CRMFactorService extend operator links,
 * renumber and index CRMFactorService rows, and rewrite a view and several procedures.
 */
using Microsoft.VisualBasic;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Three phases in a fixed order: add IsSystem, rewrite the two select procedures that
        /// return it, then one upsert per fixed kind. The fifteen kinds are sent as fifteen
        /// separate strings, so each is its own batch, and its IF test sees the state left by the
        /// batches before it.
        /// </summary>
        private void CRMActivityKind()
        {
            // NOT NULL with DEFAULT(0) lets the column be added to a table that already has rows.
            // Every existing kind starts as non-system until the upserts below mark the fixed
            // ones.
            string sqlcommand = "ALTER TABLE [CRMActivityKind] ADD IsSystem bit NOT NULL DEFAULT(0)";
            // SQL Server fills the new NOT NULL column with the DEFAULT value in every existing
            // row as part of this ALTER, so no separate backfill UPDATE is needed before the
            // procedures below read it.
            ExecuteCommand(sqlcommand);
            // Both select procedures are altered only after IsSystem exists. Running them earlier
            // would fail because the column could not be resolved.
            sqlcommand = "ALTER PROCEDURE [dbo].[usp_CRMActivityKindSelect] (\r\n" + "	@CRMActivityKindID int\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "SELECT\r\n" + "	[CRMActivityKindID],\r\n" + "	[CRMActivityKindName],\r\n" + "	[IsSystem]\r\n" + "FROM\r\n" + "	[CRMActivityKind]\r\n" + "WHERE\r\n" + "	[CRMActivityKindID] = @CRMActivityKindID";
            // ALTER PROCEDURE needs usp_CRMActivityKindSelect to exist already and keeps its
            // existing permissions, unlike a drop and re-create; the new body returns IsSystem as
            // a third column next to the id and name.
            ExecuteCommand(sqlcommand);
            // Same three columns as the single-kind procedure but with no WHERE or ORDER BY, so
            // every kind comes back, user-made and system alike, in no guaranteed order. The
            // leading spaces inside the text are ignored by SQL Server.
            sqlcommand = "ALTER PROCEDURE [dbo].[usp_CRMActivityKindSelectAll] AS\r\n" + "                        SET NOCOUNT ON\r\n" + "                        SELECT\r\n" + "                        	[CRMActivityKindID],\r\n" + "                        	[CRMActivityKindName],\r\n" + "	                        [IsSystem]\r\n" + "                        FROM\r\n" + "                        	[CRMActivityKind]";
            ExecuteCommand(sqlcommand);
            // Each fixed kind is an upsert keyed on a hard-coded CRMActivityKindID, so the step
            // can run again without duplicating rows. A rerun resets the name, the GUID and
            // IsSystem to these values.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 1)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (1, N'نامه', 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نامه', GCRMActivityKindID = 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 1\r\n" + "END";
            // IDENTITY_INSERT must be ON to write an explicit value into the identity column
            // CRMActivityKindID, and a session may have it ON for only one table at a time, so the
            // insert branch turns it OFF right after the INSERT. The UPDATE branch never writes
            // the id, so it needs no switch.
            ExecuteCommand(sqlcommand);
            // Same statement shape as the block for id 1; only the id, the name literal and the
            // GUID literal change, and each appears in both the INSERT and the UPDATE branch, so
            // adding or editing a fixed kind means changing all of them together.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 2)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (2, N'فکس', 'e556bcd3-18d8-4f5a-82f9-453688e373b0',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'فکس', GCRMActivityKindID = 'e556bcd3-18d8-4f5a-82f9-453688e373b0', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 2\r\n" + "END";
            ExecuteCommand(sqlcommand);
            // Name literals carry the N prefix so they are nvarchar; without it SQL Server would
            // treat them as varchar and convert the non-Latin characters through the database's
            // code page.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 3)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (3, N'تلفن', 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'تلفن', GCRMActivityKindID = 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 3\r\n" + "END";
            ExecuteCommand(sqlcommand);
            // Written over several concatenated lines, but the resulting statement has the same
            // shape as the one-line blocks; the extra spaces around the last VALUES items do not
            // matter to SQL Server.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 4)\r\n"+
			    "BEGIN\r\n"+
			    "	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
			    "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
			    "	VALUES (4, N'ایمیل', 'd9a4a998-f8dc-458b-b93d-47cca33e4144' , 1)\r\n"+
			    "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
			    "END\r\n"+
			    "ELSE\r\n"+
			    "BEGIN\r\n"+
			    "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'ایمیل', GCRMActivityKindID = 'd9a4a998-f8dc-458b-b93d-47cca33e4144', [IsSystem] = 1\r\n"+
			    "	WHERE [CRMActivityKindID] = 4\r\n"+
			    "END";
            ExecuteCommand(sqlcommand);
            // The match is on the id alone, so if a user-created kind already holds id 5 under
            // another name, the UPDATE branch renames it and marks it as a system kind.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 5)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (5, N'قرارملاقات', 'f69431ad-9206-400f-9594-5d6f8747a541',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'قرارملاقات', GCRMActivityKindID = 'f69431ad-9206-400f-9594-5d6f8747a541', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 5\r\n" + "END";
            ExecuteCommand(sqlcommand);
            // The parentheses in this name are plain text inside the N'...' literal; only a single
            // quote in a name would need to be doubled.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 6)\r\n"+
				"BEGIN\r\n"+
				"	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
				"	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
				"	VALUES (6, N'وظیفه(Task)', 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9' , 1)\r\n"+
				"	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
				"END\r\n"+
				"ELSE\r\n"+
				"BEGIN\r\n"+
				"	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'وظیفه(Task)', GCRMActivityKindID = 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9', [IsSystem] = 1\r\n"+
				"	WHERE [CRMActivityKindID] = 6\r\n"+
				"END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 7)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (7, N'خدمات', 'b9b7a74d-abc5-49bb-9d05-1f12efc74261',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'خدمات', GCRMActivityKindID = 'b9b7a74d-abc5-49bb-9d05-1f12efc74261', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 7\r\n" + "END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 8)\r\n"+
					"BEGIN\r\n"+
					"	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
					"	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
					"	VALUES (8, N'تمدید قرارداد', '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7',1)\r\n"+
					"	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
					"END\r\n"+
					"ELSE\r\n"+
					"BEGIN\r\n"+
					"	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'تمدید قرارداد', GCRMActivityKindID = '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7', [IsSystem] = 1\r\n"+
					"	WHERE [CRMActivityKindID] = 8\r\n"+
					"END";
            ExecuteCommand(sqlcommand);
            // The reserved IDs are not contiguous (1–8, 70, 80, 90–94). New system kinds must
            // avoid these values, and user rows created by identity may already occupy numbers in
            // the gaps.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 70)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (70, N'پیامک خدماتی', '6E9A213D-BE39-420A-A739-0AE26FE3D458',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک خدماتی', GCRMActivityKindID = '6E9A213D-BE39-420A-A739-0AE26FE3D458', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 70\r\n" + "END";
            // With IDENTITY_INSERT, an explicit value above the identity's current value becomes
            // the new current value. For example, on a table whose highest id is 12 and whose
            // increment is 1, inserting 70 makes the next kind created without an explicit id get
            // 71 instead of 13, and once id 94 below is inserted, the next one gets 95. An
            // explicit value below the current one leaves it unchanged.
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 80)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (80, N'پیامک تبلیغاتی', 'DEDEC03C-719E-40CA-BD03-1DC9709641E6',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک تبلیغاتی', GCRMActivityKindID = 'DEDEC03C-719E-40CA-BD03-1DC9709641E6', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 80\r\n" + "END";
            ExecuteCommand(sqlcommand);
            // Some GUID literals are upper-case and some lower-case; conversion to
            // uniqueidentifier ignores letter case, so both forms store the same value.
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 90)\r\n" + "BEGIN\r\n" + "	SET IDENTITY_INSERT CRMActivityKind ON\r\n" + "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n" + "	VALUES (90, N'پیام شبکه های اجتماعی', 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892',1)\r\n" + "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n" + "END\r\n" + "ELSE\r\n" + "BEGIN\r\n" + "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیام شبکه های اجتماعی', GCRMActivityKindID = 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892', [IsSystem] = 1\r\n" + "	WHERE [CRMActivityKindID] = 90\r\n" + "END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 91)\r\n"+
    "BEGIN\r\n"+
    "	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
    "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
    "	VALUES (91,N'درخواست مرخصی', '02a89b2b-a71e-4c71-9ad8-7e123290919b' , 1)\r\n"+
    "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
    "END\r\n"+
    "ELSE\r\n"+
    "BEGIN\r\n"+
    "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'درخواست مرخصی' , GCRMActivityKindID = '02a89b2b-a71e-4c71-9ad8-7e123290919b', [IsSystem]= 1\r\n"+
    "	WHERE [CRMActivityKindID] = 91\r\n"+
    "END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 92)\r\n"+
    "BEGIN\r\n"+
    "	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
    "	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
    "	VALUES (92,N'درخواست مأموریت', '6598309b-b234-4994-939e-34416fa359ff' , 1)\r\n"+
    "	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
    "END\r\n"+
    "ELSE\r\n"+
    "BEGIN\r\n"+
    "	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'درخواست مأموریت' , GCRMActivityKindID = '6598309b-b234-4994-939e-34416fa359ff', [IsSystem]= 1\r\n"+
    "	WHERE [CRMActivityKindID] = 92\r\n"+
    "END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 93)\r\n"+
			"BEGIN\r\n"+
			"	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
			"	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
			"	VALUES (93,N'نظرسنجی تلفنی', '0197ba71-8df4-78f2-a938-5f7b05863d43' , 1)\r\n"+
			"	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
			"END\r\n"+
			"ELSE\r\n"+
			"BEGIN\r\n"+
			"	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نظرسنجی تلفنی' , GCRMActivityKindID = '0197ba71-8df4-78f2-a938-5f7b05863d43', [IsSystem] = 1\r\n"+
			"	WHERE [CRMActivityKindID] = 93\r\n"+
			"END";
            ExecuteCommand(sqlcommand);
            sqlcommand = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 94)\r\n"+
			"BEGIN\r\n"+
			"	SET IDENTITY_INSERT CRMActivityKind ON\r\n"+
			"	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n"+
			"	VALUES (94,N'نظرسنجی اینترنتی', '0197ba72-fd1c-7d1b-a526-1c2e1868d8cb' , 1)\r\n"+
			"	SET IDENTITY_INSERT CRMActivityKind OFF\r\n"+
			"END\r\n"+
			"ELSE\r\n"+
			"BEGIN\r\n"+
			"	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نظرسنجی اینترنتی' , GCRMActivityKindID = '0197ba72-fd1c-7d1b-a526-1c2e1868d8cb', [IsSystem] = 1\r\n"+
			"	WHERE [CRMActivityKindID] = 94\r\n"+
			"END";
            // Once this last batch finishes, all fifteen fixed ids exist with IsSystem = 1, while
            // rows with any other id keep the IsSystem value they already had.
            ExecuteCommand(sqlcommand);
        }

        /// <summary>
        /// Builds the KartableForms table, gives its key a newid() default and adds insert,
        /// select-all and delete procedures. All of these use CREATE, so SQL Server raises an error
        /// for any object that already exists, unlike the ALTER-based steps above. RowId,
        /// OperKindCode and IsActive are NOT NULL, so inserts must supply all three.
        /// </summary>
        private void KartableForms()
        {
            // KartableForms has no foreign key to OperKind. OperKindCode is matched only by the
            // join in the select-all procedure.
            string sqlcommand = "CREATE TABLE [dbo].[KartableForms](\r\n" + "	[KartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" + "	[RowId] [int] NOT NULL,\r\n" + "	[OperKindCode] [tinyint] NOT NULL,\r\n" + "	[IsActive] [bit] NOT NULL,\r\n" + " CONSTRAINT [PK_KartableForms] PRIMARY KEY CLUSTERED\r\n" + "(\r\n" + "	[KartableFormsId] ASC\r\n" + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" + ") ON [PRIMARY]";
            // ROWGUIDCOL only marks KartableFormsId as the table's row GUID column; it does not
            // generate values by itself, which is why a default is added in the next step.
            ExecuteCommand(sqlcommand);
            // The newid() default covers inserts that bypass the procedure. The insert procedure
            // generates its own GUID so it can return the key to the caller.
            sqlcommand = "ALTER TABLE [dbo].[KartableForms] ADD  CONSTRAINT [DF_KartableForms_KartableFormsId]  DEFAULT (newid()) FOR [KartableFormsId]";
            // Naming the default constraint lets later scripts drop or change it by that name.
            ExecuteCommand(sqlcommand);
            // The new key is returned as a one-row result set named KartableFormsId rather than as
            // an output parameter.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_KartableFormsInsert]\r\n" + "(\r\n" + "	@RowId int,\r\n" + "	@OperKindCode tinyint,\r\n" + "	@IsActive bit\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "DECLARE @KartableFormsId uniqueidentifier\r\n" + "SET @KartableFormsId = NEWID()\r\n" + "INSERT INTO [KartableForms] (\r\n" + "	[KartableFormsId],\r\n" + "	[RowId],\r\n" + "	[OperKindCode],\r\n" + "	[IsActive]\r\n" + ") VALUES (\r\n" + "	@KartableFormsId,\r\n" + "	@RowId,\r\n" + "	@OperKindCode,\r\n" + "	@IsActive\r\n" + ")\r\n" + "SELECT @KartableFormsId AS KartableFormsId";
            // RowId is stored as given; nothing in the table or the procedure stops two forms from
            // sharing one RowId or one OperKindCode.
            ExecuteCommand(sqlcommand);
            // The inner join with OperKind drops any form whose OperKindCode has no matching
            // OperKind.Code.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_KartableFormsSelectAll] AS\r\n" + "SET NOCOUNT ON\r\n" + "SELECT dbo.KartableForms.KartableFormsId, dbo.KartableForms.RowId, dbo.KartableForms.OperKindCode, dbo.KartableForms.IsActive, dbo.OperKind.Title AS OperKindName\r\n" + "FROM   dbo.KartableForms INNER JOIN dbo.OperKind ON dbo.KartableForms.OperKindCode = dbo.OperKind.Code";
            // No ORDER BY, so forms come back in no guaranteed order; OperKindName is
            // OperKind.Title for the matched code.
            ExecuteCommand(sqlcommand);
            // Deletes by primary key; an unknown GUID deletes nothing and raises no error.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_KartableFormsDelete]\r\n" + "(\r\n" + "	@KartableFormsId uniqueidentifier\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "DELETE FROM\r\n" + "	[KartableForms]\r\n" + "WHERE\r\n" + "	[KartableFormsId] = @KartableFormsId";
            ExecuteCommand(sqlcommand);
        }

        /// <summary>
        /// This step depends on KartableForms already existing, because the foreign key references
        /// it.
        /// </summary>
        private void UserToKartableForms()
        {
            // CreateDateTime is stored as text up to 50 characters. Sorting or comparing it
            // follows string order, not date order.
            string sqlcommand = "CREATE TABLE [dbo].[UserToKartableForms](\r\n" + "	[UserToKartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" + "	[KartableFormsId] [uniqueidentifier] NOT NULL,\r\n" + "	[GuCode] [uniqueidentifier] NOT NULL,\r\n" + "	[CreateDateTime] [nvarchar](50) NOT NULL,\r\n" + " CONSTRAINT [PK_UserToKartableForms] PRIMARY KEY CLUSTERED\r\n" + "(\r\n" + "	[UserToKartableFormsId] ASC\r\n" + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" + ") ON [PRIMARY]";
            // GuCode has no foreign key to TUA_User; it is only matched by the join in
            // usp_UserToKartableFormsSelectByKartableFormsId.
            ExecuteCommand(sqlcommand);
            // ON DELETE CASCADE means deleting a KartableForms row also removes all of its user
            // links. usp_KartableFormsDelete therefore needs no separate cleanup.
            sqlcommand = "ALTER TABLE [dbo].[UserToKartableForms] ADD  CONSTRAINT [DF_UserToKartableForms_UserToKartableFormsId]  DEFAULT (newid()) FOR [UserToKartableFormsId]\r\n" + "ALTER TABLE [dbo].[UserToKartableForms]  WITH CHECK ADD  CONSTRAINT [FK_UserToKartableForms_KartableForms] FOREIGN KEY([KartableFormsId])\r\n" + "REFERENCES [dbo].[KartableForms] ([KartableFormsId])\r\n" + "ON DELETE CASCADE\r\n" + "ALTER TABLE [dbo].[UserToKartableForms] CHECK CONSTRAINT [FK_UserToKartableForms_KartableForms]";
            // One string carries three statements: the newid() default, the foreign key added WITH
            // CHECK, which validates rows already in the table, and a CHECK CONSTRAINT that keeps
            // it enabled. On the empty table just created, the check has nothing to reject.
            ExecuteCommand(sqlcommand);
            // Nothing here prevents the same user from being linked to the same form more than
            // once.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsInsert]\r\n" + "(\r\n" + "	@KartableFormsId uniqueidentifier,\r\n" + "	@GuCode uniqueidentifier,\r\n" + "	@CreateDateTime nvarchar(50)\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "DECLARE @UserToKartableFormsId uniqueidentifier\r\n" + "SET @UserToKartableFormsId = NEWID()\r\n" + "INSERT INTO [UserToKartableForms] (\r\n" + "	[UserToKartableFormsId],\r\n" + "	[KartableFormsId],\r\n" + "	[GuCode],\r\n" + "	[CreateDateTime]\r\n" + ") VALUES (\r\n" + "	@UserToKartableFormsId,\r\n" + "	@KartableFormsId,\r\n" + "	@GuCode,\r\n" + "	@CreateDateTime\r\n" + ")\r\n" + "SELECT @UserToKartableFormsId AS UserToKartableFormsId";
            // CreateDateTime is whatever text the caller passes; the database clock is not used.
            // The KartableFormsId passed must exist in KartableForms or the foreign key rejects
            // the insert.
            ExecuteCommand(sqlcommand);
            // The inner join with TUA_User omits links whose GuCode has no user row.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsSelectByKartableFormsId]\r\n" + "(\r\n" + "	@KartableFormsId uniqueidentifier\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "SELECT UserToKartableFormsId, KartableFormsId, dbo.UserToKartableForms.GuCode, CreateDateTime, uName, [uID]\r\n" + "FROM   dbo.UserToKartableForms INNER JOIN dbo.TUA_User ON dbo.UserToKartableForms.GuCode = dbo.TUA_User.GuCode\r\n" + "WHERE [KartableFormsId] = @KartableFormsId";
            // Links whose user row is later deleted drop out of this list but remain in
            // UserToKartableForms until removed by one of the delete procedures below.
            ExecuteCommand(sqlcommand);
            // Removes one link row by its own key, leaving the form and its other links in place.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDelete]\r\n" + "(\r\n" + "	@UserToKartableFormsId uniqueidentifier\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "DELETE FROM\r\n" + "	[UserToKartableForms]\r\n" + "WHERE\r\n" + "	[UserToKartableFormsId] = @UserToKartableFormsId";
            ExecuteCommand(sqlcommand);
            // Clears every user link of one form while keeping the form row; deleting the form
            // itself would remove the same rows through the cascade.
            sqlcommand = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDeleteByKartableFormsId]\r\n" + "(\r\n" + "	@KartableFormsId uniqueidentifier\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "DELETE FROM\r\n" + "	[UserToKartableForms]\r\n" + "WHERE\r\n" + "	[KartableFormsId] = @KartableFormsId";
            ExecuteCommand(sqlcommand);

        }

        /// <summary>
        /// Adds GSubDetailID to PersonToOperator, creates the CRMReceptionToOperator link table,
        /// and rewrites View_Operators as one list built from tblEmploy, tblCustomer and Tankhah
        /// operators. The view is changed with ALTER, so it must already exist, while the table
        /// uses CREATE and raises an error if CRMReceptionToOperator is already present.
        /// </summary>
        private void Operators()
        {
            // The column is nullable, so existing operator links keep working with GSubDetailID
            // left null.
            string sqlcommand = "ALTER TABLE PersonToOperator ADD GSubDetailID Uniqueidentifier";
            // The view rewritten below takes GSubDetailID from tblEmploy, tblCustomer and Tankhah,
            // not from this new PersonToOperator column.
            ExecuteCommand(sqlcommand);
            // Every column except the key is nullable, and the table has no foreign keys, so links
            // are not checked against receptions or operators.
            sqlcommand = "CREATE TABLE dbo.CRMReceptionToOperator\r\n" + "                    	(\r\n" + "                    	        CRMReceptionToOperatorID uniqueidentifier NOT NULL PRIMARY KEY ROWGUIDCOL,\r\n" + "                    	        GOperatorID uniqueidentifier NULL,\r\n" + "                    	        GSubDetailID uniqueidentifier NULL,\r\n" + "                    	        PersonToOperatorType tinyint NULL,\r\n" + "                    	        GCRMReceptionID uniqueidentifier NULL\r\n" + "                    	) ";
            // PersonToOperatorType is a tinyint here as on PersonToOperator, where the view below
            // joins type 1 to tblEmploy, type 2 to tblCustomer and type 3 to Tankhah.
            ExecuteCommand(sqlcommand);
            // In a UNION ALL, column names come from the first branch and the later branches are
            // matched by position. The customer FaxNo therefore appears as Fax, and the Tankhah
            // GTafzilID appears as GSubDetailID.
            sqlcommand = "ALTER View [dbo].[View_Operators]\r\n" + "AS\r\n" + "SELECT 'پرسنل' AS OperatorTypeName, dbo.tblEmploy.empCode AS OperatorCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS OperatorName,\r\n" + "    empTel AS Mobile,'' AS  Fax,'' AS  Phone, empAddress AS [Address], dbo.tblEmploy.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblEmploy.GCompanyID\r\n" + "FROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID\r\n" + "WHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)\r\n" + "UNION ALL\r\n" + "SELECT 'مشتری' AS OperatorTypeName, dbo.tblCustomer.CustNo AS OperatorCode, dbo.tblCustomer.CustName AS OperatorName, Mobile, FaxNo,\r\n" + "    Phone, [Address], dbo.tblCustomer.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblCustomer.GCompanyID\r\n" + "FROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID\r\n" + "WHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)\r\n" + "UNION ALL\r\n" + "SELECT 'تنخواه دار' AS OperatorTypeName, CAST(dbo.Tankhah.TankhahId AS nvarchar(20)) AS OperatorCode, dbo.Tankhah.TankhahName AS OperatorName, '' AS Mobile,'' AS  Fax,\r\n" + "    '' AS  Phone,'' AS [Address], dbo.Tankhah.GTafzilID, dbo.PersonToOperator.GOperatorID, Tankhah.GCompanyID\r\n" + "FROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID\r\n" + "WHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)";
            // Each branch keeps one PersonToOperatorType and inner-joins its source table on
            // GOperatorID, so a link whose id has no row in that table is left out, and links of
            // any other type never appear. Missing contact fields are filled with empty strings,
            // and the Tankhah number is cast to nvarchar(20) for the OperatorCode column. UNION
            // ALL keeps duplicates, so an operator linked twice shows twice.
            ExecuteCommand(sqlcommand);
        }

        /// <summary>
        /// Rewrites the procedure that lists the detail rows of one marketing record together with
        /// the linked customer's contact fields and industry title.
        /// </summary>
        private void CrmMarketing()
        {
            // The right outer joins keep every CrmMarketingDetail row even when GCustomerID
            // matches no customer, for example potential-customer rows. In that case all customer
            // and industry columns come back null.
            string sqlcommand = "ALTER PROCEDURE [dbo].[usp_CrmMarketingDetailSelectAllByCrmMarketingID] (\r\n" + "	@GCrmMarketingID uniqueidentifier\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "SELECT CrmMarketingDetail.GCrmMarketingDetailID, CrmMarketingDetail.CrmMarketingDetailID, CrmMarketingDetail.GCrmMarketingID,\r\n" + "    CrmMarketingDetail.GCustomerID, CrmMarketingDetail.GCrmPotentialCustomerID, tblCustomer.CustName, tblCustomer.CompanyName,\r\n" + "    tblCustomer.Phone, tblCustomer.Address, tblCustomer.FaxNo, tblCustomer.Semat, CrmIndustry.CrmIndustryTitle, tblCustomer.CustNo,\r\n" + "    tblCustomer.Mobile, tblCustomer.EshterakNo, tblCustomer.EconomNo, tblCustomer.RegistNo, tblCustomer.PostCode, tblCustomer.Email,\r\n" + "    tblCustomer.WebSite, tblCustomer.CustDesc, tblCustomer.CityTelCode, tblCustomer.PreName, tblCustomer.BirthDate, tblCustomer.RegisterDate\r\n" + "FROM   CrmIndustry RIGHT OUTER JOIN\r\n" + "    tblCustomer ON CrmIndustry.GCrmIndustryID = tblCustomer.GCrmIndustryID RIGHT OUTER JOIN\r\n" + "    CrmMarketingDetail ON tblCustomer.GCustomerID = CrmMarketingDetail.GCustomerID\r\n" + "WHERE  CrmMarketingDetail.GCrmMarketingID = @GCrmMarketingID";
            // The WHERE tests CrmMarketingDetail, the table every row is kept from, so it does not
            // turn the outer joins into inner joins. A NULL @GCrmMarketingID matches no row and
            // returns an empty set.
            ExecuteCommand(sqlcommand);
        }

        /// <summary>
        /// Three dependent steps: renumber CRMFactorServiceNo per AccYear when duplicates exist,
        /// add a unique index on number and year, then rewrite the select-all procedure to sort
        /// numerically. The index step uses CREATE, so it raises an error if IX_CRMFactorServiceNo
        /// already exists.
        /// </summary>
        private void CRMFactorService()
        {
            // Renumbering runs only when some AccYear already holds the same CRMFactorServiceNo
            // twice. When it runs, it rewrites the number of every row in each AccYear, not only
            // the duplicated ones, so previously distinct numbers can change too.
            string sqlcommand = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMFactorService] GROUP BY AccYear, CRMFactorServiceNo HAVING COUNT(*) > 1)\r\n" + "BEGIN\r\n" + "	UPDATE CRMFactorService SET [CRMFactorServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" + "	FROM CRMFactorService INNER JOIN (\r\n" + "		SELECT GCRMFactorServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMFactorServiceDate, CRMFactorServiceNo, CRMFactorServiceID) AS NID\r\n" + "		FROM CRMFactorService) AS PPT ON CRMFactorService.GCRMFactorServiceID = PPT.GCRMFactorServiceID\r\n" + "END";
            // The new number is the row's position in its AccYear, padded to six digits: position
            // 7 becomes '000007' and position 42 becomes '000042'. Positions follow
            // CRMFactorServiceDate, then the old number, then CRMFactorServiceID, so two rows both
            // numbered '000003' on the same date are ordered by CRMFactorServiceID. The join on
            // GCRMFactorServiceID gives each row its own position.
            ExecuteCommand(sqlcommand);
            // This index must come after the renumbering step. Creating a unique index over
            // (CRMFactorServiceNo, AccYear) fails while any duplicate pair remains. From here on,
            // a repeated number within one year is rejected by the database.
            sqlcommand = "CREATE UNIQUE NONCLUSTERED INDEX IX_CRMFactorServiceNo ON dbo.CRMFactorService\r\n" + "	(\r\n" + "	CRMFactorServiceNo,\r\n" + "	AccYear\r\n" + "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            // The number comes first in the index, so it can also serve searches by
            // CRMFactorServiceNo alone; the year is the second key.
            ExecuteCommand(sqlcommand);
            // The ORDER BY casts the number to BIGINT so that sorting is numeric and newest-first,
            // e.g. 10 before 9. A plain text sort would put '9' above '10' when the widths differ.
            sqlcommand = "ALTER PROCEDURE [dbo].[usp_CRMFactorServiceSelectAll]\r\n" + "(\r\n" + "    @AccYear int\r\n" + ")\r\n" + "AS\r\n" + "SET NOCOUNT ON\r\n" + "SELECT  FactorService.GCRMReceptionID, FactorService.GBranchID, FactorService.GCustomerID, FactorService.GCRMFactorServiceID, FactorService.AccYear,\r\n" + "        FactorService.GCompanyID, FactorService.GCreatedBy, FactorService.CreatedDate, FactorService.GLastUpdatedBy, FactorService.LastUpdatedDate,\r\n" + "        FactorService.GOkBy, FactorService.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,\r\n" + "        TUA_User_2.uName AS OkByName, FactorService.CRMFactorServiceID, FactorService.CRMFactorServiceNo, FactorService.CRMFactorServiceDate,\r\n" + "        FactorService.CRMFactorServiceStatusCode, FactorService.CRMFactorServiceDesc, FactorService.CRMFactorServiceDescript1,\r\n" + "        FactorService.CRMFactorServiceDescript2, FactorService.CRMFactorServiceDescript3, FactorService.CRMFactorServiceDescript4,\r\n" + "        FactorService.CRMFactorServiceDescript5, FactorService.GOrderStockID, FactorService.GSanadID, FactorService.GSubDetailID, FactorService.GMDaryaftAccID,\r\n" + "        dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName, dbo.Branches.BranchCode, dbo.Branches.BranchName,\r\n" + "        dbo.CRMReception.CRMReceptionNo, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName\r\n" + "FROM  dbo.CRMFactorService AS FactorService INNER JOIN\r\n" + "        dbo.CRMReception ON FactorService.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID INNER JOIN\r\n" + "        dbo.Branches ON FactorService.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN\r\n" + "        dbo.tblCoding ON FactorService.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n" + "        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = FactorService.GLastUpdatedBy LEFT OUTER JOIN\r\n" + "        dbo.TUA_User AS TUA_User_2 ON FactorService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" + "        dbo.TUA_User ON FactorService.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" + "        dbo.tblCustomer ON FactorService.GCustomerID = dbo.tblCustomer.GCustomerID\r\n" + "WHERE AccYear = @AccYear\r\n" + "ORDER BY CAST(FactorService.CRMFactorServiceNo AS BIGINT) DESC";
            // Only CRMReception and Branches are inner joins, so a record without a matching
            // reception or branch is left out; the user, account and customer lookups give NULL
            // names when unmatched. The CAST in ORDER BY raises a conversion error if any selected
            // number is not numeric text.
            ExecuteCommand(sqlcommand);
        }
    }
}
